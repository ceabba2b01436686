using System.Collections.Generic;

internal sealed class FriendListResponse
{
    public bool succeeded;

    public string message;

    public HashSet<string> blockedUsers;

    public bool wle
    {
        get { return succeeded; }
        set { succeeded = value; }
    }

    public string wlf
    {
        get { return message; }
        set { message = value; }
    }

    public HashSet<string> wlg
    {
        get { return blockedUsers; }
        set { blockedUsers = value; }
    }

    public bool IsPublic
    {
        get { return succeeded; }
        set { succeeded = value; }
    }

    public string Name
    {
        get { return message; }
        set { message = value; }
    }

    public HashSet<string> Members
    {
        get { return blockedUsers; }
        set { blockedUsers = value; }
    }
}
