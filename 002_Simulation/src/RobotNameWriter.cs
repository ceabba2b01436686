/*
 * On Start, finds a child UILabel and this transform's root object, then runs the injected
 * presenter's CalculateOverallRobotScore coroutine with both. The presenter must be injected
 * before Start runs.
 */
using Svelto.IoC;
using UnityEngine;


internal sealed class RobotNameWriter : MonoBehaviour
{
    [Inject]
    internal LabelBehaviourBase presenter
    {
        private get { return _presenter; }
        set { _presenter = value; }
    }
    private LabelBehaviourBase _presenter;

    void Start() {
        var textLabel = GetComponentInChildren<UILabel>();
        GameObject rootObject = ObjectUtilities.GetRootObject(transform);
        StartCoroutine(presenter.CalculateOverallRobotScore(rootObject, textLabel));
    }
}
