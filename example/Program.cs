// The host's part on the Unity stand-in: builds the scenes, reads typed commands, runs frames.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Returns the first object with this exact name, or null when none is in Engine.objects.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    /// <summary>
    /// The tag defaults to the name; only the exit passes its own tag, "nextlevel".
    /// </summary>
    static GameObject Thing(string name, float x, string tag = null) => new GameObject(name) { tag = tag ?? name, transform = { position = new Vector2(x, 0) } };

    static void Body<T>(string name, float x) where T : MonoBehaviour, new()
    {
        var o = Thing(name, x);
        // dynamic lets the same setup fill ctrl and zombiecontrol by field name; a script lacking
        // one of these members fails only at run time.
        dynamic s = o.AddComponent<T>();
        s.gangti = o.AddComponent<Rigidbody2D>();
        s.coll = o.AddComponent<Collider2D>();
        s.anim = o.AddComponent<Animator>();
        s.speed = 5f;
        s.jumpforce = 300f;
        // Bit 8 of the mask matches the ground's layer 8 set in Build, so the ground counts for
        // IsTouchingLayers.
        s.ground = new LayerMask(1 << 8);
        // Removing the dead-body template from Engine.objects keeps it out of frames, the listing
        // and Find.
        Engine.objects.Remove(s.deadbody = new GameObject("deadbody"));
        s.coll.contacts.Add(Find("ground"));
    }

    public static void Build(int index)
    {
        // Index 0 builds the menu; any other index, such as 2, builds this same level.
        if (index == 0)
        {
            new GameObject("eventsystem").AddComponent<EventSystem>();
            new GameObject("menu").AddComponent<mainmenu>().gameObject.AddComponent<initbutton>();
            new GameObject("Play");
            new GameObject("Quit");
        }
        else
        {
            Thing("ground", 0).layer = 8;
            Body<ctrl>("player", 3);
            Body<zombiecontrol>("zombie", 1);
            var camera = new GameObject("camera").AddComponent<follow>();
            camera.target = Find("player").transform;
            camera.smoothing = 0.1f;
            Thing("checkpoint", 8);
            Thing("apple", 10);
            Thing("trap", 12);
            Thing("exit", 20, "nextlevel");
        }
        new GameObject("music").AddComponent<AudioSource>().gameObject.AddComponent<audio>();
    }

    public static void Hold(string input, int frames)
    {
        // Only "right" and "left" move the axis; "jump" also holds the Jump button for every
        // frame.
        Input.axes["Horizontal"] = input == "right" ? 1 : input == "left" ? -1 : 0;
        if (input == "jump") Input.buttons.Add("Jump");
        for (int i = 0; i < frames; i++) Engine.Frame();
        Input.buttons.Clear();
    }

    public static void Main()
    {
        SceneManager.build = Build;
        SceneManager.LoadScene(0);
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
        {
            // The appended space makes w[1] always exist: "play" splits into "play" and an empty
            // word.
            var w = (line + " ").Split(' ');
            var menu = Find("menu")?.GetComponent<mainmenu>();
            switch (w[0])
            {
                case "play": menu?.PlayGame(); break;
                case "quit": menu?.QuitGame(); break;
                case "select":
                case "click": EventSystem.current.SetSelectedGameObject(Find(w[1])); break;
                // With two words the player touches: "touch apple" makes the player touch the
                // apple, and "touch ground zombie" makes the zombie touch the ground.
                case "touch": Engine.Touch(Find(w.Length > 3 ? w[2] : "player"), Find(w[1])); break;
            }
            // A missing or non-numeric count runs one frame; "right 30" holds right for 30.
            Hold(w[0], int.TryParse(w[1], out var n) ? n : 1);
            Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
            foreach (var o in Engine.objects)
                Console.WriteLine($"  {o.name} {o.transform.position}" + (o.GetComponent<Animator>() is { } a ? $" velocity {o.GetComponent<Rigidbody2D>().velocity} facing {o.transform.localScale.x} {string.Join(" ", a.values)}" : "") + (o.GetComponent<AudioSource>() is { } s ? " playing " + s.isPlaying : ""));
            if (SceneManager.GetActiveScene().buildIndex == 0) Console.WriteLine("  selected " + EventSystem.current.currentSelectedGameObject?.name);
        }
    }
}
