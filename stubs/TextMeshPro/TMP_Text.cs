// Stand-in for TextMeshPro's TMP_Text: a UI graphic that keeps its text and colour; nothing is drawn as glyphs.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        [UnityEngine.SerializeField] protected string m_text = "";

        public virtual string text { get { return m_text; } set { if (m_text != value) { m_text = value ?? ""; SetVerticesDirty(); } } }
    }
}
