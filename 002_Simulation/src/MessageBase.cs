/*
 * Base for messages that hold an author and a body and record Unity's Time.time when created.
 * Subclasses define IsValid. By default the text is the body, the display string is ToString(),
 * and CanDisplay is true. The author can be replaced later through ChangeAuthor.
 */
using UnityEngine;

abstract class MessageBase
{
    /// <summary>
    /// Seconds since the game started, from Time.time, set once in the constructor.
    /// </summary>
    public readonly float StartTime;

    public abstract bool IsValid();

    protected MessageBase(string author, string body)
    {
        SetBody(body);
        SetAuthor(author);
        StartTime = Time.time;
    }

    public virtual bool CanDisplay()
    {
        return true;
    }

    public string GetBody()
    {
        return _body;
    }

    void SetBody(string body)
    {
        _body = body;
    }

    public virtual string GetText()
    {
        return GetBody();
    }

    public string GetAuthor()
    {
        return _author;
    }

    void SetAuthor(string author)
    {
        _author = author;
    }

    /// <summary>
    /// Returns the username held by Authentication.User.Instance().
    /// </summary>
    internal static string GetLocalUsername()
    {
        return Authentication.User.Instance().Username;
    }

    internal void ChangeAuthor(string author)
    {
        SetAuthor(author);
    }

    public virtual string ToDisplayString(bool detailed)
    {
        return ToString();
    }

    string _body;
    string _author;

    /// <summary>
    /// Immutable bundle of a message's text with own, pinned and hidden flags.
    /// </summary>
    internal struct MessageInfo
    {
        public readonly string text;
        public readonly bool isOwn;
        public readonly bool isPinned;
        public readonly bool isHidden;

        public MessageInfo(string text, bool isOwn, bool isPinned, bool isHidden)
        {
            this.text = text;
            this.isOwn = isOwn;
            this.isPinned = isPinned;
            this.isHidden = isHidden;
        }
    }
}
