/*
 * Drives the game headlessly through Game.Start and Game.Step strings, such as a duration in
 * seconds with held inputs, or click, slider and load commands. Each test gets a new GameTests
 * instance, whose constructor wipes saved preferences, restores time scale and cursor, and builds
 * Town. Player, Sounds and Text look objects up by name on every use, so they stay valid after a
 * test calls Game.Start again to rebuild the scene. The helpers also read the mixer's three
 * volumes and place a copy of the spawner's first enemy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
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
        // Clears saved settings and high scores, so mouse sensitivity starts at its default of 150
        // and no earlier high score exists.
        PlayerPrefs.DeleteAll();
        // Time scale and cursor lock are static, and a pause or a death leaves timeScale at 0, so
        // both are reset before the scene is built.
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.None;
        Game.Start();
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static PlayerResources Player => Find("Player").GetComponent<PlayerResources>();
    static Player_Audio_Manager Sounds => Find("Player").GetComponent<Player_Audio_Manager>();
    /// <summary>
    /// A missing object or Text throws here and fails the test, rather than yielding an empty
    /// string.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static GameObject Enemy(float x, float z) //the spawner's enemy, placed
    {
        // Copies the prefab from the spawner's list, so a test gets an enemy without waiting for
        // the spawn timer.
        GameObject enemy = Object.Instantiate(Find("EnemySpawner").GetComponent<SpawnEnemy>().enemies[0]);
        enemy.transform.position = new Vector3(x, 1, z);
        return enemy;
    }

    static float[] MixerVolumes()
    {
        var mixer = Find("Canvas").GetComponent<PauseMenu>().optionPane.GetComponent<SoundMixerControls>().soundmixer;
        // A parameter the mixer does not expose gives NaN, which equals no expected volume, so the
        // comparison fails instead of reading 0.
        return new[] { "Music", "Gunshots", "SFX" }.Select(name => mixer.GetFloat(name, out float volume) ? volume : float.NaN).ToArray();
    }

    [Fact]
    public void TimerShowsSurvivalTimeAsMinutesAndSeconds()
    {
        // Two seconds show as 0 minutes and 2 seconds, with the seconds padded to two digits.
        Assert.Contains("Timer: 0:02", Game.Step("2"));
    }

    [Fact]
    public void PlayerWalksAlongItsFacingAndJumpsOnlyFromTheGround()
    {
        // At the default sensitivity of 150, Mouse_X 2.4 held for 0.25 s gives 2.4 times 150 times
        // 0.25 = 90 degrees, so the walk below runs along +x.
        Transform player = Find("Player").transform;
        Game.Step("0.25 Mouse_X=2.4"); //turns 90 degrees
        Game.Step("0.5 Vertical=1");
        // Half a second forward ends near x = 6 with z unchanged and y at standing height of about
        // 1.
        Assert.InRange(player.position.x, 5.9f, 6.1f);
        Assert.InRange(player.position.z, -0.1f, 0.1f);
        Assert.InRange(player.position.y, 0.95f, 1.01f);
        // A zero-second step presses Jump for one frame; 0.3 s later the player is still high, and
        // the press made in the air must add no height.
        Game.Step("0 Jump");
        Game.Step("0.3");
        Game.Step("0.3 Jump"); //in the air: no second lift
        Assert.InRange(player.position.y, 1.5f, 2.1f);
        // One more second is enough to land back at standing height.
        Game.Step("1");
        Assert.InRange(player.position.y, 0.95f, 1.01f);
    }

    [Fact]
    public void MouseTurnsTheBodyOnAFreshProfileAndPitchesTheCameraUpTo90Degrees()
    {
        Game.Step("0.25 Mouse_X=2.4");
        Assert.InRange(Find("Player").transform.forward.x, 0.99f, 1.01f);
        // Mouse_Y 10 for a second would turn far past 90 degrees, so a camera facing straight up
        // shows the pitch is clamped at 90.
        Game.Step("1 Mouse_Y=10");
        Assert.InRange(Find("Main Camera").transform.forward.y, 0.99f, 1.01f);
        // After play steps the cursor is locked and hidden, although the constructor set it to
        // None.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void MouseSensitivityOptionSavesOnApplyAndTurnsAfterTheNextLoad()
    {
        Game.Step("0 Escape");
        Game.Step("click Volume");
        // A zero-second step lets a frame run, after which the label shows the slider value.
        Game.Step("0");
        Assert.Equal("150", Text("MouseText"));
        Game.Step("slider MouseSlider 300");
        Game.Step("0");
        Assert.Equal("300", Text("MouseText"));
        // Only Apply writes the preference; it then takes effect after Main Menu and a fresh load
        // of Town.
        Game.Step("click ApplyMouse");
        Assert.Equal(300f, PlayerPrefs.GetFloat("mouseSensitivity"));
        Game.Step("click Back");
        Game.Step("click MainMenu");
        Game.Step("load Town");
        // Half the earlier input now gives the same turn: 1.2 times 300 times 0.25 = 90 degrees.
        Game.Step("0.25 Mouse_X=1.2");
        Assert.InRange(Find("Player").transform.forward.x, 0.99f, 1.01f);
    }

    [Fact]
    public void SoundOptionsApplyToPrefsAndMixerAndReturnAtSceneStart()
    {
        Game.Step("0 Escape");
        Game.Step("click Volume");
        Game.Step("0");
        // The three sliders map, in this order, to the Music, Gunshots and SFX parameters that
        // MixerVolumes reads.
        Game.Step("slider MusicSlider -10");
        Game.Step("slider GunshotSlider -20");
        Game.Step("slider SFXSlider -30");
        Game.Step("0");
        Game.Step("click ApplySound");
        Assert.Equal(-20f, PlayerPrefs.GetFloat("gunshotVolume"));
        Assert.Equal(new[] { -10f, -20f, -30f }, MixerVolumes());
        // Loading Town again must read the saved prefs back into the mixer, checked after one
        // frame has run.
        Game.Step("load Town");
        Game.Step("0");
        Assert.Equal(new[] { -10f, -20f, -30f }, MixerVolumes());
    }

    [Fact]
    public void PauseMenuPausesResumesSwapsPanesAndLeavesForTheMenu()
    {
        // Escape toggles pause: time stops, the cursor is freed and PausePanel exists, and a
        // second Escape undoes all of it.
        Game.Step("0 Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.NotNull(Find("PausePanel"));
        Game.Step("0 Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("PausePanel"));
        Game.Step("0 Escape");
        Game.Step("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Game.Step("0 Escape");
        // Volume swaps the pause panel for the options pane, and Back removes the pane.
        Game.Step("click Volume");
        Assert.Null(Find("PausePanel"));
        Assert.NotNull(Find("OptionsPane"));
        Game.Step("click Back");
        Assert.Null(Find("OptionsPane"));
        // Main Menu loads Menu after a frame and restores the time scale that pausing had set to
        // 0.
        Game.Step("click MainMenu");
        Game.Step("0");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AmmoPickupAddsItsWorthUpTo250AndStaysAtMax()
    {
        // Walking forward for 1 s reaches the ammo pickup: the player starts with 100 ammo and the
        // pickup adds 10.
        Game.Step("1 Vertical=1");
        Assert.Equal("110", Text("AmmoText"));
        Assert.True(Sounds.ammoSound.isPlaying);
        Assert.Null(Find("AmmoPickup"));
        // Each pass rebuilds the scene: 245 plus 10 is capped at 250, and at 250 the pickup is
        // refused and stays, which the check after the loop sees.
        foreach (var (start, end) in new[] { (245f, 250f), (250f, 250f) })
        {
            Game.Start();
            Player.ammo = start;
            Game.Step("1 Vertical=1");
            Assert.Equal(end, Player.ammo);
        }
        Assert.NotNull(Find("AmmoPickup"));
    }

    [Fact]
    public void HealthPickupHealsToMaxAndOverhealsOnlyAtMax()
    {
        // 95 heals to the cap of 100 with the medkit sound; 100 with canBePickedAtMax overheals to
        // 101 with the overheal sound; 100 without it leaves health, sounds and pickup unchanged.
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

    [Fact]
    public void EachWeaponPickupUnlocksItsWeaponWithASound()
    {
        // Half a second right, then 1.4 s forward, runs over all five weapon pickups, leaving only
        // the ammo and health pickups.
        Game.Step("0.5 Horizontal=1");
        Game.Step("1.4 Vertical=1");
        Weapon_Manager weapons = Find("WeaponManager").GetComponent<Weapon_Manager>();
        Assert.True(weapons.handgun && weapons.shotgun && weapons.autorifle && weapons.railgun && weapons.grenadelauncher);
        Assert.True(Sounds.weaponSound.isPlaying);
        Assert.DoesNotContain(Engine.objects, g => g.name.EndsWith("Pickup") && g.name != "AmmoPickup" && g.name != "HealthPickup");
    }

    [Fact]
    public void SelectedWeaponFiresOnePlayerBulletAShotWhileThereIsAmmo()
    {
        Game.Step("0.5 Horizontal=1");
        Game.Step("0.35 Vertical=1"); //handgun and shotgun picked up
        // Key 3 selects the autorifle, which is still locked, so firing spends no ammo; key 2 then
        // selects the shotgun.
        Game.Step("0 3 Fire1"); //the autorifle is locked
        Assert.Equal(100f, Player.ammo);
        Game.Step("0 2 Fire1");
        Assert.Equal("99", Text("AmmoText"));
        // One shot costs 1 ammo and spawns one ShotgunBullet marked as the player's, dealing 60.
        BulletScript bullet = Find("ShotgunBullet").GetComponent<BulletScript>();
        Assert.False(bullet.isEnemy);
        Assert.Equal(60f, bullet.bulletDamage);
        // With no ammo Fire1 spawns nothing, so the first bullet stays the only one.
        Player.ammo = 0;
        Game.Step("0 Fire1");
        Assert.Single(Engine.objects, g => g.name == "ShotgunBullet");
    }

    [Fact]
    public void PlayerBulletsHurtAnEnemyThatDropsLootWhenKilled()
    {
        GameObject enemy = Enemy(0, 10);
        // Speed 0 keeps the enemy at (0, 1, 10), so shots reach it and the drops land at known
        // spots.
        enemy.GetComponent<NavMeshAgent>().speed = 0;
        Target target = enemy.GetComponent<Target>();
        Weapon_Manager weapons = Find("WeaponManager").GetComponent<Weapon_Manager>();
        weapons.handgun = weapons.railgun = true;
        Game.Step("0 1 Fire1");
        // Turning the handgun bullet into an enemy's shows that enemy bullets neither hurt an
        // enemy nor play its hit sound.
        Find("HandgunBullet").GetComponent<BulletScript>().isEnemy = true;
        Game.Step("0.5");
        Assert.Equal(100f, target.health);
        Assert.False(target.hitsound.isPlaying);
        // A player's handgun bullet takes 20 of the enemy's 100 health.
        Game.Step("0.5 Fire1");
        Assert.Equal(80f, target.health);
        Assert.True(target.hitsound.isPlaying);
        // Key 4 selects the railgun, whose shot kills; loot lands 1 unit to either side of the
        // enemy in x, at height 1.5.
        Game.Step("0.5 4 Fire1");
        Assert.Null(Find("Enemy"));
        Assert.Equal(new Vector3(-1, 1.5f, 10), Find("AmmoDrop").transform.position);
        Assert.Equal(new Vector3(1, 1.5f, 10), Find("HealthDrop").transform.position);
    }

    [Fact]
    public void EnemyChasesThenStopsTurnsAndShootsOnlyWithLineOfSight()
    {
        GameObject enemy = Enemy(0, 20);
        Animator animator = enemy.GetComponent<Animator>();
        Transform player = Find("Player").transform;
        // From z = 20 the enemy closes about 3 units in a second toward the player near the
        // origin.
        Game.Step("1");
        Assert.InRange(enemy.transform.position.z, 16.9f, 17.1f);
        // At (2, 1, 7) it is near enough to stop, turn to face the player and fire, which lowers
        // the player's health.
        enemy.transform.position = new Vector3(2, 1, 7);
        Game.Step("1");
        Assert.True(animator.GetBool("shooting"));
        Assert.Equal(new Vector3(2, 1, 7), enemy.transform.position);
        Assert.True(Vector3.Dot(enemy.transform.forward, (player.position - enemy.transform.position).normalized) > 0.99f);
        Assert.True(Player.health < 100f);
        player.position = new Vector3(-10, 1, 17.5f); //the barrier stands between them
        enemy.transform.position = new Vector3(-10, 1, 26);
        Game.Step("0");
        Assert.False(animator.GetBool("shooting"));
        // Once the player is dead, the enemy no longer follows the player's new position.
        Player.TakeDamage(100f);
        player.position = new Vector3(10, 1, 26);
        Game.Step("1");
        Assert.Equal(-10f, enemy.transform.position.x);
    }

    [Fact]
    public void EnemiesSpawnAtASpawnPointSoonerTheLongerThePlayerSurvives()
    {
        // No enemy exists at 9.8 s, but one does at 10 s, at one of the two spawn points x = -10
        // or 10, z = 40.
        Game.Step("9.8");
        Assert.Null(Find("Enemy"));
        Game.Step("0.2");
        Vector3 spawned = Find("Enemy").transform.position;
        Assert.Contains(new[] { -10f, 10f }, x => Vector3.Distance(spawned, new Vector3(x, 1, 40)) < 0.5f);
        Game.Start();
        Player.time = 500f; //spawns every 5 s
        // At 500 s survived, 5.1 s is enough, against about 10 s at the start.
        Game.Step("5.1");
        Assert.NotNull(Find("Enemy"));
    }

    [Fact]
    public void DeathShowsTheTimeKeepsTheHighScoreAndEndsTheGame()
    {
        // Two seconds beat the empty record, so it is saved under a key ending in the scene name,
        // Town.
        Game.Step("2");
        Player.TakeDamage(100f);
        Assert.Equal("Your time was: 0:02\nA new highscore!", Text("DeathText"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("HighScoreTown"));
        // The grunt is cleared by hand, so only a new hit could set it playing again.
        Sounds.grunt.isPlaying = false;
        Player.TakeDamage(10f); //a bullet still in flight
        Assert.False(Sounds.grunt.isPlaying);
        // A dead player no longer moves, and the weapon manager is gone.
        Game.Step("0.5 Vertical=1");
        Assert.InRange(Find("Player").transform.position.z, -0.01f, 0.01f);
        Assert.Null(Find("WeaponManager"));
        // 0.6 s after death time is stopped, the menu offers neither Resume nor Volume, and Escape
        // does not restart time.
        Game.Step("0.6");
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Find("Resume"));
        Assert.Null(Find("Volume"));
        Game.Step("0 Escape");
        Assert.Equal(0f, Time.timeScale);
        // Death left the static time scale at 0, so it is reset by hand before the second run.
        Time.timeScale = 1f;
        Game.Start();
        Game.Step("2"); //only ties the high score
        Player.TakeDamage(100f);
        // A tie is not a new record, so the text shows the stored best instead.
        Assert.Equal("Your time was: 0:02\nYour highscore was: 0:02", Text("DeathText"));
    }

    [Fact]
    public void GateAndWallBreakOpenPast180Seconds()
    {
        // At 179.9 s a zero-second step leaves the gate shut; 0.2 s more passes 180 and sets off
        // both breaks.
        Player.time = 179.9f;
        Game.Step("0");
        Assert.False(Find("Gate").GetComponent<Animator>().GetBool("destroyGate"));
        Game.Step("0.2");
        GateSmash gate = Find("Gate").GetComponent<GateSmash>();
        Assert.True(Find("Gate").GetComponent<Animator>().GetBool("destroyGate"));
        Assert.True(gate.PoleFall.isPlaying && gate.GateBreak.isPlaying);
        // Both gate halves stop being kinematic, so physics takes them over.
        Assert.False(gate.Gate1.GetComponent<Rigidbody>().isKinematic || gate.Gate2.GetComponent<Rigidbody>().isKinematic);
        WallSmash wall = Find("Wall").GetComponent<WallSmash>();
        Assert.True(Find("Wall").GetComponent<Animator>().GetBool("destroyWall") && wall.wallBreak.isPlaying);
        Assert.NotNull(Find("WallPiece"));
        // After a second the wall piece is gone, the conveyor sound plays and the walkway stops
        // being kinematic.
        Game.Step("1");
        Assert.Null(Find("WallPiece"));
        Assert.True(wall.conveyFall.isPlaying);
        Assert.False(wall.walkwayPlatform.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void LevelExitLoadsTown()
    {
        Game.Step("load Factory");
        // In Factory, walking backward for 1 s reaches the exit.
        Game.Step("1 Vertical=-1");
        Assert.Equal("Town", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PickupsTurnAndDroppedOnesFaceThePlayerUntilTheyDespawn()
    {
        // Calls the enemy prefab's LootDrop directly, putting drops into the scene without a kill.
        Find("EnemySpawner").GetComponent<SpawnEnemy>().enemies[0].GetComponent<LootDrop>().DropLoot(new Vector3(0, 1, 4), new Vector3(3, 1, 4));
        Vector3 facing = Find("AmmoPickup").transform.forward;
        Game.Step("0.5");
        // The scene's AmmoPickup turns on its own within half a second.
        Assert.NotEqual(facing, Find("AmmoPickup").transform.forward);
        Transform drop = Find("AmmoDrop").transform;
        Assert.True(Vector3.Dot(drop.forward, (Find("Player").transform.position - drop.position).normalized) > 0.99f);
        Assert.NotNull(drop.GetComponent<SpriteRenderer>().sprite);
        // The drop is gone within 4.5 s of being placed.
        Game.Step("4");
        Assert.Null(Find("AmmoDrop"));
    }
}
