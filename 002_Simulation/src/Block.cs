using System.Collections.Generic;
using UnityEngine;

internal sealed class Block
{
    public int id;
    public int health;
    public int maxHealth;
    public int minHealth;
    public int bonusHealth;
    public int pendingDamage;
    public int damageTaken;
    public int shield;
    public int capacity;
    public int bonusCapacity;
    public int quantity;
    public int spreadLinks;
    public int cpuLoad;
    public float mass;
    public bool isDisabled;
    public int colourIndex;
    public int previousColourIndex;
    public int originalColorIndex;
    public CubeColor colour;
    public CubeColor previousColour;
    public Color color;

    public float lnl;
    public float lnm;
    public float lnn;
    public float lno;
    public int lnp;
    public int lnq;
    public int lnr;
    public int lnx;
    public int lny;
    public bool loa;
    public Vector3 lob;
    public bool log;
    public int loh;
    public ColliderInfo[] loi;
    public byte RotationIndex;
    public Int3 neighbourOffset;
    public readonly List<Byte3> OccupiedCells = new List<Byte3>();

    PersistentCubeData _data;
    GraphNode _node;
    CubeInstance _instance;
    Byte3 _position;
    int _orientation;

    public Block(GraphNode node, PersistentCubeData data, Byte3 position, int orientation)
    {
        _node = node;
        _data = data;
        _position = position;
        _orientation = orientation;
        health = data.health;
        maxHealth = data.health;
        shield = data.shields;
        cpuLoad = (int)data.cpuRating;
    }

    public Block(CubeInstance instance, GraphNode node, PersistentCubeData data, Byte3 position, int orientation) : this(node, data, position, orientation)
    {
        _instance = instance;
    }

    public Byte3 position { get { return _position; } set { _position = value; } }
    public int Orientation { get { return _orientation; } }

    public CubeTypeID type { get { return _data.cubeType; } }

    public PersistentCubeData GetPersistentCubeData() { return _data; }

    public GraphNode GetGraphNode() { return _node; }

    public void lou(CubeInstance instance)
    {
        _instance = instance;
    }

    public bool IsDestroyed()
    {
        return health <= 0;
    }

    public bool IsDisabled()
    {
        return isDisabled;
    }

    public bool HasConnectionPoint(Quaternion rotation, Vector3 direction, Vector3 offset)
    {
        return _data.HasConnectionPointFacing(rotation * CubeCellState.GetOrientation(_orientation), direction, offset);
    }
}
