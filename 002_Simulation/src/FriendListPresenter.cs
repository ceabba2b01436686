/*
 * Supplies data for an expandable friend list. Friends come from a service request, are copied,
 * sorted into four status groups and given one header per group; ConvertKeyToType then turns an
 * index into either an item's view data or a header. LoadHeadersRoutine runs the friend load and a
 * squad roster request side by side and yields until both have answered, and the roster plus the
 * busy and restricted flags decide whether an online friend is offered a platoon invite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Robocraft.GUI;
using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal class FriendListPresenter : RequestHandlerBase
{
    public FriendListPresenter(ServiceContainer a)
    {
        requestFactory = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPriority()
    {
        // Item count, zero until friends have loaded; ConvertKeyToType uses it as the upper bound
        // for every index.
        return ((friends == null) ? 0 : friends.Count);
    }

    public override T ConvertKeyToType<T>(int a)
    {
        T result = default(T);
        // Negative indices always throw; an index at or past the count returns default before
        // loading and throws after.
        if (a < 0)
        {
            throw new ConfigurationException2(a, GetType().Name);
        }
        if (a >= GetPriority())
        {
            if (friends == null)
            {
                return default(T);
            }
            throw new ClanIndexException(a, GetType().Name);
        }
        if (typeof(T) == typeof(ComponentViewData))
        {
            ComponentViewData viewData = new ComponentViewData();
            Friend friend = friends[a];
            viewData.friend = friend;
            viewData.name = friend.Name;
            viewData.avatarInfo = friend.GetExtraData();
            viewData.clanName = friend.ClanName;
            // statusIndex is 2 for rejected, 1 for online and 0 for pending or offline friends.
            if (friend.InviteStatus == FriendInviteStatus.Reject)
            {
                viewData.statusText = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517036184));
                viewData.statusIndex = 2;
            }
            else if (friend.InviteStatus == FriendInviteStatus.InvitePending)
            {
                viewData.statusText = string.Empty;
                viewData.statusIndex = 0;
            }
            else
            {
                viewData.statusText = StringTableBase<StringTable>.Instance.GetString(friend.IsOnline ? ObfuscatedStrings.GetString(1517036154) : ObfuscatedStrings.GetString(1517036130));
                viewData.statusIndex = (friend.IsOnline ? 1 : 0);
            }
            if (viewData.friend.InviteStatus == FriendInviteStatus.InvitePending)
            {
                viewData.primaryAction = ComponentViewData.ItemStatus.Accept;
                viewData.secondaryAction = ComponentViewData.ItemStatus.Decline;
            }
            else if (viewData.friend.InviteStatus == FriendInviteStatus.Accepted)
            {
                bool flag = false;
                bool flag2 = true;
                bool flag3 = false;
                // Without a roster the defaults allow an invite. With one, the friend must not
                // already be a member, the roster must report CanEdit, and it must hold fewer than
                // five members. For example, an online friend checked against a five-member roster
                // gets no invite action.
                if (squadRoster != null && !string.IsNullOrEmpty(viewData.name))
                {
                    if (squadRoster.MemberCount() > 0)
                    {
                        flag = squadRoster.HasMember(viewData.name);
                        flag3 = squadRoster.MemberCount() >= 5;
                    }
                    flag2 = squadRoster.CanEdit();
                }
                if (viewData.friend.IsOnline && !isRestricted && !flag && flag2 && !flag3 && !isBusy)
                {
                    viewData.secondaryAction = ComponentViewData.ItemStatus.InviteToPlatoon;
                }
                else
                {
                    viewData.secondaryAction = ComponentViewData.ItemStatus.None;
                }
            }
            else
            {
                viewData.primaryAction = ComponentViewData.ItemStatus.None;
            }
            // Rejected entries get Decline as the secondary action after their primary action was
            // set to None above.
            if (viewData.friend.InviteStatus == FriendInviteStatus.Reject)
            {
                viewData.secondaryAction = ComponentViewData.ItemStatus.Decline;
            }
            try
            {
                // Any conversion failure yields default(T) instead of an exception.
                result = (T)Convert.ChangeType(viewData, typeof(T));
            }
            catch
            {
                result = default(T);
            }
        }
        // Here the index selects a header. Each header marks a distinct friend, so the header
        // count never exceeds the friend count and the range check above admits every valid header
        // index.
        if (typeof(T) == typeof(ExpandeableListHeaderData) && a < listHeaders.Count)
        {
            ExpandeableListHeaderData expandeableListHeaderData = listHeaders[a];
            try
            {
                result = (T)Convert.ChangeType(expandeableListHeaderData, typeof(T));
            }
            catch
            {
                result = default(T);
            }
        }
        return result;
    }

    public override void LoadHeaders(System.Action a, Action<ServiceBehaviour> b)
    {
        FriendListRequest2 request = requestFactory.Create<FriendListRequest2>();
        // On success the loaded friends replace the list and a runs; b is passed through as the
        // failure callback.
        request.SetAnswer(new ServiceAnswer<FriendListHolder>(delegate(FriendListHolder resp)
        {
            OnFriendsLoaded(resp.Friends, a);
        }, b));
        request.Execute();
    }

    private void OnFriendsLoaded(IList<Friend> a, System.Action b)
    {
        // Copying keeps the sort below from reordering the caller's list.
        friends = new List<Friend>(a);
        SortFriends();
        BuildHeaders();
        b();
    }

    public void SetFilter(SquadRoster a)
    {
        squadRoster = a;
    }

    public void SetBusy(bool a)
    {
        isBusy = a;
    }

    public void SetRestricted(bool a)
    {
        isRestricted = a;
    }

    public override IEnumerator LoadHeadersRoutine()
    {
        bool isLoaded = false;
        bool isFilterReady = false;
        // Both success and failure callbacks set the flag, so the wait below ends even when a
        // request fails; failures are also shown through the error reporter.
        LoadHeaders(delegate
        {
            isLoaded = true;
        }, delegate(ServiceBehaviour b)
        {
            isLoaded = true;
            ErrorReporter2.ShowError(b);
        });
        RequestRoster(delegate(SquadRoster resp)
        {
            // The loaded roster replaces any filter set earlier through SetFilter.
            squadRoster = resp;
            isFilterReady = true;
        }, delegate(ServiceBehaviour b)
        {
            isFilterReady = true;
            ErrorReporter2.ShowError(b);
        });
        // Yields null once per pass until both flags are set.
        while (!(isLoaded && isFilterReady))
        {
            yield return null;
        }
    }

    private void RequestRoster(Action<SquadRoster> a, Action<ServiceBehaviour> b)
    {
        ClanInfoRequest4 request = requestFactory.Create<ClanInfoRequest4>();
        request.SetAnswer(new ServiceAnswer<SquadRoster>(a, b));
        request.Execute();
    }

    private void SortFriends()
    {
        friends.Sort(CompareFriends);
    }

    private int CompareFriends(Friend a, Friend b)
    {
        int num = GetSortWeight(a) - GetSortWeight(b);
        // Group weights are 1000 apart, so as long as the name term stays small the group decides
        // the order and the name only orders friends within a group. Example: pending (1000)
        // against online (2000) gives -1000 plus the name term, putting the pending friend first.
        return num + a.Name.CompareTo(b.Name);
    }

    private int GetSortWeight(Friend a)
    {
        // The order is pending 1000, online accepted 2000, rejected 3000 and offline accepted
        // 4000; any other status keeps -1000, sorts first and gets no header.
        int num = -1000;
        if (a.InviteStatus == FriendInviteStatus.InvitePending)
        {
            num = 1000;
        }
        if (a.InviteStatus == FriendInviteStatus.Accepted && a.IsOnline)
        {
            num = 2000;
        }
        if (a.InviteStatus == FriendInviteStatus.Reject)
        {
            num = 3000;
        }
        if (a.InviteStatus == FriendInviteStatus.Accepted && !a.IsOnline)
        {
            num = 4000;
        }
        return num;
    }

    private void BuildHeaders()
    {
        // Relies on the sort above: each group's header is added once, at the index of its first
        // friend, with the group numbers 3, 2, 1 and 0. Example: pending, online, online, offline
        // friends give headers at indices 0, 1 and 3.
        listHeaders = new List<ExpandeableListHeaderData>();
        bool flag = false;
        bool flag2 = false;
        bool flag3 = false;
        bool flag4 = false;
        for (int i = 0; i < friends.Count; i++)
        {
            Friend friend = friends[i];
            if (!flag && friend.InviteStatus == FriendInviteStatus.InvitePending)
            {
                listHeaders.Add(new ExpandeableListHeaderData(i, true, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517036107)), 3));
                flag = true;
            }
            if (!flag2 && friend.InviteStatus == FriendInviteStatus.Accepted && friend.IsOnline)
            {
                listHeaders.Add(new ExpandeableListHeaderData(i, true, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517083084)), 2));
                flag2 = true;
            }
            if (!flag3 && friend.InviteStatus == FriendInviteStatus.Reject)
            {
                listHeaders.Add(new ExpandeableListHeaderData(i, true, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517036083)), 1));
                flag3 = true;
            }
            if (!flag4 && friend.InviteStatus == FriendInviteStatus.Accepted && !friend.IsOnline)
            {
                listHeaders.Add(new ExpandeableListHeaderData(i, true, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517083068)), 0));
                flag4 = true;
            }
        }
    }

    protected List<Friend> friends;

    protected ServiceContainer requestFactory;

    /// <summary>
    /// Starts empty so that header lookups made before loading find nothing.
    /// </summary>
    protected List<ExpandeableListHeaderData> listHeaders = new List<ExpandeableListHeaderData>();

    private SquadRoster squadRoster;

    private bool isBusy;

    private bool isRestricted;
}
