/*
 * Controls the robot shop screen: it shows and hides the shop view, loads the machine model
 * received in network data, and tracks premium and shop-status flags. Once dependencies are
 * injected, OnDependenciesInjected registers event handlers and starts the colour palette and shop
 * status requests. A palette failure is held in serviceBehaviour until OnFrameworkInitialized logs
 * and reports it. Machine loading runs as a RobotLoadEnumerator on the TaskRunner, and objects
 * held in mShopObjectsInstances go back to the pool through DestroyDynamicShopObjects when the
 * shop closes or a different model arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mothership;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed partial class RobotShopController : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization, IInjectionListener, IRobotShop
{
    #region Private Members

    private bool mPremiumActive;
    /// <summary>
    /// Compared by reference in OnEnterRobotShopSignalReceived, so any new array instance, even one
    /// with equal bytes, triggers a reload; null forces the next one.
    /// </summary>
    private byte[] mLastMachineModelRevision;
    private RobotShopMainView mRobotShopMainView;
    private MothershipPropActivator mMothershipPropActivator;
    private ColorPalette mColorPalette;
    private ServiceBehaviour serviceBehaviour;
    /// <summary>
    /// Objects listed here go back to Pool in DestroyDynamicShopObjects, and mBlockInstances is
    /// cleared alongside them.
    /// </summary>
    private FasterList<GameObject> mShopObjectsInstances = new FasterList<GameObject>();
    private FasterList<Block> mBlockInstances = new FasterList<Block>();
    private TargetFlags mTargetFlags = default(TargetFlags);
    /// <summary>
    /// Starts as a no-op delegate, so it stays non-null even after every added listener is removed.
    /// </summary>
    private Action<Vector3, Vector3, Vector3> mOnRobotChanged = (first, second, third) => { };

    #endregion

    #region Public Members

    [Svelto.IoC.Inject]
    internal GameConfiguration Config { private get; set; }
    [Svelto.IoC.Inject]
    internal BlockPool Blocks { private get; set; }
    [Svelto.IoC.Inject]
    internal ProfileStore Profile { private get; set; }
    [Svelto.IoC.Inject]
    internal EventHub Events { private get; set; }
    [Svelto.IoC.Inject]
    internal LoadingIndicator Loading { private get; set; }
    [Svelto.IoC.Inject]
    internal CommandBuilder Commands { private get; set; }
    [Svelto.IoC.Inject]
    internal IServiceRequestFactory ServiceFactory { private get; set; }
    [Svelto.IoC.Inject]
    internal PremiumTimeManager PremiumTime { private get; set; }
    [Svelto.IoC.Inject]
    internal GameObjectPool Pool { get; private set; }
    [Svelto.IoC.Inject]
    internal CubeLockStore CubeLocks { get; private set; }
    [Svelto.IoC.Inject]
    internal ConfigProvider Configs { private get; set; }
    [Svelto.IoC.Inject]
    internal CubeWorld World { get; private set; }
    [Svelto.IoC.Inject]
    internal cxv InjectedDependency { private get; set; }

    /// <summary>
    /// Synchronized locks the instance, so concurrent adds and removes do not lose updates to the
    /// combined delegate.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddRobotChangedListener(Action<Vector3, Vector3, Vector3> listener)
    {
        mOnRobotChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveRobotChangedListener(Action<Vector3, Vector3, Vector3> listener)
    {
        mOnRobotChanged -= listener;
    }

    public bool IsShopStatusReady()
    {
        // Reflects the TargetFlags from the shop status request, or the fallback after a failure;
        // before either arrives it reads a default TargetFlags.
        return mTargetFlags.IsSecondary;
    }

    public bool IsShowroomReadyState()
    {
        // True after any premium time callback, and false again once premium expires.
        return mPremiumActive;
    }

    public bool IsShopViewActive()
    {
        return mRobotShopMainView.IsActive;
    }
    #endregion

    #region Public Methods
    public void SetShopView(RobotShopMainView view)
    {
        mRobotShopMainView = view;
    }

    public void SubscribeModelViewClose(RobotShopModelView view)
    {
        view.OnCloseRequestedEvent += mRobotShopModelView_OnCloseRequestedEvent;
    }

    public void SetPropActivator(MothershipPropActivator view)
    {
        mMothershipPropActivator = view;
    }

    public ScreenOpenResult ShowShop()
    {
        mRobotShopMainView.Show();

        Events.RaiseConnected();

        return ScreenOpenResult.Normal;
    }

    public bool HideShop()
    {
        // Order: raise the disconnect event, return shop objects to the pool, hide the view,
        // refresh the profile slot, then deactivate the shop props.
        Events.RaiseDisconnected();

        DestroyDynamicShopObjects();

        mRobotShopMainView.Hide();
        Profile.RefreshCurrentSlot();
        SetRoboshopActive(false);

        return true;
    }

    private void OnEnterRobotShopSignalReceived(ReceivedNetworkData robotData)
    {
        // Runs on every received robot data: the view and props switch each time, but the machine
        // reloads only when the revision array differs.
        Blocks.DestroyAllCubes();

        mRobotShopMainView.SwitchToModelView();
        mMothershipPropActivator.SetRobotName(robotData.hqc());
        mMothershipPropActivator.SwitchRobotShopProp();
        mMothershipPropActivator.ActivateRoboshop();
        if (mLastMachineModelRevision != robotData.hpw())
        {
            // This clears mLastMachineModelRevision, so the new revision must be stored after this
            // call, not before it.
            DestroyDynamicShopObjects();

            mLastMachineModelRevision = robotData.hpw();
            MachineModel machineModel = new MachineModel(mLastMachineModelRevision);
            machineModel.LoadRobotColorData(robotData.hqa());
            // LoadMachine only builds the enumerator; the TaskRunner then drives it.
            TaskRunner.Instance.Run(LoadMachine(machineModel, robotData.hqc(), robotData.hqe()));
        }
    }

    private void mRobotShopModelView_OnCloseRequestedEvent()
    {
        mRobotShopMainView.SwitchToShowroomView();
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator LoadMachine(
        MachineModel machineModel,
        string newName,
        long newCreator)
    {
        // Fills both the working fields and the separate argument copies of the enumerator, plus
        // the owner it calls back into.
        RobotLoadEnumerator loader = new RobotLoadEnumerator();
        loader.machine = machineModel;
        loader.robotName = newName;
        loader.creatorId = newCreator;
        loader.machineArgument = machineModel;
        loader.robotNameArgument = newName;
        loader.creatorIdArgument = newCreator;
        loader.owner = this;
        return loader;
    }

    private void DestroyDynamicShopObjects()
    {
        // Captured before the lists are cleared, so CubeLocks.anpg runs only when at least one
        // object was recycled.
        bool hasdestroyedsomething = mShopObjectsInstances.Count > 0;

        for (int i = 0; i < mShopObjectsInstances.Count; i++)
        {
            Pool.Recycle(mShopObjectsInstances[i]);
        }

        mBlockInstances.Clear();
        mShopObjectsInstances.Clear();

        mLastMachineModelRevision = null;

        if (hasdestroyedsomething)
        {
            CubeLocks.anpg();
        }
    }

    public void SetRoboshopActive(bool active)
    {
        if (active == true)
        {
            mMothershipPropActivator.ActivateRoboshop();
        }
        else
        {
            mMothershipPropActivator.DeactivateRoboshop();
        }
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        Events.AddDataReceivedListener(OnEnterRobotShopSignalReceived);
        Events.AddConnectedListener(LoadShopItems);
        Events.AddMatchStartedListener(mRobotShopModelView_OnCloseRequestedEvent);
        Events.AddMatchEndedListener(mRobotShopModelView_OnCloseRequestedEvent);

        // Any time update marks premium active; only the expired callback sets it back to false.
        PremiumTime.AddTimeListener(time =>
        {
            mPremiumActive = true;
        });
        PremiumTime.AddExpiredListener(OnPremiumExpired);

        ColorPaletteRequest service = ServiceFactory.Create<ColorPaletteRequest>();
        // On failure the ServiceBehaviour is kept rather than shown, and it is reported once the
        // framework finishes initializing.
        service.SetAnswer(new ServiceAnswer<ColorPalette>(value =>
        {
            mColorPalette = value;
        }, behaviour =>
        {
            serviceBehaviour = behaviour;
        }
        ));
        service.Execute();

        LoadShopStatus();
    }

    void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        // Reports a stored request failure once: logs the thrown exception or a generic one, shows
        // the error, then clears the field.
        if (serviceBehaviour != null)
        {
            if (serviceBehaviour.exceptionThrown != null)
            {
                UnityEngine.Debug.LogException(serviceBehaviour.exceptionThrown);
            }
            else
            {
                UnityEngine.Debug.LogException(new Exception(ObfuscatedStrings.GetString(1517028834)));
            }

            ErrorReporter2.ShowError(serviceBehaviour);

            serviceBehaviour = null;
        }
    }

    void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Unregisters the data-received and match-started handlers added in
        // OnDependenciesInjected.
        Events.RemoveDataReceivedListener(OnEnterRobotShopSignalReceived);
        Events.RemoveMatchStartedListener(mRobotShopModelView_OnCloseRequestedEvent);
    }
    #endregion

    #region Private methods
    private void LoadShopStatus()
    {
        ServiceFactory.Create<ccq>().SetAnswer(new ServiceAnswer<TargetFlags>(OnShopStatusLoaded, OnShopStatusFailed)).Execute();
    }

    private void OnShopStatusLoaded(TargetFlags flags)
    {
        mTargetFlags = flags;
    }

    private void OnPremiumExpired()
    {
        mPremiumActive = false;
    }

    private void OnShopStatusFailed(ServiceBehaviour behaviour)
    {
        // A failed status load is treated as a successful load of flags built from three false
        // values.
        OnShopStatusLoaded(new TargetFlags(false, false, false));
    }
    #endregion

    private sealed partial class RobotLoadEnumerator : IEnumerator, IDisposable, IEnumerator<object>
    {
        /// <summary>
        /// Enumerator for loading a machine: state records progress between steps, current holds
        /// what Current returns, and the other fields keep loop positions and objects across steps.
        /// </summary>
        internal Byte3 startPosition;
        internal Byte3 endPosition;
        internal MachineModel machine;
        internal FasterListEnumerator<CubeCellState> cellEnumerator;
        internal CubeCellState cell;
        internal Byte3 cellPosition;
        internal float positionX;
        internal float positionY;
        internal float positionZ;
        internal float centreX;
        internal float centreY;
        internal float centreZ;
        internal int cellIndex;
        internal int cellCount;
        internal bool present;
        internal Bounds bigBounds;
        internal GraphNode node;
        internal int nodeIndex;
        internal FasterListEnumerator<CubeCellState> blockCellEnumerator;
        internal CubeCellState blockCell;
        internal Block block;
        internal GameObject blockObject;
        internal Collider[] colliders;
        internal Collider[] collidersCopy;
        internal int colliderIndex;
        internal Collider collider;
        internal string robotName;
        internal TimedState loadTimer;
        internal FasterReadOnlyList<CubeCellState> cells;
        internal CubeCellState readOnlyCell;
        internal long creatorId;
        internal jq loadData;
        internal int state;
        internal object current;
        internal MachineModel machineArgument;
        internal string robotNameArgument;
        internal long creatorIdArgument;
        internal RobotShopController owner;

        object IEnumerator<object>.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return current;
            }
        }

        object IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return current;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        public void Dispose()
        {
            // state is set to -1 before cleanup, so a second Dispose matches no case and does
            // nothing; only state 2 holds a live blockCellEnumerator to dispose.
            uint num = (uint)state;
            state = -1;
            switch (num)
            {
                case 2u:
                    blockCellEnumerator.Dispose();
                    break;
                case 0u:
                case 1u:
                    break;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        public void Reset()
        {
            // Restarting is not supported; loading again needs a new enumerator from LoadMachine.
            throw new NotSupportedException();
        }

        internal void FinishLoad()
        {
            owner.Events.RaiseSessionReset();
            owner.Loading.HideLoadingScreen(ObfuscatedStrings.GetString(1517044282));
        }

        internal void OnLoadFailed(ServiceBehaviour behaviour)
        {
            // Stores the failure in the owner's serviceBehaviour, the field OnFrameworkInitialized
            // reports and clears, then reports the load time and hides the loading screen.
            owner.serviceBehaviour = behaviour;
            ErrorReporter.Report(ObfuscatedStrings.GetString(1517044386), ObfuscatedStrings.GetString(1517044256) + loadTimer.GetTimestamp(), null, null);
            owner.Loading.HideLoadingScreen(ObfuscatedStrings.GetString(1517044282));
        }
    }
}
