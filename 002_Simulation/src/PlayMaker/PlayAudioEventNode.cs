/*
 * Plays a Fabric audio event from the FSM. On entry the node hands its audioEvent string and
 * eventType enum to a command, dispatches it and finishes when the dispatcher calls back. The
 * command's handler pulls each value out by asking GetInputParameters for a type: string,
 * FsmString or EventAction.
 */
using System;
using Fabric;
using HutongGames.PlayMaker;

namespace PlayMaker
{

    [ActionCategory((ActionCategory)15)]
    [Tooltip("PLAY SOUND: this node plays an arbitrary audio event")]
    public class PlayAudioEventNode : PlayMakerCustomNodeBase
	{
        [Tooltip("audio event to be played")]
        [UIHint(UIHint.FsmString)]
        public FsmString audioEvent;

        public FsmEnum eventType;

        public PlayAudioEventNode()
            : base()
        {
        }

		public override void OnBegin()
		{
                // The FSM variables themselves are passed, not their values, so the handler reads
                // whatever they hold at the moment it asks.
                PlayAudioEventNodeCommandParameters inputParameters = new PlayAudioEventNodeCommandParameters(this.audioEvent, this.eventType);
                this.GetCommandsSetup().Dispatch(this.OnCommandExecutionFinished, inputParameters);
		}

        public void OnCommandExecutionFinished()
        {
            Finish();
        }
    }

    public class PlayAudioEventNodeCommandParameters : CommandParametersBase
    {
        private readonly FsmString audioxEventString;
        private readonly FsmEnum eventActionType;

        public PlayAudioEventNodeCommandParameters(FsmString audioxEventString, FsmEnum eventActionType)
        {
            this.audioxEventString = audioxEventString;
            this.eventActionType = eventActionType;
        }

        public T GetInputParameters<T>()
        {
            
            if (typeof (T) == typeof(string))
            {
                // Value is read at call time, not at dispatch time.
                T result = (T) (object) this.audioxEventString.Value;
                return result;
            }
            
            if (typeof(T) == typeof (FsmString))
            {
                T result = (T) (object) this.audioxEventString;
                return result;
            }

            if (typeof (T) == typeof (EventAction))
            {
                // eventType must hold an EventAction value, because the enum variable's value is
                // unboxed straight to that type.
                T result = (T) (object) this.eventActionType.Value;
                return result;
            }

            // Any other requested type throws; asking for an int, for example, gets this
            // exception.
            throw new Exception("no matching parameters types");
        }

    }

}
