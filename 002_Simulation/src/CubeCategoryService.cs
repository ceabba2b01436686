using System;
using System.Collections.Generic;
using Svelto.IoC;

internal sealed class CubeCategoryService
{
    CubeCategory _currentCategory;
    readonly Dictionary<CubeCategory, bool> _visibleCategories = new Dictionary<CubeCategory, bool>();
    readonly Dictionary<CubeCategory, bool> _highlightedCategories = new Dictionary<CubeCategory, bool>();

    public event Action<CubeCategory> OnNewCategorySelected;

    [Inject]
    internal ConfigProvider cubeList { private get; set; }

    [Inject]
    internal CameraRig cubeInventory { private get; set; }

    [Inject]
    internal CubeFilterBase cubeVisibilityChecker { private get; set; }

    public CubeCategory currentCategory
    {
        get { return _currentCategory; }
        set
        {
            _currentCategory = value;
            if (OnNewCategorySelected != null)
                OnNewCategorySelected(value);
        }
    }

    public CubeCategory CurrentCategory
    {
        get { return currentCategory; }
        set { currentCategory = value; }
    }

    public void ToggleCategoryVisibility(CubeCategory category, bool visible, bool highlighted)
    {
        _visibleCategories[category] = visible;
        _highlightedCategories[category] = highlighted;
    }

    public List<CubeTypeID> GetCubes()
    {
        List<CubeTypeID> cubes = new List<CubeTypeID>();
        foreach (CubeTypeID cubeType in cubeList.GetCubeTypeIds())
            if (cubeVisibilityChecker.CanDisplay(cubeType, _currentCategory) && cubeInventory.IsOwned(cubeType))
                cubes.Add(cubeType);
        return cubes;
    }
}
