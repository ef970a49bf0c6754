// Stand-in for Unity's UnityEngine.GameObject: a named, tagged object of the world that holds
// components and can be switched on and off.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;

        /// <summary>
        /// Inactive while it or any of its parents is.
        /// </summary>
        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                Engine.Awaken(this);
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children
                .Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// During play a new script is awakened at once, if its object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T {gameObject = this};
            components.Add(component);
            if (component is MonoBehaviour)
                Engine.Awaken(this);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.Active.FirstOrDefault(o => o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Active.FirstOrDefault(o => o.tag == tag);
        }
    }
}
