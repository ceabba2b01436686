/*
 * Coroutine that yields null until the target object is registered as a player. It then turns the
 * player id into a name through a chain of injected lookups and writes that name to the label.
 */
using UnityEngine;
using System.Collections;
using Simulation.Hardware.Weapons;
using Svelto.IoC;

internal sealed class TargetLabelPresenter : LabelBehaviourBase 
{
    [Inject] internal TargetRegistry TargetResolver { private get; set; }
    [Inject] internal NameRegistry DisplayNameProvider { private get; set; }
    [Inject] internal TargetLinkIndex AmmoCounter { private get; set; }
    [Inject] internal PlayerTeamService Localizer { private get; set; }

    public override IEnumerator CalculateOverallRobotScore(GameObject targetObject, UILabel targetLabel)
    {
        // There is no timeout: if the object is never registered, the coroutine keeps yielding
        // until it is stopped.
        while (!TargetResolver.Contains(TargetType.Player, targetObject))
        {
            yield return null;
        }

        // The chain runs from player id, to the value TargetLinkIndex holds for that id, to the
        // name NameRegistry gives for it, to the robot name from PlayerTeamService.
        var targetIndex = TargetResolver.GetId(TargetType.Player, targetObject);
        var ammoCount = AmmoCounter.GetValue(TargetType.Player, targetIndex);
        var weaponName = DisplayNameProvider.GetName(ammoCount);
        var localizedName = Localizer.GetRobotName(weaponName);

        targetLabel.text = localizedName;
    }
}
