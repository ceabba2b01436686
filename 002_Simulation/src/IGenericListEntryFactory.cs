internal interface IGenericListEntryFactory : dkh
{
}
