/*
 * Makes a block preview see-through and keeps its colours controllable. Start gathers every
 * material of every child renderer and switches each one to the assigned fade shader. It then
 * lowers alpha, paints the block's initial colour and records per-property colour lists.
 * ApplyColor and Redify later walk the same materials in the same dictionary order and index those
 * lists with running counters, so they rely on Start having filled them. fadeShader and
 * initialColor must be set before Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mothership
{
    internal class GhostCubeColorUpdater : MonoBehaviour
    {
        /// <summary>
        /// These are parallel lists, with one entry per material that has the matching colour
        /// property, in the dictionary's key order.
        /// </summary>
        private List<Color> _initialDiffuseColors;
        private List<Color> _initialReflectiveColors;
        private List<Color> _initialSpecularColors;
        private Shader _fadeShader;
        /// <summary>
        /// Keys are the block's materials and values are the shaders they had before the fade
        /// shader replaced them; the key order drives all colour-list indexing.
        /// </summary>
        private Dictionary<Material, Shader> _shaderDictionary = new Dictionary<Material, Shader>();
        private CubeColor _initialColor;

        internal Shader fadeShader
        {
            get
            {
                return _fadeShader;
            }
            set
            {
                _fadeShader = value;
            }
        }

        internal CubeColor initialColor
        {
            get
            {
                return _initialColor;
            }
            set
            {
                _initialColor = value;
            }
        }

        private void Start()
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                for (int i = 0; i < r.materials.Length; i++)
                {
                    _shaderDictionary[r.materials[i]] = r.materials[i].shader;
                }
            }

            foreach (Material key in _shaderDictionary.Keys)
            {
                // fadeShader is read here, so it has to be assigned before Start.
                key.shader = fadeShader;
            }

            // Alpha is lowered before colours are recorded, so the stored third-property colour
            // already carries the halved alpha. The first two properties are then overwritten with
            // initialColor's values.
            AlphaIt();
            StoreInitialColors();

        }

        private void StoreInitialColors()
        {
            _initialDiffuseColors = new List<Color>();
            _initialSpecularColors = new List<Color>();
            _initialReflectiveColors = new List<Color>();

            MeshFilter[] meshFilters = transform.GetComponentsInChildren<MeshFilter>();
            if (meshFilters != null)
            {

                // A material adds to a list only when it has that property. Later counters skip
                // the same materials, so indices stay aligned.
                foreach (Material key in _shaderDictionary.Keys)
                {
                    if (key.HasProperty(ObfuscatedStrings.GetString(1517066059)))
                    {
                        key.SetColor(ObfuscatedStrings.GetString(1517066059), (Color)initialColor.GetPrimaryColor());
                        _initialDiffuseColors.Add((Color)initialColor.GetPrimaryColor());
                    }

                    if (key.HasProperty(ObfuscatedStrings.GetString(1517080571)))
                    {
                        key.SetColor(ObfuscatedStrings.GetString(1517080571), (Color)initialColor.GetSecondaryColor());
                        _initialSpecularColors.Add((Color)initialColor.GetSecondaryColor());
                    }
                    // The third property keeps its current colour rather than taking one from
                    // initialColor.
                    if (key.HasProperty(ObfuscatedStrings.GetString(1517027643)))
                    {
                        Color color = key.GetColor(ObfuscatedStrings.GetString(1517027643));
                        _initialReflectiveColors.Add(color);
                    }
                }
            }
        }

        /// <summary>
        /// Recolours every material and overwrites the stored entries, so a later Redify(false)
        /// restores this colour rather than the initial one. The lists are null until Start runs,
        /// so calling this earlier throws.
        /// </summary>
        internal void ApplyColor(CubeColor color)
        {
            // x counts materials with the first property and y those with the second; each
            // advances only when its property is present, matching how the lists were filled.
            int x = 0;
            int y = 0;
            foreach (Material key in _shaderDictionary.Keys)
            {
                if (key.HasProperty(ObfuscatedStrings.GetString(1517066059)))
                {
                    key.SetColor(ObfuscatedStrings.GetString(1517066059), (Color)color.GetPrimaryColor());
                    _initialDiffuseColors[x++] = (Color)color.GetPrimaryColor();
                }
                if (key.HasProperty(ObfuscatedStrings.GetString(1517080571)))
                {
                    key.SetColor(ObfuscatedStrings.GetString(1517080571), (Color)color.GetSecondaryColor());
                    _initialSpecularColors[y++] = (Color)color.GetSecondaryColor();
                }
            }
        }

        private void AlphaIt()
        {
            MeshFilter[] meshFilters = transform.GetComponentsInChildren<MeshFilter>();
            if (meshFilters != null)
            {
                // The first two properties get alpha 0.4; the third gets half of it, 0.2.
                float alpha = 0.4f;
                foreach (Material key in _shaderDictionary.Keys)
                {
                    if (key.HasProperty(ObfuscatedStrings.GetString(1517066059)))
                    {
                        Color color = key.GetColor(ObfuscatedStrings.GetString(1517066059));
                        color.a = alpha;
                        key.SetColor(ObfuscatedStrings.GetString(1517066059), color);
                    }
                    if (key.HasProperty(ObfuscatedStrings.GetString(1517080571)))
                    {
                        Color color = key.GetColor(ObfuscatedStrings.GetString(1517080571));
                        color.a = alpha;
                        key.SetColor(ObfuscatedStrings.GetString(1517080571), color);
                    }
                    if (key.HasProperty(ObfuscatedStrings.GetString(1517027643)))
                    {
                        Color color = key.GetColor(ObfuscatedStrings.GetString(1517027643));
                        color.a = alpha * 0.5f;
                        key.SetColor(ObfuscatedStrings.GetString(1517027643), color);
                    }
                }
            }
        }

        /// <summary>
        /// Tints the preview red when redify is true and otherwise restores the stored colours.
        /// Each call starts from the stored colour, so repeated calls don't compound the tint.
        /// </summary>
        internal void Redify(bool redify)
        {
            MeshFilter[] meshFilters = transform.GetComponentsInChildren<MeshFilter>();
            if (meshFilters != null)
            {
                // i, k and j index the first, second and third property lists respectively.
                int i = 0, j = 0, k = 0;
                foreach (Material key in _shaderDictionary.Keys)
                {
                    if (key.HasProperty(ObfuscatedStrings.GetString(1517066059)))
                    {
                        Color color = _initialDiffuseColors[i++];
                        if (redify)
                        {
                            // Red is tripled and clamped into 0.9–1: a stored 0.2 gives 0.6,
                            // raised to 0.9, and 0.5 gives 1.5, capped at 1. Green and blue drop
                            // to 0.1 and alpha is kept.
                            color.r = Mathf.Clamp(color.r * 3, 0.9f, 1f);
                            color.g = 0.1f;
                            color.b = 0.1f;
                        }
                        key.SetColor(ObfuscatedStrings.GetString(1517066059), color);
                    }
                    if (key.HasProperty(ObfuscatedStrings.GetString(1517080571)))
                    {
                        Color color = _initialSpecularColors[k++];
                        if (redify)
                        {
                            color.r = Mathf.Clamp(color.r * 3, 0.9f, 1f);
                            color.g = 0.1f;
                            color.b = 0.1f;
                        }
                        key.SetColor(ObfuscatedStrings.GetString(1517080571), color);
                    }
                    if (key.HasProperty(ObfuscatedStrings.GetString(1517027643)))
                    {
                        Color color = _initialReflectiveColors[j++];
                        if (redify)
                        {
                            color.r = Mathf.Clamp(color.r * 3, 0.9f, 1f);
                            color.g = 0.1f;
                            color.b = 0.1f;
                        }
                        key.SetColor(ObfuscatedStrings.GetString(1517027643), color);
                    }
                }
            }
        }
    }
}
