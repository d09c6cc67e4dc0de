// Stand-in for the Unity engine (not Unity): animator parameters, sound sources that play nothing, sprites.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools; //made on first use, so a clone doesn't share it
        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        /// <summary>
        /// Stays true once played; Unity's turns false when the clip ends.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void PlayDelayed(float delay) => isPlaying = true;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
