using System.Collections;
using UnityEngine;

internal abstract class LabelBehaviourBase
{
	public abstract IEnumerator CalculateOverallRobotScore(GameObject rootObject, UILabel label);
}
