/*
 * Relays an ally heal. Inject stores the EffectEndEvent, and Execute then queues its end on the
 * TimedEffectTicker for a player target and sends the same event over the network as HealAlly, in
 * that order.
 */
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

    sealed class HealAllyCommand : IInjectableCommand
    {
        public ICommand Inject(object data)
        {
            m_data = data as EffectEndEvent;
            return this;
        }

        public void Execute()
        {
            TargetSelector.QueueEnd(m_data, TargetType.Player);
            EventSender.SendEvent(NetworkEvent.HealAlly, m_data);
        }

        EffectEndEvent m_data;

        [Inject]
        public IEventDispatcher EventSender { private get; set; }

        [Inject]
        public TimedEffectTicker TargetSelector { private get; set; }
    }
