// Stand-in for the Unity engine, which can't be had outside Unity: only the members that the game's
// scripts call, each doing its job in the plainest way. The host (a test or the example) plays the
// engine's part: it sets Time.deltaTime and sends Awake and Update with GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        // Returns min up to max - 1, as Unity's integer Range does.
        public static int Range(int min, int max)
        {
            return System.Random.Shared.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static string persistentDataPath = AppContext.BaseDirectory;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Object
    {
        // A new object with copies of the original's components and of its local position and scale.
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject();
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                    continue;
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            obj.transform.parent = null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the method of that name, public or not, on every component that has one.
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                if (m != null)
                    m.Invoke(c, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        private Transform _parent;
        private List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                    _parent.children.Remove(this);
                _parent = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
