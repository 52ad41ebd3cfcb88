/*
 * Drives the memory card scene through clicks and timed play, checking its shuffle, zoom, pair
 * judging, win flow and sound switch. Each test starts from a cleared host, empty PlayerPrefs and
 * build index 3. It then builds a CardScene and plays one frame so the scene's start code runs
 * before any click. Pick clicks a card and waits out the zoom and judging, so tests pick cards in
 * pairs. The stored keys Difi, Level and Sound steer the zoom time, level progress and sound.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The memory card scene as the start builds it, in the scene of build index 3.</summary>
public class CardTests
{
    public CardTests()
    {
        // Clearing the host and all PlayerPrefs keeps one test's objects and its stored Difi,
        // Level or Sound from leaking into the next.
        Host.Clear();
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(3);
    }

    static CardScene Start(int pairs = 2)
    {
        CardScene c = new CardScene(pairs);
        // One quarter-second frame lets the scene's start code run before a test clicks.
        Host.Frame(0.25f);
        return c;
    }

    /// <summary>Clicks a card and plays until the default zoom time is over and, for a second
    /// card, the pair is judged.</summary>
    static void Pick(CardScene c, int card)
    {
        Host.Click(c.cards[card]);
        Build.Play(3.25f);
    }

    /// <summary>
    /// Reads the sorting order of the card's sprite; the tests below see 8 on a shown or matched
    /// card and 7 on a card turned back.
    /// </summary>
    static int Order(GameObject card) { return card.GetComponentInChildren<SpriteRenderer>().sortingOrder; }

    [Fact]
    public void PlayARound()
    {
        CardScene c = Start(10);
        float[] places = c.cards.Select(x => x.transform.position.x).ToArray();
        // With 10 pairs there are 20 cards at x = 0..19. Sorted, the places match that range;
        // unsorted, they must not, which shows the deck was shuffled.
        Assert.Equal(Enumerable.Range(0, 20).Select(i => (float)i), places.OrderBy(x => x));
        Assert.NotEqual(Enumerable.Range(0, 20).Select(i => (float)i), places);
        Host.Click(c.cards[0]);
        Build.Play(0.75f);
        Assert.Same(c.cards[0].GetComponentInChildren<SpriteRenderer>().sprite, c.zoom.sprite);
        Assert.True(c.zoom.enabled);
        Assert.Equal(8, Order(c.cards[0]));
        Build.Play(2.5f);
        Assert.False(c.zoom.enabled);
        // Clicking the already chosen card again must not reopen the zoom.
        Host.Click(c.cards[0]);
        Build.Play(0.75f);
        Assert.False(c.zoom.enabled);
        // Cards 0 and 2 are not a pair here, so both go back to order 7 and no sound plays.
        Pick(c, 2);
        Assert.Equal(7, Order(c.cards[0]));
        Assert.Equal(7, Order(c.cards[2]));
        Assert.False(c.playing.GetComponent<AudioSource>().isPlaying);
        // Cards 0 and 1 form a pair: card 1 stays at order 8, card 0 stops taking clicks and the
        // match sound plays.
        Pick(c, 0);
        Pick(c, 1);
        Assert.Equal(8, Order(c.cards[1]));
        Assert.False(c.cards[0].GetComponentInChildren<BoxCollider2D>().enabled);
        Assert.True(c.playing.GetComponent<AudioSource>().isPlaying);
        Host.Click(c.cards[0]);
        Build.Play(0.75f);
        Assert.False(c.zoom.enabled);
    }

    [Theory]
    [InlineData(0, 2f)]
    [InlineData(2, 1f)]
    [InlineData(3, 0.5f)]
    public void ZoomClosesAfterTheDifficultysTime(int difi, float seconds)
    {
        // Case 0 leaves Difi unset, so the default time of 2 s applies; Difi 2 gives 1 s and Difi
        // 3 gives 0.5 s.
        if (difi > 0)
            PlayerPrefs.SetInt("Difi", difi);
        CardScene c = Start();
        Host.Click(c.cards[0]);
        // After the 0.75 s opening time plus the difficulty's time the zoom is still up; one more
        // quarter-second frame closes it.
        Build.Play(0.75f + seconds);
        Assert.True(c.zoom.enabled);
        Host.Frame(0.25f);
        Assert.False(c.zoom.enabled);
    }

    [Fact]
    public void WinningLoadsTheNextLevelFiveSecondsLater()
    {
        CardScene c = Start();
        // Rel is called twice so the win takes the next-level path; the replay test shows that a
        // single call replays instead.
        c.playing.Rel();
        c.playing.Rel();
        StringWriter output = new StringWriter();
        // The win message goes to the console, so standard output is captured before the last pair
        // is picked.
        Console.SetOut(output);
        Pick(c, 0);
        Pick(c, 1);
        Pick(c, 2);
        Pick(c, 3);
        Assert.Contains("FELICIDADES", output.ToString());
        Build.Play(5);
        // At 5 s the scene is still build index 3; only the next frame loads index 4 and stores
        // Level 4.
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Host.Frame(0.25f);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(4, PlayerPrefs.GetInt("Level", 1));
    }

    [Fact]
    public void ReplayReloadsTheSceneAndLevelOnlyGrows()
    {
        // A stored level of 9 is higher than the 4 that a win from index 3 would give, so it must
        // stay 9.
        PlayerPrefs.SetInt("Level", 9);
        CardScene c = Start();
        // With one Rel call, winning reloads build index 3 instead of advancing.
        c.playing.Rel();
        Pick(c, 0);
        Pick(c, 1);
        Pick(c, 2);
        Pick(c, 3);
        Build.Play(5.25f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(9, PlayerPrefs.GetInt("Level", 1));
    }

    [Fact]
    public void SoundSwitchTurnsTheSourceAndToggleOffAndOn()
    {
        CardScene c = Start();
        AudioSource audio = c.playing.GetComponent<AudioSource>();
        Assert.True(audio.enabled && c.toggle.isOn);
        // Son turns off both the audio source and the toggle, so a matched pair then plays
        // nothing.
        c.playing.Son();
        Assert.False(audio.enabled || c.toggle.isOn);
        Pick(c, 0);
        Pick(c, 1);
        Assert.False(audio.isPlaying);
        c.playing.Son();
        Assert.True(audio.enabled && c.toggle.isOn);
    }

    [Fact]
    public void StoredSoundOffStartsSilentUntilSwitched()
    {
        PlayerPrefs.SetInt("Sound", 0);
        CardScene c = Start();
        Assert.False(c.playing.GetComponent<AudioSource>().enabled || c.toggle.isOn);
        c.playing.Son();
        Assert.True(c.playing.GetComponent<AudioSource>().enabled && c.toggle.isOn);
    }
}
