using System;
using UnityEngine;

/// <summary>
/// Карта пресетных аватарок.
/// </summary>
// ReSharper disable once CheckNamespace
internal sealed class PresetAvatarMap : ScriptableObject
{
    [Serializable]
    internal sealed class PresetAvatar
    {
        public Texture2D Texture;
    }

    /// <summary>
    /// Количество пресет аваторок в игре.
    /// </summary>
    internal static int AvatarCount = 15;

    [SerializeField]
    public PresetAvatar[] PresetAvatars = new PresetAvatar[AvatarCount];

    public Texture2D GetAvatarTexture(int index)
    {
        return PresetAvatars[index].Texture;
    }
}
