// Stand-in for Unity's UnityEngine.UI: the two widgets the scripts write to, as plain components.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount { get; set; } = 1;
    }

    public class Text : Component
    {
        public string text { get; set; }
    }
}
