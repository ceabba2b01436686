internal enum PowerCurveParameterCode : byte
{
	Curve,
	MaxPower,
	LoadingBatteryPowerPerSecond,
	Rofwt,
	MaxWeaponHeat
}
