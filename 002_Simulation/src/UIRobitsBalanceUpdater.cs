/*
 * Keeps the soft-currency label in step with the balance by registering a change callback on the
 * injected cube storage.
 */
using Svelto.IoC;
using System.Globalization;
using UnityEngine;

public sealed class UIRobitsBalanceUpdater : MonoBehaviour
{
    [Inject]
    internal ICubeStorage robitsTracker { private get; set; }

    public UILabel softCurrencyLabel;

    void Start()
    {
        // The callback is added in Start and removed in OnDestroy, so it is only called while this
        // component exists.
        robitsTracker.AddObserver_OnValueChanged(onRobitsChanged);
    }

    void OnDestroy()
    {
        robitsTracker.RemoveObserver_OnValueChanged(onRobitsChanged);
    }

    void onRobitsChanged(long robits)
    {
        if (softCurrencyLabel != null)
        {
            // The "#,0" invariant format groups thousands with commas: 1234567 becomes
            // "1,234,567", and 0 becomes "0".
            softCurrencyLabel.text = robits.ToString("#,0", CultureInfo.InvariantCulture);
        }
    }
}
