using UnityEngine;
using UnityEngine.UI;

public class gameManager : MonoBehaviour
{

    public GameObject onJumpUI;

    public Image jumpPlusArrow;

    public Transform bgLight;
    public Animation animOnStart;
    void Start()
    {
        animOnStart.Play("enterScene");
    }

    /// <summary>
    /// maxCharge of zero gives NaN or infinity; callers pass max minus min force, so these must
    /// differ.
    /// </summary>
    public void arrow(float charge, float maxCharge)
    {
        
        onJumpUI.SetActive(true);
        float result = charge / maxCharge;
        jumpPlusArrow.fillAmount = result;
        // The light scales with the same 0 to 1 fraction as the fill.
        bgLight.localScale = new Vector2(result,result);
        
    }


    
    public void arrowReset()
    {
        jumpPlusArrow.fillAmount = 0f;
        onJumpUI.SetActive(false);
    }
}
