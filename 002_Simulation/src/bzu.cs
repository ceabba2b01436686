using UnityEngine;

internal interface bzu
{
    Renderer[] __nae7d16d5235625ca9b4c499b();
}
