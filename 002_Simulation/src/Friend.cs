/*
 * Holds one friend-list entry and decodes it from a byte layout. Byte 0 is the invite status and
 * byte 1 the online flag. Bytes 2 and 3 give the name and clan lengths, followed by the UTF-8 name
 * and then the clan.
 */
using System;
using System.Text;

public class Friend
{
    private bool _isOnline = false;
    private string _name;
    private string _clanName;
    private FriendInviteStatus _inviteStatus;
    private FeatureToggle _extraData;

    public Friend()
    {
        this.InitFriend(string.Empty);
    }

    public Friend(string name, FriendInviteStatus inviteStatus)
    {
        this.InitFriend(name);
        this.InviteStatus = inviteStatus;
    }

    public bool IsOnline { get { return _isOnline; } set { _isOnline = value; } }

    public string Name { get { return _name; } }
    private void InitFriend(string name) { _name = name; }

    public string ClanName { get { return _clanName; } set { _clanName = value; } }

    public FriendInviteStatus InviteStatus { get { return _inviteStatus; } set { _inviteStatus = value; } }

    internal FeatureToggle GetExtraData() { return _extraData; }
    internal void SetExtraData(FeatureToggle value) { _extraData = value; }

    public override string ToString()
    {
        return Name + ", status = " + InviteStatus;
    }

    /// <summary>
    /// Returns null for null or fewer than 4 bytes. Both lengths are clamped to the bytes left, so
    /// short input yields shorter strings instead of throwing. For example, 10 bytes with a name
    /// length of 8 give a 6-byte name and no clan, and ClanName stays null.
    /// </summary>
    public static object Deserialize(byte[] bytes)
    {
        Friend friend;
        byte nameLength, clanLength;
        if (bytes == null || bytes.Length < 4)
            return null;
        // The raw byte is cast straight to the enum, so undefined values are kept as they are.
        var intInviteStatus = (FriendInviteStatus)bytes[0];
        // Any nonzero byte counts as online.
        var isOnline = Convert.ToBoolean(bytes[1]);

        nameLength = bytes[2];
        clanLength = bytes[3];
        int nameCount = Math.Min((int)nameLength, bytes.Length - 4);
        var n = Encoding.UTF8.GetString(bytes, 4, nameCount);
        friend = new Friend(n, intInviteStatus);
        friend.IsOnline = isOnline;

        int clanOffset = 4 + nameCount;
        int clanCount = Math.Min((int)clanLength, bytes.Length - clanOffset);
        if (clanCount > 0)
            friend.ClanName = Encoding.UTF8.GetString(bytes, clanOffset, clanCount);

        return friend;
    }

    public static readonly byte typeCode = (byte)'F';

    public static byte[] Serialize(object customObject)
    {
        Friend friend = (Friend)customObject;
        byte[] name = Encoding.UTF8.GetBytes(friend.Name ?? string.Empty);
        byte[] clan = Encoding.UTF8.GetBytes(friend.ClanName ?? string.Empty);
        int nameLength = Math.Min(name.Length, byte.MaxValue);
        int clanLength = Math.Min(clan.Length, byte.MaxValue);
        byte[] bytes = new byte[4 + nameLength + clanLength];
        bytes[0] = (byte)friend.InviteStatus;
        bytes[1] = Convert.ToByte(friend.IsOnline);
        bytes[2] = (byte)nameLength;
        bytes[3] = (byte)clanLength;
        Array.Copy(name, 0, bytes, 4, nameLength);
        Array.Copy(clan, 0, bytes, 4 + nameLength, clanLength);
        return bytes;
    }
}
