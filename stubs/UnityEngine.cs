// Stand-in for Unity's engine (UnityEngine): not the engine, only the members this package calls,
// and the engine's part that the start needs. AddComponent runs the component's Awake; Engine.Frame
// moves the game clock on and runs Start once, then Update, of each live behaviour; Destroy runs
// OnDestroy. Like Unity, it calls these methods by name, private ones included, and logs an
// exception thrown from one of them instead of passing it on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
            // There are no scenes to load here, so every object outlives them already.
        }

        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            List<MonoBehaviour> destroyed = gameObject != null
                ? Engine.live.FindAll(b => b.gameObject == gameObject)
                : Engine.live.FindAll(b => b == obj);
            foreach (MonoBehaviour behaviour in destroyed)
            {
                Engine.live.Remove(behaviour);
                behaviour.Call("OnDestroy");
            }
        }
    }

    public class Transform : Object
    {
        public Transform parent;
    }

    public class GameObject : Object
    {
        public readonly string name;
        public readonly Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            Engine.live.Add(component);
            component.Call("Awake");
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) return;
            try
            {
                info.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    // The engine's player loop, played by the host: one call is one frame.
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

        public static void Frame(float seconds = 1f / 60)
        {
            Time.time += seconds;
            foreach (MonoBehaviour behaviour in live.ToArray())
            {
                if (!behaviour.started && live.Contains(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in live.ToArray())
            {
                if (behaviour.started && live.Contains(behaviour)) behaviour.Call("Update");
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }
}
