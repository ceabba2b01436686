using System;
using System.Collections.Generic;

internal sealed class CubeCategoryService
{
    CubeCategory _currentCategory;
    readonly Dictionary<CubeCategory, bool> _visibleCategories = new Dictionary<CubeCategory, bool>();
    readonly Dictionary<CubeCategory, bool> _highlightedCategories = new Dictionary<CubeCategory, bool>();

    public event Action<CubeCategory> OnNewCategorySelected;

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
}
