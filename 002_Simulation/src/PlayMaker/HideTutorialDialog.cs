/*
 * Hides the tutorial dialog by dispatching a command with no parameters through the command
 * dispatcher, and finishes when the dispatcher reports the command done.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
    [ActionCategory((ActionCategory)15)]
    [Tooltip("create a gameobject FSM from within a FSM and also handle injection correctly.")]
    public class HideTutorialDialogCommandParameters : CommandParametersBase
    {
        public HideTutorialDialogCommandParameters()
        {
        }

        /// <summary>
        /// Always throws, so a handler for this command must not ask for parameters.
        /// </summary>
        public T GetInputParameters<T>()
        {
            throw new Exception("no parameters sent, set template as empty");
        }
    }

    public class HideTutorialDialog : PlayMakerCustomNodeBase
    {

        public HideTutorialDialog() : base()
        {
        }

        public override void OnBegin()
        {
            HideTutorialDialogCommandParameters parameters = new HideTutorialDialogCommandParameters();

            this.GetCommandsSetup().Dispatch(OnCommandExecutionFinished, parameters);
        }

        public void OnCommandExecutionFinished()
        {
            // Finish waits for this callback, so the state stays active until the command
            // completes.
            this.Finish();
        }
    }
}
