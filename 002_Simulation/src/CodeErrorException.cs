/*
 * Exception whose message prefixes the caller's text with a fixed error code built once from
 * CODEERROR.EAC_EXCEPTION.
 */
using System;

internal sealed class CodeErrorException : Exception
{
	public static string ErrorCode = CODEERROR.EAC_EXCEPTION.ToString(ObfuscatedStrings.GetString(1517076462));
	public CodeErrorException(string message) : base(ObfuscatedStrings.GetString(1517075493) + ErrorCode + ObfuscatedStrings.GetString(1517080417) + message)
	{
	}
}
