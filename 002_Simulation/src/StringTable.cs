public class StringTable : StringTableBase<StringTable>
{
}
