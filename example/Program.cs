// The host's part: registers the game's three scenes, loads scene 0, then plays by commands typed one a
// line (wait S, click PATH, press PATH, release PATH, key NAME, show) until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Each pass splits the input into a command word and the rest, looks up the target first for the
// three pointer commands, runs the matching Engine call, then advances one frame after any pointer
// command whose target was found. Show prints one line for each active object that has something
// visible or sounding.
Scenes.Register();
Engine.LoadScene(0);
string line;
while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
{
    // At most two words come out, so a path or key name keeps any spaces that follow the first
    // word; a blank line gives no words and a null command, and prints nothing.
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    string command = words.FirstOrDefault(), argument = words.Length > 1 ? words[1] : "";
    bool pointed = command is "click" or "press" or "release";
    GameObject target = pointed ? Scenes.Find(argument) : null;
    // A pointer command that matches no object only prints, so Engine never gets a null target and
    // no frame runs.
    if (pointed && target == null)
        Console.WriteLine("no active object at " + argument);
    else if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        Engine.Step(seconds);
    else if (command == "click")
        Console.WriteLine(Engine.Click(target) ? "clicked " + argument : argument + " does not take the click");
    else if (command == "press")
        Engine.Press(target);
    else if (command == "release")
        Engine.Release(target);
    else if (command == "key" && Enum.TryParse(argument, out KeyCode key))
        Engine.PressKey(key);
    else if (command == "show")
        Show();
    else if (command != null)
        Console.WriteLine("commands: wait S, click PATH, press PATH, release PATH, key NAME, show");
    // A tap is handled inside a frame, so what its handlers destroy is gone before the next command.
    if (pointed && target != null)
        Engine.Frame();
}
if (Engine.QuitCalled)
    Console.WriteLine("The game quit.");

static void Show()
{
    foreach (GameObject shown in Engine.SceneObjects.Where(o => o.activeInHierarchy))
    {
        Text text = shown.GetComponent<Text>();
        Image image = shown.GetComponent<Image>();
        SpriteRenderer figure = shown.GetComponent<SpriteRenderer>();
        Button button = shown.GetComponent<Button>();
        Toggle toggle = shown.GetComponent<Toggle>();
        Renderer surface = shown.GetComponent<Renderer>();
        Animator animator = shown.GetComponent<Animator>();
        AudioSource audio = shown.GetComponent<AudioSource>();
        // An image short of full fill shows its fill as a percent, so 0.25 prints 25%. A plain
        // Renderer is listed only when there is no SpriteRenderer, because SpriteRenderer derives
        // from Renderer and would otherwise be listed twice.
        string[] parts =
        {
            text != null && text.enabled ? "text \"" + text.text.Replace("\n", " ") + "\"" : null,
            image != null && image.enabled ? "image " + (image.sprite?.name ?? "(none)") + (image.fillAmount < 1 ? " " + Mathf.RoundToInt(image.fillAmount * 100) + "%" : "") : null,
            figure != null && figure.enabled ? "sprite " + (figure.sprite?.name ?? "(none)") + " at " + (Vector2)shown.transform.position : null,
            button != null && button.enabled ? (button.interactable ? "button" : "button (not interactable)") : null,
            toggle != null && toggle.enabled ? "toggle " + (toggle.isOn ? "on" : "off") : null,
            surface != null && surface.enabled && figure == null ? "material " + (surface.sharedMaterial?.name ?? "(none)") : null,
            animator != null && animator.enabled && animator.flagsOn.Any() ? "animating " + string.Join(" ", animator.flagsOn) : null,
            audio != null && audio.isPlaying ? "plays " + (audio.clip?.name ?? "(none)") : null
        };
        if (parts.Any(p => p != null))
            Console.WriteLine(shown.name + ": " + string.Join(", ", parts.Where(p => p != null)));
    }
}
