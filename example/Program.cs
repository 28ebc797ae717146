// The host's part, played by Unity's editor and player: builds the scenes on the stand-in in
// stubs/UnityEngine.cs, joins the scripts' fields, reads typed commands and runs frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    static GameObject Thing(string name, string tag, float x) => new GameObject(name) { tag = tag, transform = { position = new Vector2(x, 0) } };

    static void Body<T>(string name, float x, GameObject ground, GameObject deadbody) where T : MonoBehaviour, new()
    {
        var o = Thing(name, name, x);
        dynamic s = o.AddComponent<T>();
        s.gangti = o.AddComponent<Rigidbody2D>();
        s.coll = o.AddComponent<Collider2D>();
        s.anim = o.AddComponent<Animator>();
        s.speed = s.jumpforce = 300f;
        s.ground = new LayerMask { value = 1 << ground.layer };
        s.deadbody = deadbody;
        s.coll.contacts.Add(ground);
    }

    public static void Build(int index)
    {
        if (index == 0)
        {
            new GameObject("eventsystem").AddComponent<EventSystem>();
            Thing("menu", null, 0).AddComponent<mainmenu>().gameObject.AddComponent<initbutton>();
            new GameObject("Play");
            new GameObject("Quit");
        }
        else
        {
            var ground = Thing("ground", "ground", 0);
            ground.layer = 8;
            var deadbody = new GameObject("deadbody");
            Engine.objects.Remove(deadbody);
            Body<ctrl>("player", 3, ground, deadbody);
            Body<zombiecontrol>("zombie", 1, ground, deadbody);
            var camera = new GameObject("camera").AddComponent<follow>();
            camera.target = Find("player").transform;
            camera.smoothing = 0.1f;
            Thing("checkpoint", "checkpoint", 8);
            Thing("apple", "apple", 10);
            Thing("trap", "trap", 12);
            Thing("exit", "nextlevel", 20);
        }
        new GameObject("music").AddComponent<AudioSource>().gameObject.AddComponent<audio>();
    }

    public static void Hold(string input, int frames)
    {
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
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
            switch (w[0])
            {
                case "play": Find("menu")?.GetComponent<mainmenu>().PlayGame(); break;
                case "quit": Find("menu")?.GetComponent<mainmenu>().QuitGame(); break;
                case "select": EventSystem.current.SetSelectedGameObject(Find(w[1])); break;
                case "click": EventSystem.current.SetSelectedGameObject(null); break;
                case "touch": Engine.Touch(Find(w.Length > 3 ? w[2] : "player"), Find(w[1])); break;
            }
            Hold(w[0], int.TryParse(w[1], out var n) ? n : 1);
            Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
            foreach (var o in Engine.objects)
                Console.WriteLine($"  {o.name} {o.transform.position}" + (o.GetComponent<Animator>() is { } a ? $" velocity {(Vector3)o.GetComponent<Rigidbody2D>().velocity} facing {o.transform.localScale.x} {string.Join(" ", a.values)}" : "") + (o.GetComponent<AudioSource>() is { } s ? " playing " + s.isPlaying : ""));
            if (SceneManager.GetActiveScene().buildIndex == 0) Console.WriteLine("  selected " + EventSystem.current.currentSelectedGameObject?.name);
        }
    }
}
