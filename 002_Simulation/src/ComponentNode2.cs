/*
 * Groups eight component references into one ECS node so engines receive them together; the node
 * has no logic of its own.
 */
using Svelto.ECS;

internal sealed class ComponentNode2 : NodeWithID
{
    public IdentityComponent Motion;
    public HealthComponent Visuals;
    public SettingsComponent Settings;
    public InputComponent3 Input;
    public PhysicsComponent Physics;
    public AudioComponent Audio;
    public FaceChangeEvent Health;
    public InputComponent Weapon;
}
