// Stand-in for the Unity engine, which no registry serves and these machines can't run: only the members the
// game's scripts call, plus the engine's part of running a scene (SceneManagement.Scene). It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class HideInInspector : Attribute { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public float resumeAt; }
        readonly List<Routine> routines = new List<Routine>();

        // Runs the routine at once up to its first yield.
        public void StartCoroutine(IEnumerator body)
        {
            Routine routine = new Routine { body = body };
            routines.Add(routine);
            Step(routine);
        }

        public void StopAllCoroutines() { routines.Clear(); }

        // Once a frame: `yield return null` resumes on the next frame, WaitForSeconds once its scaled time is over.
        internal void ResumeCoroutines()
        {
            foreach (Routine routine in routines.ToArray())
                if (routines.Contains(routine) && Time.time >= routine.resumeAt)
                    Step(routine);
        }

        void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                    routines.Remove(routine);
                else
                    routine.resumeAt = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
            }
            catch (Exception e)
            {
                routines.Remove(routine);
                Debug.Report(e, GetType().Name + " coroutine");
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        // Every clip played, in order; a disabled source plays nothing.
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip clip)
        {
            if (enabled)
                played.Add(clip);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

        public override string ToString() { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
    }

    public static class RenderSettings
    {
        public static float fogDensity;
        public static Color fogColor;
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        internal static float time;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        internal static void Report(Exception e, string where) { Log($"{e.GetType().Name}: {e.Message} (in {where})"); }
    }

    // Kept in a small file in the working folder, so a later run sees what an earlier one set.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            return File.Exists(file)
                ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static int GetInt(string key) { return Read().TryGetValue(key, out int value) ? value : 0; }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; }
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    // The engine's part: wakes and starts the scene's scripts, then runs frames. An exception thrown in a script is
    // written out and the other scripts go on.
    public class Scene
    {
        const float frameTime = 0.02f;
        readonly List<GameObject> objects = new List<GameObject>();

        public GameObject Add(string name)
        {
            GameObject gameObject = new GameObject(name);
            objects.Add(gameObject);
            return gameObject;
        }

        // Awake on every script in the order the scene lists them, then Start on each.
        public void Load()
        {
            Call("Awake");
            Call("Start");
        }

        // Scaled time moves on a fixed step, Update runs on every script, then coroutines resume.
        public void Frame()
        {
            Time.time += frameTime * Time.timeScale;
            Call("Update");
            foreach (MonoBehaviour script in Scripts())
                script.ResumeCoroutines();
        }

        List<MonoBehaviour> Scripts() { return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

        void Call(string method)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                try
                {
                    script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
                catch (Exception e)
                {
                    Debug.Report(e, script.GetType().Name + "." + method);
                }
            }
        }
    }
}
