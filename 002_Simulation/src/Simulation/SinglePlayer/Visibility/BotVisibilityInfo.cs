/*
 * Pairs one agent's data with a visibility flag. The agent is fixed at construction, while
 * isVisible starts false and can be changed by any holder of the object.
 */
namespace Simulation.SinglePlayer.Visibility
{
    public class BotVisibilityInfo
    {
        bool _isVisible;
        AIAgentDataComponentsNode _agentData;

        public BotVisibilityInfo(AIAgentDataComponentsNode agentData)
        {
            _agentData = agentData;
        }

        public bool  isVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
            }
        }

        public AIAgentDataComponentsNode agentData { get { return _agentData; } }
    }
}
