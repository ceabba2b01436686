/*
 * Get and set access to float amplitude and frequency.
 */
using Simulation;
using UnityEngine;

internal interface IWaveParameters
{
    float GetAmplitude();

    void SetAmplitude(float amplitude);
    float GetFrequency();

    void SetFrequency(float frequency);
}
