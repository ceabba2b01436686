/*
 * Each click builds a new CubeRotateCommand from the injected CommandBuilder and runs it at once.
 */
namespace Mothership
{
    using Svelto.IoC;
    using UnityEngine;
    internal class CentreRobotButton : UnityEngine.MonoBehaviour
    {
        private CommandBuilder _commandFactory;
        [Inject] internal CommandBuilder commandFactory { private get { return _commandFactory; } set { _commandFactory = value; } }
        private void OnClick() { commandFactory.Build<CubeRotateCommand>().Execute(); }
    }
}
