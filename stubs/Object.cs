// Stand-in for Unity's UnityEngine.Object: the base of every object of the world, with Unity's
// Instantiate, Destroy, DontDestroyOnLoad and FindObjectOfType.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// As in Unity, an object converts to false once it is destroyed.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// A copy of the GameObject, its children and each component's fields, awakened if active.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject) original;
            var copy = Copy(source, null, position - source.transform.position);
            copy.transform.localRotation = rotation;
            Engine.Awaken(copy);
            return copy;
        }

        private static GameObject Copy(GameObject source, Transform parent, Vector3 offset)
        {
            var copy = new GameObject(source.name) {tag = source.tag, activeSelf = source.activeSelf};
            copy.transform.position = source.transform.position + offset;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.SetParent(parent);
            foreach (var part in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component) part.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
            }

            foreach (var child in source.transform.children)
                Copy(child.gameObject, copy.transform, offset);
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Doomed.Add((GameObject) obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow((GameObject) obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject) target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }
}
