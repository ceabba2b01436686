/*
 * Returns the average price multiplier for totalCount items and stores it in diminishingFactor.
 * The first numValidItems items count 1 each. Items up to numItemsMinScale fall linearly from
 * diminishingReturnsStart to diminishingReturnsScale and are summed as a trapezoid. Each item
 * after that adds diminishingReturnsScale.
 */
using System;

/// <summary>
///     This class is used to efficiently calculate this value. But has an unusual calculation
/// </summary>
[Serializable]
sealed class DiminishingReturnsScalar
{
    public float diminishingReturnsScale;
    public int numValidItems = 4;
    public int numItemsMinScale = 12;
    public float diminishingReturnsStart = 1f;
    /// <summary>
    /// Not serialized, so it starts at 1 on each load until ComputeDiminishingFactor runs.
    /// </summary>
    [NonSerialized]
    public float diminishingFactor = 1f;

    public float ComputeDiminishingFactor(int totalCount)
    {
        float sum = 0;
        if (totalCount > numValidItems)
        {
            sum += numValidItems;

            var numDiminished = numItemsMinScale - numValidItems; //item count in diminished region
            if (totalCount > numItemsMinScale)
            {
                // With the default limits 4 and 12, start 1 and scale 0.5, a count of 16 gives 4 +
                // 6 + 4*0.5 = 12, so the factor is 12/16 = 0.75.
                sum += numDiminished * (diminishingReturnsStart - diminishingReturnsScale) * 0.5f + numDiminished * diminishingReturnsScale;
                var fullPricingItems = (totalCount - numItemsMinScale);
                sum += fullPricingItems * diminishingReturnsScale;
            }
            else
            {
                var numDimmed = (totalCount - numValidItems);
                var t = numDimmed / (float) numDiminished;
                var diminishingReturnAtPoint = diminishingReturnsStart - (t * (diminishingReturnsStart - diminishingReturnsScale));
                // A count of 8 gives t = 0.5 and a price of 0.75 at that point, so this adds 0.5 +
                // 3 = 3.5. The sum is 7.5 and the factor is 7.5/8 = 0.9375.
                sum += numDimmed * (diminishingReturnsStart - diminishingReturnAtPoint) * 0.5f + numDimmed * diminishingReturnAtPoint;
            }
        }
        else //full price portion
        {
            sum += totalCount;
        }
        // A totalCount of 0 divides 0 by 0 and stores NaN.
        diminishingFactor = sum / totalCount;
        return diminishingFactor;
    }
}
