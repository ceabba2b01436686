/*
 * Stores an AI bot's name, given once at construction, and exposes it read-only; nothing changes
 * it afterwards.
 */
namespace Simulation.SinglePlayer.AlignmentRectifier
{
    public class AIBotNameComponent : IAIBotNameComponent
    {
        string _botName;

        public AIBotNameComponent(string name)
        {
            Init(name);
        }
        
        public string botName
        {
            get { return _botName; }
        }

        void Init(string name)
        {
            _botName = name;
        }
    }
}
