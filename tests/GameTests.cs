using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] //the engine's state is static

/// <summary>
/// One test a job, each through the example's Town as the program builds it.
/// </summary>
public class GameTests
{
    public GameTests() //a fresh profile, as the program starts
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.None;
        Game.Start();
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static PlayerResources Player => Find("Player").GetComponent<PlayerResources>();
    static Player_Audio_Manager Sounds => Find("Player").GetComponent<Player_Audio_Manager>();
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    [Fact]
    public void TimerShowsSurvivalTimeAsMinutesAndSeconds()
    {
        Assert.Contains("Timer: 0:02", Game.Step("2"));
    }

    [Fact]
    public void MouseTurnsTheBodyOnAFreshProfileAndPitchesTheCameraUpTo90Degrees()
    {
        Game.Step("0.25 Mouse_X=2.4");
        Assert.InRange(Find("Player").transform.forward.x, 0.99f, 1.01f);
        Game.Step("1 Mouse_Y=10");
        Assert.InRange(Find("Main Camera").transform.forward.y, 0.99f, 1.01f);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void HealthPickupHealsToMaxAndOverhealsOnlyAtMax()
    {
        foreach (var (start, atMax, end) in new[] { (95f, true, 100f), (100f, true, 101f), (100f, false, 100f) })
        {
            Game.Start();
            Player.health = start;
            Find("HealthPickup").GetComponent<Health_Pickup>().canBePickedAtMax = atMax;
            Game.Step("0.5 Horizontal=-1");
            Assert.Equal(end, Player.health);
            Assert.Equal(end.ToString(), Text("HealthText"));
            Assert.Equal(start < 100f, Sounds.medkitSound.isPlaying);
            Assert.Equal(end > 100f, Sounds.medkitOverheal.isPlaying);
            Assert.Equal(atMax, Find("HealthPickup") == null);
        }
    }
}
