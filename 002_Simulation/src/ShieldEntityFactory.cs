/*
 * Spawns pooled shield entities and places them in the world. Spawn and Preallocate store the
 * prefab name in a field, and Spawn also stores the placement data. The pool calls CreateShield
 * through a cached delegate when it needs a new instance, and both CreateShield and the placement
 * methods read those fields, so each spawn must finish before the next begins. The width of the
 * first shield built is measured once and reused for disc placement.
 */
using System;
using Simulation;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed class ShieldEntityFactory
{
    public ShieldEntityFactory()
    {
        // The delegate is created once, so Use and Preallocate calls do not allocate a new one
        // each time.
        this.createShield = new Func<ShieldEntity>(this.CreateShield);
    }

    [Inject]
    public IGameObjectFactory GameObjectFactory
    {
        get
        {
            return this.gameObjectFactory;
        }
        set
        {
            this.gameObjectFactory = value;
        }
    }

    [Inject]
    public EntityPool ShieldPool
    {
        get
        {
            return this.shieldPool;
        }
        set
        {
            this.shieldPool = value;
        }
    }

    [Inject]
    public global::Svelto.ECS.IEntityFactory EntityFactory
    {
        get
        {
            return this.entityFactory;
        }
        set
        {
            this.entityFactory = value;
        }
    }

    public ShieldEntity Spawn(string prefabName, SpawnData shieldPlacementInfo, bool isDiscShield)
    {
        this.prefabName = prefabName;
        this.placementInfo = shieldPlacementInfo;
        ShieldEntity shieldEntity = this.ShieldPool.Use<ShieldEntity>(this.prefabName, this.createShield);
        if (isDiscShield)
        {
            this.PlaceDiscShield(shieldEntity);
        }
        else
        {
            this.PlaceShield(shieldEntity);
        }
        return shieldEntity;
    }

    public void Preallocate(string prefabName, int numNeeded)
    {
        this.prefabName = prefabName;
        this.ShieldPool.Preallocate<ShieldEntity>(this.prefabName, numNeeded, this.createShield);
    }

    private void PlaceShield(ShieldEntity shield)
    {
        GameObject gameObject = shield.gameObject;
        // The placement's direction field supplies the world position here, and its rotation is
        // applied unchanged.
        gameObject.transform.position = this.placementInfo.direction;
        gameObject.transform.rotation = this.placementInfo.rotation;
        shield.SetOwnership(this.placementInfo.playerId, this.placementInfo.isActive, this.placementInfo.isLocal);
        shield.SetJustSpawned(true);
    }

    private void PlaceDiscShield(ShieldEntity shield)
    {
        GameObject gameObject = shield.gameObject;
        gameObject.SetActive(false);
        Vector3 vector = this.placementInfo.position;
        Vector3 vector2 = this.placementInfo.velocity;
        Rigidbody rb = this.placementInfo.rigidbody;
        // The shield is pushed out from the contact point along the placement's velocity vector by
        // half its width plus the entity's ground offset.
        gameObject.transform.position = vector + vector2 * (this.shieldWidth / 2f + shield.GetDiscShieldGroundOffset());
        Vector3 normalized = (vector - rb.worldCenterOfMass).normalized;
        // This removes from the centre-of-mass direction its component along the velocity vector.
        // When that vector has unit length, the result is perpendicular to it: with velocity
        // (0,1,0) and direction (0.6,0.8,0), d is -0.8 and v is (0.6,0,0). The shield's up axis is
        // then turned onto v.
        float d = -Vector3.Dot(vector2, normalized);
        Vector3 v = normalized + vector2 * d;
        gameObject.transform.rotation = Quaternion.FromToRotation(gameObject.transform.up, v) * gameObject.transform.rotation;
        shield.SetOwnership(this.placementInfo.playerId, this.placementInfo.isActive, this.placementInfo.isLocal);
        shield.SetJustSpawned(true);
    }

    private ShieldEntity CreateShield()
    {
        GameObject gameObject = this.GameObjectFactory.Build(this.prefabName);
        // The object stays active while its MonoBehaviours are registered as an entity under its
        // instance id and its colliders are measured. It is deactivated before the pool receives
        // it.
        gameObject.SetActive(true);
        this.EntityFactory.BuildEntity(gameObject.GetInstanceID(), new BasicEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()));
        ShieldEntity component = gameObject.GetComponent<ShieldEntity>();
        if (this.shieldWidth < 0f)
        {
            this.MeasureShieldWidth(gameObject);
        }
        gameObject.SetActive(false);
        return component;
    }

    private void MeasureShieldWidth(GameObject shield)
    {
        Collider[] componentsInChildren = shield.transform.GetComponentsInChildren<Collider>();
        float num = float.MinValue;
        float num2 = float.MaxValue;
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            Collider collider = componentsInChildren[i];
            float x = collider.bounds.max.x;
            float x2 = collider.bounds.min.x;
            if (x > num)
            {
                num = x;
            }
            if (x2 < num2)
            {
                num2 = x2;
            }
        }
        // The width is the world-space x extent across all child colliders: bounds spanning -2 to
        // 0.5 and -0.5 to 2 give 4. With no colliders the result stays negative, so measurement is
        // tried again the next time a shield is created.
        this.shieldWidth = num - num2;
    }

    private readonly global::System.Func<ShieldEntity> createShield;

    private string prefabName;

    private SpawnData placementInfo;

    private float shieldWidth = -1f;

    private IGameObjectFactory gameObjectFactory;

    private EntityPool shieldPool;

    private global::Svelto.ECS.IEntityFactory entityFactory;
}
