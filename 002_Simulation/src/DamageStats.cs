/*
 * Get and set pairs for an integer level and five float tuning values, A through E.
 */
using UnityEngine;

interface DamageStats
{
    int GetLevel();
    void SetLevel(int p0);
    float GetTuningA();
    void SetTuningA(float p0);
    float GetTuningB();
    void SetTuningB(float p0);
    float GetTuningC();
    void SetTuningC(float p0);
    float GetTuningD();
    void SetTuningD(float p0);
    float GetTuningE();
    void SetTuningE(float p0);
}
