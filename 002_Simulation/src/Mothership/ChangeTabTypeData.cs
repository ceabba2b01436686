/*
 * Plain data that pairs a clan tab index with the ClanSectionType it should switch to.
 */
namespace Mothership
{
    public class ChangeTabTypeData
    {
        public int tabIndex;
        public ClanSectionType typeToChangeTo;
        public ChangeTabTypeData(int tabIndex, ClanSectionType typeToChangeTo) { this.tabIndex = tabIndex; this.typeToChangeTo = typeToChangeTo; }
    }
}
