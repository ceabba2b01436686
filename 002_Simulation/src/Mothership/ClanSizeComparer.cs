/*
 * Orders clan info objects by ClanSize for a non-generic sort; the flag given at construction
 * picks the direction, and equal sizes compare as zero.
 */
using System.Collections;
using System.Collections.Generic;

namespace Mothership
{
    public class ClanSizeComparer : IComparer
    {
        private bool isAscending;

        public ClanSizeComparer(bool isAscending)
        {
            this.isAscending = isAscending;
        }

        public int Compare(object left, object right)
        {
            SocialServiceLayer.ClanInfo clanInfoLeft = left as SocialServiceLayer.ClanInfo;
            SocialServiceLayer.ClanInfo clanInfoRight = right as SocialServiceLayer.ClanInfo;

            int left_value = clanInfoLeft.ClanSize;
            int right_value = clanInfoRight.ClanSize;

            // With left 5 and right 8, isAscending true returns 1, which places the larger clan
            // first; false returns -1.
            if (right_value > left_value)
            {
                return isAscending ? 1 : -1;
            }
            else if (left_value > right_value)
            {
                return isAscending ? -1 : 1;
            }

            return 0;
        }
    }
}
