using Simulation.Hardware.Weapons;

using Svelto.DataStructures;

using UnityEngine;

internal static class MachineBuilder
{
    public static BotHandle Build(FasterList<Transform> transforms, FasterList<Block> blocks, Vector3 position, Vector3 offset, Quaternion rotation, CubeWorld cubeWorld, TargetType targetType)
    {
        GameObject root = new GameObject(targetType.ToString());
        Transform rootTransform = root.transform;
        rootTransform.position = Vector3.zero;
        rootTransform.rotation = Quaternion.identity;

        for (int i = 0; i < transforms.Count; i++)
        {
            Transform cubeTransform = transforms[i];

            if (cubeTransform == null)
                continue;

            cubeTransform.SetParent(rootTransform, true);
            cubeTransform.localPosition += offset;
        }

        float mass = 0f;

        for (int i = 0; i < blocks.Count; i++)
        {
            Block block = blocks[i];

            if (block != null && block.mass > 0f)
                mass += block.mass;
        }

        GameObject center = new GameObject(ObfuscatedStrings.GetString(1517028748));
        center.AddComponent<Simulation.MachineCenter>();
        center.transform.SetParent(rootTransform, false);

        Rigidbody rigidbody = root.AddComponent<Rigidbody>();

        if (mass > 0f)
            rigidbody.mass = mass;

        rootTransform.position = position;
        rootTransform.rotation = rotation;

        return new BotHandle(root, rigidbody);
    }
}
