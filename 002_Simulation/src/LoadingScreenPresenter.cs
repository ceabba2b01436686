/*
 * Shows a loading screen while blocking keyboard shortcuts, and later undoes both.
 * ShowLoadingScreen builds the screen from the factory only if none exists, and sets the shortcut
 * mode to no keyboard input on every call. RestoreShortCuts sets the mode back, either to the mode
 * saved when the screen was built or to all shortcuts, and destroys the screen. Framework
 * destruction also calls RestoreShortCuts.
 */
using System;
using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Temporarily disable keyboard shortcuts and show loading screen.
/// </summary>
internal sealed class LoadingScreenPresenter : IWaitForFrameworkDestruction
{
    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        RestoreShortCuts();
    }

    [Inject]
    internal IGameObjectFactory GameObjectFactory
    {
        private get
        {
            return gameObjectFactory;
        }

        set
        {
            gameObjectFactory = value;
        }
    }

    [Inject]
    internal GameSessionState ShortCutService
    {
        private get
        {
            return shortCutService;
        }

        set
        {
            shortCutService = value;
        }
    }

    public void ShowLoadingScreen(bool a)
    {
        // The flag is overwritten on every call, but the previous mode is saved only when a screen
        // is built, so a repeated call cannot save the no-keyboard mode set by the first call.
        this.keepPreviousMode = a;
        if (this.loadingScreen == null)
        {
            if (this.keepPreviousMode)
            {
                this.previousMode = ShortCutService.GetShortCutMode();
            }
            this.loadingScreen = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517081440));
            this.loadingScreen.name = ObfuscatedStrings.GetString(1517040807);
            this.loadingScreen.GetComponent<GenericLoadingScreen>().text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517081384));
            this.loadingScreen.SetActive(true);
        }
        ShortCutService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
    }

    public void RestoreShortCuts()
    {
        GameSessionState arg = ShortCutService;
        ShortCutMode mode;
        if (keepPreviousMode)
        {
            mode = previousMode;
        }
        else
        {
            mode = ShortCutMode.AllShortCuts;
        }
        arg.SetShortCutMode(mode);
        // Unity's overloaded bool conversion is false for a missing or destroyed object.
        if (loadingScreen)
        {
            UnityEngine.Object.Destroy(loadingScreen);
        }
    }

    private bool keepPreviousMode;

    private ShortCutMode previousMode;

    private GameObject loadingScreen;

    private IGameObjectFactory gameObjectFactory;

    private GameSessionState shortCutService;
}
