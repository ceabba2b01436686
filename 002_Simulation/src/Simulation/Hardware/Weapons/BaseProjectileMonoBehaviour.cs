using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    class BaseProjectileMonoBehaviour : MonoBehaviour
    {
        protected INode launchNode;
        protected float launchTime;

        public void SetGenericProjectileParamaters(INode node, Vector3 position, Vector3 direction)
        {
            launchNode = node;
            launchTime = Time.time;
            transform.position = position;
            if (direction != Vector3.zero)
                transform.rotation = Quaternion.LookRotation(direction);
        }
    }
}
