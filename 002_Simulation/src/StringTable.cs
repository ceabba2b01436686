public class StringTable : StringTableBase<StringTable>
{
	public static readonly string SHOP_FILTER_VIEW_ADVANCED = ObfuscatedStrings.GetString(1517000006);
	public static readonly string SHOP_FILTER_VIEW_ANY_COST = ObfuscatedStrings.GetString(1517000007);
	public static readonly string SHOP_FILTER_VIEW_ANY_RARITY = ObfuscatedStrings.GetString(1517000008);
	public static readonly string SHOP_FILTER_VIEW_ANY_VALUE = ObfuscatedStrings.GetString(1517000009);
	public static readonly string SHOP_FILTER_VIEW_CPU_BUDGET = ObfuscatedStrings.GetString(1517000010);
	public static readonly string SHOP_FILTER_VIEW_DARKENIUM = ObfuscatedStrings.GetString(1517000011);
	public static readonly string SHOP_FILTER_VIEW_EXPERT = ObfuscatedStrings.GetString(1517000012);
	public static readonly string SHOP_FILTER_VIEW_LEGENDARY = ObfuscatedStrings.GetString(1517000013);
	public static readonly string SHOP_FILTER_VIEW_LIRAGEN = ObfuscatedStrings.GetString(1517000014);
	public static readonly string SHOP_FILTER_VIEW_MASTER = ObfuscatedStrings.GetString(1517000015);
	public static readonly string SHOP_FILTER_VIEW_MAX_VALUE = ObfuscatedStrings.GetString(1517000016);
	public static readonly string SHOP_FILTER_VIEW_MILLION = ObfuscatedStrings.GetString(1517000017);
	public static readonly string SHOP_FILTER_VIEW_MIN_VALUE = ObfuscatedStrings.GetString(1517000018);
	public static readonly string SHOP_FILTER_VIEW_STANDARD = ObfuscatedStrings.GetString(1517000019);
	public static readonly string SHOP_FILTER_VIEW_THOUSAND = ObfuscatedStrings.GetString(1517000020);
}
