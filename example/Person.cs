/*
 * Drives the game as a scripted user, one text command at a time. Do echoes the trimmed line to
 * Host.Out, then dispatches on its first word to Tap, Drag, Wait, Back or Show. Each action moves
 * time forward through Wait, which calls Host.Frame in steps of FrameTime. Touches are held for at
 * least one frame before Release. Find and Tappable locate objects by name and collider, and both
 * use Shows to require the collider's middle to be inside the main camera's view. Show prints the
 * active layout and, on the playground, its prices, shopping list and trolley.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A person at the screen: taps, drags, waits, presses back and reads the screen, each as a line.
/// </summary>
public class Person
{
    /// <summary>
    /// Seconds per simulated frame, so Wait(1) runs 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    public void Do(string line)
    {
        // Empty entries are dropped, so runs of spaces don't create empty words; a blank line
        // yields no words and returns before anything is echoed.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Host.Out.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "tap":
                // The remaining words are rejoined with single spaces, so a name containing spaces
                // can be tapped; with no name, Tap hits the screen centre.
                Tap(words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null);
                break;
            // A drag needs exactly two names, so names with spaces can't be dragged; any other
            // word count falls through to the help text.
            case "drag" when words.Length == 3:
                Drag(words[1], words[2]);
                break;
            case "wait":
                // Invariant culture makes "0.5" parse the same on every locale; a non-number makes
                // float.Parse throw. With no argument, it waits one second.
                Wait(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1);
                break;
            case "back":
                Back();
                break;
            case "show":
                Show();
                break;
            default:
                Host.Out.WriteLine("commands: tap [NAME], drag NAME NAME, wait SECONDS, back, show");
                break;
        }
    }

    public void Back()
    {
        Host.Key(KeyCode.Escape);
        Wait(FrameTime);
    }

    public void Wait(float seconds)
    {
        // The frame count is round(seconds / FrameTime), but never less than 1. Wait(0) and
        // Wait(0.01) both run one frame, and Wait(0.1) runs 5.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++) Host.Frame(FrameTime);
    }

    /// <summary>
    /// Taps the named object where it shows, or the middle of the screen when no name is given.
    /// </summary>
    public bool Tap(string name = null)
    {
        // On a 1920 by 1080 screen, the point with no name is (960, 540); Find returns null for a
        // missing name, and then nothing is touched.
        Vector2? point = name == null ? new Vector2(Screen.width / 2f, Screen.height / 2f) : Find(name);
        if (point == null) return false;
        Host.Touch(point.Value);
        Wait(FrameTime);
        Release();
        return true;
    }

    public bool Drag(string from, string to)
    {
        Vector2? start = Find(from), end = Find(to);
        if (start == null || end == null) return false;
        // Eleven touches, from i = 0 to 10, step a tenth of the way each frame. The first is
        // exactly on start and the last exactly on end. From (0, 0) to (100, 50), step 3 touches
        // (30, 15).
        for (int i = 0; i <= 10; i++)
        {
            Host.Touch(start.Value + (end.Value - start.Value) * (i / 10f));
            Wait(FrameTime);
        }
        Release();
        return true;
    }

    void Release()
    {
        Host.Release();
        // Two frames after lifting give the release time to be handled before the next command.
        Wait(FrameTime * 2);
    }

    /// <summary>
    /// The screen point of the nearest object of that name that can be touched and shows.
    /// </summary>
    Vector2? Find(string name)
    {
        Collider2D found = null;
        foreach (Collider2D c in UnityEngine.Object.FindObjectsOfType<Collider2D>())
        {
            // Among visible colliders with this exact name, the one with the smallest world z
            // wins; on a tie, the first one found is kept.
            if (c.name == name && Shows(c) && (found == null || c.transform.position.z < found.transform.position.z))
            {
                found = c;
            }
        }
        if (found == null) Host.Out.WriteLine("nothing called " + name + " to touch on the screen");
        // WorldToScreenPoint gives pixels; assigning to Vector2 drops the depth.
        return found == null ? (Vector2?)null : Camera.main.WorldToScreenPoint(found.transform.position);
    }

    /// <summary>
    /// A collider that takes a touch at its middle, and the middle is on the screen.
    /// </summary>
    static bool Shows(Collider2D c)
    {
        Vector3 view = Camera.main.WorldToViewportPoint(c.transform.position);
        // The viewport test is strict, so an object whose middle lies exactly on a screen edge
        // doesn't count.
        return c.OverlapPoint(c.transform.position) && view.x > 0 && view.x < 1 && view.y > 0 && view.y < 1;
    }

    /// <summary>
    /// The names of the things on the screen that take a touch.
    /// </summary>
    public List<string> Tappable()
    {
        List<string> names = new List<string>();
        foreach (InputBase input in UnityEngine.Object.FindObjectsOfType<InputBase>())
        {
            if (Shows(input.GetComponent<Collider2D>()))
            {
                // A button also shows its current sprite name, as in "Sounds [Sounds_on_up]".
                names.Add(input is ButtonController button ? $"{input.name} [{button.GetComponent<SpriteRenderer>().sprite.name}]" : input.name);
            }
        }
        return names;
    }

    public void Show()
    {
        // The first layout whose own object is active is reported.
        BaseController layout = GameManager.Instance.layouts.Find(l => l.gameObject.activeSelf);
        Host.Out.WriteLine("layout: " + layout.name);
        if (layout is PlaygroundController play)
        {
            PayingController paying = PayingController.Instance;
            Host.Out.WriteLine($"state: {play.gameState}  speed: {play.gameSpeed}  characters: {play.dadController.state.animation} x{play.dadController.timeScale:0.##}");
            Host.Out.WriteLine($"price: {play.ScreenPriceMesh.text}  paid: {paying.payingGUIPayedMesh.text}  sign: {paying.payingSignMesh.text}  to pay: {paying.payingGUIPriceMesh.text}  percent: {play.PercentMesh.text}");
            List<string> list = new List<string>();
            for (int i = 0; i < play.taskGoodsList.Count; i++)
            {
                // Entries past the fifth are marked extra. For the first five, a dash with
                // positive x scale marks the item as in the trolley.
                list.Add(play.taskGoodsList[i].name + (i > 4 ? " (extra)" : play.taskDashesList[i].transform.localScale.x > 0 ? " (in trolley)" : ""));
            }
            Host.Out.WriteLine("list: " + string.Join(", ", list));
            Host.Out.WriteLine("trolley: " + string.Join(", ", TrolleyController.Instance.goodsInTrolley.ConvertAll(g => g.name)));
        }
        Host.Out.WriteLine("tappable: " + string.Join(", ", Tappable()));
    }
}
