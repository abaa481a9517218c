/*
 * Completes the level when the player touches it from above. The player is moved 1.5 units along
 * this object's up and its body is put to sleep. The saved position is reset to the origin, and
 * scene 0 loads after a 2.1-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class finish : MonoBehaviour
{
    public Animation anim;
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.collider.TryGetComponent<Player>(out Player player))
        {
            if(player.positionToSave().y > transform.position.y)
            {
                player.transform.position = transform.position + transform.up * 1.5f;
                player.GetComponent<Rigidbody2D>().Sleep();
                StartCoroutine(Finish());
            }
           
        }
    }
    IEnumerator Finish()
    {
        anim.Play("end");
        PlayerPrefs.SetInt("playerX",0);
        PlayerPrefs.SetInt("playerY",0);
        yield return new WaitForSeconds(2.1f);
        SceneManager.LoadScene(0);
    }
}
