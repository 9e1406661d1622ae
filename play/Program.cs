/*
 * Runs the game from standard input. Main builds and loads the scene once, prints a status line,
 * then feeds each line to Run until input ends. Run turns a command (press, hold, wait, click,
 * show) into held keys and frame steps through Engine, a UI button press, or a report on one
 * object, and prints Status after each command that succeeds. Status and Show find scene objects
 * only by the names DungeonScene gives them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start program: builds the game's scene and plays it from typed key commands, one a line,
/// printing a status line after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        StartGame();
        Console.WriteLine(Status());
        string line;
        // ReadLine returns null at the end of input, which ends the loop; there is no quit
        // command.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Fills the layer table, registers the scene builder (Player.EndGame reloads through it) and loads the scene.</summary>
    public static void StartGame()
    {
        DungeonScene.SetUpProject();
        Engine.RegisterScene(DungeonScene.Name, DungeonScene.Build);
        Engine.LoadScene(DungeonScene.Name);
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one, so blank lines and lines starting with # are skipped
        // without printing a status line.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // rest rejoins the words after the command with single spaces, for object names in click
        // and show; extra spaces inside a name are lost.
        string rest = string.Join(" ", words.Skip(1));
        KeyCode[] keys;
        int frames;
        switch (words[0])
        {
            case "press":
                // On a parse error the helpers print the reason and Run returns before Status, as
                // it does for an unknown command.
                if (!ParseKeys(words, out keys)) return;
                Press(keys);
                break;
            case "hold":
                // hold KEYS N keeps the keys down for N frames, then an empty Hold lets them all
                // up, with no extra frame after it.
                if (!ParseKeys(words, out keys) || !ParseFrames(words, 2, out frames)) return;
                Engine.Hold(keys);
                Engine.Frames(frames);
                Engine.Hold();
                break;
            case "wait":
                if (!ParseFrames(words, 1, out frames)) return;
                // wait N first lets every key up, then steps N frames.
                Engine.Hold();
                Engine.Frames(frames);
                break;
            case "click":
                // A missing object and one without a UI button both print the same message.
                UnityEngine.UI.Button button = GameObject.Find(rest)?.GetComponent<UnityEngine.UI.Button>();
                if (button == null)
                {
                    Console.WriteLine("no button named " + rest);
                    return;
                }
                button.onClick.Invoke();
                // One frame runs after the click, so its effects show in the status line.
                Engine.Frame();
                break;
            case "show":
                GameObject obj = GameObject.Find(rest);
                Console.WriteLine(obj == null ? "no active object named " + rest : Show(obj));
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return;
        }
        Console.WriteLine(Status());
    }

    /// <summary>The keys go down for one frame, then up for one, so that a next press reads as a new one.</summary>
    public static void Press(params KeyCode[] keys)
    {
        Engine.Hold(keys);
        Engine.Frame();
        Engine.Hold();
        Engine.Frame();
    }

    static bool ParseKeys(string[] words, out KeyCode[] keys)
    {
        keys = null;
        if (words.Length < 2)
        {
            Console.WriteLine("no key given");
            return false;
        }
        // Keys are joined with +, e.g. LeftArrow+X gives two keys. Each name must match a KeyCode
        // name exactly, case included, so Enum.Parse below never sees a number or an unknown name.
        string[] names = words[1].Split('+');
        string unknown = names.FirstOrDefault(n => !Enum.GetNames(typeof(KeyCode)).Contains(n));
        if (unknown != null)
        {
            Console.WriteLine("unknown key " + unknown);
            return false;
        }
        keys = names.Select(n => Enum.Parse<KeyCode>(n)).ToArray();
        return true;
    }

    static bool ParseFrames(string[] words, int index, out int frames)
    {
        frames = 0;
        // Needs a whole number of 0 or more at words[index]: hold reads the third word and wait
        // the second.
        if (words.Length <= index || !int.TryParse(words[index], out frames) || frames < 0)
        {
            Console.WriteLine("no frame count given");
            return false;
        }
        return true;
    }

    public static string Status()
    {
        GameObject player = GameObject.Find("Player");
        string where = player == null ? "none" :
            Format(player.transform.position) + " " + Utils.GetCurrentRoom(player) + " facing " + ArrowKeyMovement.current_direction;
        // Missing HUD texts print as -, while current_direction, cur_alt_weapon and god_mode are
        // static and are read without any object.
        return $"frame {Time.frameCount} time {Time.time:0.00} | player {where} | hearts {HudText("HeartText")} rupees {HudText("RupeeText")}" +
            $" keys {HudText("KeyText")} bombs {HudText("BombText")} carrots {HudText("CarrotText")}" +
            $" | alt weapon '{AltWeaponPicker.cur_alt_weapon}' sprite {GameObject.Find("AltWeaponImage")?.GetComponent<Image>().sprite?.name ?? "none"}" +
            $" | god mode {(GodModeManager.god_mode ? "on" : "off")}";
    }

    public static string Show(GameObject obj)
    {
        SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
        RectTransform rect = obj.GetComponent<RectTransform>();
        // Each collider is listed as enabled or disabled and as trigger or solid, so a horse level
        // enemy shows two boxes.
        string colliders = string.Join(", ", obj.GetComponents<Collider>().Select(c => (c.enabled ? "enabled " : "disabled ") + (c.isTrigger ? "trigger" : "solid")));
        return $"{obj.name}: position {Format(obj.transform.position)} {(obj.activeInHierarchy ? "active" : "inactive")} layer {LayerMask.LayerToName(obj.layer)}" +
            $" sprite {(sprite != null && sprite.sprite != null ? sprite.sprite.name : "none")} colliders [{colliders}]" +
            (rect != null ? $" anchored ({rect.anchoredPosition.x:0.00}, {rect.anchoredPosition.y:0.00})" : "") +
            $" children {obj.transform.childCount}";
    }

    static string HudText(string name)
    {
        Text text = GameObject.Find(name)?.GetComponent<Text>();
        return text == null ? "-" : text.text;
    }

    static string Format(Vector3 v)
    {
        return $"({v.x:0.00}, {v.y:0.00})";
    }
}
