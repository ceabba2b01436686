internal sealed class WeaponDefinition
{
    float _proximityDamage;
    float _damageRadius;
    float _explosionRadius;
    float _groundClearance;

    public float baseDamage { get { return _proximityDamage; } }
    public float spreadRadius { get { return _damageRadius; } }
    public float projectileRadius { get { return _explosionRadius; } }

    public float GetGroundDistance()
    {
        return _groundClearance;
    }

    public void SetProximityDamage(float proximityDamage)
    {
        _proximityDamage = proximityDamage;
    }

    public void SetDamageRadius(float damageRadius)
    {
        _damageRadius = damageRadius;
    }

    public void SetExplosionRadius(float explosionRadius)
    {
        _explosionRadius = explosionRadius;
    }

    public void SetGroundClearance(float groundClearance)
    {
        _groundClearance = groundClearance;
    }
}
