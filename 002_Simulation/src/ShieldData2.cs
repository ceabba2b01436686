/// <summary>
/// Get and set access to a float damage and radius.
/// </summary>
internal interface ShieldData2
{
    float GetDamage();
    void SetDamage(float damage);
    float GetRadius();
    void SetRadius(float radius);
    void __n6706e928a6265d9d5a1f7a86(int charges);
}
