// The start: does the engine's part, building each level as its scene would and playing it from standard input, a frame of 0.1 s a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// LoadScene calls this to build the scene, so it is set first.
Engine.build = Level.Build;
SceneManager.LoadScene(0);
string line;
while (!Application.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Key names match ignoring case; other words are dropped.
    Engine.Frame(0.1f, words.Select(w => Enum.TryParse(w, true, out KeyCode k) ? k : (KeyCode?)null).OfType<KeyCode>().ToArray());
    // Only the first "hit" counts, and its contact lands after the frame; a "hit" with no word
    // after it is ignored.
    int hit = Array.IndexOf(words, "hit");
    if (hit >= 0 && hit + 1 < words.Length)
    {
        Engine.Contact(Level.craft, new GameObject { tag = words[hit + 1] });
    }
    // A reload during the frame replaces the craft, so it is read again here.
    var c = Level.craft;
    Console.WriteLine($"t={Time.time:0.###} level={SceneManager.GetActiveScene().buildIndex} force={c.GetComponent<Rigidbody>().relativeForce} turn={c.transform.eulerAngles.z}"
        + $" sound={c.GetComponent<AudioSource>().clip?.name ?? "-"} motion={c.GetComponent<Motion>().enabled}"
        + $" particles={string.Join(",", Level.particles.Where(p => p.isPlaying).Select(p => p.name))} block={Level.block.transform.position}");
}

public static class Level
{
    public static GameObject craft, block;
    public static List<ParticleSystem> particles = new();

    public static void Build(int index)
    {
        craft = new GameObject { tag = "Player" };
        craft.AddComponent<Rigidbody>();
        craft.AddComponent<AudioSource>();
        // Build runs on every load, so the last craft's systems must not stay in this list.
        particles.Clear();
        foreach (var s in new MonoBehaviour[] { craft.AddComponent<Motion>(), craft.AddComponent<Obstacle>() })
        {
            // Each private clip or particle field gets an object named after the field, which is
            // the name the output prints.
            foreach (var f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (f.FieldType == typeof(AudioClip))
                {
                    f.SetValue(s, new AudioClip { name = f.Name });
                }
                else if (f.FieldType == typeof(ParticleSystem))
                {
                    var p = craft.AddComponent<ParticleSystem>();
                    p.name = f.Name;
                    particles.Add(p);
                    f.SetValue(s, p);
                }
            }
        }
        block = new GameObject();
        typeof(Oscillate).GetField("endPosition", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(block.AddComponent<Oscillate>(), new Vector3(0, 2, 0));
        new GameObject().AddComponent<Cheats>();
        new GameObject().AddComponent<Quit>();
    }
}
