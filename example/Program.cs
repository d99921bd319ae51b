// The example does Unity's part for the game: it builds the two scenes from the real scripts (Scenes.cs),
// loads "Main Menu" and runs frames as the commands typed on its input ask, until the input ends or the
// game quits. The commands are in the README.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads the console line by line, runs each line as one command, and stops at end of input or once
/// Engine reports that the game asked to quit. Key, click and slide each run one Engine.Frame of a
/// sixtieth of a second after acting. Wait runs as many frames as its seconds cover, and trigger
/// runs none but leaves the gamepad set for later frames. Click and Slide find an active object by
/// name and call its handler through reflection, building the method name from the object's name.
/// Show prints the active scene and a fragment for each known component of every active object.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/60 s, about 0.0167 s, so "wait 0.5" runs 0.5 / (1/60) = 30 frames.
    /// </summary>
    const float Frame = 1 / 60f;

    public static void Main()
    {
        // This is set before anything prints, so Show's interpolated floats use a dot as the
        // decimal point on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Start();
        Console.WriteLine("Main Menu is loaded. Commands: wait SECONDS, trigger LEFT RIGHT, key NAME, click NAME, slide NAME VALUE, show");
        string line;
        // QuitRequested is tested before each read, so a quit during one command ends the loop
        // without waiting for another line.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line);
        if (Engine.QuitRequested) Console.WriteLine("The game quit.");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0:
                // The count is rounded to whole frames: 0.01 s is 0.6 frames and runs one, while
                // 0.005 s is 0.3 and runs none. A quit partway through skips the remaining frames.
                for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.QuitRequested; i++) Engine.Frame(Frame);
                return;
            // The values stay set until the next trigger command. Gamepad.current exists only from
            // the first trigger on.
            case "trigger" when words.Length == 3 && Fraction(words[1], out float left) && Fraction(words[2], out float right):
                Gamepad.current ??= new Gamepad();
                Gamepad.current.leftTrigger.value = left;
                Gamepad.current.rightTrigger.value = right;
                return;
            // The name must match the KeyCode member's case exactly, so "escape" is refused.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && key != KeyCode.None:
                Engine.Press(key);
                Engine.Frame(Frame);
                return;
            case "click" when words.Length == 2:
                Click(words[1]);
                return;
            case "slide" when words.Length == 3 && Fraction(words[2], out float value):
                Slide(words[1], value);
                return;
            case "show" when words.Length == 1:
                Show();
                return;
        }
        // This is also reached when a case matches its word but fails its guard, such as "wait -1"
        // or "slide Music 2".
        Console.WriteLine($"Can't read \"{line}\". Commands: wait SECONDS, trigger LEFT RIGHT (0 to 1), key NAME (such as Escape), click NAME, slide NAME VALUE (0 to 1), show");
    }

    static bool Fraction(string word, out float value) =>
        float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0 && value <= 1;

    /// <summary>
    /// Inactive objects, such as children of an inactive parent, are skipped. Among equal names,
    /// the earliest in Engine.Objects wins.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    // Calls what the scene's Button would: OnButtonClick, or on a SoundButton OnButtonClickMusic, Sound or Main.
    static void Click(string name)
    {
        // GetMethod without binding flags finds only public methods. The SoundButton named Music
        // resolves to OnButtonClickMusic, and the first component that has a matching method wins.
        var handler = Find(name)?.GetComponents<MonoBehaviour>()
            .Select(b => (b, method: b.GetType().GetMethod(b is SoundButton ? "OnButtonClick" + name : "OnButtonClick")))
            .FirstOrDefault(h => h.method != null);
        if (handler?.method == null)
        {
            Console.WriteLine($"There is no button {name} to click here.");
            return;
        }
        handler.Value.method.Invoke(handler.Value.b, null);
        Engine.Frame(Frame);
    }

    // Moves the slider and calls its On Value Changed handler: SetMusicVolumeFromSlider, Sound or Main.
    static void Slide(string name, float value)
    {
        SoundButton button = Find(name)?.GetComponent<SoundButton>();
        if (button == null)
        {
            Console.WriteLine($"There is no slider {name} here.");
            return;
        }
        button.volumeSlider.value = value;
        // The slider is set first, so the handler called next finds the new value on it. "Sound"
        // maps to SetSoundVolumeFromSlider.
        typeof(SoundButton).GetMethod($"Set{name}VolumeFromSlider").Invoke(button, null);
        Engine.Frame(Frame);
    }

    static void Show()
    {
        Console.WriteLine($"{SceneManager.GetActiveScene().name}: time {Time.time:0.00} s, time scale {Time.timeScale}");
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
            Console.WriteLine($"  {o.name} at {o.transform.position}, scale {o.transform.localScale}"
                + string.Concat(o.GetComponents<Component>().Select(Describe)));
    }

    /// <summary>
    /// Gives one fragment per known component type and an empty string for any other. Sorting order
    /// and texture offset appear only when nonzero, with the offset tested on x alone. Reading
    /// material creates a Sprites/Default material if the renderer had none.
    /// </summary>
    static string Describe(Component component) => component switch
    {
        SpriteRenderer r => $"; sprite {r.sprite?.name ?? "none"}"
            + (r.sortingOrder != 0 ? $", order {r.sortingOrder}" : "")
            + (r.material.mainTextureOffset.x != 0 ? $", texture offset {r.material.mainTextureOffset}" : ""),
        Text t => $"; text \"{t.text}\"",
        Image i => $"; image {i.sprite?.name ?? "none"}",
        Slider s => $"; slider {s.value:0.00}",
        AudioSource a => $"; audio {a.clip?.name ?? "none"} at volume {a.volume:0.00}{(a.mute ? ", muted" : "")}",
        _ => "",
    };
}
