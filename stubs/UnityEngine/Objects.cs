// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and the built-in components the scripts touch (Renderer, Collider, Collider2D, Rigidbody,
// Animation, Camera, AudioSource). Scenes are not here: see Engine.cs for how a scene is filled and run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            return !IsNull(b) && ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }
        // Unity treats a destroyed object as null.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.activeSelf)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        readonly Transform t;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            t = (Transform)Attach(typeof(Transform));
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return active; } }
        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }

        // A scene object of this name that is active; when the scene has none of that name at all, a blank placeholder.
        public static GameObject Find(string name)
        {
            GameObject found = null;
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || go.name != name) continue;
                if (go.active) return go;
                found = go;
            }
            // A name that no scene object has gives a new blank object here; Unity's
            // GameObject.Find gives null for it and never creates an object.
            return found == null && !Engine.MadeByScripts.Contains(name) ? new GameObject(name) : null;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value)
            {
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awoken) mb.Awaken();
            }
            else
            {
                Engine.coroutines.RemoveAll(co => co.owner.gameObject == this);
            }
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        // Returns the attached component, attaching a new one when none is there, as the scene would have.
        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            // Unity's GetComponent gives null when no component of the type is attached; this stub
            // attaches a new one instead, so a lookup never comes back empty.
            return Attach(type);
        }

        public T AddComponent<T>() where T : Component { return (T)Attach(typeof(T)); }
        public Component AddComponent(Type componentType) { return Attach(componentType); }

        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                Engine.FillSerializedFields(mb);
                if (active && !Engine.loading) mb.Awaken();
            }
            return c;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options == SendMessageOptions.RequireReceiver); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject go;

        public override string name { get { return go.name; } set { go.name = value; } }
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }
        public Animation animation { get { return go.animation; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Awaken()
        {
            awoken = true;
            Engine.Invoke(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Transform : Component
    {
        Vector3 pos;
        Quaternion rot;

        // The stand-in scene has no parenting, so local and world values are the same.
        public Vector3 position { get { return pos; } set { pos = value; } }
        public Vector3 localPosition { get { return pos; } set { pos = value; } }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get { return rot; } set { rot = value; } }
        public Vector3 eulerAngles { get { return rot.euler; } }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        // A scene object is taken to be 100 x 100 units around its position.
        public Bounds bounds { get { return new Bounds(transform.position, new Vector3(100 * transform.localScale.x, 100 * transform.localScale.y, 0)); } }
    }

    public class PhysicMaterial
    {
        public float bounciness, staticFriction;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public PhysicMaterial material { get; } = new PhysicMaterial();
    }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class Collision { }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        // A force changes the velocity over this frame (unit mass).
        public void AddForce(Vector3 force) { velocity = velocity + force * Time.deltaTime; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    // Clips and their events are engine assets that are not here: Play records the clip; the host sends its events.
    public class Animation : Behaviour
    {
        internal string clip;

        public bool Play(string animation)
        {
            clip = animation;
            Engine.Print("[animation] " + name + " " + animation);
            // This is true for any name, even one with no clip, while Unity's Animation.Play
            // returns false when the clip can't be played.
            return true;
        }

        public void Stop() { clip = null; }
        public void Stop(string name) { if (clip == name) clip = null; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject cam = Engine.objects.FirstOrDefault(o => !o.destroyed && o.active && o.tag == "MainCamera");
                // Unity's Camera.main gives null when no enabled camera is tagged MainCamera; this
                // stub creates a tagged object and returns its Camera.
                if (cam == null)
                {
                    cam = new GameObject("Main Camera");
                    cam.tag = "MainCamera";
                }
                return cam.camera;
            }
        }

        // Screen and world coordinates are taken to be the same.
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0, 0, 1)); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // This becomes true even when clip is null; Unity plays nothing without a clip, and
            // its isPlaying stays false.
            isPlaying = true;
            Engine.Print("[audio] " + (clip ? clip.name : "(no clip)"));
        }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
}
