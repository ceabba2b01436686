/*
 * Byte keys for single-player request fields, numbered implicitly from Guid (0) to
 * YourPlayerNewSeasonXPValues (14), so the order of members fixes each key.
 */
using System;

namespace SinglePlayerServiceLayer.Photon
{
	public enum SinglePlayerParameterCode : byte
	{
		Guid,
		StaticData,
		Text,
		SessionId,
		MachineModel,
		RobotCPU,
		RobotName,
		Flag,
		ExperienceValue,
		MachineColors,
		PlayerDependencyData,
		TdmGameResult,
		EacTokenString,
		GameResult,
		YourPlayerNewSeasonXPValues
	}
}
