/*
 * Tests of the start menu, each driving a freshly built world through Person waits, taps and Back,
 * then checking what became tappable and what the log shows. Heard empties the log on every call,
 * so each check sees only what was written since the previous call. Timings are measured from the
 * start, where the intro plays, buttons pop and the menu music follows.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstStartPlaysTheIntroThenPopsTheButtonsThenTheMenuMusic()
    {
        // The intro is logged by the zero wait in Play's constructor, before any time passes.
        Assert.Contains("[sound] Music: intro", Heard());
        person.Wait(6.5f);
        // Tappable entries pair a name with a bracketed sprite, such as Play_up; the buttons are
        // missing at 6.5 seconds but present at 7.5.
        Assert.DoesNotContain("Play [Play_up]", person.Tappable());
        person.Wait(1);
        Assert.Contains("Play [Play_up]", person.Tappable());
        // Eleven seconds in total is enough for the menu music loop to have started.
        person.Wait(3.5f);
        Assert.Contains("[sound] Music: menu music (loop)", Heard());
    }

    [Fact]
    public void PlayPressedDuringTheIntroKeepsTheMenuMusicFromStarting()
    {
        // 7.6 seconds is after the buttons pop but before the menu music, so the loop must stay
        // off once play begins.
        person.Wait(7.6f);
        person.Tap("Play");
        person.Wait(5);
        Assert.Equal("Playground", GameManager.Instance.layouts.Find(l => l.gameObject.activeSelf).name);
        Assert.DoesNotContain("menu music", Heard());
    }

    [Fact]
    public void SoundsButtonSilencesTheGameAndShowsItIsOff()
    {
        person.Wait(8);
        person.Tap("Sounds");
        Assert.Contains("Sounds [Sounds_off_up]", person.Tappable());
        // Empties the log so the check after Play covers only the round.
        Heard();
        person.Tap("Play");
        person.Wait(4);
        Assert.DoesNotContain("[sound] Environment", Heard());
        person.Back();
        person.Wait(3);
        person.Tap("Sounds");
        Assert.Contains("Sounds [Sounds_on_up]", person.Tappable());
        // Purchase serves only as a button that clicks, showing that sounds are back on.
        person.Tap("Purchase");
        Assert.Contains("[sound] Environment: click", Heard());
    }

    [Fact]
    public void MusicButtonStopsTheMusicAndKeepsItOffUntilPressedAgain()
    {
        // Waits until the menu music is playing, so there is music to stop.
        person.Wait(11);
        person.Tap("Music");
        Assert.Contains("[sound] Music: stopped menu music", Heard());
        person.Tap("Play");
        person.Wait(4);
        Assert.DoesNotContain("shop music", Heard());
        // A bare tap leaves the task screen so that Pause is reachable.
        person.Tap();
        person.Tap("Pause");
        person.Wait(0.5f);
        // The shop music is held back from the round start until PauseMusic turns music on again.
        person.Tap("PauseMusic");
        Assert.Contains("shop music", Heard());
    }

    [Fact]
    public void AFlagChoosesTheLanguageOfTheNextRoundsVoice()
    {
        person.Wait(8);
        person.Tap("Language");
        person.Wait(0.5f);
        person.Tap("Russian");
        Assert.Equal("Russian", PlayerPrefs.GetString("Language"));
        person.Tap("Play");
        person.Wait(4);
        // The voice path takes its folder from the chosen language.
        Assert.Contains("[sound] Speech: Sounds/Russian/We have 5 things on the list", Heard());
    }

    [Fact]
    public void LinksOpenTheirPagesAndPurchaseIsNotPaid()
    {
        person.Wait(8);
        person.Tap("MoreGames");
        person.Tap("Developer");
        person.Tap("OtherApp");
        person.Tap("Purchase");
        string heard = Heard();
        Assert.Contains("[url] market://search?q=pub:Example+Publisher", heard);
        Assert.Contains("[url] http://www.developer.example/", heard);
        Assert.Contains("[url] market://details?id=com.example.kidsapp", heard);
        Assert.Contains("[billing] Purchase admob: not paid", heard);
    }

    [Fact]
    public void BackOnTheMenuQuits()
    {
        // Back right at the start sets Host.quit, as Application.Quit does in the stub.
        person.Back();
        Assert.True(Host.quit);
    }
}
