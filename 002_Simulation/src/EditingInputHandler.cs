/*
 * Builds a CubeRotateCommand and executes it at once, but only while the current screen is build
 * mode and the robot-centring axis reads nonzero.
 */
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;

sealed class EditingInputHandler : IComponent, IEditingInputHandler, IEditingHandler
{
    [Inject]
    internal CommandBuilder CommandBuilder { private get; set; }

    [Inject]
    internal GameSessionState GuiState { private get; set; }

    public EditingInputHandler () {}

    public void HandleEditingInput (EditingInputState axes)
    {
        if (GuiState.GetCurrentScreen() == GuiScreens.BuildMode
            && axes[EditingInputAxis.CENTRE_ROBOT] != 0f)
            CommandBuilder.Build<CubeRotateCommand>().Execute();
    }
}
