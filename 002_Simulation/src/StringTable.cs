public class StringTable : StringTableBase<StringTable>
{
	public static readonly string SHOP_FILTER_VIEW_ADVANCED = "SHOP_FILTER_VIEW_ADVANCED";
	public static readonly string SHOP_FILTER_VIEW_ANY_COST = "SHOP_FILTER_VIEW_ANY_COST";
	public static readonly string SHOP_FILTER_VIEW_ANY_RARITY = "SHOP_FILTER_VIEW_ANY_RARITY";
	public static readonly string SHOP_FILTER_VIEW_ANY_VALUE = "SHOP_FILTER_VIEW_ANY_VALUE";
	public static readonly string SHOP_FILTER_VIEW_CPU_BUDGET = "SHOP_FILTER_VIEW_CPU_BUDGET";
	public static readonly string SHOP_FILTER_VIEW_DARKENIUM = "SHOP_FILTER_VIEW_DARKENIUM";
	public static readonly string SHOP_FILTER_VIEW_EXPERT = "SHOP_FILTER_VIEW_EXPERT";
	public static readonly string SHOP_FILTER_VIEW_LEGENDARY = "SHOP_FILTER_VIEW_LEGENDARY";
	public static readonly string SHOP_FILTER_VIEW_LIRAGEN = "SHOP_FILTER_VIEW_LIRAGEN";
	public static readonly string SHOP_FILTER_VIEW_MASTER = "SHOP_FILTER_VIEW_MASTER";
	public static readonly string SHOP_FILTER_VIEW_MAX_VALUE = "SHOP_FILTER_VIEW_MAX_VALUE";
	public static readonly string SHOP_FILTER_VIEW_MILLION = "SHOP_FILTER_VIEW_MILLION";
	public static readonly string SHOP_FILTER_VIEW_MIN_VALUE = "SHOP_FILTER_VIEW_MIN_VALUE";
	public static readonly string SHOP_FILTER_VIEW_STANDARD = "SHOP_FILTER_VIEW_STANDARD";
	public static readonly string SHOP_FILTER_VIEW_THOUSAND = "SHOP_FILTER_VIEW_THOUSAND";
}
