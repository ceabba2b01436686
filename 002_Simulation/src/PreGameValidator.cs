/*
 * Decides whether the player's machine may start a game. CanStart runs its checks in a fixed
 * order: no active cubes, more than one disconnected cube group, locked cubes, then too many
 * weapons. Only the first failure shows its dialog, and the method then returns false. The
 * disconnected-group and locked-cube prompts carry a callback that destroys the offending cubes.
 * GetStartState runs similar checks without any dialogs and returns a StartState value. Every
 * injected property must be set before either method is called.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;

internal sealed class PreGameValidator
{
    /// <summary>
    /// Result of GetStartState: Skipped when the session-state check passes, Blocked when the
    /// machine cannot start, Ready otherwise.
    /// </summary>
    public enum StartState
    {
        Skipped,
        Blocked,
        Ready
    }

    private CubeWorld _nodeRepository;
    private StructureConnectivity _groupService;
    private BlockPool _validationHelper;
    private InfoDialogueScreen _alertService;
    private WeaponOrderTracker _permissionService;
    private aqg _sessionState;
    private azd _shopService;
    private MothershipSessionController _popupService;

    /// <summary>
    /// Each cube is destroyed through the injected BlockPool; an empty list does nothing.
    /// </summary>
    private void RemoveCubes(IList<Block> cubes)
    {
        for (int i = 0; i < cubes.Count; i++)
        {
            ValidationHelper.DestroyCube(cubes[i]);
        }
    }

    private void ShowNoCubesError()
    {
        // Both texts come from the string table, and the dialog has no callback.
        ErrorDialogData data = new ErrorDialogData(
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035846)),
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035820)));
        AlertService.ShowInfo(data);
    }

    private void ShowDisconnectedCubesPrompt()
    {
        // Four string-table texts plus two callbacks; only the first callback does any work, and
        // the second is null.
        ErrorDialogData data = new ErrorDialogData(
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035792)),
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035771)),
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)),
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517074627)),
            new Action(() =>
            {
                // Runs only if the dialog invokes it: cubes outside the main group are destroyed,
                // and then ForceSave is called with a null argument.
                IList<Block> cubes = GroupService.GetOtherGroupCubes();
                RemoveCubes(cubes);
                PopupService.ForceSave(null);
            }),
            (Action)null);
        AlertService.ShowInfo(data);
    }

    private void ShowWeaponLimitError()
    {
        ErrorDialogData data = new ErrorDialogData(
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035739)),
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031135)));
        AlertService.ShowInfo(data);
    }

    private void ShowLockedCubesPrompt()
    {
        ErrorDialogData data = new ErrorDialogData(
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035704)),
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035681)),
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)),
            StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517074627)),
            new Action(() =>
            {
                // The cubes come from srk and are destroyed before srl runs.
                IList<Block> cubes = ShopService.srk();
                RemoveCubes(cubes);
                ShopService.srl();
            }),
            (Action)null);
        AlertService.ShowInfo(data);
    }

    [Inject]
    internal CubeWorld NodeRepository
    {
        private get { return _nodeRepository; }
        set { _nodeRepository = value; }
    }

    [Inject]
    internal StructureConnectivity GroupService
    {
        private get { return _groupService; }
        set { _groupService = value; }
    }

    [Inject]
    internal BlockPool ValidationHelper
    {
        private get { return _validationHelper; }
        set { _validationHelper = value; }
    }

    [Inject]
    internal InfoDialogueScreen AlertService
    {
        private get { return _alertService; }
        set { _alertService = value; }
    }

    [Inject]
    internal WeaponOrderTracker PermissionService
    {
        private get { return _permissionService; }
        set { _permissionService = value; }
    }

    [Inject]
    internal aqg SessionState
    {
        private get { return _sessionState; }
        set { _sessionState = value; }
    }

    [Inject]
    internal azd ShopService
    {
        private get { return _shopService; }
        set { _shopService = value; }
    }

    [Inject]
    internal MothershipSessionController PopupService
    {
        private get { return _popupService; }
        set { _popupService = value; }
    }

    public bool CanStart()
    {
        // An empty machine is tested first, so the later checks never see zero cubes, and it gets
        // its own error instead of a misleading prompt.
        if (NodeRepository.GetActiveCount() == 0)
        {
            ShowNoCubesError();
            return false;
        }
        if (GroupService.HasMultipleGroups())
        {
            ShowDisconnectedCubesPrompt();
            return false;
        }
        if (ShopService.srj())
        {
            ShowLockedCubesPrompt();
            return false;
        }
        // The weapon limit is checked only here, never in GetStartState.
        if (PermissionService.IsOverLimit())
        {
            ShowWeaponLimitError();
            return false;
        }
        return true;
    }

    public StartState GetStartState()
    {
        // As in CanStart, an empty machine blocks before any other test, even when the
        // session-state check would have skipped.
        if (NodeRepository.GetActiveCount() == 0)
        {
            return StartState.Blocked;
        }
        // A true psb result returns Skipped before the group and locked-cube checks run, e.g. a
        // machine with disconnected groups still reports Skipped.
        if (SessionState.psb())
        {
            return StartState.Skipped;
        }
        if (GroupService.HasMultipleGroups())
        {
            return StartState.Blocked;
        }
        if (ShopService.srj())
        {
            return StartState.Blocked;
        }
        return StartState.Ready;
    }
}
