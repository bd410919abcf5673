// The start: it does Unity's part for the scripts. It builds the level's scene in code, runs frames,
// takes typed commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Load must run first: it registers BuildLevel as build scene 0 and loads it, so every object
/// exists before Command or Print looks at it. Command turns one text line into held keys, pointer
/// presses or button clicks, and moves the game on only through Run, which calls Engine.Frame.
/// Shown and Visible decide what counts as on screen, and Print and the command lookups both use
/// them, so a hidden button can neither be listed nor clicked. BuildLevel takes the place of a
/// scene file and fills private serialized fields by reflection through Set and Reset.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Load();
        Print();
        string line;
        // The report is printed after every line, including rejected ones, and the loop ends when
        // ReadLine returns null at the end of input.
        while ((line = Console.ReadLine()) != null)
        {
            string said = Command(line);
            if (said != null)
                Console.WriteLine(said);
            Print();
        }
    }

    public static void Load()
    {
        // Each test calls Load, so the builder is added only while the list is empty; otherwise
        // every call would append another copy and scene 0 would not be the only level.
        if (SceneManager.buildSettings.Count == 0)
            SceneManager.buildSettings.Add(BuildLevel);
        // At 0.125 seconds a frame, 8 frames make one game second.
        Time.deltaTime = 0.125f;
        SceneManager.LoadScene(0);
    }

    // Runs one typed command; returns what it says when it does nothing, else null.
    public static string Command(string line)
    {
        // Splitting into at most two parts keeps the rest of the line as one argument, so "click
        // Skill 1" looks for the label "Skill 1".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1] : "";
        int frames;
        // A missing or non-numeric argument leaves frames at 0, so "d" alone holds the key for no
        // frames and only the release frame runs.
        int.TryParse(arg, out frames);

        switch (words[0])
        {
            case "w": case "a": case "s": case "d":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[0], true);
                Input.held.Add(key);
                Run(frames);
                Input.held.Remove(key);
                // The extra frame after the release lets Update see the key up; Engine.Frame runs
                // Update before it moves bodies, so a velocity that Update sets to zero moves
                // nothing in that frame.
                Run(1);
                return null;

            case "up": case "down": case "left": case "right":
                // BuildLevel names the pad objects after Direction, so the command word is the
                // object name; while ControlsPanel is inactive its children are not found and the
                // lookup gives null.
                DPadButton pad = Shown<DPadButton>().FirstOrDefault(b => b.gameObject.name == words[0]);
                if (pad == null)
                    return "the controls are hidden";
                pad.OnPointerDown(new PointerEventData());
                Run(frames);
                pad.OnPointerUp(new PointerEventData());
                Run(1);
                return null;

            case "click":
                Button button = Shown<Button>().FirstOrDefault(b => Label(b) == arg);
                if (button == null)
                    return "no shown button says " + arg;
                // A click calls the listeners at once and runs no frame, so whatever it starts
                // moves on only with a later command such as wait.
                button.onClick.Invoke();
                return null;

            case "wait":
                Run(frames);
                return null;
        }
        return "unknown command: " + line;
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    // What is shown: active in the hierarchy, with no UI group above it at alpha 0.
    public static List<T> Shown<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().Where(c => Visible(c.transform)).ToList();
    }

    static bool Visible(Transform t)
    {
        if (t == null)
            return true;
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        // The walk climbs from the component to the root, where a null parent counts as visible;
        // the Run button under a monster's UI group at alpha 0 is therefore hidden even though its
        // object is active.
        return (group == null || group.alpha > 0) && Visible(t.parent);
    }

    static string Label(Button button)
    {
        return button.GetComponentInChildren<Text>().text;
    }

    public static List<string> Buttons()
    {
        return Shown<Button>().Select(Label).ToList();
    }

    static void Print()
    {
        Console.WriteLine("state {0}, level {1}, turn {2}", Game.state, Data.level, Game.Get<Battle>().turn);
        Console.WriteLine("  sprites: " + string.Join(", ", Shown<SpriteRenderer>().Select(r =>
            string.Format("{0} ({1:0.0}, {2:0.0}) {3}", r.gameObject.name, r.transform.position.x, r.transform.position.y, r.sprite.name))));
        Console.WriteLine("  bars: " + string.Join(", ", Shown<Image>().Select(i => string.Format("{0} {1:0.00}", i.gameObject.name, i.fillAmount))));
        Console.WriteLine("  buttons: " + string.Join(", ", Buttons()));
        // Unlike the lines above, this one lists every canvas group on an active object, including
        // those at alpha 0.
        Console.WriteLine("  UI alpha: " + string.Join(", ", Object.FindObjectsOfType<CanvasGroup>().Select(g => string.Format("{0} {1:0.0}", g.gameObject.name, g.alpha))));
    }

    // Scene 0, the level: the objects and serialized fields that a scene file would hold.
    static void BuildLevel()
    {
        GameObject controls = new GameObject("Controls");
        controls.AddComponent<ControlsPanel>();
        // The lower-cased Direction names must match the words that Command accepts for the pad.
        foreach (Direction d in Enum.GetValues(typeof(Direction)))
            Set(Child(controls, d.ToString().ToLower()).AddComponent<DPadButton>(), "_direction", d);

        Reset(ButtonObject(null, "Action").AddComponent<ActionButton>());

        // The four wild skills are used twice: each wild monster gets its own pair, and the battle
        // panel gets all four and offers only those that Data reports as learned.
        MonsterAction[] wild = { Action("Bite", 5, 0), Action("Lick", 5, 5), Action("Claw", 20, 0), Action("Hug", 20, 20) };
        GameObject battle = new GameObject("Battle");
        GameObject panel = Child(battle, "Battle panel");
        ButtonUI[] buttons = new ButtonUI[4];
        for (int i = 0; i < buttons.Length; i++)
            buttons[i] = Reset(ButtonObject(panel, "Skill " + (i + 1)).AddComponent<ButtonUI>());
        Image timebar = Bar(panel, "Time bar");
        BattlePanel battlePanel = Set(panel.AddComponent<BattlePanel>(), "_buttons", buttons, "_skills", wild);
        Set(battle.AddComponent<Battle>(), "_panel", battlePanel, "_time", 2f, "_timebar", timebar);

        GameObject player = new GameObject("Player");
        player.tag = "Player";
        // The player's collider is not a trigger and keeps the default radius 0.5, so a monster's
        // trigger of radius 1 touches it when their centres are closer than 1.5, as at (2, 0)
        // against the Slime at (3, 0).
        player.AddComponent<Collider2D>();
        Monster monster = Set(player.AddComponent<Monster>(), "_healthUI", Bar(null, "Player health"),
            "_actions", new[] { Action("Punch", 10, 0), Action("Pet", 0, 10) });
        Set(player.AddComponent<Player>(), "_speed", 4f, "_rigidbody", player.AddComponent<Rigidbody2D>(), "_monster", monster);
        SpriteRenderer renderer = player.AddComponent<SpriteRenderer>();
        renderer.sprite = Sprite("Up");
        Set(player.AddComponent<SpriteManager>(), "_spriteRenderer", renderer, "_animator", player.AddComponent<Animator>(),
            "_upDefault", renderer.sprite, "_downDefault", Sprite("Down"), "_leftDefault", Sprite("Left"), "_righDefault", Sprite("Right"));

        Wild(0, "Slime", new Vector2(3, 0), new Vector2(2, 1), 30, 20, wild[0], wild[1]);
        Wild(1, "Wolf", new Vector2(-3, 0), new Vector2(-2, 1), 100, 100, wild[2], wild[3]);
    }

    static void Wild(int id, string name, Vector2 position, Vector2 battlePoint, float health, float wildness, params MonsterAction[] actions)
    {
        GameObject tame = new GameObject("Tame " + name);
        tame.transform.position = position;
        tame.AddComponent<SpriteRenderer>().sprite = Sprite("Tame " + name);
        Set(tame.AddComponent<MonsterTamed>(), "_id", id);

        GameObject o = new GameObject(name);
        o.transform.position = position;
        o.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        Collider2D trigger = o.AddComponent<Collider2D>();
        trigger.isTrigger = true;
        trigger.radius = 1;
        GameObject point = Child(o, name + " battle point");
        point.transform.position = battlePoint;
        GameObject ui = Child(o, name + " UI");
        CanvasGroup group = ui.AddComponent<CanvasGroup>();
        // Alpha 0 makes Visible hide the monster's bars and Run button while the object stays
        // active.
        group.alpha = 0;
        Monster monster = Set(o.AddComponent<Monster>(), "_maxHealth", health, "_maxWild", wildness,
            "_healthUI", Bar(ui, name + " health"), "_wildUI", Bar(ui, name + " wildness"), "_actions", actions);
        Enemy enemy = Set(o.AddComponent<Enemy>(), "_id", id, "_canvasGroup", group, "_monster", monster, "_battlePoint", point.transform);
        ButtonObject(ui, "Run").GetComponent<Button>().onClick.AddListener(enemy.Run);
    }

    /// <summary>
    /// Fields come as name and value pairs and must be exact private instance field names on the
    /// component's own type; for a name that GetField cannot find it gives null, and the SetValue
    /// call then throws.
    /// </summary>
    static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        return target;
    }

    // The editor's Reset, which wires a button's own Button and Text.
    static T Reset<T>(T target)
    {
        // The method is looked up on the static type T, so that type must declare a non-public
        // instance Reset.
        typeof(T).GetMethod("Reset", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
        return target;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
            o.transform.SetParent(parent.transform);
        return o;
    }

    static GameObject ButtonObject(GameObject parent, string text)
    {
        GameObject o = Child(parent, text);
        o.AddComponent<Button>();
        Child(o, "Text").AddComponent<Text>().text = text;
        return o;
    }

    static Image Bar(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Image>();
    }

    // Blank placeholder art, named.
    static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    static MonsterAction Action(string name, float attack, float warmth)
    {
        return new MonsterAction { name = name, attack = attack, warmth = warmth };
    }
}
