// A stand-in for the Unity engine: the running scene and the frames that the host plays through it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        public static string name;
        //the host's builder for each scene name
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static string nextScene;

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static void Load(string sceneName)
        {
            // The old scene's objects are dropped without any OnDestroy call, which Unity makes
            // when a scene unloads.
            objects.Clear();
            destroyed.Clear();
            nextScene = null;
            name = sceneName;
            builders[sceneName]();
        }

        public static void PlayFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Input.BeginFrame();

            //Start once before the first Update, scripts made meanwhile included
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (MonoBehaviour script in Scripts(objects[i]))
                {
                    if (script.started == false)
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
                }
            }
            int count = objects.Count;
            for (int i = 0; i < count; i++)
            {
                foreach (MonoBehaviour script in Scripts(objects[i]))
                {
                    Call(script, "Update");
                }
            }
            Physics.Step(deltaTime);

            foreach (GameObject obj in destroyed)
            {
                obj.transform.parent = null;
                objects.Remove(obj);
            }
            destroyed.Clear();

            if (nextScene != null)
            {
                Load(nextScene);
            }
        }

        internal static List<MonoBehaviour> Scripts(GameObject obj)
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (Component component in obj.components)
            {
                if (component is MonoBehaviour)
                {
                    scripts.Add((MonoBehaviour)component);
                }
            }
            return scripts;
        }

        //Unity calls a script's messages by name, private ones too
        internal static void Call(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(script, args);
            }
        }
    }

    public static class Application
    {
        //the scene changes at the end of the frame
        public static void LoadLevel(string name)
        {
            Scene.nextScene = name;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Input
    {
        //set by the host for the next frame
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        static bool wasHeld;
        static bool pressed;

        internal static void BeginFrame()
        {
            pressed = mouseHeld && wasHeld == false;
            wasHeld = mouseHeld;
        }

        public static bool GetMouseButton(int button)
        {
            // The button number is ignored, so every button reads as the one held mouse; Unity
            // tracks each button separately.
            return mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return pressed;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Camera : Component
    {
        public float orthographicSize;

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    //no sound device here: it records that it played
    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true from then on; in Unity it turns false when the clip ends.
            isPlaying = true;
        }
    }
}
