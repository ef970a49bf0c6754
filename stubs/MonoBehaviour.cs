// Stand-in for Unity's UnityEngine.MonoBehaviour: a script, whose messages (Awake, Start, Update,
// LateUpdate, OnDestroy and the contact messages) the Engine calls by name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }
}
