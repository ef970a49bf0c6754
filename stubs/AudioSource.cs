// Stand-in for Unity's UnityEngine.AudioSource: nothing is heard; Play only marks it playing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
