// Stand-in for PlayMaker's PlayMakerFSM.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    private Fsm _fsm;

    public Fsm Fsm
    {
        get
        {
            if (_fsm == null)
            {
                _fsm = new Fsm(this);
            }
            return _fsm;
        }
    }

    public string FsmName
    {
        get { return Fsm.Name; }
        set { Fsm.Name = value; }
    }

    public FsmVariables FsmVariables
    {
        get { return Fsm.Variables; }
    }

    public string ActiveStateName
    {
        get { return Fsm.ActiveStateName; }
    }

    public void SendEvent(string eventName)
    {
        Fsm.Event(eventName);
    }

    private void Start()
    {
        Fsm.Start();
    }

    private void Update()
    {
        Fsm.Update();
    }

    private void OnDestroy()
    {
        if (_fsm != null)
        {
            _fsm.Stop();
        }
    }
}
