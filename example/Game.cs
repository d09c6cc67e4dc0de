/*
 * Runs the game as a text session. Main starts the engine and then passes each line of standard
 * input to Step, printing the report that Step returns. Start installs Build as Engine.build
 * before asking for the Town scene, so the zero-length frame after it finds that scene and builds
 * it. The "load" command goes through the same path later. Build wires every scene except Menu
 * from one layout and turns the enemy, the bullets and the drops into prefabs, so only their
 * clones take part in play. Step turns words into Input state and runs whole frames of
 * FrameLength, and then Report reads back the scene, the player's pose, the HUD texts and the
 * active objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes in code, reads typed input a step a line and runs the scripts
/// frame by frame on the Unity stand-in.
/// </summary>
public static class Game
{
    public const float FrameLength = 1f / 64f; //seconds a frame
    /// <summary>
    /// These layer numbers become single-bit masks further down: Ground gives 1 &lt;&lt; 8 = 256
    /// for the player's groundMask, and Player gives 1 &lt;&lt; 9 = 512 for EnemyAI.playerMask.
    /// </summary>
    const int GroundLayer = 8;
    const int PlayerLayer = 9;

    public static void Main()
    {
        Start();
        string line;
        // The loop ends at end of input, when ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(line));
        }
    }

    public static void Start()
    {
        // This must be set before the frame that handles the load, because Frame only calls
        // build?.Invoke, and without it the new scene would stay empty.
        Engine.build = Build;
        SceneManager.LoadScene("Town");
        // A zero-second frame builds the scene. The build happens after that frame's Awake, Start
        // and Update passes, so the new scripts first get Awake and Start in the next frame that
        // Step runs.
        Engine.Frame(0f);
    }

    /// <summary>
    /// "SECONDS [AXIS=VALUE ...] [KEY ...]" runs frames (0 is one frame) with the axes held and the
    /// keys pressed in the first frame; "click NAME", "slider NAME VALUE" and "load SCENE" act at once.
    /// </summary>
    public static string Step(string line)
    {
        // RemoveEmptyEntries makes extra spaces harmless. A blank line leaves no words, so it only
        // reports.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Report();
        if (words[0] == "click")
        {
            // Find sees only active objects, so a button under a hidden panel cannot be clicked. A
            // missing name or a missing Button does nothing.
            GameObject.Find(words[1])?.GetComponent<Button>()?.onClick(); //only a button in the scene
        }
        else if (words[0] == "slider")
        {
            Slider slider = GameObject.Find(words[1])?.GetComponent<Slider>();
            // Invariant culture means "0.5" parses the same under any system locale.
            if (slider != null) slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
        }
        else if (words[0] == "load")
        {
            SceneManager.LoadScene(words[1]);
            // Like click and slider, load runs no timed frames, so scripts see the change only in
            // the next timed step.
            Engine.Frame(0f);
        }
        else
        {
            // Each word after the first is tried in turn as AXIS=VALUE, then as a digit key, then
            // as a KeyCode name, and otherwise as a button name. For example, "0.5 Mouse_X=3 1
            // Escape Fire1" holds "Mouse X" at 3, presses Alpha1 and Escape, and presses the Fire1
            // button.
            foreach (string word in words.Skip(1))
            {
                string[] axis = word.Split('=');
                if (axis.Length == 2) Input.axes[axis[0].Replace('_', ' ')] = float.Parse(axis[1], CultureInfo.InvariantCulture); //Mouse_X is Mouse X
                else if (Enum.TryParse("Alpha" + word, out KeyCode number)) Input.keys.Add(number); //1 to 5
                else if (Enum.TryParse(word, out KeyCode key)) Input.keys.Add(key);
                else Input.buttons.Add(word);
            }
            // Seconds become whole frames. "0.5" gives 0.5 / 0.015625 = 32 frames. "0" rounds to 0
            // and is raised to 1, and so is any negative value.
            int frames = Math.Max(1, (int)MathF.Round(float.Parse(words[0], CultureInfo.InvariantCulture) / FrameLength));
            for (int i = 0; i < frames; i++)
            {
                // Engine.Frame clears Input.keys and Input.buttons at the end of each frame, which
                // is why keys and buttons count only in the first frame while axes stay held.
                Engine.Frame(FrameLength);
            }
            // Clearing the axes means the next line starts with no axis held.
            Input.axes.Clear();
        }
        return Report();
    }

    static string Report()
    {
        string report = SceneManager.GetActiveScene().name;
        GameObject player = GameObject.Find("Player");
        // Nothing is added when no active Player exists, as in Menu. Vector3 prints with two
        // decimals, such as (0.00, 1.00, 0.00).
        if (player != null) report += " player at " + player.transform.position + " facing " + player.transform.forward;
        foreach (string hud in new[] { "AmmoText", "HealthText", "Timer", "DeathText" })
        {
            // A HUD object that is not found short-circuits the chain to null, and the line ends
            // empty, as in "AmmoText: ".
            report += "\n" + hud + ": " + GameObject.Find(hud)?.GetComponent<Text>().text;
        }
        // Prefabs have been removed from Engine.objects, so they never appear here. Clones appear
        // under the prefab's own name.
        return report + "\nobjects: " + string.Join(", ", Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.name));
    }

    static void Build(string scene) //Town and Factory share one layout; Menu stays empty
    {
        // Menu gets no objects, so its report is just the scene name and empty HUD lines.
        if (scene == "Menu") return;
        // The sphere's centre is 1000 below and its radius is 1000, so its top is at y = 0. That
        // is where the player's GroundCheck sits (player at 1, child at -1).
        GameObject ground = Make("Ground", 0, -1000, 0, null, 1000);
        ground.tag = "enviroment";
        ground.layer = GroundLayer;
        Make("Barrier", -10, 1, 20, null, 2).tag = "enviroment"; //a wall that can stand between an enemy and the player

        GameObject player = Make("Player", 0, 1, 0);
        player.tag = "Player";
        player.layer = PlayerLayer;
        CharacterController controller = player.AddComponent<CharacterController>();
        controller.radius = 1;
        player.AddComponent<Rigidbody>().isKinematic = true;
        player.AddComponent<Animator>();
        player.AddComponent<PlayerResources>();
        Player_Audio_Manager sounds = player.AddComponent<Player_Audio_Manager>();
        // Each field gets its own AudioSource, because GetComponent<AudioSource>() would only ever
        // return the first one.
        sounds.ammoSound = player.AddComponent<AudioSource>();
        sounds.medkitSound = player.AddComponent<AudioSource>();
        sounds.grunt = player.AddComponent<AudioSource>();
        sounds.medkitOverheal = player.AddComponent<AudioSource>();
        sounds.weaponSound = player.AddComponent<AudioSource>();
        Player_Movement movement = player.AddComponent<Player_Movement>();
        movement.controller = controller;
        // The child's position is local, so it stays at the player's feet as the player moves.
        movement.groundCheck = Make("GroundCheck", 0, -1, 0, player).transform;
        movement.groundMask = new LayerMask { value = 1 << GroundLayer };
        GameObject view = Make("Main Camera", 0, 0.6f, 0, player);
        view.AddComponent<Mouse_Look>().playerBody = player.transform;
        // The weapon manager is a child of the camera, 1.5 ahead of it. Its world position and
        // rotation, which Weapon_Manager copies to each bullet, follow the camera and the player
        // above it.
        Weapon_Manager weapons = Make("WeaponManager", 0, 0, 1.5f, view).AddComponent<Weapon_Manager>();
        // This order must match keys 1 to 5 and Weapon_Manager.bulletDamage. Each entry is a
        // separate prefab, such as "HandgunBullet".
        weapons.bullets = new[] { "Handgun", "Shotgun", "AutoRifle", "Railgun", "GrenadeLauncher" }.Select(weapon => Bullet(weapon + "Bullet")).ToArray();

        GameObject canvas = Make("Canvas", 0, 0, 0);
        PauseMenu pause = canvas.AddComponent<PauseMenu>();
        pause.pauseMenu = Make("PausePanel", 0, 0, 0, canvas);
        pause.optionPane = Make("OptionsPane", 0, 0, 0, canvas);
        // Each button's name is what "click NAME" looks up. Find returns the first active match,
        // so names must stay unique.
        Click(pause.pauseMenu, "Resume", pause.Resume);
        Click(pause.pauseMenu, "Volume", pause.toggleVolumeOptions);
        Click(pause.pauseMenu, "MainMenu", pause.MainMenu);
        SoundMixerControls mixer = pause.optionPane.AddComponent<SoundMixerControls>();
        mixer.soundmixer = new AudioMixer();
        mixer.musicSlider = Make("MusicSlider", 0, 0, 0, pause.optionPane).AddComponent<Slider>();
        mixer.gunshotSlider = Make("GunshotSlider", 0, 0, 0, pause.optionPane).AddComponent<Slider>();
        mixer.SFXSlider = Make("SFXSlider", 0, 0, 0, pause.optionPane).AddComponent<Slider>();
        mixer.musicVolumeText = Label(pause.optionPane, "MusicText", "");
        mixer.gunshotVolumeText = Label(pause.optionPane, "GunshotText", "");
        mixer.SFXVolumeText = Label(pause.optionPane, "SFXText", "");
        Mouse_Sensitivity mouse = pause.optionPane.AddComponent<Mouse_Sensitivity>();
        mouse.Slider = Make("MouseSlider", 0, 0, 0, pause.optionPane).AddComponent<Slider>();
        mouse.mouseSensitivityText = Label(pause.optionPane, "MouseText", "");
        Click(pause.optionPane, "ApplySound", mixer.ApplySoundOptions);
        Click(pause.optionPane, "ApplyMouse", mouse.ApplyMouseSensitivity);
        // Back calls the same toggle as Volume, so it switches between the two panels.
        Click(pause.optionPane, "Back", pause.toggleVolumeOptions);
        // These names must match the list that Report reads.
        Label(canvas, "AmmoText", "100");
        Label(canvas, "HealthText", "100");
        Label(canvas, "Timer", "0:00");
        Label(canvas, "DeathText", "");

        // The enemy and everything added to it until Engine.Prefab becomes a template. Instantiate
        // copies its field values, such as playerMask and the ranges, into each clone.
        GameObject enemy = Make("Enemy", 0, 1, 0, null, 1);
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        ai.playerMask = new LayerMask { value = 1 << PlayerLayer };
        ai.sightRange = 30;
        ai.attackRange = 8;
        enemy.AddComponent<NavMeshAgent>().speed = 3;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Target>().hitsound = enemy.AddComponent<AudioSource>();
        LootDrop loot = enemy.AddComponent<LootDrop>();
        loot.ammoDrop = Drop<Ammo_Pickup>("AmmoDrop");
        loot.healthDrop = Drop<Health_Pickup>("HealthDrop");
        // The clone's Enemy_Weapon keeps pointing at the EnemyBullet prefab, because Instantiate
        // remaps only references that lie inside the copied object.
        Make("EnemyWeapon", 0, 0, 1.5f, enemy).AddComponent<Enemy_Weapon>().bullet = Bullet("EnemyBullet");
        // From here on the enemy is out of the scene, so only SpawnEnemy's clones take part.
        Engine.Prefab(enemy);
        GameObject spawner = Make("EnemySpawner", 0, 1, 40);
        SpawnEnemy spawn = spawner.AddComponent<SpawnEnemy>();
        spawn.enemies = new[] { enemy };
        spawn.spawnRate = 10;
        // Spawn points are children, so they end up at (-10, 1, 40) and (10, 1, 40) in the world.
        Make("SpawnPoint1", -10, 0, 0, spawner);
        Make("SpawnPoint2", 10, 0, 0, spawner);

        // Pickups are trigger spheres, so touching one sends OnTriggerEnter rather than a
        // collision.
        Pickup<Ammo_Pickup>("AmmoPickup", 0, 6);
        Pickup<Health_Pickup>("HealthPickup", -6, 0);
        Pickup<Handgun_Pickup>("HandgunPickup", 6, 0);
        Pickup<Shotgun_Pickup>("ShotgunPickup", 6, 4);
        Pickup<AutoRifle_Pickup>("AutoRiflePickup", 6, 8);
        Pickup<Railgun_Pickup>("RailgunPickup", 6, 12);
        Pickup<GrenadeLauncher_Pickup>("GrenadeLauncherPickup", 6, 16);

        GameObject gate = Make("Gate", 0, 1, -16);
        gate.AddComponent<Animator>();
        GateSmash gateSmash = gate.AddComponent<GateSmash>();
        // The parts are local to the gate, so they stand at (-1, 1, -16) and (1, 1, -16).
        gateSmash.Gate1 = Falling(Make("GatePart1", -1, 0, 0, gate));
        gateSmash.Gate2 = Falling(Make("GatePart2", 1, 0, 0, gate));
        gateSmash.PoleFall = gate.AddComponent<AudioSource>();
        gateSmash.GateBreak = gate.AddComponent<AudioSource>();
        GameObject wall = Make("Wall", -20, 1, -16);
        wall.AddComponent<Animator>();
        WallSmash wallSmash = wall.AddComponent<WallSmash>();
        wallSmash.wallObj = Make("WallPiece", 0, 0, 0, wall);
        wallSmash.walkwayPlatform = Falling(Make("Walkway", 0, 2, 0, wall));
        wallSmash.conveyFall = wall.AddComponent<AudioSource>();
        wallSmash.wallBreak = wall.AddComponent<AudioSource>();
        // A trigger of radius 1 at (0, 1, -10), so it reacts on contact rather than blocking.
        Make("LevelExit", 0, 1, -10, null, 1, true).AddComponent<levelTrans>();
    }

    static GameObject Make(string name, float x, float y, float z, GameObject parent = null, float radius = 0, bool trigger = false)
    {
        GameObject made = new GameObject(name);
        // Parent is set before localPosition, so x, y and z are relative to the parent, or are
        // world coordinates when parent is null.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        // A radius of 0 adds no collider, so the object never gets contact messages.
        if (radius > 0)
        {
            SphereCollider collider = made.AddComponent<SphereCollider>();
            collider.radius = radius;
            collider.isTrigger = trigger;
        }
        return made;
    }

    static Text Label(GameObject parent, string name, string text)
    {
        Text label = Make(name, 0, 0, 0, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Click(GameObject parent, string name, Action onClick)
    {
        // The assignment replaces any earlier handler instead of adding to it.
        Make(name, 0, 0, 0, parent).AddComponent<Button>().onClick = onClick;
    }

    static GameObject Falling(GameObject part) //held still until its script lets it fall
    {
        part.AddComponent<Rigidbody>().isKinematic = true;
        return part;
    }

    static GameObject Bullet(string name) //a prefab
    {
        // A solid sphere of 0.1: touching any other collider sends OnCollisionEnter, and
        // BulletScript then destroys the bullet.
        GameObject bullet = Make(name, 0, 0, 0, null, 0.1f);
        bullet.tag = "bullet";
        bullet.AddComponent<BulletScript>();
        // Removing the template from the scene stops it from moving, colliding or expiring, since
        // its own Start never runs.
        Engine.Prefab(bullet);
        return bullet;
    }

    static GameObject Drop<T>(string name) where T : MonoBehaviour, new() //a prefab
    {
        // A trigger of 0.5, so the player collects it on overlap without being stopped.
        GameObject drop = Make(name, 0, 0, 0, null, 0.5f, true);
        drop.AddComponent<T>();
        drop.AddComponent<SpriteRenderer>();
        Pickups_Display display = drop.AddComponent<Pickups_Display>();
        // The sprite is an empty Sprite object rather than null, so the field is set.
        display.pickupSprite = new Sprite(); //blank
        display.despawns = true;
        Engine.Prefab(drop);
        return drop;
    }

    static void Pickup<T>(string name, float x, float z) where T : MonoBehaviour, new()
    {
        GameObject pickup = Make(name, x, 1, z, null, 0.5f, true);
        pickup.AddComponent<T>();
        // The rotation speed is 90. Its unit is set by Pickup_Rotate.
        pickup.AddComponent<Pickup_Rotate>().yRotSpeed = 90;
    }
}
