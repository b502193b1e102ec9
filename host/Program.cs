// The start: does Unity's part for the game scripts. It builds the scene, runs frames of fixed
// length as fast as the machine goes, takes one typed command a line and prints what the screen
// shows after each.
using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Show());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(Run(line) + Show());
        }
    }

    /// <summary>A fresh scene, after its first frame.</summary>
    public static void Start()
    {
        Engine.Unload();
        SceneManager.builder = Scene.Build;
        Scene.Build();
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += Engine.step) Engine.Frame();
    }

    static Ball Waiting() => Balls().FirstOrDefault(b => b.等待);

    public static Ball[] Balls() => GameObject.Find("主体").transform.Cast<Transform>().Select(t => t.GetComponent<Ball>()).ToArray();

    /// <summary>Runs one command; says what went wrong, or nothing.</summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(arg));
                return "";
            case "drop":
                float x = float.Parse(arg);
                for (int i = 0; i < 250 && Waiting() == null; i++) Engine.Frame();
                var ball = Waiting();
                if (ball == null) return "no ball is waiting to drop\n";
                var camera = Camera.main;
                Input.mousePosition = new Vector3(Screen.width / 2f + (x - camera.transform.position.x) * Screen.height / (2 * camera.orthographicSize), Screen.height * 0.9f);
                Input.held = true;
                for (int i = 0; i < 100 && Math.Abs(ball.transform.position.x - x) > 0.01f; i++) Engine.Frame();
                Input.held = false;
                Input.released = true;
                Engine.Frame();
                Input.released = false;
                return "";
            case "click":
                GameObject.Find("GM").SendMessage(arg);
                return "";
            case "type":
                GameObject.Find("激活码").GetComponent<Text>().text = arg;
                return "";
            default:
                return "commands: wait S, drop X, click METHOD, type TEXT, quit\n";
        }
    }

    /// <summary>The texts, animator states and balls on screen, and what the stand-ins logged since the last call.</summary>
    public static string Show()
    {
        var s = new StringBuilder();
        foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            if (g.GetComponent<Text>() is Text t && t.text != "") s.AppendLine($"{g.name}: {t.text}");
            if (g.GetComponent<TextMeshPro>() is TextMeshPro m && m.text != "") s.AppendLine($"{g.name}: {m.text}");
            if (g.GetComponent<Animator>() is Animator a && a.state != "") s.AppendLine($"{g.name} [{a.state}]");
        }
        foreach (var b in Balls())
            s.AppendLine($"ball {b.类型} at {(Vector2)b.transform.position}{(b.等待 ? " waiting" : "")}");
        foreach (var l in Engine.log) s.AppendLine(l);
        Engine.log.Clear();
        return s.ToString();
    }
}
