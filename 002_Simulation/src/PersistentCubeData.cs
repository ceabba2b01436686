using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
internal sealed class PersistentCubeData
{
    [Serializable]
    public struct BoundaryFaces
    {
        public bool zzk;
        public bool zzl;
        public bool zzm;
        public bool zzn;
        public bool zzo;
        public bool zzp;
    }

    public CubeTypeID cubeType;
    public CubeCategory category;
    public ItemDescriptor itemDescriptor;
    public List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();
    public CubeFaces selectableFaces = new CubeFaces(true, true, true, true, true, true);
    public CubeOccludingFaces occludingFaces = new CubeOccludingFaces(true, true, true, true, true, true);
    public BoundaryFaces apio;
    public bool isGoReused;
    public bool isBatchable;
    public string spriteName;
    public bool localiseSprite;

    public ConfirmationFlags confirmationFlags;
    public uint cloneOfCube;
    public bool isIndestructible;
    public bool alwaysUnlocked;
    public bool isALeagueBadge;
    public CubeTypeID unlockingCube;
    public string descriptionStrKey;
    public int health;
    public int shields;
    public uint cpuRating;
    public BuildVisibility buildModeVisibility;
    public bool greyOutInTutorial;
    public bool protoniumCube;
    public bool isArmour;
    public uint level;
    public IDictionary<string, object> displayStats;

    public List<ConnectionPoint> GetConnectionPoints()
    {
        return connectionPoints;
    }

    public void InitConnections()
    {
        apio.zzn = occludingFaces.right;
        apio.zzm = occludingFaces.left;
        apio.zzk = occludingFaces.up;
        apio.zzl = occludingFaces.down;
        apio.zzp = occludingFaces.front;
        apio.zzo = occludingFaces.back;
    }

    public void InitAttachablePoints()
    {
        if (connectionPoints.Count == 0)
            return;
        selectableFaces = new CubeFaces(HasPointFacing(Vector3.up), HasPointFacing(Vector3.down), HasPointFacing(Vector3.left), HasPointFacing(Vector3.right), HasPointFacing(Vector3.back), HasPointFacing(Vector3.forward));
    }

    bool HasPointFacing(Vector3 direction)
    {
        for (int i = 0; i < connectionPoints.Count; i++)
        {
            if (Vector3.Dot(connectionPoints[i].direction, direction) > 0.99f)
                return true;
        }
        return false;
    }

    public void CloneFrom(PersistentCubeData source)
    {
        category = source.category;
        connectionPoints = new List<ConnectionPoint>(source.connectionPoints);
        selectableFaces = source.selectableFaces;
        occludingFaces = source.occludingFaces;
        apio = source.apio;
        isGoReused = source.isGoReused;
        isBatchable = source.isBatchable;
        spriteName = source.spriteName;
        localiseSprite = source.localiseSprite;
    }
}
