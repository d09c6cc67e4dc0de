using UnityEngine;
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

    [Fact]
    public void TimerShowsSurvivalTimeAsMinutesAndSeconds()
    {
        Assert.Contains("Timer: 0:02", Game.Step("2"));
    }
}
