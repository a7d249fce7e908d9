// Stands in for the Unity engine: UI graphics (Graphic, Text, Image), their vertex buffer and mesh effects.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color color;

        public static readonly UIVertex simpleVert = new UIVertex { position = Vector3.zero, color = Color.white };
    }

    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount => verts.Count;
        public int currentIndexCount => indices.Count;

        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = verts[i];
        public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        // One vertex per index: six for every quad.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }

        internal List<UIVertex> Vertices() => new List<UIVertex>(verts);
    }

    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// Holds the rebuilt vertices, four per quad and without indices, where Unity hands the
        /// mesh to a CanvasRenderer instead.
        /// </summary>
        public List<UIVertex> vertices = new List<UIVertex>();

        /// <summary>
        /// Runs only when called. Setting text or color here does not mark the graphic dirty, while
        /// Unity regenerates the mesh by itself after such changes.
        /// </summary>
        public void Rebuild()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (var effect in GetComponents<BaseMeshEffect>())
                effect.ModifyMesh(vh);
            vertices = vh.Vertices();
        }

        // A unit quad; subclasses lay out their own.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            AddQuad(vh, 0, 0, 1, 1);
        }

        protected void AddQuad(VertexHelper vh, float x0, float y0, float x1, float y1)
        {
            vh.AddUIVertexQuad(new[] { Vert(x0, y0), Vert(x0, y1), Vert(x1, y1), Vert(x1, y0) });
        }

        UIVertex Vert(float x, float y) => new UIVertex { position = new Vector3(x, y, 0), color = color };
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;

        // One quad per character, character i spanning x from i * fontSize to (i + 1) * fontSize.
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            for (int i = 0; i < (text ?? "").Length; i++) AddQuad(vh, i * fontSize, 0, (i + 1) * fontSize, fontSize);
        }
    }

    public class Image : Graphic
    {
        float fill = 1;

        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
