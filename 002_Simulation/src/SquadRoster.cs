/*
 * Holds a lobby party: an owner, an optional group name and an array of LobbyPlayer members, plus
 * a flag that tells a group from a solo roster. The default constructor makes a solo roster owned
 * by the logged-in user with no member array. The other constructor makes an empty group. Members
 * are added uniquely by player name and kept sorted, removed by rebuilding the array, and found by
 * linear scans. Clone copies a group member by member but returns the same instance for a solo
 * roster.
 */
using System;

internal sealed class SquadRoster : ICloneable
{
    private readonly string ownerName;
    private string groupName;
    /// <summary>
    /// Null for a solo roster until the first AddMember. MemberCount and HasMember treat null as
    /// empty.
    /// </summary>
    private LobbyPlayer[] members;
    private bool isGroup;

    public SquadRoster()
    {
        isGroup = false;
        ownerName = Authentication.User.Instance().Username;
    }

    public SquadRoster(string aOwnerName, string aGroupName)
    {
        ownerName = aOwnerName;
        groupName = aGroupName;
        members = new LobbyPlayer[0];
        isGroup = true;
    }

    public string OwnerName()
    {
        return ownerName;
    }

    public string GroupName()
    {
        return groupName;
    }

    public void SetGroupName(string aGroupName)
    {
        groupName = aGroupName;
    }

    public LobbyPlayer[] Members()
    {
        return members;
    }

    public bool IsGroup()
    {
        return isGroup;
    }

    public int MemberCount()
    {
        if (Members() != null)
        {
            return Members().Length;
        }

        return 0;
    }

    /// <summary>
    /// Names are unique: a repeat logs a warning and changes nothing. Otherwise the array grows by
    /// one for the new member, then Array.Sort reorders it by LobbyPlayer's default comparison.
    /// </summary>
    public void AddMember(LobbyPlayer aMember)
    {
        if (members == null)
        {
            members = new LobbyPlayer[0];
        }

        for (int i = 0; i < Members().Length; i++)
        {
            LobbyPlayer member = Members()[i];
            if (member.playerName == aMember.playerName)
            {
                Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517051937));
                return;
            }
        }

        Array.Resize(ref members, Members().Length + 1);
        Members()[Members().Length - 1] = aMember;
        Array.Sort(Members());
    }

    /// <summary>
    /// Rebuilds the array without the matching name. Because AddMember keeps names unique, exactly
    /// one entry is dropped. An unknown name leaves the array untouched.
    /// </summary>
    public void RemoveMember(string aPlayerName)
    {
        for (int i = 0; i < Members().Length; i++)
        {
            LobbyPlayer member = Members()[i];
            if (member.playerName == aPlayerName)
            {
                LobbyPlayer[] remaining = new LobbyPlayer[Members().Length - 1];
                int index = 0;
                foreach (LobbyPlayer other in Members())
                {
                    if (other.playerName != aPlayerName)
                    {
                        remaining[index] = other;
                        index++;
                    }
                }
                members = remaining;
                break;
            }
        }
    }

    /// <summary>
    /// Throws if no member has the name.
    /// </summary>
    public void SetMemberRole(string aPlayerName, LobbyPlayer.PlayerReadyState aState)
    {
        bool found = false;
        for (int i = 0; i < Members().Length; i++)
        {
            LobbyPlayer member = Members()[i];
            if (member.playerName == aPlayerName)
            {
                member.readyState = aState;
                found = true;
                break;
            }
        }

        if (!found)
        {
            throw new Exception(ObfuscatedStrings.GetString(1517051907));
        }
    }

    /// <summary>
    /// A group gets a new roster with new LobbyPlayer objects, added again through AddMember so
    /// they stay sorted. A solo roster returns itself, so a change to either shows in both.
    /// </summary>
    public object Clone()
    {
        if (IsGroup())
        {
            SquadRoster copy = new SquadRoster(OwnerName(), GroupName());
            if (Members() != null)
            {
                foreach (LobbyPlayer member in Members())
                {
                    copy.AddMember(new LobbyPlayer(member.playerName, member.readyState, member.playerInfo, member.playerFlags));
                }
            }
            return copy;
        }

        return this;
    }

    /// <summary>
    /// Throws when there are no members and again when the name is not found. It never returns
    /// null.
    /// </summary>
    public LobbyPlayer GetMember(string aPlayerName)
    {
        if (members == null || members.Length == 0)
        {
            throw new Exception(ObfuscatedStrings.GetString(1517052893));
        }

        for (int i = 0; i < Members().Length; i++)
        {
            LobbyPlayer member = Members()[i];
            if (member.playerName == aPlayerName)
            {
                return member;
            }
        }

        throw new Exception(ObfuscatedStrings.GetString(1517052866));
    }

    public bool HasMember(string aPlayerName)
    {
        if (Members() == null)
        {
            return false;
        }

        for (int i = 0; i < Members().Length; i++)
        {
            LobbyPlayer member = Members()[i];
            if (member.playerName == aPlayerName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A solo roster is always editable. A group is editable only when its group name equals the
    /// current username, ignoring case under the current culture.
    /// </summary>
    public bool CanEdit()
    {
        return !IsGroup() || groupName.Equals(Authentication.User.Instance().Username, StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// Sizes the array for all members, fills in those other than the current user, then trims it
    /// to the number filled. Example: 3 members including the user gives 2 names.
    /// </summary>
    public string[] GetOtherMemberNames()
    {
        int index = 0;
        string[] names = new string[Members().Length];
        for (int i = 0; i < Members().Length; i++)
        {
            LobbyPlayer member = Members()[i];
            if (member.playerName != Authentication.User.Instance().Username)
            {
                names[index] = member.playerName;
                index++;
            }
        }

        Array.Resize(ref names, index);
        return names;
    }

    /// <summary>
    /// Counts the members whose ready state is anything other than None.
    /// </summary>
    public int CountRoledMembers()
    {
        int count = 0;
        for (int i = 0; i < Members().Length; i++)
        {
            LobbyPlayer member = Members()[i];
            if (member.readyState != LobbyPlayer.PlayerReadyState.None)
            {
                count++;
            }
        }

        return count;
    }
}
