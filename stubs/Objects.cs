// A plain stand-in for the Unity engine's objects and components: only what the game's scripts and
// its host call. World positions and rotations are stored as they are set; a parent serves only
// activation and the search for children.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfValue = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeSelf; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            if (value && Engine.playing && activeInHierarchy)
                Engine.Awake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (Engine.playing && activeInHierarchy)
                Engine.Awake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's default, which leaves out components
        /// on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        /// <summary>
        /// Only the getter is overridden, so setting a component's name stores it apart and leaves
        /// the object's name as it is, unlike Unity, which renames the object.
        /// </summary>
        public override string name { get { return gameObject.name; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set
            {
                if (parentValue != null)
                    parentValue.children.Remove(this);
                parentValue = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
    }
}
