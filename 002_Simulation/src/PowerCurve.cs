using System;
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

internal sealed class PowerCurve
{
	private readonly SortedList<uint, float> _curve = new SortedList<uint, float>();

	private readonly Dictionary<uint, float> _maxWeaponHeat = new Dictionary<uint, float>();

	private readonly uint _maxPower;

	private readonly float _loadingBatteryPowerPerSecond;

	private readonly float _rofwt;

	public PowerCurve(Hashtable data)
	{
		IDictionary curve = data[(byte)PowerCurveParameterCode.Curve] as IDictionary;
		if (curve != null)
		{
			foreach (DictionaryEntry point in curve)
			{
				_curve[Convert.ToUInt32(point.Key)] = Convert.ToSingle(point.Value);
			}
		}
		IDictionary maxWeaponHeat = data[(byte)PowerCurveParameterCode.MaxWeaponHeat] as IDictionary;
		if (maxWeaponHeat != null)
		{
			foreach (DictionaryEntry heat in maxWeaponHeat)
			{
				_maxWeaponHeat[Convert.ToUInt32(heat.Key)] = Convert.ToSingle(heat.Value);
			}
		}
		_maxPower = Convert.ToUInt32(data[(byte)PowerCurveParameterCode.MaxPower]);
		_loadingBatteryPowerPerSecond = Convert.ToSingle(data[(byte)PowerCurveParameterCode.LoadingBatteryPowerPerSecond]);
		_rofwt = Convert.ToSingle(data[(byte)PowerCurveParameterCode.Rofwt]);
	}

	public uint MaxPower
	{
		get { return _maxPower; }
	}

	public float loadingBatteryPowerPerSecond
	{
		get { return _loadingBatteryPowerPerSecond; }
	}

	public float rofwt
	{
		get { return _rofwt; }
	}

	public float Evaluate(uint cpu)
	{
		if (_curve.Count == 0)
		{
			return Math.Min(cpu, _maxPower);
		}
		IList<uint> keys = _curve.Keys;
		if (cpu <= keys[0])
		{
			return _curve.Values[0];
		}
		for (int i = 1; i < keys.Count; i++)
		{
			if (cpu <= keys[i])
			{
				float t = (float)(cpu - keys[i - 1]) / (keys[i] - keys[i - 1]);
				return _curve.Values[i - 1] + (_curve.Values[i] - _curve.Values[i - 1]) * t;
			}
		}
		return _curve.Values[keys.Count - 1];
	}

	public float GetMaxWeaponHeat(uint cannonTypeId)
	{
		float maxHeat;
		if (_maxWeaponHeat.TryGetValue(cannonTypeId, out maxHeat))
		{
			return maxHeat;
		}
		throw new KeyNotFoundException();
	}
}
