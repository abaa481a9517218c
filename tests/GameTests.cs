using UnityEngine;
using Xunit;
using static Scenes;

// One class, as the stand-in's state is static.
public class GameTests
{
    static void Load(int scene, int x = 0, int y = 0)
    {
        PlayerPrefs.SetInt("playerX", x);
        PlayerPrefs.SetInt("playerY", y);
        Time.timeScale = 1;
        Start(scene);
    }

    [Fact]
    public void LevelStartsAtSavedPoint()
    {
        Load(1, 3, 2);
        Assert.Equal(new Vector3(3, 2), player.transform.position);
    }
}
