// Stand-in for the Unity engine's Renderer.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private bool m_Instanced;
        private MaterialPropertyBlock m_PropertyBlock;

        public bool enabled { get; set; } = true;

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        public bool receiveShadows { get; set; } = true;

        public bool isVisible
        {
            get { return false; }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                Material[] materials = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
                materials[0] = value;
                m_Materials = materials;
                m_Instanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set
            {
                m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
                m_Instanced = false;
            }
        }

        public Material material
        {
            get
            {
                InstanceMaterials();
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                m_Instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                InstanceMaterials();
                return sharedMaterials;
            }
            set
            {
                sharedMaterials = value;
                m_Instanced = true;
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null)
            {
                m_PropertyBlock = null;
                return;
            }
            m_PropertyBlock = new MaterialPropertyBlock();
            properties.CopyTo(m_PropertyBlock);
        }

        internal override void OnCloned()
        {
            m_Instanced = false;
        }

        private void InstanceMaterials()
        {
            if (m_Instanced)
            {
                return;
            }
            Material[] materials = new Material[m_Materials.Length];
            for (int i = 0; i < materials.Length; i++)
            {
                Material source = m_Materials[i];
                if (source != null)
                {
                    materials[i] = new Material(source);
                    materials[i].name = source.name + " (Instance)";
                }
            }
            m_Materials = materials;
            m_Instanced = true;
        }
    }
}
