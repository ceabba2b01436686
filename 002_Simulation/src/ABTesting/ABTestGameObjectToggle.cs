/*
 * On Awake, activates the targets of one toggle entry and deactivates those of every other entry.
 * When RegionCatalog.GetRegionId() equals abTestName, it picks the entry whose AbGroup equals
 * RegionCatalog.GetRegionName(); otherwise it picks entry 0.
 */
using System;
using System.Linq;
using UnityEngine;

namespace ABTesting
{
    class ABTestGameObjectToggle : MonoBehaviour
    {
        [Serializable]
        internal struct ToggleInfo
        {
            public GameObject[] TargetGameObjects;
            public string AbGroup;
        }

        public string abTestName;

        public ToggleInfo[] toggleInfos;

        void Awake()
        {
            var activeIndex = 0;

            if (RegionCatalog.GetRegionId() == abTestName)
            {
                var enabledAbGroup = RegionCatalog.GetRegionName();

                // First throws if no entry has a matching AbGroup.
                activeIndex = Array.IndexOf(toggleInfos, toggleInfos.First(x => x.AbGroup == enabledAbGroup));
            }

            for (int i = 0; i < toggleInfos.Length; i++)
            {
                var active = (i == activeIndex);

                foreach (var go in toggleInfos[i].TargetGameObjects)
                {
                    go.SetActive(active);
                }
            }
        }
    }
}
