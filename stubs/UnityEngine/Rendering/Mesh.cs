// Stand-in for the Unity engine's Mesh.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private Vector2[] m_Uv = new Vector2[0];
        private Vector2[] m_Uv2 = new Vector2[0];
        private Color[] m_Colors = new Color[0];
        private readonly List<int[]> m_SubMeshes = new List<int[]> { new int[0] };

        public Mesh()
        {
            name = "";
        }

        public int vertexCount
        {
            get { return m_Vertices.Length; }
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set
            {
                m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
                RecalculateBounds();
            }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public Vector4[] tangents
        {
            get { return (Vector4[])m_Tangents.Clone(); }
            set { m_Tangents = value != null ? (Vector4[])value.Clone() : new Vector4[0]; }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
        }

        public Vector2[] uv2
        {
            get { return (Vector2[])m_Uv2.Clone(); }
            set { m_Uv2 = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
        }

        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            set { m_Colors = value != null ? (Color[])value.Clone() : new Color[0]; }
        }

        public Color32[] colors32
        {
            get
            {
                Color32[] result = new Color32[m_Colors.Length];
                for (int i = 0; i < m_Colors.Length; i++)
                {
                    result[i] = m_Colors[i];
                }
                return result;
            }
            set
            {
                m_Colors = new Color[value != null ? value.Length : 0];
                for (int i = 0; i < m_Colors.Length; i++)
                {
                    m_Colors[i] = value[i];
                }
            }
        }

        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("subMeshCount must not be negative.");
                }
                while (m_SubMeshes.Count > value)
                {
                    m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1);
                }
                while (m_SubMeshes.Count < value)
                {
                    m_SubMeshes.Add(new int[0]);
                }
            }
        }

        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] subMesh in m_SubMeshes)
                {
                    all.AddRange(subMesh);
                }
                return all.ToArray();
            }
            set
            {
                m_SubMeshes.Clear();
                m_SubMeshes.Add(value != null ? (int[])value.Clone() : new int[0]);
            }
        }

        public Bounds bounds { get; set; }

        public int[] GetTriangles(int submesh)
        {
            CheckSubMesh(submesh);
            return (int[])m_SubMeshes[submesh].Clone();
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            CheckSubMesh(submesh);
            foreach (int index in triangles)
            {
                if (index < 0 || index >= m_Vertices.Length)
                {
                    throw new ArgumentException("Triangle index out of the vertex range.");
                }
            }
            m_SubMeshes[submesh] = (int[])triangles.Clone();
        }

        public void SetTriangles(List<int> triangles, int submesh)
        {
            SetTriangles(triangles.ToArray(), submesh);
        }

        private void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = m_Vertices[0];
            Vector3 max = m_Vertices[0];
            foreach (Vector3 vertex in m_Vertices)
            {
                min = Vector3.Min(min, vertex);
                max = Vector3.Max(max, vertex);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Tangents = new Vector4[0];
            m_Uv = new Vector2[0];
            m_Uv2 = new Vector2[0];
            m_Colors = new Color[0];
            m_SubMeshes.Clear();
            m_SubMeshes.Add(new int[0]);
            bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        internal Mesh Copy()
        {
            Mesh copy = new Mesh();
            copy.name = name + " Instance";
            copy.m_Vertices = m_Vertices;
            copy.m_Normals = m_Normals;
            copy.m_Tangents = m_Tangents;
            copy.m_Uv = m_Uv;
            copy.m_Uv2 = m_Uv2;
            copy.m_Colors = m_Colors;
            copy.m_SubMeshes.Clear();
            copy.m_SubMeshes.AddRange(m_SubMeshes);
            copy.bounds = bounds;
            return copy;
        }

        private void CheckSubMesh(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                throw new IndexOutOfRangeException("Submesh index out of range.");
            }
        }
    }
}
