/*
 * Wraps a Svelto legacy Dispatcher, created with this component as its sender, that carries an int
 * payload and is named for a shot about to be fired.
 */
using Svelto.ECS.Legacy;

namespace Simulation.SinglePlayer
{
    public class AIWeaponShootingFeedbackComponent : IAIWeaponShootingFeedbackComponent
    {
        readonly Dispatcher<AIWeaponShootingFeedbackComponent, int> _shotIsGoingToBeFired;

        public AIWeaponShootingFeedbackComponent()
        {
            _shotIsGoingToBeFired = new Dispatcher<AIWeaponShootingFeedbackComponent, int>(this);
        }

        public Dispatcher<AIWeaponShootingFeedbackComponent, int> shotIsGoingToBeFired
        {
            get { return _shotIsGoingToBeFired; }
        }
    }
}
