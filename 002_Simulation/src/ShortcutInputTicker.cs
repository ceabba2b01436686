/*
 * Turns button presses into screen changes each tick, based on the session's current shortcut
 * mode. NoKeyboardInputAllowed ignores all input, and AnyKeyClear closes the current screen on any
 * key press. In other modes an escape button calls HandleEscape unless the mode is AllExceptEsc.
 * Two groups of buttons then switch to build-related screens or to planet, garage and shop
 * screens, depending on the mode. Escape and every screen switch also need InputMaskService to
 * allow the GUI shortcut category at a per-shortcut index.
 */
using Fabric;
using Svelto.ECS;

internal sealed class ShortcutInputTicker : Svelto.Ticker.ITickable
{
    [Svelto.IoC.Inject]
    internal InputMaskService InputMaskService
    {
        private get { return inputMaskService; }
        set { inputMaskService = value; }
    }

    /// <summary>
    /// InputMaskService is injected after construction, and Tick dereferences it, so injection must
    /// happen before ticking starts.
    /// </summary>
    public ShortcutInputTicker(GameSessionState gameSessionState)
    {
        sessionState = gameSessionState;
    }

    public void Tick(float ats)
    {
        ShortCutMode shortCutMode = sessionState.GetShortCutMode();
        if (shortCutMode != ShortCutMode.NoKeyboardInputAllowed)
        {
            if (shortCutMode == ShortCutMode.AnyKeyClear)
            {
                // Returns after closing, so the same press cannot also trigger a shortcut below.
                if (UnityEngine.Input.anyKeyDown)
                {
                    sessionState.CloseCurrentScreen(true);
                    return;
                }
            }
            else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517081059)) && shortCutMode != ShortCutMode.AllExceptEsc && InputMaskService.IsInputAllowed(InputMask.UserInputCategory.GUIShortcutInputAxis, 0))
            {
                // Needs the escape button down, a mode other than AllExceptEsc, and mask index 0
                // allowed.
                sessionState.HandleEscape();
            }
            // At most one build screen opens per tick: the first button found down wins, and one
            // screen from the navigation group below may still open in the same tick.
            if (shortCutMode == ShortCutMode.BuildShortCuts || shortCutMode == ShortCutMode.AllShortCuts || shortCutMode == ShortCutMode.OnlyGUINoSwitching || shortCutMode == ShortCutMode.AllExceptEsc)
            {
                if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086709)))
                {
                    // If this button is down but masked, the else branches are not evaluated, so
                    // another button pressed in the same frame is ignored.
                    if (InputMaskService.IsInputAllowed(InputMask.UserInputCategory.GUIShortcutInputAxis, 1))
                    {
                        sessionState.SwitchGuiScreen(GuiScreens.CubeSelector);
                    }
                }
                else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086693)))
                {
                    if (InputMaskService.IsInputAllowed(InputMask.UserInputCategory.GUIShortcutInputAxis, 2))
                    {
                        sessionState.SwitchGuiScreen(GuiScreens.RecyclerScreen);
                    }
                }
                else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086673)) && InputMaskService.IsInputAllowed(InputMask.UserInputCategory.GUIShortcutInputAxis, 3))
                {
                    sessionState.SwitchGuiScreen(GuiScreens.ForgeScreen);
                }
            }
            // Same modes as the build group minus BuildShortCuts.
            if (shortCutMode == ShortCutMode.AllShortCuts || shortCutMode == ShortCutMode.OnlyGUINoSwitching || shortCutMode == ShortCutMode.AllExceptEsc)
            {
                if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086637)))
                {
                    if (InputMaskService.IsInputAllowed(InputMask.UserInputCategory.GUIShortcutInputAxis, 4))
                    {
                        sessionState.SwitchGuiScreen(GuiScreens.EnterPlanetDialogue);
                    }
                }
                else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086658)))
                {
                    if (InputMaskService.IsInputAllowed(InputMask.UserInputCategory.GUIShortcutInputAxis, 5))
                    {
                        sessionState.SwitchGuiScreen(GuiScreens.Garage);
                    }
                }
                else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086623)) && InputMaskService.IsInputAllowed(InputMask.UserInputCategory.GUIShortcutInputAxis, 5))
                {
                    // The shop check reuses mask index 5, so masking the garage shortcut masks
                    // this one too.
                    sessionState.SwitchGuiScreen(GuiScreens.RobotShop);
                }
            }
        }
    }

    /// <summary>
    /// Source of the shortcut mode and target of every screen action.
    /// </summary>
    private GameSessionState sessionState;

    private InputMaskService inputMaskService;
}
