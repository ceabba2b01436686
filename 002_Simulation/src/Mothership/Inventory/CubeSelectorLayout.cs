using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership.Inventory
{
    sealed class CubeSelectorLayout : MonoBehaviour, IWaitForFrameworkDestruction, IInjectionListener, IChainListener
    {
        public SetCurrentCubeTypeCommand cubeWidget;

        [Inject] internal CubeCategoryService currentCategory { private get; set; }
        [Inject] internal IGameObjectFactory gameObjectFactory { private get; set; }

        bool _initialized;

        void IInjectionListener.OnDependenciesInjected()
        {
            currentCategory.OnNewCategorySelected += OnSelectedNewCubeCategory;
            cubeWidget.gameObject.SetActive(false);
            _initialized = true;
        }

        void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
        {
            currentCategory.OnNewCategorySelected -= OnSelectedNewCubeCategory;
        }

        void OnEnable()
        {
            if (_initialized)
                UpdateCubeButtons();
        }

        public void Listen(object message)
        {
            if (message is CubeCategory)
                currentCategory.currentCategory = (CubeCategory)message;
        }

        void OnSelectedNewCubeCategory(CubeCategory category)
        {
            if (gameObject.activeInHierarchy)
                UpdateCubeButtons();
        }

        void UpdateCubeButtons()
        {
            foreach (SetCurrentCubeTypeCommand cell in GetComponentsInChildren<SetCurrentCubeTypeCommand>(true))
                if (cell != cubeWidget)
                    Destroy(cell.gameObject);
            foreach (CubeTypeID cubeType in currentCategory.GetCubes())
            {
                GameObject cell = gameObjectFactory.Build(cubeWidget.gameObject);
                cell.transform.SetParent(transform, false);
                cell.GetComponent<SetCurrentCubeTypeCommand>().cube = cubeType;
                cell.SetActive(true);
            }
        }
    }
}
