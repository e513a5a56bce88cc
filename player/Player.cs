// The console player: does the host's part for the game's scripts. It builds each scene from the
// game's real classes (Scenes.cs), runs frames of game time, takes one typed command a line and
// prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.UI;

public static partial class Player
{
    public static void Main(string[] args) => Run(Console.In, args);

    /// <summary>--data DIR sets the persistent data folder; --desktop WxH the desktop's resolution
    /// (1920x1080 when absent); --demo builds the demo's data.</summary>
    public static void Run(TextReader input, params string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int data = Array.IndexOf(args, "--data");
        Application.persistentDataPath = data >= 0 ? args[data + 1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cats-player");
        int desktop = Array.IndexOf(args, "--desktop");
        int[] size = (desktop >= 0 ? args[desktop + 1] : "1920x1080").Split('x').Select(int.Parse).ToArray();
        Host.desktop = new Resolution { width = size[0], height = size[1] };
        demo = args.Contains("--demo");
        Host.scenes["FirstScreen"] = FirstScreen;
        Host.scenes["Title"] = Title;
        Host.scenes["LevelSelect"] = LevelSelect;
        Host.scenes["Gameplay"] = Gameplay;
        Host.scenes["Victory"] = Victory;
        Host.Start("FirstScreen");
        Frame();
        for (string line; !Host.quit && (line = input.ReadLine()) != null;)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            if (w[0] == "quit") break;
            Command(w[0], w.Skip(1).ToArray(), w.Length > 1 ? line.Trim().Substring(w[0].Length).Trim() : "");
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Command(string verb, string[] a, string name)
    {
        switch (verb)
        {
            case "wait": for (int i = (int)Math.Round(Number(a[0]) * Host.FramesPerSecond); i > 0 && !Host.quit; i--) Frame(); break;
            case "key": Host.keyDown = true; Host.escapeDown = name == "escape"; Frame(); break;
            case "click": Click(name); break;
            case "rightclick": Press(1); break;
            case "hover": Hover(name, true); break;
            case "leave": Hover(name, false); break;
            case "slide": Slide(a); break;
            case "mouse": Host.pointer = new Vector2(Number(a[0]), Number(a[1])); Frame(); break;
            case "drag": Drag(Number(a[0]), Number(a[1])); break;
            case "scroll": Host.scroll = Number(a[0]); Frame(); break;
            case "resize": Screen.SetResolution((int)Number(a[0]), (int)Number(a[1]), FullScreenMode.Windowed, 60); Frame(); break;
            case "show": Show(); break;
            default: Console.WriteLine("[unknown command] " + verb); break;
        }
    }

    /// <summary>One frame; a change of the cursor prints as it happens.</summary>
    static void Frame()
    {
        Texture2D cursor = Cursor.texture;
        Host.Frame();
        if (Cursor.texture != cursor) Console.WriteLine("[cursor] " + Cursor.texture?.name);
    }

    static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Console.WriteLine("[not found] " + name);
        return g;
    }

    /// <summary>The left or right button goes down for one frame and up on the next.</summary>
    static void Press(int button)
    {
        Host.buttonDown[button] = true;
        Frame();
        Host.buttonUp[button] = true;
        Frame();
    }

    /// <summary>A button runs its wiring if it is interactable; a world object gets OnMouseDown under the pointer.</summary>
    static void Click(string name)
    {
        GameObject g = Find(name);
        if (g == null) return;
        Button button = g.GetComponent<Button>();
        if (button == null)
        {
            Host.pointer = Camera.main.WorldToScreenPoint(g.transform.position);
            Host.input = () => Host.MouseDown(g);
        }
        else if (button.interactable) Host.input = () => button.onClick.Invoke();
        else Console.WriteLine("[not interactable] " + name);
        Press(0);
    }

    static void Hover(string name, bool enter)
    {
        EventTrigger trigger = Find(name)?.GetComponent<EventTrigger>();
        if (trigger != null) Host.input = () => (enter ? trigger.pointerEnter : trigger.pointerExit).Invoke();
        Frame();
    }

    static void Slide(string[] a)
    {
        Slider slider = Find(a[0])?.GetComponent<Slider>();
        if (slider != null) Host.input = () => slider.value = Number(a[1]);
        Frame();
    }

    /// <summary>Press at the pointer, move to x y, release: the scene's drag action gets started, performed, then neither.</summary>
    static void Drag(float x, float y)
    {
        CameraDrag drag = UnityEngine.Object.FindObjectOfType<CameraDrag>();
        void Step(Action before, InputAction.CallbackContext ctx)
        {
            before();
            if (drag != null) Host.input = () => drag.OnDrag(ctx);
            Frame();
        }
        Step(() => Host.buttonDown[0] = true, new InputAction.CallbackContext { started = true });
        Step(() => Host.pointer = new Vector2(x, y), new InputAction.CallbackContext { performed = true });
        Step(() => Host.buttonUp[0] = true, new InputAction.CallbackContext());
    }

    /// <summary>The sprite unless it is the object's own placeholder, the fill below 1, and a stencil test.</summary>
    static string Picture(Image i, string own)
    {
        if (i == null) return "";
        float stencil = i.materialForRendering.GetFloat("_StencilComp");
        return (i.sprite != null && i.sprite.name == own ? "" : ": " + (i.sprite?.name ?? "none")) + (i.fillAmount < 1 ? $" fill {i.fillAmount:0.00}" : "")
            + (stencil != 0 ? $" stencil {(CompareFunction)stencil}" : "");
    }

    static void Show()
    {
        Console.WriteLine("scene " + Host.activeScene);
        foreach (GameObject g in Host.Active())
            foreach (Component c in g.GetComponents<Component>())
                switch (c)
                {
                    case TextMeshProUGUI t when t.text != "":
                        Console.WriteLine($"text {g.name}: {t.text}" + (t.fontSize != 36 || t.fontStyle != FontStyles.Normal ? $" ({t.fontSize} {t.fontStyle})" : ""));
                        break;
                    case Button b: Console.WriteLine($"button {g.name}" + Picture(b.image, g.name) + (b.interactable ? "" : " (not interactable)")); break;
                    case Image i when g.GetComponent<Button>() == null: Console.WriteLine($"image {g.name}" + Picture(i, null)); break;
                    case Slider s: Console.WriteLine($"slider {g.name}: {s.value:0.00}"); break;
                    case SpriteRenderer r: Console.WriteLine($"sprite {g.name}: {r.sprite?.name} at {(Vector2)r.transform.position}" + (r.flipY ? " flipped" : "")); break;
                    case Animator an when an.lastTrigger != null: Console.WriteLine($"anim {g.name}: {an.lastTrigger}"); break;
                    case AudioSource s when s.isPlaying && !s.loop: Console.WriteLine($"sound {g.name}: {s.clip?.name} pitch {s.pitch:0.00} volume {s.volume:0.00}"); break;
                }
        Camera cam = Camera.main;
        if (cam != null) Console.WriteLine($"camera {(Vector2)cam.transform.position} size {cam.orthographicSize:0.00}");
        AudioSource music = AudioManager.instance?.Music;
        if (music != null) Console.WriteLine($"music {music.clip?.name} volume {music.volume:0.00} " + (music.isPlaying ? "playing" : "stopped"));
        Console.WriteLine($"window {Screen.width}x{Screen.height} {Screen.fullScreenMode}");
        Console.WriteLine("cursor " + Cursor.texture?.name);
    }
}
