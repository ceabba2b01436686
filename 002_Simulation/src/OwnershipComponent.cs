internal interface OwnershipComponent
{
}
