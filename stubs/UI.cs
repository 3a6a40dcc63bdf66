// Stand-in for Unity's UI components (namespace UnityEngine.UI): only the values the scripts set.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Color color; }
    public class Slider : MonoBehaviour { public float value; }
}
