/*
 * Drives menu and pause actions: it keeps an optional particle at the mouse, toggles pause with
 * Escape by switching Time.timeScale between 0 and 1, loads scenes directly or after an animation,
 * and writes or resets the PlayerPrefs position that Player reads on start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour
{
    public Transform particleMouse;
    public GameObject player;
    public GameObject windowPause;
    public Animation anim;
    public string animTag;
    // Update is called once per frame
    void Update()
    {
        if(particleMouse != null)
        {
            particleMouse.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            particleMouse.position = new Vector3(particleMouse.position.x, particleMouse.position.y, 0);
        }
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Scenes without a pause window ignore Escape.
            if(windowPause == null) return;
            if(!windowPause.activeSelf)
            {
               Time.timeScale = 0;
               windowPause.SetActive(true);
            }
            else
            {
                Time.timeScale = 1;
                windowPause.SetActive(false);
            }
        }
        
    }

    public void chooseScene(int sceneNum)
    {
        // Resetting the scale keeps a scene loaded from the pause window from starting frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneNum);
    }
    public void chooseSceneCourPlus(int sceneNum)
    {
        // WaitForSeconds uses scaled time, so at a scale of 0 the one-second wait would never end.
        Time.timeScale = 1;
        
        StartCoroutine(chooseSceneCour(sceneNum));

        
    }
    IEnumerator chooseSceneCour(int sceneNum)
    {
        anim.Play(animTag);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(sceneNum);
    }
    public void newGame()
    {
        PlayerPrefs.SetInt("playerX",0);
        PlayerPrefs.SetInt("playerY",0);
    }

    public void Exit()
    {
        Application.Quit();
    }
    public void play()
    {
        Time.timeScale = 1;
        windowPause.SetActive(false);
    }
    public void save()
    {
        Time.timeScale = 1;
        windowPause.SetActive(false);
        Vector2 pos = player.GetComponent<Player>().positionToSave();
        // Values are rounded to whole units, so (3.6, -2.4) is saved as (4, -2).
        PlayerPrefs.SetInt("playerX",Mathf.RoundToInt(pos.x));
        PlayerPrefs.SetInt("playerY",Mathf.RoundToInt(pos.y));
    }

    public void helpMenuActivate(Animation animat)
    {
        animat.Play("helpHighlighted");
    }
    public void helpMenuDis(Animation animat)
    {
        animat.Play("helpNormal");
    }


}
