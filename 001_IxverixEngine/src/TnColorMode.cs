/*
 * Declares which GUI color property a colored button changes: text, background, or all.
 */
using UnityEngine;

namespace Ixverix.Engine
{
    public class TnColorMode
    {

    }

    public enum ButtonColorMode
    {
        Text = 0,
        Background,
        All,
    }
}
