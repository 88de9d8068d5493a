using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scenes through the stand-in's frame loop, with the start's input lines.
/// </summary>
public abstract class Play
{
    static Play() => Game.Register();

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static void Start(string scene, params string[] lines)
    {
        Engine.Start(scene);
        Steps(lines);
    }

    protected static void Steps(params string[] lines) => Array.ForEach(lines, Game.Step);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// Looks, draws for the given frames, releases and lets the arrow fly.
    /// </summary>
    protected static void Shoot(int frames, string look = "") => Steps("1 " + look, frames + " Mouse0", "1", "40");

    /// <summary>
    /// Holds the spawned enemy still at a distance in front of the player.
    /// </summary>
    protected static GameObject HoldEnemy()
    {
        var enemy = Find("Enemy(Clone)");
        enemy.transform.position = new Vector3(0, 1, 8);
        enemy.GetComponent<NavMeshAgent>().speed = 0;
        return enemy;
    }

    protected static StringWriter Output()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        return output;
    }
}
