/*
 * Drives the tank scene through pickups, input axes, firing, shell blasts, cannon tilt, enemies,
 * the compass, colours, the counter and the menu return. Each test starts from a cleared host and
 * empty PlayerPrefs. Start stores Sound, builds a TankScene and plays one quarter-second frame so
 * the start code runs. Touch, Host.Trigger and the input axes act as player actions, while
 * Host.Frame and Build.Play advance time, so the assertions check state at set moments after
 * start. Shot fires and returns the newest shell for the shell tests.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The stand-in engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The tank scene as the start builds it, played on the stand-in's host part.</summary>
public class TankTests
{
    public TankTests()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
    }

    static TankScene Start(int sound = 1)
    {
        // Sound defaults to 1 so the audio checks see sources play; the last test leaves the key
        // unset to see the scripts' own default.
        PlayerPrefs.SetInt("Sound", sound);
        TankScene t = new TankScene();
        Host.Frame(0.25f);
        return t;
    }

    /// <summary>Fires and plays the frame in which the new shell starts.</summary>
    static GameObject Shot(TankScene t)
    {
        t.shoot.Fire();
        Host.Frame(0.25f);
        // The new shell is taken as the last one FindGameObjectsWithTag returns after the frame in
        // which it starts.
        GameObject[] shells = GameObject.FindGameObjectsWithTag("Shell");
        return shells[shells.Length - 1];
    }

    static void Points(GameObject needle, Vector3 enemy)
    {
        // This is the bearing from the world origin in the XZ plane, in degrees clockwise from +z.
        // For example, an enemy at (-3, 0, 4) gives atan2(-3, 4) ≈ -36.87°, which wraps to
        // 323.13°, so the needle should be rotated -323.13° about z.
        double bearing = Math.Atan2(enemy.x, enemy.z) * 180 / Math.PI;
        Quaternion want = Quaternion.Euler(0, 0, -(float)(bearing < 0 ? bearing + 360 : bearing));
        // A rotation about z alone has zero x and y parts, so comparing z and w to three places
        // checks the angle.
        Assert.Equal(want.z, needle.transform.localRotation.z, 3);
        Assert.Equal(want.w, needle.transform.localRotation.w, 3);
    }

    [Fact]
    public void AmmoPickupAddsOnceSpinsAndGoesASecondLater()
    {
        TankScene t = Start();
        Quaternion lying = t.bullets.transform.rotation;
        Host.Frame(0.25f);
        // After one frame the pickup has turned, which shows that it spins.
        Assert.NotEqual(lying, t.bullets.transform.rotation);
        t.Touch(t.bullets);
        // The second touch adds nothing: the 3 starting bullets plus 10 give 13, added only once.
        t.Touch(t.bullets);
        Assert.Equal(13, t.shoot.numBullets);
        Assert.Equal("13", t.shoot.textBullets.text);
        Assert.True(t.bullets.bonusAudio.isPlaying);
        // The pickup is still there 0.75 s after the touch and is gone after the next
        // quarter-second frame.
        Build.Play(0.75f);
        Assert.True(t.bullets);
        Host.Frame(0.25f);
        Assert.False(t.bullets);
    }

    [Fact]
    public void FireRatePickupRaisesTheRate()
    {
        TankScene t = Start();
        t.Touch(t.fireRate);
        Assert.Equal(2f, t.shoot.m_FireRate);
        Assert.Equal(2f, t.shoot.f_Slider.value);
    }

    [Fact]
    public void HealthPickupHeals()
    {
        TankScene t = Start();
        // Health is lowered first so that the 25-point heal from 50 to 75 is not hidden by the cap
        // of 100.
        t.health.m_CurrentHealth = 50;
        t.Touch(t.healt);
        Assert.Equal(75f, t.health.m_CurrentHealth);
        Assert.Equal(75f, t.health.h_Slider.value);
    }

    [Fact]
    public void SpeedPickupRaisesSpeedAndTurnSpeed()
    {
        TankScene t = Start();
        t.Touch(t.speed);
        Assert.Equal(22f, t.move.m_Speed);
        Assert.Equal(22f, t.move.m_TurnSpeed);
        Assert.Equal(22f, t.move.s_Slider.value);
    }

    [Fact]
    public void PickupsStopAtTheirCaps()
    {
        TankScene t = Start();
        // Each value is set just below its cap, so one pickup would pass it. Fire rate 4.5 stops
        // at 5, health 90 at 100 and speed 55 at 60, with turn speed following speed to 60.
        t.shoot.m_FireRate = 4.5f;
        t.health.m_CurrentHealth = 90;
        t.move.m_Speed = 55;
        t.Touch(t.fireRate);
        t.Touch(t.healt);
        t.Touch(t.speed);
        Assert.Equal(5f, t.shoot.f_Slider.value);
        Assert.Equal(100f, t.health.h_Slider.value);
        Assert.Equal(60f, t.move.s_Slider.value);
        Assert.Equal(60f, t.move.m_TurnSpeed);
    }

    [Fact]
    public void AxesDriveAndTurnTheTank()
    {
        TankScene t = Start();
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        Build.Play(1);
        // A full forward axis for one second moves the tank 12 units along z, so it drives at 12
        // units per second.
        Assert.Equal(12f, t.player.transform.position.z, 3);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        CrossPlatformInputManager.SetAxis("Horizontal", -1);
        Build.Play(1);
        Assert.Equal(12f, t.player.transform.position.z, 3);
        // A full left axis for one second leaves the position alone and turns forward to (-sin
        // 12°, 0, cos 12°), a 12° turn toward negative yaw.
        Assert.Equal(-Math.Sin(12 * Math.PI / 180), t.player.transform.forward.x, 3);
    }

    [Fact]
    public void FireLaunchesAShellFromTheFirePoint()
    {
        TankScene t = Start();
        GameObject shell = Shot(t);
        Assert.Equal(t.shoot.m_FireTransform.position, shell.transform.position);
        // The shell leaves straight along z at 20 units per second, and the bullet count drops
        // from 3 to 2.
        Assert.Equal(20f, shell.GetComponent<Rigidbody>().velocity.z);
        Assert.Equal("2", t.shoot.textBullets.text);
    }

    [Fact]
    public void FireWaitsForTheRateAndNeedsABullet()
    {
        TankScene t = Start();
        t.shoot.m_FireRate = 2;
        Shot(t);
        // Only 0.25 s after the shot, firing at rate 2 is refused and the count stays 2; after
        // another quarter second it goes through.
        t.shoot.Fire();
        Assert.Equal(2, t.shoot.numBullets);
        Host.Frame(0.25f);
        t.shoot.Fire();
        Assert.Equal(1, t.shoot.numBullets);
        // With no bullets left, firing does nothing even after the rate's wait has long passed.
        t.shoot.numBullets = 0;
        Build.Play(1);
        t.shoot.Fire();
        Assert.Equal(0, t.shoot.numBullets);
    }

    [Fact]
    public void ShellExplosionDamagesPushesAndGoes()
    {
        TankScene t = Start();
        GameObject shell = Shot(t);
        ParticleSystem particles = shell.GetComponentInChildren<ParticleSystem>();
        shell.transform.position = t.item.transform.position;
        // The tank stands 2.5 units behind the blast point; the hit takes its health from 100 to
        // 50 and pushes it toward -z.
        t.player.transform.position = t.item.transform.position - new Vector3(0, 0, 2.5f);
        Host.Trigger(shell.GetComponent<BoxCollider>(), t.item.GetComponent<BoxCollider>());
        Assert.False(shell);
        Assert.False(t.item);
        Assert.Equal(50f, t.health.h_Slider.value, 3);
        Assert.True(t.player.GetComponent<Rigidbody>().velocity.z < 0);
        // The sound is read from the destroyed shell's component. The particles are detached from
        // the shell, so they keep playing and are gone only after one more second.
        Assert.True(shell.GetComponent<AudioSource>().isPlaying);
        Assert.Null(particles.transform.parent);
        Assert.True(particles.isPlaying);
        Host.Frame(1);
        Assert.False(particles);
    }

    [Fact]
    public void ShellsFallOffToNothingAtTheRadiusKillATankAndExpire()
    {
        TankScene t = Start();
        GameObject shell = Shot(t);
        // Counting the firing frame, 2 s have passed and the shell still lives; the next
        // quarter-second frame removes it.
        Build.Play(1.75f);
        Assert.True(shell);
        Host.Frame(0.25f);
        Assert.False(shell);
        shell = Shot(t);
        shell.transform.position = new Vector3(5, 0, 0);
        // A blast at (5, 0, 0) leaves health at 100. Together with the 50 at 2.5 units above, this
        // shows the damage falling to nothing at that distance.
        Host.Trigger(shell.GetComponent<BoxCollider>(), t.item.GetComponent<BoxCollider>());
        Assert.Equal(100f, t.health.m_CurrentHealth);
        // One second passes so the fire rate allows the next shot.
        Build.Play(1);
        shell = Shot(t);
        shell.transform.position = t.player.transform.position;
        // A blast on the tank's own position destroys it.
        Host.Trigger(shell.GetComponent<BoxCollider>(), t.item.GetComponent<BoxCollider>());
        Assert.False(t.player);
    }

    [Fact]
    public void CannonTiltsADegreeAStepBetweenMinus30And0()
    {
        TankScene t = Start();
        CrossPlatformInputManager.SetAxis("Vertical Canon", 1);
        Host.Frame(0.25f);
        // One frame of full axis tilts the cannon by 1°. Ten seconds are enough to reach the -30°
        // limit and, with the axis reversed, to return to 0°.
        Assert.Equal(Quaternion.Euler(-1, 0, 0), t.cannon.transform.localRotation);
        Build.Play(10);
        Assert.Equal(Quaternion.Euler(-30, 0, 0), t.cannon.transform.localRotation);
        CrossPlatformInputManager.SetAxis("Vertical Canon", -1);
        Build.Play(10);
        Assert.Equal(Quaternion.Euler(0, 0, 0), t.cannon.transform.localRotation);
    }

    [Fact]
    public void EnemiesCheckInBobAndAreCollected()
    {
        TankScene t = Start();
        Assert.Equal(2, t.spawn.numEnemys);
        // Enemy 0 starts at z = 4; over 20 quarter-second frames it must reach about 3 and about
        // 5, a bob of roughly one unit each way.
        float low = 4, high = 4;
        for (int i = 0; i < 20; i++)
        {
            Host.Frame(0.25f);
            low = Math.Min(low, t.enemys[0].transform.position.z);
            high = Math.Max(high, t.enemys[0].transform.position.z);
        }
        Assert.InRange(low, 2.7f, 3f);
        Assert.InRange(high, 5f, 5.3f);
        // Touching an enemy lowers the count from 2 to 1 and plays its sound; the enemy is gone
        // one second later.
        t.Touch(t.enemys[0]);
        Assert.Equal(1, t.spawn.numEnemys);
        Assert.True(t.enemys[0].bonusAudio.isPlaying);
        Host.Frame(1);
        Assert.False(t.enemys[0]);
    }

    [Fact]
    public void CompassTurnsToTheNearestEnemyASecondAfterStart()
    {
        TankScene t = Start();
        Quaternion before = t.needle.transform.localRotation;
        // Start's frame plus 0.75 s makes one second with the needle unmoved; the next frame turns
        // it.
        Build.Play(0.75f);
        Assert.Equal(before, t.needle.transform.localRotation);
        Host.Frame(0.25f);
        Points(t.needle, t.enemys[0].transform.position);
    }

    [Fact]
    public void CompassCoversTheNegativeXSideAndKeepsStillWithNoEnemies()
    {
        TankScene t = Start();
        Build.Play(1);
        // Moving the enemy to negative x checks the wrap of negative bearings into the 180° to
        // 360° range.
        t.enemys[0].transform.position = new Vector3(-3, 0, 4);
        Build.Play(2);
        Points(t.needle, t.enemys[0].transform.position);
        Quaternion last = t.needle.transform.localRotation;
        // Once every enemy is destroyed, the needle keeps its last rotation.
        Array.ForEach(t.enemys, e => UnityEngine.Object.Destroy(e.gameObject));
        Build.Play(2);
        Assert.Equal(last, t.needle.transform.localRotation);
    }

    [Fact]
    public void TankPartsTakeTheColourOnTheirOwnMaterials()
    {
        TankScene t = Start();
        Assert.Equal(new Color(1, 0, 0), t.colors.cuerpo.GetComponent<Renderer>().material.color);
        t.colors.colchan = new Color(0, 0, 1);
        t.colors.Cheng();
        GameObject[] parts = { t.colors.oruga1, t.colors.oruga2, t.colors.cuerpo, t.colors.torret, t.colors.canon, t.colors.ruedas };
        foreach (GameObject part in parts)
        {
            Material m = part.GetComponent<Renderer>().material;
            Assert.Equal(t.colors.colchan, m.color);
            Assert.Equal(t.colors.colchan, m.GetColor("_EmissionColor"));
            // Exactly one part holds each material, so each part got its own material instead of
            // sharing one.
            Assert.Single(parts, p => p.GetComponent<Renderer>().material == m);
        }
    }

    [Fact]
    public void ItemsTakeTheWorldColour()
    {
        TankScene t = Start();
        Material m = t.item.GetComponent<Renderer>().material;
        Assert.Equal(t.spawn.wcolor, m.color);
        Assert.Equal(t.spawn.wcolor, m.GetColor("_EmissionColor"));
    }

    [Fact]
    public void ParticlesTakeTheWorldColour()
    {
        TankScene t = Start();
        Assert.Equal(t.spawn.wcolor, t.sparks.GetComponent<Renderer>().material.GetColor("_TintColor"));
    }

    [Fact]
    public void WithoutTheWorldColourItemsAndParticlesKeepTheirOwn()
    {
        // The scene is built without playing a frame so the flags are set before the colour
        // scripts first run.
        TankScene t = new TankScene();
        ColorItems items = t.item.GetComponent<ColorItems>();
        ColorPartic partic = t.item.GetComponent<ColorPartic>();
        items.worldcolor = partic.worldcolor = false;
        items.colchan = partic.colchan = new Color(1, 0, 1);
        Host.Frame(0.25f);
        Assert.Equal(items.colchan, t.item.GetComponent<Renderer>().material.color);
        Assert.Equal(partic.colchan, t.sparks.GetComponent<Renderer>().material.GetColor("_TintColor"));
    }

    [Fact]
    public void CounterEndsOnTermino()
    {
        TankScene t = Start();
        // Steps of 0.05 s catch the change: "99" is still shown after 4.9 s, "Termino" appears one
        // step later, and it stays for another second.
        Build.Play(4.9f, 0.05f);
        Assert.Equal("99", t.bonus.gold.text);
        Host.Frame(0.05f);
        Assert.Equal("Termino", t.bonus.gold.text);
        Build.Play(1, 0.05f);
        Assert.Equal("Termino", t.bonus.gold.text);
    }

    [Fact]
    public void EscapeOrTheButtonGoesBackToTheMenu()
    {
        TankScene t = Start();
        Assert.True(t.home.tomAudio.isPlaying);
        Host.Frame(0.25f, KeyCode.Escape);
        Assert.Equal("ZTANK/Scenes/Home", SceneManager.GetActiveScene().name);
        // Scene 1 is loaded first so the button is seen to bring back the menu, rather than
        // finding it already there.
        SceneManager.LoadScene(1);
        t.home.ReturnH();
        Assert.Equal("ZTANK/Scenes/Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SoundDefaultsOffInTheTankScriptsAndOnForTheMenu()
    {
        // The scene is built without Start, so no Sound key is stored: the pickup and enemy sounds
        // stay silent while the menu's tomAudio plays.
        TankScene t = new TankScene();
        Host.Frame(0.25f);
        t.Touch(t.bullets);
        t.Touch(t.enemys[0]);
        Assert.False(t.bullets.bonusAudio.isPlaying);
        Assert.False(t.enemys[0].bonusAudio.isPlaying);
        Assert.True(t.home.tomAudio.isPlaying);
    }
}
