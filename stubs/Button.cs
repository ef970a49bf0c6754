// Stand-in for Unity's UnityEngine.UI.Button: a button that can be pressed while interactable.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
