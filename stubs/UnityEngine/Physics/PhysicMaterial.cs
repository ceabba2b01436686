// Stand-in for the Unity engine's PhysicMaterial.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; } = 0.6f;

        public PhysicMaterial()
        {
            name = "";
        }

        public PhysicMaterial(string name)
        {
            this.name = name;
        }
    }
}
