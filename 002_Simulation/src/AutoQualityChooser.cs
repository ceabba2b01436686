/*
 * Picks a graphics quality level for this machine, reports it to analytics and logs it.
 * CalculateQualityLevels first fills the shared LEVELS and MIN_LEVELS thresholds from the level
 * data for the current platform key. If a stored PlayerPrefs key is missing, hardware checks
 * choose level 0 or 1 and apply it. Otherwise an estimated draw-call budget is compared with
 * screen area times each threshold, and the result is only reported and logged.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoQualityChooser {
    public class QualityLevelData {
        public int level;
        public Dictionary<string, float> levelMults = new Dictionary<string, float>();
    }

    string PLATFORM;
    List<float> LEVELS;
    List<float> MIN_LEVELS;

    public AutoQualityChooser() {
        PLATFORM = ObfuscatedStrings.GetString(1517061594);
        LEVELS = new List<float> {
            5f, 30f, 80f, 130f, 200f, 320f
        };
        MIN_LEVELS = new List<float> {
            2.5f, 1.2f, 0.6f, 0.3f, 0.1f
        };
    }

    public void CalculateQualityLevels(List<QualityLevelData> normalLevelDatas, List<QualityLevelData> blackAndWhiteLevelDatas) {
        SetPlatformValues(normalLevelDatas, blackAndWhiteLevelDatas);
        ApplyCacheOrRecommendedQualityLevel();
    }

    /// <summary>
    /// The sort order matters: LEVELS follows ascending level and MIN_LEVELS descending level, so
    /// each index lines up with the checks in QualityLevelForMetrics and ApplyToHighestLevelIndex.
    /// An entry without the PLATFORM key throws KeyNotFoundException.
    /// </summary>
    void SetPlatformValues(List<QualityLevelData> levelsNormal, List<QualityLevelData> levelsBnW) {
        PLATFORM = ObfuscatedStrings.GetString(1517061594);
        string regionId = RegionCatalog.GetRegionId();
        if (regionId == ObfuscatedStrings.GetString(1517071278) || regionId == ObfuscatedStrings.GetString(1517071253)) {
            PLATFORM = RegionCatalog.GetRegionName();
        }

        levelsNormal.Sort((QualityLevelData t1, QualityLevelData t2) => {
            return t1.level.CompareTo(t2.level);
        });

        levelsBnW.Sort((t1, t2) => -t1.level.CompareTo(t2.level));
        LEVELS.Clear();
        for (int i = 0; i < levelsNormal.Count; i++) {
            LEVELS.Add(levelsNormal[i].levelMults[PLATFORM]);
        }

        MIN_LEVELS.Clear();
        for (int i = 0; i < levelsBnW.Count; i++) {
            MIN_LEVELS.Add(levelsBnW[i].levelMults[PLATFORM]);
        }
    }

    void ApplyCacheOrRecommendedQualityLevel() {
        if (!PlayerPrefs.HasKey(ObfuscatedStrings.GetString(1517071227))) {
            RecommendedQualityLevel();
            return;
        }

        ApplyCurrentLevelWithEstimatedIndicators();
    }

    void RecommendedQualityLevel() {
        int recommendedLevel = RecommendQualityLevelForPlatform();
        QualitySettings.SetQualityLevel(recommendedLevel);
        AnalyticsReporter.ReportCustomArea(recommendedLevel, PLATFORM);
        WriteLevelToConsole(recommendedLevel);
    }

    int RecommendQualityLevelForPlatform() {
        float shaderLevel = SystemInfo.graphicsShaderLevel;
        float memorySize = SystemInfo.graphicsMemorySize;
        float processorCount = SystemInfo.processorCount;
        UnityEngine.Rendering.GraphicsDeviceType graphicsAPI = SystemInfo.graphicsDeviceType;

        if (shaderLevel < 50) {
            return 0; // fastest level since device doesn't have shader level 5.0
        }

        if (graphicsAPI != UnityEngine.Rendering.GraphicsDeviceType.Direct3D11 &&
            graphicsAPI != UnityEngine.Rendering.GraphicsDeviceType.Direct3D12) {
            return 0; // fastest level since device doesn't use Direct3D 11 or 12
        }

        if (processorCount < 4) {
            return 0; // fastest level since device has less than 4 cores
        }

        if (memorySize <= 128) {
            return 0; // fastest level since graphic has at most 128 mb.
        }

        return 1; // second fastest since we know device has at-least 5.0 shader level
    }

    void ApplyCurrentLevelWithEstimatedIndicators() {
        float drawCalls = RecommendDrawCallCount();
        // A fixed 120000 pixels is added before scaling, so 1920x1080 gives (2073600 + 120000) *
        // 0.00006 = 131.616.
        float screenArea = (Screen.width * Screen.height + 120000) * 0.00006f;
        int recommendedLevel = QualityLevelForMetrics(drawCalls, screenArea);
        ApplyToHighestLevelIndex(drawCalls, screenArea, recommendedLevel);
    }

    /// <summary>
    /// Starts from a base that depends on shader level. That base is doubled for 3 to 5 cores or
    /// tripled for 6 or more, then doubled at 512 MB or more or halved at 128 MB or less. Shader
    /// 50, 8 cores and 2048 MB give 3000 * 3 * 2 = 18000.
    /// </summary>
    float RecommendDrawCallCount() {
        float drawCalls = 0f;
        float shaderLevel = SystemInfo.graphicsShaderLevel;
        float memorySize = SystemInfo.graphicsMemorySize;
        float processorCount = SystemInfo.processorCount;

        if (shaderLevel < 10) {
            drawCalls = 1000f;
        } else if (shaderLevel < 20) {
            drawCalls = 1300f;
        } else if (shaderLevel < 30) {
            drawCalls = 2000f;
        } else {
            drawCalls = 3000f;
        }

        if (processorCount >= 6) {
            drawCalls *= 3;
        } else if (processorCount >= 3) {
            drawCalls *= 2;
        }

        if (memorySize >= 512) {
            drawCalls *= 2;
        } else if (memorySize <= 128) {
            drawCalls /= 2;
        }

        return drawCalls;
    }

    /// <summary>
    /// Returns the first i whose next threshold, LEVELS[i + 1] * screenArea, is not below
    /// drawCalls, capped at the last quality index. LEVELS must have at least as many entries as
    /// there are quality names. With the constructor values, 18000 at area 131.616 passes 30, 80
    /// and 130 but not 200 (26323), giving 3.
    /// </summary>
    int QualityLevelForMetrics(float drawCalls, float screenArea) {
        int i = 0;
        for (; i < QualitySettings.names.Length - 1; i++) {
            if (drawCalls > screenArea * LEVELS[i + 1]) {
                continue;
            }
            break;
        }

        return i;
    }

    /// <summary>
    /// Only level 0 is refined: i counts the leading MIN_LEVELS thresholds that drawCalls stays
    /// within, and the level becomes -i. With the constructor values, 150 at area 131.616 fits 2.5
    /// (329) and 1.2 (158) but not 0.6 (79), giving -2.
    /// </summary>
    void ApplyToHighestLevelIndex(float drawCalls, float screenArea, int level) {
        if (level == 0) {
            int i = 0;
            for (; i < MIN_LEVELS.Count; i++) {
                if (drawCalls <= screenArea * MIN_LEVELS[i]) {
                    continue;
                }
                break;
            }

            level = -i;
        }
        AnalyticsReporter.ReportCustomArea(level, PLATFORM);
        WriteLevelToConsole(level);
    }

    /// <summary>
    /// Negative or out-of-range levels are logged as the bare number, with no quality name.
    /// </summary>
    void WriteLevelToConsole(int level) {
        string log = level.ToString();
        if (level >= 0 && level < QualitySettings.names.Length) {
            log = log + ObfuscatedStrings.GetString(1517071198) + (QualitySettings.names[level]) + ObfuscatedStrings.GetString(1517071191);
        }
        Utility.Console.Log(ObfuscatedStrings.GetString(1517071183) + log);
    }
}
