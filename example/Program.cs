// The start: builds the two scenes from the game's classes, as a Unity scene would hold them, and
// plays them on the stand-in engine in stubs/, printing what the game's code changed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Build
{
    /// <summary>
    /// Creates a named object at (x, 0, z), and the tag may stay null. A null or destroyed parent
    /// leaves it at the top level, because the check goes through the stub's bool conversion. The
    /// position is set before parenting, and the stub keeps it as given, with no parent offset.
    /// </summary>
    public static GameObject Make(string name, string tag = null, GameObject parent = null, float x = 0, float z = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0, z);
        if (parent)
            go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>A trigger object with a BoxCollider and a sound.</summary>
    public static T Trigger<T>(string name, float x, float z, string tag = null) where T : Component, new()
    {
        // Components go on in this order, so the script added last finds its AudioSource through
        // GetComponent, and Host.Trigger can be handed a BoxCollider on either side.
        GameObject go = Make(name, tag, null, x, z);
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    public static GameObject Painted(string name, GameObject parent = null)
    {
        GameObject go = Make(name, null, parent);
        go.AddComponent<Renderer>();
        return go;
    }

    /// <summary>Plays the given seconds in frames of the given length.</summary>
    public static void Play(float seconds, float step = 0.25f)
    {
        // The frame count is seconds over step, rounded: 1.5 s at 0.25 gives 6 frames, 5.25 s
        // gives 21, and a length under half a step gives none.
        for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            Host.Frame(step);
    }
}

/// <summary>
/// Builds the tank scene and keeps a reference to every part that Main drives or reads back.
/// </summary>
public class TankScene
{
    public MasterSpawn spawn;
    public GameObject player, cannon, needle, item, sparks;
    public TankMove move;
    public TankShoot shoot;
    public PlayerHealth health;
    public Fireshoot shell;
    public ChangeColorsTron colors;
    public BonusBullets bullets;
    public BonusFireRate fireRate;
    public BonusHealt healt;
    public BonusSpeed speed;
    public ColdoraIA[] enemys;
    public ReturnHome home;
    public BonusScene bonus;

    public TankScene()
    {
        GameObject camera = Build.Make("Main Camera", "MainCamera");
        spawn = camera.AddComponent<MasterSpawn>();
        spawn.wcolor = new Color(0, 1, 1);
        home = camera.AddComponent<ReturnHome>();
        home.tomAudio = camera.AddComponent<AudioSource>();
        bonus = camera.AddComponent<BonusScene>();
        bonus.gold = Build.Make("Gold").AddComponent<Text>();
        Build.Make("Eje", "Eje");
        needle = Build.Make("Needle");
        needle.AddComponent<Compass>();

        player = Build.Make("Tank", "Player");
        // Layer 9 is the bit set in the shell's tankMask (1 << 9 = 512), and the item below shares
        // it, so the stub's OverlapSphere can return the colliders of both.
        player.layer = 9;
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        move = player.AddComponent<TankMove>();
        move.s_Slider = Build.Make("Speed").AddComponent<Slider>();
        health = player.AddComponent<PlayerHealth>();
        health.h_Slider = Build.Make("Health").AddComponent<Slider>();
        shoot = player.AddComponent<TankShoot>();
        // Three shots. TankShoot.Fire refuses at zero, and each shot lowers the count and writes
        // it to textBullets, so one shot shows "2".
        shoot.numBullets = 3;
        shoot.textBullets = Build.Make("Bullets").AddComponent<Text>();
        shoot.f_Slider = Build.Make("FireRate").AddComponent<Slider>();
        // The fire point starts at (0, 0, 1). The stub's Transform does not carry its position or
        // rotation along when the tank moves, so shells leave from here heading +z; with
        // m_LaunchSpeed 20, a new shell starts at velocity z = 20.
        shoot.m_FireTransform = Build.Make("FirePoint", null, player, 0, 1).transform;
        cannon = Build.Painted("Canon", player);
        cannon.AddComponent<RotCanon>();
        colors = player.AddComponent<ChangeColorsTron>();
        colors.colchan = new Color(1, 0, 0);
        colors.oruga1 = Build.Painted("Oruga1", player);
        colors.oruga2 = Build.Painted("Oruga2", player);
        colors.cuerpo = Build.Painted("Cuerpo", player);
        colors.torret = Build.Painted("Torret", player);
        colors.canon = cannon;
        colors.ruedas = Build.Painted("Ruedas", player);

        shell = Build.Trigger<Fireshoot>("Shell", 0, 0, "Shell");
        shell.gameObject.AddComponent<Rigidbody>();
        shell.explosionAudio = shell.GetComponent<AudioSource>();
        shell.explosionParticles = Build.Make("Explosion", null, shell.gameObject).AddComponent<ParticleSystem>();
        shell.explosionParticles.main.duration = 1f;
        shell.tankMask.value = 1 << 9;
        // TankShoot instantiates through this Rigidbody; the stub copies its whole object and
        // returns the copy's Rigidbody.
        shoot.m_Shell = shell.GetComponent<Rigidbody>();
        // Prefab marks the shell and the children it has at this moment, so it must come after the
        // Explosion child. From here on the shell gets no Awake, Start or Update, and
        // FindGameObjectWithTag("Shell") finds only its copies.
        Host.Prefab(shell.gameObject);

        bullets = Build.Trigger<BonusBullets>("BonusBullets", 2, 0);
        bullets.adicBullet = 10;
        bullets.bonusAudio = bullets.GetComponent<AudioSource>();
        fireRate = Build.Trigger<BonusFireRate>("BonusFireRate", 4, 0);
        fireRate.adicFire = 1;
        fireRate.bonusAudio = fireRate.GetComponent<AudioSource>();
        healt = Build.Trigger<BonusHealt>("BonusHealt", 6, 0);
        healt.adicHealth = 25;
        healt.bonusAudio = healt.GetComponent<AudioSource>();
        speed = Build.Trigger<BonusSpeed>("BonusSpeed", 8, 0);
        speed.adicSpeed = 10;
        speed.bonusAudio = speed.GetComponent<AudioSource>();
        enemys = new[] { Build.Trigger<ColdoraIA>("Enemy1", 3, 4, "Enemys"), Build.Trigger<ColdoraIA>("Enemy2", -6, -2, "Enemys") };
        foreach (ColdoraIA e in enemys)
            e.bonusAudio = e.GetComponent<AudioSource>();

        // The item sits 15 units ahead on layer 9 with a Rigidbody and a BoxCollider. ItemHealth
        // destroys it once damage brings its 100 to zero or below, and the stub's Destroy then
        // takes the Sparks child too.
        item = Build.Painted("Item");
        item.transform.position = new Vector3(0, 0, 15);
        item.layer = 9;
        item.AddComponent<Rigidbody>();
        item.AddComponent<BoxCollider>();
        item.AddComponent<ItemHealth>();
        ColorItems itemColors = item.AddComponent<ColorItems>();
        itemColors.worldcolor = true;
        itemColors.items = new[] { item };
        sparks = Build.Painted("Sparks", item);
        ColorPartic partic = item.AddComponent<ColorPartic>();
        partic.worldcolor = true;
        partic.items = new[] { sparks };
    }

    /// <summary>The player's tank touches a trigger object.</summary>
    public void Touch(Component other)
    {
        // The stub drops the contact when either collider is null, destroyed or disabled, so
        // touching a pickup that is gone does nothing.
        Host.Trigger(player.GetComponent<BoxCollider>(), other.GetComponent<BoxCollider>());
    }
}

public class CardScene
{
    public Playing playing;
    public GameObject[] cards;
    public Image zoom;
    public Toggle toggle;

    /// <summary>Cards 2i and 2i+1 make a pair.</summary>
    public CardScene(int pairs)
    {
        GameObject camera = Build.Make("Main Camera", "MainCamera");
        camera.AddComponent<AudioSource>();
        playing = camera.AddComponent<Playing>();
        playing.parsound = new AudioClip();
        playing.winsound = new AudioClip();
        playing.tempo = Build.Make("Tempo");
        playing.acerc = Build.Make("Zoom");
        zoom = playing.acerc.AddComponent<Image>();
        // The zoom image starts hidden, and Main prints "nothing" while it stays disabled.
        zoom.enabled = false;
        playing.imagsound = Build.Make("SoundToggle");
        toggle = playing.imagsound.AddComponent<Toggle>();
        cards = new GameObject[pairs * 2];
        for (int i = 0; i < cards.Length; i++)
        {
            // Integer division pairs neighbours: with 2 pairs, cards 0 and 1 get tag "Par0" and
            // cards 2 and 3 get "Par1". Each card starts at x equal to its index.
            cards[i] = Build.Make("Card" + i, "Par" + i / 2, null, i);
            cards[i].AddComponent<PushSelect>().card = cards[i];
            GameObject face = Build.Make("Face" + i, null, cards[i]);
            SpriteRenderer sprite = face.AddComponent<SpriteRenderer>();
            // Both cards of a pair share the sprite name "Face" + i/2, and every face starts at
            // sorting order 7.
            sprite.sprite = new Sprite { name = "Face" + i / 2 };
            sprite.sortingOrder = 7;
            // The stub's Click sends OnMouseDown only while a collider in the card is enabled, and
            // Main prints "s" for a card whose collider is off.
            face.AddComponent<BoxCollider2D>();
        }
        playing.naipe = cards;
    }
}

public static class Program
{
    /// <summary>
    /// Turns one quaternion component and w into degrees, which is valid for a turn about a single
    /// axis. For a 90° turn about y, y = w ≈ 0.707, atan2 gives 45°, and doubling gives 90.
    /// </summary>
    static float Degrees(float axis, float w) { return (float)(2 * Math.Atan2(axis, w) * 180 / Math.PI); }

    static void Show(string label, object value) { Console.WriteLine("{0,-24} {1}", label, value); }

    static string Rgb(Color c) { return c.r + "," + c.g + "," + c.b; }

    public static void Main()
    {
        // Stored before the first frame, which is when every behaviour's Awake and Start run.
        PlayerPrefs.SetInt("Sound", 1);
        TankScene t = new TankScene();
        // The first frame runs Awake and Start for every scene behaviour, then Update and
        // FixedUpdate once, so the values below are read after their Start.
        Host.Frame(0.25f);
        Show("Tank colour", Rgb(t.colors.cuerpo.GetComponent<Renderer>().material.color));
        Show("Item colour", Rgb(t.item.GetComponent<Renderer>().material.color));
        Show("Particle tint", Rgb(t.sparks.GetComponent<Renderer>().material.GetColor("_TintColor")));
        Show("Enemies", t.spawn.numEnemys);
        Show("Menu music playing", t.home.tomAudio.isPlaying);

        Build.Play(1.5f);
        Show("Compass angle", -Degrees(t.needle.transform.localRotation.z, t.needle.transform.localRotation.w));

        // With TankMove's 12 units a second and 0.25 s frames, the tank moves 3 units a frame
        // along its forward, 12 in the second. The Horizontal second then turns it 12° about y
        // without moving it, as long as nothing else changes those speeds.
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        Build.Play(1);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Build.Play(1);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Vector3 p = t.player.transform.position;
        Show("Position after driving", p.x + "," + p.z);
        Show("Heading", Degrees(t.player.transform.rotation.y, t.player.transform.rotation.w));

        // Fire is called directly. Time is well past nextFire, which starts at 0, so the shot goes
        // and the count drops from 3 to 2.
        t.shoot.Fire();
        Show("Bullets after a shot", t.shoot.textBullets.text);
        // One frame lets the new shell copy run Awake and Start; the tag lookup finds the copy,
        // since the prefab is out of the scene.
        Host.Frame(0.25f);
        GameObject shell = GameObject.FindGameObjectWithTag("Shell");
        Show("Shell velocity", shell.GetComponent<Rigidbody>().velocity.z);
        // The shell is placed on the item before the contact, and the lines below read whatever
        // the shell and item scripts did with it.
        shell.transform.position = t.item.transform.position;
        Host.Trigger(shell.GetComponent<BoxCollider>(), t.item.GetComponent<BoxCollider>());
        // Through the stub's bool conversion, !x is true for a destroyed object.
        Show("Shell gone", !shell);
        Show("Item destroyed", !t.item);
        Show("Health", t.health.h_Slider.value);
        Show("Tank pushed", t.player.GetComponent<Rigidbody>().velocity.z);

        t.Touch(t.bullets);
        Show("Bullets", t.shoot.textBullets.text);
        t.Touch(t.fireRate);
        Show("Fire rate", t.shoot.f_Slider.value);
        t.Touch(t.healt);
        Show("Health", t.health.h_Slider.value);
        t.Touch(t.speed);
        Show("Speed, turn speed", t.move.m_Speed + ", " + t.move.m_TurnSpeed);
        t.Touch(t.enemys[0]);
        Show("Enemies", t.spawn.numEnemys);
        Build.Play(1);
        // Counts the pickups still alive; the bool conversion is false for destroyed ones.
        Show("Pickups left", new Component[] { t.bullets, t.fireRate, t.healt, t.speed, t.enemys[0] }.Count(x => x));

        // Held for 40 frames of 0.25 s; the tilt is read as a turn about x.
        CrossPlatformInputManager.SetAxis("Vertical Canon", 1);
        Build.Play(10);
        Show("Cannon tilt", Degrees(t.cannon.transform.localRotation.x, t.cannon.transform.localRotation.w));

        // There is no frame limit: the loop ends only once BonusScene's text reads "Termino".
        while (t.bonus.gold.text != "Termino")
            Host.Frame(0.05f);
        Show("Counter", t.bonus.gold.text);
        // Escape is down for this one frame only; the next frame replaces the set of down keys.
        Host.Frame(0.05f, KeyCode.Escape);
        Show("Scene loaded", SceneManager.GetActiveScene().name);

        // Clear empties every object, start record, scheduled call, axis value and the clock, and
        // resets the active scene, so nothing from the tank scene runs on. PlayerPrefs are kept.
        Host.Clear();
        SceneManager.LoadScene(1);
        CardScene m = new CardScene(2);
        Host.Frame(0.25f);
        Show("Cards shuffled to", string.Join(" ", m.cards.Select(x => x.transform.position.x)));
        // Clicks in order: 0 then 2 (different pairs), 0 then 1 ("Par0"), 2 then 3 ("Par1"). Each
        // click queues Mouse0 for the next frame.
        foreach (int i in new[] { 0, 2, 0, 1, 2, 3 })
        {
            Host.Click(m.cards[i]);
            Build.Play(0.75f);
            Show("Zoom shows", m.zoom.enabled ? m.zoom.sprite.name : "nothing");
            Build.Play(2.5f);
            // For each card, its face's sorting order, with "s" added where its BoxCollider2D is
            // disabled.
            Show("Card orders, solved", string.Join(" ", m.cards.Select(x => x.GetComponentInChildren<SpriteRenderer>().sortingOrder + (x.GetComponentInChildren<BoxCollider2D>().enabled ? "" : "s"))));
        }
        Build.Play(5.25f);
        Show("Scene loaded", SceneManager.GetActiveScene().buildIndex);
        // Shows 1 when no Level was ever stored.
        Show("Level", PlayerPrefs.GetInt("Level", 1));
    }
}
