// Stand-in for Unity's UnityEngine.UI.Text: a text on the screen.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
