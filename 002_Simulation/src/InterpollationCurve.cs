using UnityEngine;

public enum InterpollationCurve
{
    // ReSharper disable InconsistentNaming
    InverseLinear,
    InverseSine,
    InverseSquare,
    SharpInverseSquare,
    Linear,
    Square,
    FastIncrease
    // ReSharper restore InconsistentNaming
}
