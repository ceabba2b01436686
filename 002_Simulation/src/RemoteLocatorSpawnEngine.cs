/*
 * Places a locator where the screen centre points, and also applies locators received from the
 * network. OnFrameworkInitialized caches the main camera and screen centre, so it must run before
 * any activation. On activation, a ray from that centre is cast against the block and armor mask
 * up to the node's range, falling back to a point at full range along the camera's forward
 * direction. The position is then dispatched locally and broadcast. Remote data is matched to the
 * first node with the same owner ID.
 */
using Network.Events;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using UnityEngine;

internal sealed class RemoteLocatorSpawnEngine : SingleNodeEngine<DamageableNode>, IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, IQueryableNodeEngine
{
    private Camera m_mainCamera;
    private Vector3 m_centerScreenPosition;
    private RemoteLocatorObserver m_TransmitObserver;
    private LocatorController m_DispatchOnSetRouter;
    private IEventDispatcher _networkEventRouter;
    private IEngineNodeDB m_NodeDB;
    /// <summary>
    /// One instance is reused for every broadcast; Set overwrites all of its values each time.
    /// </summary>
    private TransformSyncData spawnRemoteLocatorData = new TransformSyncData();

    public RemoteLocatorSpawnEngine(RemoteLocatorObserver observer)
    {
        m_TransmitObserver = observer;
        m_TransmitObserver.AddAction(OnLocatorTransmit);
    }

    [Inject]
    internal LocatorController LocatorController
    {
        private get { return m_DispatchOnSetRouter; }
        set { m_DispatchOnSetRouter = value; }
    }

    [Inject]
    internal IEventDispatcher NetworkService
    {
        private get { return _networkEventRouter; }
        set { _networkEventRouter = value; }
    }

    private IEngineNodeDB QueryNodes()
    {
        return m_NodeDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { m_NodeDB = value; }
    }

    public void OnFrameworkInitialized()
    {
        m_mainCamera = Camera.main;
        // Integer division truncates odd sizes, so a width of 1921 gives x = 960. z = 1 places
        // ScreenToWorldPoint one unit in front of the camera.
        m_centerScreenPosition = new Vector3(Screen.width / 2, Screen.height / 2, 1.0f);
    }

    public void OnFrameworkDestroyed()
    {
        m_TransmitObserver.RemoveAction(OnLocatorTransmit);
    }

    protected override void Add(DamageableNode node)
    {
        node.health.activate.subscribers += OnActivateLocator;

        // Both dispatches run with a value of 1 each time a node is added, not once per engine.
        LocatorController.Dispatch(ObfuscatedStrings.GetString(1517135633), 1);
        LocatorController.Dispatch(ObfuscatedStrings.GetString(1517135615), 1);
    }

    protected override void Remove(DamageableNode node)
    {
        node.health.activate.subscribers -= OnActivateLocator;
    }

    private void OnActivateLocator(ActivationEvent sender, int nodeId)
    {
        var ray = m_mainCamera.ScreenPointToRay(m_centerScreenPosition);
        DamageableNode node;
        if (QueryNodes().QueryNode(nodeId, out node))
        {
            // Confirmation is dispatched only when the node resolves, before the position is
            // computed.
            node.stats.activationConfirmed.Dispatch(ref nodeId);

            RaycastHit hitInfo;

            Vector3 locatorPosition;
            if (Physics.Raycast(ray, out hitInfo, node.LocatorEngineData.GetRange(), LayerMasks.BlockArmorMask))
            {
                locatorPosition = hitInfo.point;
            }
            else
            {
                // With no hit, the point lies one unit in front of the camera plus the range along
                // forward. A range of 50 gives a point about 51 units out.
                locatorPosition = m_mainCamera.ScreenToWorldPoint(m_centerScreenPosition) + m_mainCamera.transform.forward * node.LocatorEngineData.GetRange();
            }

            // A locally placed locator is always dispatched with the assigned flag set to true.
            LocatorController.Dispatch(ObfuscatedStrings.GetString(1517135633), locatorPosition, node, true);

            // The broadcast carries the position plus radius, duration, strength, owner and target
            // ID read from the node's components.
            spawnRemoteLocatorData.Set(locatorPosition, node.SpawnData.GetRadius(),
                node.HasLocatorSpecificData.GetDuration(),
                node.TimingData.GetStrength(), node.position.ownerId,
                node.position.GetTargetId());

            NetworkService.SendEvent(NetworkEvent.BroadcastSpawnEmpLocator, spawnRemoteLocatorData);
        }
    }

    private void OnLocatorTransmit(ref RemoteLocatorData data)
    {
        var locatorNodes = QueryNodes().QueryNodes<DamageableNode>();
        var iterator = locatorNodes.GetEnumerator();
        while (iterator.MoveNext())
        {
            var current = iterator.Current;

            if (current.position.ownerId == data.ownerId)
            {
                // A target ID of zero or more counts as assigned, and a negative one as
                // unassigned. This choice selects which of the two dispatch keys is used.
                var targetLocationAssigned = current.position.GetTargetId() >= 0;

                if (targetLocationAssigned)
                    LocatorController.Dispatch(ObfuscatedStrings.GetString(1517135633), data.position, current, targetLocationAssigned);
                else
                    LocatorController.Dispatch(ObfuscatedStrings.GetString(1517135615), data.position, current, targetLocationAssigned);

                // Only the first node whose owner matches is updated; later matches are not
                // visited.
                break;
            }
        }
    }
}
