// Stand-in for the Unity engine's UI image.
namespace UnityEngine.UI;

public class Image : Component
{
    public float fillAmount;
}
