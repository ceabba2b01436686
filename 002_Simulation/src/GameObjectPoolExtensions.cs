using Svelto.IoC;
using UnityEngine;

internal static class GameObjectPoolExtensions
{
    public static GameObject AddGameObjectWithoutRecycle(this GameObjectPool pool, GameObject prefab, bool activate = true, bool keepPrefabName = true)
    {
        GameObject gameObject = keepPrefabName ? GameObjectPool.CreateGameObjectFromPrefab(prefab) : Object.Instantiate(prefab);
        gameObject.SetActive(activate);
        return gameObject;
    }

    public static GameObject AddRecycleOnDisableForGameObject(this GameObjectPool pool, GameObject prefab, bool recycleOnDisable = true, bool keepPrefabName = true)
    {
        GameObject gameObject = keepPrefabName ? GameObjectPool.CreateGameObjectFromPrefab(prefab) : Object.Instantiate(prefab);
        if (recycleOnDisable)
            gameObject.AddComponent<AutoRecycleBehaviour>().SetPool(pool);
        return gameObject;
    }

    public static GameObject AddRecycleOnDisableForParticles(this GameObjectPool pool, GameObject prefab, bool recycleOnDisable = true, bool keepPrefabName = true)
    {
        return AddRecycleOnDisableForGameObject(pool, prefab, recycleOnDisable, keepPrefabName);
    }

    public static GameObject AddRecycleOnDisableForLoopParticles(this GameObjectPool pool, GameObject prefab, float lifetime, bool recycleOnDisable = true, bool keepPrefabName = true)
    {
        GameObject gameObject = AddRecycleOnDisableForGameObject(pool, prefab, recycleOnDisable, keepPrefabName);
        DisableAfterTime timer = gameObject.AddComponent<DisableAfterTime>();
        timer.life = lifetime;
        timer.enabled = false;
        timer.enabled = true;
        return gameObject;
    }

    public static GameObject AddRecycleOnDisableForAudio(this GameObjectPool pool)
    {
        GameObject gameObject = new GameObject(typeof(AudioSource).Name);
        gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<AutoRecycleBehaviour>().SetPool(pool);
        return gameObject;
    }

    public static GameObject AddGameObjectWithInjectionInto<T>(this GameObjectPool pool, GameObject prefab, IContainer container, bool recycleOnDisable = true, bool keepPrefabName = true) where T : class
    {
        GameObject gameObject = AddRecycleOnDisableForGameObject(pool, prefab, recycleOnDisable, keepPrefabName);
        MonoBehaviour[] behaviours = gameObject.GetComponentsInChildren<MonoBehaviour>(true);
        for (int i = 0; i < behaviours.Length; i++)
        {
            T target = behaviours[i] as T;
            if (target != null)
                container.Inject(target);
        }
        return gameObject;
    }
}
