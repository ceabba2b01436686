// Stand-in for PlayMaker's FsmTransition.
namespace HutongGames.PlayMaker
{
    public class FsmTransition
    {
        public FsmTransition(string eventName, string toState)
        {
            EventName = eventName;
            ToState = toState;
        }

        public string EventName { get; private set; }

        public string ToState { get; private set; }
    }
}
