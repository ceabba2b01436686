/// <summary>
/// Registers a single relation at construction that links the two request types with float.
/// </summary>
sealed class FloatRelationRegistration : RelationRegistrar
{
    public FloatRelationRegistration()
    {
        AddRelation<FloatServiceRequest2, FloatServiceRequest, float>();
    }

}
