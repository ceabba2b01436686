using UnityEngine;

namespace Mothership
{
    internal sealed class CubeColorUpdater : MonoBehaviour
    {
        private CubeColor _color;
        private bool _isValid = true;
        private Material[] _materials;

        internal static ColorPalette palette { get; set; }

        internal bool isValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
                ApplyColor();
            }
        }

        internal void SetColor(CubeColor color)
        {
            _color = color;
            ApplyColor();
        }

        internal void SetColor(int colorIndex)
        {
            if (palette != null && colorIndex >= 0 && colorIndex < palette.GetCount())
            {
                _color = palette[colorIndex];
            }
            ApplyColor();
        }

        private void CollectMaterials()
        {
            var materials = new System.Collections.Generic.List<Material>();
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                materials.AddRange(renderers[i].materials);
            }
            _materials = materials.ToArray();
        }

        private void ApplyColor()
        {
            if (_materials == null)
            {
                CollectMaterials();
            }
            string diffuse = ObfuscatedStrings.GetString(1517066059);
            string specular = ObfuscatedStrings.GetString(1517080571);
            for (int i = 0; i < _materials.Length; i++)
            {
                Material material = _materials[i];
                if (material.HasProperty(diffuse))
                {
                    Color color = _color != null ? (Color)_color.GetPrimaryColor() : material.GetColor(diffuse);
                    material.SetColor(diffuse, Tint(color));
                }
                if (material.HasProperty(specular))
                {
                    Color color = _color != null ? (Color)_color.GetSecondaryColor() : material.GetColor(specular);
                    material.SetColor(specular, Tint(color));
                }
            }
        }

        private Color Tint(Color color)
        {
            if (!_isValid)
            {
                color.r = Mathf.Clamp(color.r * 3, 0.9f, 1f);
                color.g = 0.1f;
                color.b = 0.1f;
            }
            return color;
        }
    }
}
