/*
 * Sorting entry for the clan member list that pairs a member with its role, selection state and
 * avatar bytes. It reads online, invited, leader, officer and XP values straight from the member
 * entry.
 */
using SocialServiceLayer;

internal sealed class ClanMemberSortingData : IClanMemberListSortingData
{
	public ClanMemberEntry member;
	public ClanRole role;
	public bool isSelected;
	public byte[] avatar;
	/// <summary>
	/// The marked flag lives only on this wrapper, so each new wrapper starts unmarked.
	/// </summary>
	private bool _marked;

	public ClanMemberSortingData(ClanMemberEntry member, ClanRole role, bool isSelected, byte[] avatar)
	{
		this.member = member;
		this.role = role;
		this.isSelected = isSelected;
		this.avatar = avatar;
	}

	public bool OnlineStatus
	{
		get { return member.OnlineStatus; }
	}

	public bool IsInvited
	{
		get { return member.IsInvited; }
	}

	public bool IsLeader
	{
		get { return member.IsLeader; }
	}

	public bool IsOfficer
	{
		get { return member.IsOfficer; }
	}

	public bool GetMarked()
	{
		return _marked;
	}

	public void SetMarked(bool marked)
	{
		_marked = marked;
	}

	public int SeasonXP
	{
		get { return member.SeasonXP; }
	}
}
