/*
 * Sends one fixed DeviceIdentity configuration value per public method and then logs that same
 * value. Each TriggerAction method passes its constant to SendMessage on this instance's own
 * DeviceIdentity and then to LogTrigger, so every send is followed by exactly one log line. The
 * methods are declared out of letter order, but the mapping still follows the letters one step at
 * a time: D sends ConfigValue1, L sends ConfigValue9, M sends ConfigValue10 and Q sends
 * ConfigValue14. Check the body rather than the declaration position when changing a mapping.
 */
using System;

internal sealed class ActionTriggers
{
	private DeviceIdentity deviceIdentity;

	/// <summary>
	/// Each ActionTriggers creates and keeps its own DeviceIdentity, so sends from two instances go
	/// through two separate objects.
	/// </summary>
	public ActionTriggers()
	{
		this.deviceIdentity = new DeviceIdentity();
	}

	public void TriggerActionD()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue1);
		this.LogTrigger(DeviceIdentity.ConfigValue1);
	}

	public void TriggerActionE()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue2);
		this.LogTrigger(DeviceIdentity.ConfigValue2);
	}

	public void TriggerActionL()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue9);
		this.LogTrigger(DeviceIdentity.ConfigValue9);
	}

	public void TriggerActionF()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue3);
		this.LogTrigger(DeviceIdentity.ConfigValue3);
	}

	public void TriggerActionG()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue4);
		this.LogTrigger(DeviceIdentity.ConfigValue4);
	}

	public void TriggerActionH()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue5);
		this.LogTrigger(DeviceIdentity.ConfigValue5);
	}

	public void TriggerActionI()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue6);
		this.LogTrigger(DeviceIdentity.ConfigValue6);
	}

	public void TriggerActionJ()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue7);
		this.LogTrigger(DeviceIdentity.ConfigValue7);
	}

	public void TriggerActionK()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue8);
		this.LogTrigger(DeviceIdentity.ConfigValue8);
	}

	public void TriggerActionN()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue11);
		this.LogTrigger(DeviceIdentity.ConfigValue11);
	}

	public void TriggerActionM()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue10);
		this.LogTrigger(DeviceIdentity.ConfigValue10);
	}

	public void TriggerActionO()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue12);
		this.LogTrigger(DeviceIdentity.ConfigValue12);
	}

	public void TriggerActionP()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue13);
		this.LogTrigger(DeviceIdentity.ConfigValue13);
	}

	public void TriggerActionQ()
	{
		this.deviceIdentity.SendMessage(DeviceIdentity.ConfigValue14);
		this.LogTrigger(DeviceIdentity.ConfigValue14);
	}

	/// <summary>
	/// Logs a fixed prefix string, looked up by numeric key, followed by the value that was just
	/// sent.
	/// </summary>
	private void LogTrigger(string message)
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517092155) + message);
	}
}
