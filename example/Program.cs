// Plays the host's part in the engine's place: lays out in code the objects that the scripts sit on,
// as a scene in the editor would, and drives the player loop from lines of input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Layout();
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Handle(line));
    }

    static GameObject Make(string name, float x, float y)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    public static void Layout()
    {
        PlayerLoop.Reset();
        Make("StartButton", 0, 0).AddComponent<Button>().gameObject.AddComponent<SwitchStart>();
        Make("SceneButton", 0, 0).AddComponent<Button>().gameObject.AddComponent<SwitchScence>();
        var ball = Make("Ball", 1, 4);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<Ymove>().targetObject = Make("Bottom", 0, 0).transform;
        ball.AddComponent<FireQianago>().child = Make("String", 0, 2);
        Make("Bottom1", -6, -4);
        var spring = Make("Spring", -5, 0);
        spring.AddComponent<Rigidbody2D>();
        spring.AddComponent<CircleCollider2D>();
        spring.AddComponent<test>();
        PlayerLoop.Frame();
    }

    /// <summary>
    /// click NAME, wait N, down X Y, move X Y, up; any other line runs one frame.
    /// </summary>
    public static string Handle(string line)
    {
        string[] words = line.Split(' ');
        int frames = 1;
        switch (words[0])
        {
            case "click": GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke(); frames = 0; break;
            case "wait": frames = int.Parse(words[1]); break;
            case "down": Input.Press(float.Parse(words[1]), float.Parse(words[2])); break;
            case "move": Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); break;
            case "up": Input.Release(); break;
        }
        for (int i = 0; i < frames; i++)
            PlayerLoop.Frame();
        Transform ball = GameObject.Find("Ball").transform;
        return $"ball {ball.position} facing {ball.rotation * Vector3.up} sound {ball.GetComponent<AudioSource>().isPlaying}"
            + $" string {GameObject.Find("String") != null} spring {GameObject.Find("Spring").transform.position} scene {SceneManager.loaded}";
    }
}
