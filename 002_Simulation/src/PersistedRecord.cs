using System;
using System.IO;

internal sealed class PersistedRecord
{
	private int version;

	private string name;

	private string host;

	private string region;

	private double rating;

	private double balance;

	private int level;

	private DateTime validUntil;

	private bool isActive;

	private string token;

	private DateTime cooldownEnd;

	private uint flags;

	private int count;

	private bool isLocked;

	private string note;

	private byte[] payload;

	public PersistedRecord(BinaryReader reader)
	{
		SetVersion(reader.ReadInt32());
		SetName(reader.ReadString());
		SetHost(reader.ReadString());
		SetRegion(reader.ReadString());
		SetRating(reader.ReadDouble());
		SetBalance(reader.ReadDouble());
		SetLevel(reader.ReadInt32());
		TimeSpan timeSpan = new TimeSpan(reader.ReadInt64());
		SetValidUntil(DateTime.UtcNow + timeSpan);
		SetIsActive(reader.ReadBoolean());
		SetToken(reader.ReadString());
		TimeSpan timeSpan2 = new TimeSpan(reader.ReadInt64());
		SetCooldownEnd(DateTime.UtcNow + timeSpan2);
		SetFlags((uint)reader.ReadInt32());
		SetCount(reader.ReadInt32());
		SetIsLocked(reader.ReadBoolean());
		SetNote(reader.ReadString());
		int length = reader.ReadInt32();
		SetPayload(reader.ReadBytes(length));
	}

	private void SetVersion(int value)
	{
		version = value;
	}

	public int GetVersion()
	{
		return version;
	}

	private void SetName(string value)
	{
		name = value;
	}

	public string GetName()
	{
		return name;
	}

	private void SetHost(string value)
	{
		host = value;
	}

	public string GetHost()
	{
		return host;
	}

	private void SetRegion(string value)
	{
		region = value;
	}

	public string GetRegion()
	{
		return region;
	}

	private void SetRating(double value)
	{
		rating = value;
	}

	public double GetRating()
	{
		return rating;
	}

	private void SetBalance(double value)
	{
		balance = value;
	}

	public double GetBalance()
	{
		return balance;
	}

	private void SetLevel(int value)
	{
		level = value;
	}

	public int GetLevel()
	{
		return level;
	}

	private void SetValidUntil(DateTime value)
	{
		validUntil = value;
	}

	public DateTime GetValidUntil()
	{
		return validUntil;
	}

	private void SetIsActive(bool value)
	{
		isActive = value;
	}

	public bool GetIsActive()
	{
		return isActive;
	}

	private void SetToken(string value)
	{
		token = value;
	}

	public string GetToken()
	{
		return token;
	}

	private void SetCooldownEnd(DateTime value)
	{
		cooldownEnd = value;
	}

	public DateTime GetCooldownEnd()
	{
		return cooldownEnd;
	}

	private void SetFlags(uint value)
	{
		flags = value;
	}

	public uint GetFlags()
	{
		return flags;
	}

	private void SetCount(int value)
	{
		count = value;
	}

	public int GetCount()
	{
		return count;
	}

	private void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	private void SetNote(string value)
	{
		note = value;
	}

	public string GetNote()
	{
		return note;
	}

	private void SetPayload(byte[] value)
	{
		payload = value;
	}

	public byte[] GetPayload()
	{
		return payload;
	}
}
