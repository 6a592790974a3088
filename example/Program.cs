/*
 * Reads commands from standard input one line at a time, carries each out against the scene
 * TutorialScene builds, runs the engine for the time the command returns (never less than one
 * frame), and prints the line with a one-line status. Do splits off the command word and drives
 * components directly: clicks invoke button listeners, and press, release, hover, leave and drop
 * send pointer or trigger messages by name. Mistakes in the input throw BadInput, whose message is
 * printed; any other exception is logged and the loop goes on. Status reads the scene's static
 * fields, and reads ArrowGenerator's private coroutine field through reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The host: builds the scene, then runs the player loop on standard input (see README).</summary>
public static class Program
{
    /// <summary>
    /// Reflection handle on ArrowGenerator's non-public coroutine field; Status reports arrows as
    /// "on" while its value is not null.
    /// </summary>
    private static readonly FieldInfo Generating =
        typeof(ArrowGenerator).GetField("ArrowGeneratorCoroutine", BindingFlags.Instance | BindingFlags.NonPublic);

    public static int Main()
    {
        // Makes float parsing in Number and the F1/F2/F3 formatting in Status use the invariant
        // format whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        TutorialScene.Build();
        // The first frame, shown before any input: every Start runs.
        EngineHost.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try
            {
                // A command that returns 0, such as click, still advances one frame through
                // Math.Max; "wait 2" returns 2 and runs two seconds.
                EngineHost.Run(Math.Max(Do(line), EngineHost.FrameTime));
            }
            catch (BadInput e)
            {
                Console.WriteLine(e.Message);
            }
            catch (Exception e)
            {
                // As in Unity, a script's exception is logged and the player goes on.
                Debug.LogError(e);
            }
            // Printed after errors too, so every non-blank, non-comment input line produces a
            // status line.
            Console.WriteLine(line + "  ->  " + Status());
        }
        return 0;
    }

    /// <summary>Carries out one command; returns the seconds to run after it.</summary>
    private static float Do(string line)
    {
        // At most two parts, so an argument may hold spaces, as in the menu label "Tutorial One".
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                return Number(arg);
            case "click":
                Click(arg);
                break;
            case "press":
                var pressed = Part<CardAnimator>(arg);
                // The button state is set before HandleClick so that code reading the mouse during
                // the click sees it held.
                EngineHost.SetMouseButton(0, true);
                // As the card's pointer-down hook.
                pressed.HandleClick();
                break;
            case "release":
                var released = Part<CardAnimator>(arg);
                EngineHost.SetMouseButton(0, false);
                released.SendMessage("OnPointerUp", new PointerEventData());
                break;
            case "hover":
            case "leave":
                string message = words[0] == "hover" ? "OnPointerEnter" : "OnPointerExit";
                Part<Transform>(arg).SendMessage(message, new PointerEventData());
                break;
            case "drop":
                // The appended space guarantees two elements, so a missing second name reaches
                // Part as an empty string instead of an index error.
                string[] pair = (arg + " ").Split(' ', 2);
                var card = Part<Collider>(pair[0]);
                var target = Part<Collider>(pair[1].Trim());
                if (!card.isActiveAndEnabled || !target.isActiveAndEnabled) throw new BadInput("no contact: collider off");
                // Physics tells the trigger first, while the card is still held, then the card.
                target.SendMessage("OnTriggerEnter", card);
                card.SendMessage("OnTriggerEnter", target);
                break;
            case "seek":
                if (!TutorialScene.SeekSlider.isActiveAndEnabled) throw new BadInput("the seek bar is not shown");
                TutorialScene.SeekSlider.value = Number(arg);
                break;
            case "key":
                // Case-insensitive, so "space" matches KeyCode.Space; the key is held for exactly
                // one step and released before the command's own frame runs.
                if (!Enum.TryParse(arg, true, out KeyCode key)) throw new BadInput("unknown key: " + arg);
                EngineHost.SetKey(key, true);
                EngineHost.Step();
                EngineHost.SetKey(key, false);
                break;
            case "resize":
                // With only one number, size[1] is empty and Number throws BadInput rather than
                // indexing past the array.
                string[] size = (arg + " ").Split(' ');
                EngineHost.SetScreenSize((int)Number(size[0]), (int)Number(size[1]));
                // Keeps the canvas at one unit per pixel of the new screen, as Build sized it.
                TutorialScene.Canvas.sizeDelta = new Vector2(Screen.width, Screen.height);
                break;
            default:
                throw new BadInput("unknown command: " + line);
        }
        return 0;
    }

    /// <summary>Clicks the button on the object of that name, else the side-menu button so labelled.</summary>
    private static void Click(string name)
    {
        // An object with that name and a Button wins; the side-menu labels are consulted only when
        // no such object exists.
        var button = TutorialScene.Find(name)?.GetComponent<Button>();
        foreach (var (label, menuButton) in MenuButtons())
        {
            // Only the first matching label is taken; later matches leave the button as it is.
            if (button == null && label.text == name) button = menuButton;
        }
        if (button == null) throw new BadInput("no button named " + name);
        // A button under an inactive object is reported rather than clicked.
        if (!button.isActiveAndEnabled) throw new BadInput(name + " is not shown");
        button.onClick.Invoke();
    }

    /// <summary>
    /// Video section buttons come first, then playable ones, each as its label paired with its
    /// button.
    /// </summary>
    private static IEnumerable<(TMP_Text, Button)> MenuButtons()
    {
        foreach (var b in TutorialScene.Sidemenu.VideoSectionButtons) yield return (b.sectionText, b.button);
        foreach (var b in TutorialScene.Sidemenu.PlayableSectionButtons) yield return (b.sectionText, b.button);
    }

    private static T Part<T>(string name) where T : Component
    {
        var found = TutorialScene.Find(name) ?? throw new BadInput("no object named " + name);
        // Find also returns inactive objects, so only click, drop and seek check whether the
        // target is shown.
        return found.GetComponent<T>() ?? throw new BadInput(name + " has no " + typeof(T).Name);
    }

    private static float Number(string text) =>
        float.TryParse(text, out float value) ? value : throw new BadInput("not a number: " + text);

    private static string Status()
    {
        var gm = TutorialScene.GameManager;
        var vp = TutorialScene.VideoPlayer;
        var director = TutorialScene.Director;
        var tips = TutorialScene.TutorialControls;
        var card = TutorialScene.Card;
        var lit = new List<string>();
        foreach (var (label, _) in MenuButtons())
        {
            // Expects a sibling of the label named "Highlight", as SectionButtonPrefab builds it;
            // a menu button without one would throw here.
            if (label.transform.parent.Find("Highlight").gameObject.activeSelf) lit.Add(label.text);
        }
        string video = vp.isPlaying ? "playing" : vp.isPrepared ? "paused" : "stopped";
        // "-" until the tutorial timeline has been launched; a root playable speed of 0 is
        // reported as paused.
        string timeline = !gm.launchedTimeline ? "-" : $"{gm.GetCurrentTimelineSection()}@{director.time:F2}"
            + (director.playableGraph.GetRootPlayable(0).GetSpeed() == 0 ? " paused" : "");
        string active = gm.ActiveInteractable == null ? "-" : gm.ActiveInteractable.InteractableSection.ToString();
        string hover = !tips.HoverablesAllowed ? "off"
            : tips.tooltipAnimator.GetBool("Show") ? $"on, tooltip \"{tips.tooltipText.text}\"" : "on";
        string arrows = (Generating.GetValue(ArrowGenerator.instance) != null ? "on" : "off")
            + (UnityEngine.Object.FindAnyObjectByType<Arrow>() != null ? ", flying" : "");
        // The card's place is its grandparent's and parent's names, for example "IraHand/1" while
        // it sits in the first slot.
        string place = card.transform.parent.parent.name + "/" + card.transform.parent.name
            + (card.CanBeMoved ? " movable" : "") + (card.IsReadyToMove() ? " held" : "");
        // Time is the frame count times the fixed frame time, so it counts the frame shown before
        // any input as well.
        return $"t={Time.frameCount * EngineHost.FrameTime:F2} state={gm.CurrentState} video={vp.time:F1}s {video}"
            + $" slider={TutorialScene.SeekSlider.value:F3} lit={(lit.Count == 0 ? "-" : string.Join("+", lit))}"
            + $" timeline={timeline} interactable={active} hover={hover} arrows={arrows} card={place}"
            + $" timeScale={Time.timeScale} vo={(gm.vo.isPlaying ? gm.vo.clip.name : "-")}";
    }

    /// <summary>
    /// Separates input mistakes, printed plainly, from script exceptions, which Main logs.
    /// </summary>
    private sealed class BadInput : Exception
    {
        public BadInput(string message) : base(message)
        {
        }
    }
}
