// Stand-in for Unity's UI (UnityEngine.UI) and networking namespaces: the members src/ calls.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
        public float maxValue;
    }

    public class RawImage : Component
    {
        public Texture2D texture;
    }
}

namespace UnityEngine.Networking
{
    // RefDirect names this namespace in a using; it uses nothing from it.
    internal class Unused { }
}
