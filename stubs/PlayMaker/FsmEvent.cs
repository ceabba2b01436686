// Stand-in for PlayMaker's FsmEvent.
namespace HutongGames.PlayMaker
{
    public class FsmEvent
    {
        public const string FinishedName = "FINISHED";

        private readonly string _name;

        public FsmEvent(string name)
        {
            _name = name ?? string.Empty;
        }

        public string Name
        {
            get { return _name; }
        }

        public static FsmEvent Finished
        {
            get { return new FsmEvent(FinishedName); }
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
