/*
 * Healing-assist component exposing a map from integer keys to healer data only through the
 * interface. The dictionary is created once and returned by reference, so callers change it in
 * place.
 */
using Simulation;
using Simulation.SinglePlayer;
using System.Collections.Generic;

internal sealed class HealingAssistBonus : IHealingAssistBonusComponent
{
    #region IHealingAssistBonusComponent
    Dictionary<int, IHealerData> IHealingAssistBonusComponent.healedHealthMap
    {
        get
        {
            return healedHealthMap;
        }
    }
    #endregion

    Dictionary<int, IHealerData> healedHealthMap = new Dictionary<int, IHealerData>();
}
