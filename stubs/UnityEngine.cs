// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members the
// game's scripts call, plus PlayerLoop, the part of the engine that loads a scene and runs its
// frames. No physics, rendering or input system.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {

        public string name;

        /// <summary>
        /// Copies a GameObject with its components and children. A copied component's reference
        /// to a part of the original points to the copy's part.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)original).Copy(copies);
            copy.name = original.name + "(Clone)";

            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object part && copies.ContainsKey(part))
                        {
                            field.SetValue(component, copies[part]);
                        }
                    }
                }
            }
            return copy;
        }

        /// <summary>
        /// Takes effect t seconds of game time later.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            PlayerLoop.Schedule(t, obj.Remove);
        }

        internal virtual void Remove() { }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object {

        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The first active object of the scene with this name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        /// <summary>
        /// The first active object of the scene with this tag, or null.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copies[this] = copy;
            copies[transform] = copy.transform;

            foreach (Component component in components.Skip(1))
            {
                Component part = (Component)component.Clone();
                part.gameObject = copy;
                copy.components.Add(part);
                copies[component] = part;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copies).transform.SetParent(copy.transform, true);
            }
            return copy;
        }

        /// <summary>
        /// Takes this object and its children out of the scene.
        /// </summary>
        internal override void Remove()
        {
            PlayerLoop.objects.Remove(this);

            foreach (Transform child in transform.children)
            {
                child.gameObject.Remove();
            }
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal override void Remove()
        {
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component {

        public Vector3 position;

        public Transform parent { get; private set; }

        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// The direct child with this name, or null.
        /// </summary>
        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        /// <summary>
        /// Unless worldPositionStays, the position relative to the parent is kept.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (!worldPositionStays)
            {
                position = position - (this.parent == null ? default : this.parent.position) + (parent == null ? default : parent.position);
            }
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class Behaviour : Component {

        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {

        /// <summary>
        /// Calls the method of that name, public or not, time seconds of game time later.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            PlayerLoop.Schedule(time, () => method.Invoke(this, null));
        }

        /// <summary>
        /// Writes to the engine's log.
        /// </summary>
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class MeshRenderer : Component {

        public bool enabled = true;
    }

    public enum RigidbodyConstraints {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component {

        public RigidbodyConstraints constraints;
    }

    public struct Vector3 {

        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public class Camera : Behaviour {

        /// <summary>
        /// The enabled camera of an active object tagged "MainCamera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                return PlayerLoop.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>
        /// A plain mapping: the position relative to the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position - transform.position;
        }
    }

    public class Canvas : Component { }

    public class SerializeField : Attribute { }

    public static class Application {

        public static int loadedLevel { get; internal set; }
    }

    public static class Resources {

        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// The asset held under that path, or null.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        /// <summary>
        /// Holds the object under that path as an asset; an asset is not part of the scene.
        /// </summary>
        public static void Add(string path, GameObject asset)
        {
            asset.Remove();
            assets[path] = asset;
        }
    }

    /// <summary>
    /// The engine's part: loading a scene and running its frames, at a fixed 1/60 s a frame.
    /// </summary>
    public static class PlayerLoop {

        internal static List<GameObject> objects = new List<GameObject>();

        static List<(double time, Action action)> scheduled = new List<(double, Action)>();

        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        static int frame;

        static double time { get { return frame / 60.0; } }

        /// <summary>
        /// Begins a new scene for that level: all objects dropped, time back to 0.
        /// </summary>
        public static void NewScene(int level)
        {
            objects.Clear();
            scheduled.Clear();
            started.Clear();
            frame = 0;
            Application.loadedLevel = level;
        }

        /// <summary>
        /// Runs one frame: Start once on each enabled MonoBehaviour of an active object before
        /// its first Update, then Update, then what Invoke and Destroy scheduled up to now.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Running().Where(b => started.Add(b)))
            {
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                Call(behaviour, "Update");
            }
            for (var due = Due(); due.action != null; due = Due())
            {
                scheduled.Remove(due);
                due.action();
            }
            frame++;
        }

        internal static void Schedule(float delay, Action action)
        {
            scheduled.Add((time + delay, action));
        }

        static (double time, Action action) Due()
        {
            return scheduled.Where(s => s.time <= time + 1e-9).OrderBy(s => s.time).FirstOrDefault();
        }

        static List<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        static void Call(MonoBehaviour behaviour, string methodName)
        {
            behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}
