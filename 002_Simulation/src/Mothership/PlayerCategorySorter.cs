/*
 * Orders clan member entries so that non-invited online members come first, then non-invited
 * offline members, with higher season XP first within each group, and invited members last. Both
 * arguments must implement IClanMemberListSortingData.
 */
using System.Collections;
using SocialServiceLayer;

namespace Mothership
{
    public class PlayerCategorySorter : IComparer
    {
        public int Compare(object x, object y)
        {
            IClanMemberListSortingData friendStateX = x as IClanMemberListSortingData;
            IClanMemberListSortingData friendStateY = y as IClanMemberListSortingData;

            bool onlineX = friendStateX.OnlineStatus;
            bool onlineY = friendStateY.OnlineStatus;

            bool invitedX = friendStateX.IsInvited;
            bool invitedY = friendStateY.IsInvited;

            int xpX = friendStateX.SeasonXP;
            int xpY = friendStateY.SeasonXP;

            // Invited scores -500; others score 600 or 400 by online state, plus 1 for more XP or
            // minus 1 otherwise. For example, x online with 50 XP scores 599 and y offline with 80
            // XP scores 401, so the result is -198 and x sorts first; equal XP gives both -1.
            int xAssumedValue = invitedX ? -500 : (500 + (onlineX ? 100 : -100) + ((xpX>xpY) ? 1 : -1));
            int yAssumedValue = invitedY ? -500 : (500 + (onlineY ? 100 : -100) + ((xpY>xpX) ? 1 : -1));

            return yAssumedValue - xAssumedValue;
        }
    }
}
