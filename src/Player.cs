/*
 * Rotates a Rigidbody2D body with A and D, launches it with a Space jump whose force charges while
 * the key is held, and shows that charge through gameManager. Start caches the body, hands it to
 * the RocketBoost, and restores the position saved in PlayerPrefs. A jump is allowed only when a
 * short downward ray hits a jumpPoverxnost collider. Landing on such a surface re-arms both the
 * jump and the rocket boost, and positionToSave gives the ground-based point that the save and
 * finish code use.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour
{
    public Transform COM;
    public float jumpForce;
    private bool isSpaseKeyDown;
    public float maxJumpForce;
    public float minJumpForce;

    private Rigidbody2D rb;
    private gameManager gm;

    public RocketBoost robo;
    public bool isGrounded;
    public GameObject dustParticle;
    void Start()
    {
        GetComponent<Rigidbody2D>().centerOfMass = COM.localPosition;
        rb = GetComponent<Rigidbody2D>();
        // The boost shares this body, so its impulses push the player.
        robo.rb = rb;
        gm = Camera.main.GetComponent<gameManager>();
        jumpForce = minJumpForce;

        // GetInt returns 0 for a missing key, so the first run starts at the origin.
        int playerPosX = PlayerPrefs.GetInt("playerX");
        int playerPosY = PlayerPrefs.GetInt("playerY");

        transform.position = new Vector2(playerPosX,playerPosY);
    }


    void Update()
    {

        if (Input.GetKey(KeyCode.D))
        {
            // Turns 100 degrees per second: D decreases z, which is clockwise, and A increases it.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - 100 * Time.deltaTime);
        }


        if (Input.GetKey(KeyCode.A))
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 100 * Time.deltaTime);
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            // Returning here also skips the charge block, so charging never starts away from a
            // jump surface.
            if(!JumpCheck())
            {
                return;
            }
            isSpaseKeyDown = true; 
        }
        if(Input.GetKeyUp(KeyCode.Space))
        {
            gm.arrowReset();
            isSpaseKeyDown = false;
            // A release on a jump surface jumps even if charging never began, using minJumpForce.
            if(JumpCheck())
            {
               rb.AddForce(transform.up * jumpForce, ForceMode2D.Impulse);
               isGrounded = false;
            }
            
            jumpForce =  minJumpForce;
            
        }
        // Charge grows by 3 per second, so a range of 5 to 8 fills in one second. The bar shows
        // (jumpForce - min) / (max - min), so 6.5 reads as 0.5.
        if(isSpaseKeyDown && jumpForce < maxJumpForce)
        {
            
            gm.arrow(jumpForce - minJumpForce, maxJumpForce - minJumpForce);
            jumpForce += Time.deltaTime * 3;

        }
    }
    
    public bool JumpCheck()
    {
        // This is a global setting; it keeps the ray from hitting the collider it starts inside.
        Physics2D.queriesStartInColliders = false;
        RaycastHit2D hit = Physics2D.Raycast(transform.position, -transform.up * 2, 1.5f);
        if(hit.collider != null &&  hit.collider.TryGetComponent (out jumpPoverxnost _))
        {

            return true;
        }
        return false;

    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(!isGrounded)
        {
            // Dust appears only when arriving airborne, at the first contact point, and is
            // destroyed after 7 seconds.
            var touchPoint = other.contacts[0];
            Destroy(Instantiate(dustParticle,touchPoint.point, Quaternion.identity),7f);

        }

        if (JumpCheck())
        {
            if(!isGrounded)
            {
                transform.parent.GetComponent<Animator>().SetTrigger("isLand");
            }
            isGrounded = true;
            robo.isGrounded = true;
        }
    }
    public Vector2 positionToSave()
    {
        Vector2 safePos = transform.position;
        Physics2D.queriesStartInColliders = false;
        // The second argument is only a direction, and the distance defaults to infinite. The
        // result is one unit above the ground hit, or the current position if nothing lies below.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down * 100);
        if (hit.collider != null)
        {
            safePos = hit.point + Vector2.up;
        }
        return safePos;
    }
}
