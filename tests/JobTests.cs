/*
 * Checks the scripts on the host's layout by sending command lines to Program.Handle and reading
 * positions and states between frames. The tests cover the buttons' scene requests, the ball's
 * drag, release and swing, its launch on the third release and the spring's swing and pause. Each
 * test calls Program.Layout first because PlayerLoop.Reset clears the objects, coroutines and
 * input that the tests otherwise share.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    static Transform Find(string name) => GameObject.Find(name).transform;

    static void Press(string name)
    {
        // Converts world to screen at 50 pixels a unit around (400, 300). The ball at (1, 4) gives
        // "down 450 500", which lands on its centre.
        Vector3 p = Camera.main.WorldToScreenPoint(Find(name).position);
        Program.Handle($"down {(int)p.x} {(int)p.y}");
    }

    /// <summary>
    /// An empty line runs exactly one frame, so this samples the value after each of count frames.
    /// </summary>
    static float[] Frames(int count, System.Func<float> read) =>
        Enumerable.Range(0, count).Select(i => { Program.Handle(""); return read(); }).ToArray();

    static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.01f);

    [Fact]
    public void ButtonsAskForTheirScenes()
    {
        Program.Layout();
        Assert.EndsWith("scene Lycoris", Program.Handle("click StartButton"));
        Assert.EndsWith("scene WhatAreYouDoing", Program.Handle("click SceneButton"));
    }

    [Fact]
    public void YmoveDragsInRangeThenSwingsBackToItsRestLength()
    {
        Program.Layout();
        Transform ball = Find("Ball");
        // Screen (480, 500) is world (1.6, 4), 0.6 from the ball and outside its 0.5 radius. So no
        // object is pressed, and the drag must leave the ball where it was.
        Program.Handle("down 480 500");
        Program.Handle("move 500 520");
        Program.Handle("up");
        Assert.Equal("(1.00, 4.00, 0.00)", ball.position.ToString());
        Assert.False(ball.GetComponent<AudioSource>().isPlaying);

        // Screen (455, 505) is world (1.1, 4.1), about 0.14 from the ball's centre, so this press
        // hits it.
        Program.Handle("down 455 505");
        Assert.Equal("(1.00, 4.00, 0.00)", ball.position.ToString());
        Program.Handle("move 465 525");
        Program.Handle("move 455 705");
        Assert.Equal("(1.20, 4.40, 0.00)", ball.position.ToString());
        Program.Handle("up");
        Assert.True(ball.GetComponent<AudioSource>().isPlaying);

        Assert.Contains(Frames(50, () => ball.position.x), x => x < -0.1f);
        Program.Handle("wait 200");
        Near(4, ball.position.magnitude);
        Near(0, Vector3.Distance(ball.rotation * Vector3.up, ball.position.normalized));
    }

    [Fact]
    public void FireQianagoLaunchesFromTheThirdRelease()
    {
        Program.Layout();
        Transform ball = Find("Ball");
        for (int i = 0; i < 2; i++)
        {
            Press("Ball");
            Program.Handle("up");
            Program.Handle("wait 100");
        }
        Assert.True(ball.GetComponent<Ymove>().enabled);
        Assert.NotNull(GameObject.Find("String"));

        Press("Ball");
        Program.Handle("up");
        Program.Handle("");
        Assert.False(ball.GetComponent<Ymove>().enabled);
        Assert.Null(GameObject.Find("String"));
        Vector3 before = ball.position;
        Program.Handle("");
        Near(1.2f, ball.position.x - before.x);
        Near(2.4f, ball.position.y - before.y);
    }

    [Fact]
    public void SpringSwingsBackAcrossBottom1AndPausesWhileHeld()
    {
        Program.Layout();
        Transform spring = Find("Spring");
        Vector3 bottom = Find("Bottom1").position;
        // Screen (150, 300) is world (-5, 0), the spring's own position, so the press hits it. The
        // move to (175, 250) drags toward world (-4.5, -1).
        Program.Handle("down 150 300");
        Program.Handle("move 175 250");
        Program.Handle("up");
        float released = Vector3.Distance(spring.position, bottom);
        Assert.Contains(Frames(10, () => Vector3.Distance(spring.position, bottom)), d => d > released + 0.2f);
        Assert.Contains(Frames(30, () => spring.position.x), x => x < bottom.x);

        Press("Spring");
        Vector3 held = spring.position;
        Program.Handle("wait 20");
        Assert.Equal(held, spring.position);
        Program.Handle("up");
        Program.Handle("");
        Assert.NotEqual(held, spring.position);
    }
}
