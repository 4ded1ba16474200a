// Stand-in for Unity's UI package (UnityEngine.UI): the Text and Image members that src/ uses.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
