/*
 * Sets up a console-driven version of the bird game and reads it back as text. Build clears the
 * scene and creates every object with the tags, components and field links the game scripts look
 * up. It then runs one frame so each behaviour's Start has run. Main, or a test, then alternates
 * Play, which turns a command line into held keys, typed text or a button click followed by engine
 * frames, with Screen, which lists whatever is currently enabled. Play and Screen look up tagged
 * objects such as "bird" and "gameoverButton", so Build must run before either of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    static void Main()
    {
        Build();
        Console.WriteLine(Screen());
        string line;
        // The loop ends when ReadLine returns null at end of input; each command's screen is
        // printed after an echo of the command itself.
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine("-- " + line);
            Console.WriteLine(Screen());
        }
    }

    public static void Build()
    {
        Engine.NewScene();

        // The bird sits at the origin, and Screen lists only sprites within 10 units of it on each
        // axis.
        GameObject bird = Make("bird", "bird", 0, 0, "bird");
        birdScript birdScript = bird.AddComponent<birdScript>();
        birdScript.bird = bird;
        birdScript.speed = 0.5f;
        birdScript.backSpeed = 0.25f;
        birdScript.rotationSpeed = 3;
        birdScript.spriteRenderer = bird.GetComponent<SpriteRenderer>();
        birdScript.rigidBody = bird.AddComponent<Rigidbody>();
        bird.AddComponent<Boosting>();
        // Screen prints this image's fillAmount as a percentage instead of its name, so it shows
        // as "stamina: 100%" at the start.
        Make("stamina", "blue").AddComponent<Image>();

        // The timer and points texts have no tag and are reached only through the handler fields
        // set below.
        GameObject timer = Text("timer", null, "", true);
        GameObject points = Text("points", null, "0", true);
        Text("e text", "e text", "Press E to pick up the crate", false);
        Text("game over points", "gameoverPoints", "", false);
        Text("name prompt", "inputText", "Type your name, then press Enter", false);
        GameObject input = Make("name field", "input");
        // The name field and its image start disabled, so Screen leaves them out and a "type"
        // command has no field to fill until something enables them.
        input.AddComponent<TMP_InputField>().enabled = false;
        input.AddComponent<Image>().enabled = false;
        GameObject leaderboard = Make("leaderboard", "lb");
        leaderboard.AddComponent<LeaderboardManager>();
        // The ten rows are named "0" to "9" and parented to the leaderboard object; Screen shows
        // each one as, for example, "0: ---".
        for (int i = 0; i < 10; i++)
        {
            Text(i.ToString(), null, "---", true).transform.parent = leaderboard.transform;
        }
        Make("GAME OVER", "gameOverScreen").AddComponent<Image>().enabled = false;
        GameObject button = Make("Restart", "gameoverButton");
        button.AddComponent<Image>().enabled = false;
        // The Button is created first, handed to onClick.restartButton, then disabled, so a
        // "click" command does nothing and Screen shows no "(click)" until the button is enabled.
        button.AddComponent<onClick>().restartButton = button.AddComponent<Button>();
        button.GetComponent<Button>().enabled = false;

        GameObject handlerObject = Make("handler", "handler");
        handler handler = handlerObject.AddComponent<handler>();
        handler.txt = timer;
        handler.pointsObj = points;
        handler.startX = -20;
        handler.startY = -20;
        handler.endX = 20;
        handler.endY = 20;

        crateSpawner spawner = Make("Crates", "Crates").AddComponent<crateSpawner>();
        spawner.birdParent = bird;
        spawner.handlerParent = handlerObject;
        // Each template is taken out of the scene by MakePrefab, so FindObjectsOfType, Screen and
        // the trigger check never see it. Plain crates are worth 1 point and golden ones 3.
        spawner.crate1 = Crate("crate1", "crate", 1);
        spawner.crate2 = Crate("crate2", "crate", 1);
        spawner.crate3 = Crate("crate3", "crate", 1);
        spawner.goldenCrate1 = Crate("goldenCrate1", "golden crate", 3);
        spawner.goldenCrate2 = Crate("goldenCrate2", "golden crate", 3);
        spawner.goldenCrate3 = Crate("goldenCrate3", "golden crate", 3);

        GameObject nest = Make("Nest", "nest", 0, 8, "nest");
        nest.AddComponent<moving>();
        // Triggers fire when centre distance is below the sum of the radii, so a crate (0.5) meets
        // the nest (1.5) when their centres are closer than 2 units.
        nest.AddComponent<Collider2D>().radius = 1.5f;

        GameObject point = Make("point", "pointAnimation", 0, 0, "");
        pointAdded pointAdded = point.AddComponent<pointAdded>();
        pointAdded.point1 = new Sprite { name = "+1" };
        pointAdded.point3 = new Sprite { name = "+3" };
        // The point sprite's name is an empty string, but it still gets a renderer because only
        // null skips one; disabling it keeps it off the screen listing.
        point.GetComponent<SpriteRenderer>().enabled = false;

        foreach (Vector3 position in new[] { new Vector3(-12, 6, 0), new Vector3(5, -9, 0), new Vector3(14, 14, 0) })
        {
            GameObject cloud = Make("cloud", null, position.x, position.y, "cloud");
            cloudScript cloudScript = cloud.AddComponent<cloudScript>();
            cloudScript.cloud = cloud;
            cloudScript.handlerParent = handlerObject;
            cloudScript.bird = bird;
        }

        // This frame runs Start on every behaviour before the first Screen or Play.
        Engine.Frame();
    }

    /// <summary>
    /// Tag may be null. A null sprite means no SpriteRenderer, and any other value becomes the
    /// sprite's name, which is what Screen prints.
    /// </summary>
    static GameObject Make(string name, string tag, float x = 0, float y = 0, string sprite = null)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y, 0);
        if (sprite != null)
        {
            obj.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        }
        return obj;
    }

    static GameObject Text(string name, string tag, string text, bool shown)
    {
        GameObject obj = Make(name, tag);
        TMP_Text tmp = obj.AddComponent<TMP_Text>();
        tmp.text = text;
        tmp.enabled = shown;
        return obj;
    }

    /// <summary>
    /// The crate's own crateMoving.newCrate points back at the template; Instantiate later remaps
    /// that reference to the copy.
    /// </summary>
    static GameObject Crate(string name, string sprite, int points)
    {
        GameObject crate = Make(name, null, 0, 0, sprite);
        crateMoving crateMoving = crate.AddComponent<crateMoving>();
        crateMoving.newCrate = crate;
        crateMoving.points = points;
        crate.AddComponent<Collider2D>().radius = 0.5f;
        Engine.MakePrefab(crate);
        return crate;
    }

    /// <summary>
    /// Play accepts three command forms. "type ..." appends text to the enabled input fields and
    /// runs no frame. "click" presses the restart button if it is enabled, then runs one frame. Any
    /// other line is a list of held keys with an optional trailing frame count. For example, "space
    /// w 60" holds space and w for 60 frames, and "6060" runs 6060 frames with no keys held.
    /// </summary>
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.FirstOrDefault() == "type")
        {
            foreach (TMP_InputField field in Object.FindObjectsOfType<TMP_InputField>().Where(f => f.enabled))
            {
                // Words are rejoined with single spaces and appended straight onto any text
                // already in the field, with no separator.
                field.text += string.Join(" ", words.Skip(1));
            }
        }
        else if (words.FirstOrDefault() == "click")
        {
            Button button = GameObject.FindWithTag("gameoverButton").GetComponent<Button>();
            if (button.enabled)
            {
                button.onClick.Invoke();
            }
            Engine.Frame();
        }
        else
        {
            // Only the last word is read as the count. "w 3 a" holds w and a for one frame: the
            // "3" is dropped from the keys but does not count as frames.
            int frames = int.TryParse(words.LastOrDefault(), out int n) ? n : 1;
            // SetKeys marks keys not already held as "down", and the engine clears that set after
            // each frame, so GetKeyDown is true only in the first frame.
            Input.SetKeys(words.Where(word => !int.TryParse(word, out _)).ToArray());
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            // Every key is released after the command, so the next command starts with nothing
            // held and its keys count as newly pressed again.
            Input.SetKeys();
        }
    }

    /// <summary>
    /// Lines come out in a fixed order: enabled texts, then input fields with a trailing "_", then
    /// images, then sprites near the bird.
    /// </summary>
    public static string Screen()
    {
        var lines = new List<string>();
        foreach (TMP_Text text in Object.FindObjectsOfType<TMP_Text>().Where(t => t.enabled))
        {
            lines.Add(text.name + ": " + text.text);
        }
        foreach (TMP_InputField field in Object.FindObjectsOfType<TMP_InputField>().Where(f => f.enabled))
        {
            lines.Add(field.name + ": " + field.text + "_");
        }
        foreach (Image image in Object.FindObjectsOfType<Image>().Where(i => i.enabled))
        {
            Button button = image.GetComponent<Button>();
            // A fillAmount of 0.7 prints "stamina: 70%". Any other image prints as "[name]", with
            // " (click)" appended when an enabled Button sits on the same object.
            lines.Add(image.name == "stamina" ? $"stamina: {image.fillAmount * 100:0}%" : $"[{image.name}]" + (button != null && button.enabled ? " (click)" : ""));
        }
        Vector3 bird = GameObject.FindWithTag("bird").transform.position;
        foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.enabled))
        {
            Vector3 at = sprite.transform.position;
            // The bounds are inclusive, so a sprite exactly 10 units away on an axis is still
            // listed.
            if (Math.Abs(at.x - bird.x) <= 10 && Math.Abs(at.y - bird.y) <= 10)
            {
                lines.Add($"{sprite.sprite.name} ({at.x:0.0}, {at.y:0.0}) angle {sprite.transform.rotation.eulerAngles.z:0}");
            }
        }
        return string.Join(Environment.NewLine, lines);
    }
}
