using UnityEngine;

public class RocketBoost : MonoBehaviour
{
    public float offSet;

    public Rigidbody2D rb;
    public bool isGrounded;

    public float force;

    public GameObject shootParticle;

    public Transform shootPoint;

    // Update is called once per frame
    void Update()
    {
        // Aims from the cursor toward the player; offSet adjusts for the sprite's facing.
        Vector3 difference = rb.gameObject.transform.position - transform.position;
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ + offSet);
        
        // The cursor position is set after the rotation, so the aim uses last frame's cursor.
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

        // One boost per landing, not while paused: Player re-arms isGrounded only on landing on a jump surface.
        if(Input.GetMouseButtonDown(0) && isGrounded && Time.deltaTime > 0)
        {
            rb.AddForce(transform.up * force, ForceMode2D.Impulse);
           
            Destroy(Instantiate(shootParticle,shootPoint.position,shootPoint.rotation), 5f);
            transform.parent.GetComponent<Animator>().SetTrigger("isShoot");
             isGrounded = false;
        }
    }
}
