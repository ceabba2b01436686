/// <summary>
/// Get and set access to a float damage and radius.
/// </summary>
internal interface ShieldData2
{
    float GetDamage();
    void SetDamage(float damage);
    float GetRadius();
    void SetRadius(float radius);
    void SetCharges(int charges);
}
