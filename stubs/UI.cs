// Stand-in for UnityEngine.UI and TMPro: the components keep their values (text, sprite, colour)
// and the mesh effect path (Shadow, VertexHelper, UIVertex) does its vertex work. Nothing is
// drawn: the start prints what the texts hold.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
        /// <summary>Nothing is drawn here, so there is no mesh to rebuild.</summary>
        public virtual void SetVerticesDirty() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    /// <summary>Holds a mesh as a triangle list.</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        public void Clear() => vertices.Clear();
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(vertices); }
        public void AddUIVertexTriangleStream(List<UIVertex> stream) => vertices.AddRange(stream);
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
        public bool useGraphicAlpha = true;
        public Graphic graphic => GetComponent<Graphic>();
        public bool IsActive() => enabled && gameObject.activeInHierarchy;
        public virtual void ModifyMesh(VertexHelper vh) { }

        /// <summary>Moves the block [start, end) by (x, y) in the effect colour and appends an unshifted copy of it at the list's end.</summary>
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                var v = verts[i];
                verts.Add(v);
                v.position = v.position + new Vector3(x, y);
                var c = color;
                if (useGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255);
                v.color = c;
                verts[i] = v;
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}
