// Stand-in for Unity's UI module (UnityEngine.UI): the text, button, image and slider state that the
// game's scripts set, for the example's screen to show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour { }

    public class Slider : Behaviour
    {
        public float value;
        public float maxValue = 1;
    }
}
