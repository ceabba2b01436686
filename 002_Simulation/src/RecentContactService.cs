using System;
using System.Collections.Generic;

internal sealed class RecentContactService
{
	private const int MaxContacts = 20;

	private readonly List<ChatMessage2> _contacts = new List<ChatMessage2>();

	public void AddContact(ChatMessage2 contact)
	{
		RemoveContact(contact.GetMessage());
		_contacts.Insert(0, contact);
		if (_contacts.Count > MaxContacts)
		{
			_contacts.RemoveAt(_contacts.Count - 1);
		}
	}

	public void MarkActive(string name)
	{
		ChatMessage2 contact = FindContact(name);
		if (contact != null)
		{
			_contacts.Remove(contact);
			_contacts.Insert(0, contact);
		}
	}

	private ChatMessage2 FindContact(string name)
	{
		foreach (ChatMessage2 contact in _contacts)
		{
			if (string.Equals(contact.GetMessage(), name, StringComparison.OrdinalIgnoreCase))
			{
				return contact;
			}
		}
		return null;
	}

	private void RemoveContact(string name)
	{
		ChatMessage2 contact = FindContact(name);
		if (contact != null)
		{
			_contacts.Remove(contact);
		}
	}
}
