// Stand-in for the Unity engine (not Unity): UI texts, sliders and buttons, drawn nowhere.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
        public void SetValueWithoutNotify(float input) => value = input;
    }

    public class Button : Behaviour
    {
        public Action onClick; //what a click calls
    }
}
