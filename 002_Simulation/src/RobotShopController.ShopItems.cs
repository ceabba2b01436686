using System;
using System.Collections;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed partial class RobotShopController
{
    private ServiceRequestRunner mRequestRunner;
    private ItemFilterState mFilterState = new ItemFilterState();
    private List<RobotShopItemState> mShopItems = new List<RobotShopItemState>();

    internal void SetSortMode(uint index)
    {
        mFilterState.SetSortMode((ItemSortMode)index);
        LoadShopItems();
    }

    internal void SetSearchField(uint index)
    {
        mFilterState.SetSearchField((TextSearchField)index);
        LoadShopItems();
    }

    internal void SetSearchMode(uint index)
    {
        mFilterState.SetSearchMode((TextSearchMode)index);
        LoadShopItems();
    }

    private void LoadShopItems()
    {
        if (mRequestRunner == null)
        {
            mRequestRunner = new ServiceRequestRunner(ServiceFactory);
        }
        mRequestRunner.SendRequest(mFilterState, OnShopItemsLoaded, ErrorReporter2.ShowError);
    }

    private void OnShopItemsLoaded(ItemListDeserializer list)
    {
        mShopItems = list.Items;
        mRobotShopMainView.ShowItems(mShopItems);
    }

    internal void PurchaseItem(int index)
    {
        RobotShopItemState item = mShopItems[index];
        ServiceFactory.Create<xt, int>(item.GetShopItem().GetVersion()).SetAnswer(new ServiceAnswer(() => Events.RaiseStateChanged(item), ErrorReporter2.ShowError)).Execute();
    }

    private sealed partial class RobotLoadEnumerator
    {
        private const int BlocksPerFrame = 20;

        public bool MoveNext()
        {
            switch (state)
            {
                case 0:
                    state = -1;
                    owner.Loading.ShowLoadingScreen(ObfuscatedStrings.GetString(1517044282), false);
                    loadTimer = new TimedState();
                    loadTimer.SetTimestamp(creatorId);
                    cells = machine.GetCurrentMachineData().AsReadOnly();
                    cellCount = cells.Count;
                    startPosition = new Byte3(byte.MaxValue, byte.MaxValue, byte.MaxValue);
                    endPosition = Byte3.zero;
                    cellEnumerator = cells.GetEnumerator();
                    while (cellEnumerator.MoveNext())
                    {
                        cell = cellEnumerator.Current;
                        cellPosition = cell.Offset;
                        startPosition = new Byte3(Mathf.Min(startPosition.x, cellPosition.x), Mathf.Min(startPosition.y, cellPosition.y), Mathf.Min(startPosition.z, cellPosition.z));
                        endPosition = new Byte3(Mathf.Max(endPosition.x, cellPosition.x), Mathf.Max(endPosition.y, cellPosition.y), Mathf.Max(endPosition.z, cellPosition.z));
                    }
                    cellEnumerator.Dispose();
                    if (cellCount > 0)
                    {
                        Vector3 centre = GridConversion.GetMidpoint(new Byte3[] { startPosition, endPosition }, TargetType.Player);
                        centreX = centre.x;
                        centreY = GridConversion.ByteToWorldPosition(startPosition, TargetType.Player).y - GridConversion.ScaleByCellSize(0.5f, TargetType.Player);
                        centreZ = centre.z;
                    }
                    current = null;
                    state = 1;
                    return true;
                case 1:
                    state = -1;
                    present = false;
                    cellIndex = 0;
                    nodeIndex = 0;
                    blockCellEnumerator = cells.GetEnumerator();
                    state = 2;
                    break;
                case 2:
                    break;
                default:
                    return false;
            }

            while (blockCellEnumerator.MoveNext())
            {
                blockCell = blockCellEnumerator.Current;
                readOnlyCell = blockCell;
                cellIndex++;
                CubeTypeData cubeType = owner.Configs.TryGetCubeTypeData((CubeTypeID)readOnlyCell.Sequence);
                if (cubeType == null || cubeType.prefab == null)
                {
                    continue;
                }

                GameObject prefab = cubeType.prefab;
                Vector3 worldPosition = GridConversion.ByteToWorldPosition(readOnlyCell.Offset, TargetType.Player);
                positionX = worldPosition.x - centreX;
                positionY = worldPosition.y - centreY;
                positionZ = worldPosition.z - centreZ;

                node = new GraphNode();
                block = new Block(node, cubeType.cubeData, readOnlyCell.Offset, readOnlyCell.Face);
                node.SetNodeData(block);
                nodeIndex++;

                blockObject = owner.Pool.Use(prefab.name, () => GameObjectPool.CreateGameObjectFromPrefab(prefab));
                blockObject.SetActive(true);
                blockObject.transform.position = new Vector3(positionX, positionY, positionZ);
                blockObject.transform.rotation = CubeCellState.GetOrientation(readOnlyCell.Face);
                block.lou(blockObject.GetComponent<CubeInstance>());

                owner.mShopObjectsInstances.Add(blockObject);
                owner.mBlockInstances.Add(block);
                owner.CubeLocks.AddBlock(block);

                colliders = blockObject.GetComponentsInChildren<Collider>();
                collidersCopy = colliders;
                for (colliderIndex = 0; colliderIndex < collidersCopy.Length; colliderIndex++)
                {
                    collider = collidersCopy[colliderIndex];
                    if (present)
                    {
                        bigBounds.Encapsulate(collider.bounds);
                    }
                    else
                    {
                        bigBounds = collider.bounds;
                        present = true;
                    }
                }

                if (cellIndex % BlocksPerFrame == 0)
                {
                    current = null;
                    return true;
                }
            }

            state = -1;
            blockCellEnumerator.Dispose();

            owner.mOnRobotChanged(new Vector3(centreX, centreY, centreZ), bigBounds.center, bigBounds.size);

            loadData = owner.ServiceFactory.Create<jq>();
            loadData.Inject(loadTimer);
            loadData.SetAnswer(new ServiceAnswer(FinishLoad, OnLoadFailed)).Execute();
            return false;
        }
    }
}
