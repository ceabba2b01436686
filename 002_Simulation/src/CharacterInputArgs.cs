/*
 * Stores one float per input axis, indexed by the axis enum value cast to int, so the enum values
 * must run from zero to count minus one.
 */
using System;

sealed class CharacterInputArgs
{
    public float[] axisValues = new float[Enum.GetValues(typeof(CharacterInputAxis)).Length];

    public void ResetAxes()
    {
        Array.Clear(axisValues, 0, axisValues.Length);
    }

    public void SetAxis(CharacterInputAxis axis, float value)
    {
        axisValues[(int)axis] = value;
    }

    public float this[CharacterInputAxis axis]
    {
        get => axisValues[(int)axis];
        set => axisValues[(int)axis] = value;
    }
}
