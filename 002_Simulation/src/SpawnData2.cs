internal struct SpawnData2
{
	public readonly int aido;

	public readonly int aidp;

	public readonly float acdu;

	public readonly float acdv;

	public SpawnData2(int machineHp, int machineShield, float rigidbodyHealth, float machineStunDuration)
	{
		aido = machineHp;
		aidp = machineShield;
		acdu = rigidbodyHealth;
		acdv = machineStunDuration;
	}
}
