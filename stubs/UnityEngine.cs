// Stand-in for the Unity engine (a host program, not rebuilt): the members the game's scripts call, and the host's part in Engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// This Object has no == overload, so a destroyed object is not equal to null here, unlike in
    /// Unity. Callers can only tell it apart through b_destroyed.
    /// </summary>
    public class Object
    {
        static int s_next_id;
        int i_id = ++s_next_id;
        string s_name;
        internal bool b_destroyed;

        public virtual string name { get { return s_name; } set { s_name = value; } }

        public int GetInstanceID()
        {
            return i_id;
        }

        /// <summary>
        /// Copies the object (or a component's object) with its children and components; fields that
        /// point inside the copied hierarchy point at the copies. Returns the copy of _original.
        /// </summary>
        public static Object Instantiate(Object _original)
        {
            // Unlike Unity, this copies every instance field, private ones included, and not only
            // serialized fields. The copy also keeps the original's name, where Unity adds
            // "(Clone)".
            Component o_comp = _original as Component;
            GameObject go_orig = (o_comp != null) ? o_comp.gameObject : (GameObject)_original;
            Dictionary<Object, Object> d_copies = new Dictionary<Object, Object>();
            GameObject go_copy = Copy(go_orig, null, d_copies);
            go_copy.transform.localPosition = go_orig.transform.position;

            foreach (KeyValuePair<Object, Object> pair in d_copies)
            {
                if (pair.Key is Transform || pair.Key is GameObject)
                {
                    continue;
                }

                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo o_field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        o_field.SetValue(pair.Value, MapCopy(o_field.GetValue(pair.Key), d_copies));
                    }
                }
            }

            foreach (Object o_copy in d_copies.Values)
            {
                if (o_copy is MonoBehaviour)
                {
                    Engine.Call(o_copy, "Awake");
                }
            }

            return d_copies[_original];
        }

        static GameObject Copy(GameObject _orig, Transform _parent, Dictionary<Object, Object> _copies)
        {
            GameObject go_copy = new GameObject(_orig.name);
            go_copy.SetActive(_orig.activeSelf);
            go_copy.transform.parent = _parent;
            go_copy.transform.localPosition = _orig.transform.localPosition;
            go_copy.transform.localScale = _orig.transform.localScale;
            go_copy.transform.eulerAngles = _orig.transform.eulerAngles;
            _copies[_orig] = go_copy;
            _copies[_orig.transform] = go_copy.transform;

            foreach (Component o_comp in _orig.list_components)
            {
                if (!(o_comp is Transform))
                {
                    _copies[o_comp] = go_copy.Attach((Component)Activator.CreateInstance(o_comp.GetType()));
                }
            }

            foreach (Transform o_child in _orig.transform.list_children)
            {
                Copy(o_child.gameObject, go_copy.transform, _copies);
            }

            return go_copy;
        }

        static object MapCopy(object _value, Dictionary<Object, Object> _copies)
        {
            Object o_value = _value as Object;
            if (o_value != null && _copies.ContainsKey(o_value))
            {
                return _copies[o_value];
            }

            Object[] o_array = _value as Object[];
            if (o_array == null)
            {
                return _value;
            }

            Array o_new_array = Array.CreateInstance(o_array.GetType().GetElementType(), o_array.Length);
            for (int i = 0; i < o_array.Length; i++)
            {
                o_new_array.SetValue(MapCopy(o_array[i], _copies), i);
            }

            return o_new_array;
        }

        /// <summary>
        /// Removes a component from its object, or an object with its children from the scene.
        /// </summary>
        public static void Destroy(Object _obj)
        {
            // Destruction happens at once here. Unity delays it to the end of the frame, so here
            // the object is gone before the caller's next line.
            if (_obj == null || _obj.b_destroyed)
            {
                return;
            }

            _obj.b_destroyed = true;
            GameObject go = _obj as GameObject;
            if (go == null)
            {
                ((Component)_obj).gameObject.list_components.Remove((Component)_obj);
                return;
            }

            foreach (Transform o_child in go.transform.list_children.ToArray())
            {
                Destroy(o_child.gameObject);
            }

            foreach (Component o_comp in go.list_components)
            {
                o_comp.b_destroyed = true;
            }

            go.transform.parent = null;
            Engine.list_objects.Remove(go);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> list_components = new List<Component>();
        bool b_active = true;

        public Transform transform { get; private set; }
        public bool activeSelf { get { return b_active; } }
        public bool activeInHierarchy { get { return b_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string _name)
        {
            name = _name;
            transform = Attach(new Transform());
            Engine.list_objects.Add(this);
        }

        internal T Attach<T>(T _comp) where T : Component
        {
            _comp.gameObject = this;
            list_components.Add(_comp);
            return _comp;
        }

        public void SetActive(bool _active)
        {
            b_active = _active;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component o_comp in list_components)
            {
                if (o_comp is T)
                {
                    return o_comp as T;
                }
            }

            return null;
        }

        /// <summary>
        /// The constructor runs, then Awake at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T o_comp = Attach(new T());
            // Awake runs even when the object is inactive, unlike Unity, which waits until the
            // object becomes active.
            Engine.Call(o_comp, "Awake");
            return o_comp;
        }

        /// <summary>
        /// Calls the method by name on every component that has it, private ones included.
        /// </summary>
        public void SendMessage(string _method)
        {
            // If no component has the method, nothing happens. Unity logs an error about a missing
            // receiver in that case.
            foreach (Component o_comp in list_components.ToArray())
            {
                Engine.Call(o_comp, _method);
            }
        }
    }

    public class Component : Object
    {
        internal bool b_started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Components of active objects, this one and every one below it.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> list_found = new List<T>();
            if (gameObject.activeInHierarchy)
            {
                foreach (Component o_comp in gameObject.list_components)
                {
                    if (o_comp is T)
                    {
                        list_found.Add(o_comp as T);
                    }
                }

                foreach (Transform o_child in transform.list_children)
                {
                    list_found.AddRange(o_child.GetComponentsInChildren<T>());
                }
            }

            return list_found.ToArray();
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string _method, float _seconds)
        {
            Engine.list_timers.Add(new Engine.Timer { o_target = this, s_method = _method, f_due = Engine.f_time + _seconds, f_every = -1 });
        }

        public void InvokeRepeating(string _method, float _first, float _every)
        {
            Engine.list_timers.Add(new Engine.Timer { o_target = this, s_method = _method, f_due = Engine.f_time + _first, f_every = _every });
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// position is the parent's position plus localPosition (no rotation or scale).
    /// </summary>
    public class Transform : Component
    {
        Transform o_parent;
        internal List<Transform> list_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return (o_parent == null) ? localPosition : o_parent.position + localPosition; }
            set { localPosition = (o_parent == null) ? value : value - o_parent.position; }
        }

        /// <summary>
        /// A new parent keeps the object's position.
        /// </summary>
        public Transform parent
        {
            get { return o_parent; }
            set
            {
                Vector3 v_position = position;
                if (o_parent != null)
                {
                    o_parent.list_children.Remove(this);
                }

                o_parent = value;
                if (o_parent != null)
                {
                    o_parent.list_children.Add(this);
                }

                position = v_position;
            }
        }

        /// <summary>
        /// Find checks only direct children by exact name. Unity also accepts a path with "/"
        /// separators.
        /// </summary>
        public Transform Find(string _name)
        {
            foreach (Transform o_child in list_children)
            {
                if (o_child.name == _name)
                {
                    return o_child;
                }
            }

            return null;
        }

        public Transform FindChild(string _name)
        {
            return Find(_name);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        }

        public static Vector3 operator -(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> d_values = new Dictionary<string, object>();

        public static int GetInt(string _key, int _default = 0)
        {
            return HasKey(_key) ? (int)d_values[_key] : _default;
        }

        public static void SetInt(string _key, int _value)
        {
            d_values[_key] = _value;
        }

        public static string GetString(string _key, string _default = "")
        {
            return HasKey(_key) ? (string)d_values[_key] : _default;
        }

        public static void SetString(string _key, string _value)
        {
            d_values[_key] = _value;
        }

        public static bool HasKey(string _key)
        {
            return d_values.ContainsKey(_key);
        }

        public static void DeleteKey(string _key)
        {
            d_values.Remove(_key);
        }

        public static void DeleteAll()
        {
            d_values.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Destroys every object of the scene now loaded, then builds the named scene with what the
        /// host registered in Engine.scenes.
        /// </summary>
        public static void LoadLevel(string _name)
        {
            // The old scene is destroyed and the new one built within this call. In Unity,
            // LoadLevel takes effect only after the current frame.
            foreach (GameObject go in Engine.list_objects.ToArray())
            {
                Object.Destroy(go);
            }

            // A name with no registered builder still becomes loadedLevelName and leaves an empty
            // scene, where Unity gives an error.
            loadedLevelName = _name;
            if (Engine.scenes.ContainsKey(_name))
            {
                Engine.scenes[_name]();
            }
        }
    }

    public enum KeyCode { A, F, S, F8, F9, F10 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode _key)
        {
            return Engine.list_keys.Contains(_key);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }

        public static void LogError(object _message)
        {
            Console.WriteLine("Error: " + _message);
        }
    }

    /// <summary>
    /// The host's part: scenes, frames, Invoke timers and keys.
    /// </summary>
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour o_target;
            public string s_method;
            public float f_due;
            public float f_every;
        }

        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> list_objects = new List<GameObject>();
        internal static List<Timer> list_timers = new List<Timer>();
        internal static List<KeyCode> list_keys = new List<KeyCode>();
        internal static float f_time;

        /// <summary>
        /// A new run: no objects, timers, saved prefs or scenes.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in list_objects.ToArray())
            {
                Object.Destroy(go);
            }

            list_timers.Clear();
            list_keys.Clear();
            scenes.Clear();
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = string.Empty;
        }

        /// <summary>
        /// The key is down for the next frame.
        /// </summary>
        public static void PressKey(KeyCode _key)
        {
            list_keys.Add(_key);
        }

        /// <summary>
        /// One frame: Start for behaviours new to it, Update for the others, then the timers due.
        /// </summary>
        public static void RunFrame(float _seconds)
        {
            Time.deltaTime = _seconds;
            f_time += _seconds;

            List<MonoBehaviour> list_running = new List<MonoBehaviour>();
            foreach (GameObject go in list_objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component o_comp in go.list_components)
                    {
                        if (o_comp is MonoBehaviour)
                        {
                            list_running.Add((MonoBehaviour)o_comp);
                        }
                    }
                }
            }

            foreach (MonoBehaviour o_behaviour in list_running)
            {
                if (!o_behaviour.b_started && !o_behaviour.b_destroyed)
                {
                    o_behaviour.b_started = true;
                    Call(o_behaviour, "Start");
                }
            }

            foreach (MonoBehaviour o_behaviour in list_running)
            {
                if (!o_behaviour.b_destroyed)
                {
                    Call(o_behaviour, "Update");
                }
            }

            foreach (Timer o_timer in list_timers.ToArray())
            {
                if (o_timer.o_target.b_destroyed)
                {
                    list_timers.Remove(o_timer);
                }
                else if (o_timer.f_due <= f_time + 0.0001f)
                {
                    if (o_timer.f_every < 0)
                    {
                        list_timers.Remove(o_timer);
                    }

                    o_timer.f_due += o_timer.f_every;
                    Call(o_timer.o_target, o_timer.s_method);
                }
            }

            list_keys.Clear();
        }

        /// <summary>
        /// Calls a method with no parameters by name, private ones included; does nothing when there
        /// is none.
        /// </summary>
        internal static void Call(object _target, string _method)
        {
            for (Type t = _target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo o_method = t.GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (o_method != null)
                {
                    o_method.Invoke(_target, null);
                    return;
                }
            }
        }
    }
}
