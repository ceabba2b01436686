using System.Collections.Generic;

internal sealed class CubeHighlightService
{
    readonly HashSet<CubeTypeID> _highlightedCubes = new HashSet<CubeTypeID>();

    public void SetTutorialCubeHighlightOn(CubeTypeID cubeType, bool highlightOn)
    {
        if (highlightOn)
            _highlightedCubes.Add(cubeType);
        else
            _highlightedCubes.Remove(cubeType);
    }
}
