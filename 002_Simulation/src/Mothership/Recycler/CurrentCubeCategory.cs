using System;

namespace Mothership.Recycler
{
    internal sealed class CurrentCubeCategory
    {
        private CubeCategory _selectedCategory;

        public event Action<CubeCategory> selectedNewCubeCategory;

        public CubeCategory selectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                _selectedCategory = value;
                if (selectedNewCubeCategory != null)
                {
                    selectedNewCubeCategory(value);
                }
            }
        }
    }
}
