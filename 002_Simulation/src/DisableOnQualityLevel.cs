/*
 * At start, deactivates its GameObject if the current quality level index is listed in levels.
 * Later changes to the quality level are not checked again.
 */
using UnityEngine;

class DisableOnQualityLevel : MonoBehaviour
{
    public int[] levels;

    void Start()
    {
        int i = QualitySettings.GetQualityLevel();

        for(int j = 0;j < levels.Length;j++)
        {
            var level = levels[j];
            if (i == level)
            {
                gameObject.SetActive(false);
                return;
            }
        }
    }
}
