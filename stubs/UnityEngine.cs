// Stand-in for the Unity engine, the host of these scripts, which is not rebuilt here: only the
// parts that the scripts, the example and the tests call, so that they run in plain .NET.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool destroyed;

        /// <summary>The truth test: false for null or destroyed.</summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        /// <summary>Destroys obj now: it tests false, and a game object leaves its parent.</summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject) gameObject.transform.parent = null;
        }

        /// <summary>Copies original, with a fresh component of each of its component types, as a child of parent.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components)
            {
                copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            copy.transform.parent = parent;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method of that name, private too, on each component that has it, as Unity delivers Start and Update.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToList())
            {
                component.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default
    }

    /// <summary>
    /// Stands in for the device's on-screen keyboard: it opens at once, and the user types one line of standard input
    /// when its status is first asked for, then is done; at the end of input the user cancels.
    /// </summary>
    public class TouchScreenKeyboard
    {
        public enum Status
        {
            Visible,
            Done,
            Canceled
        }

        private Status current = Status.Visible;
        public string text;

        public Status status
        {
            get
            {
                if (current == Status.Visible)
                {
                    string line = Console.ReadLine();
                    current = line == null ? Status.Canceled : Status.Done;
                    text = line ?? text;
                }
                return current;
            }
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) =>
            new TouchScreenKeyboard { text = text };
    }
}

namespace UnityEngine.UI
{
}
