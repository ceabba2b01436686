/*
 * Exception whose message is a fixed prefix, the DUPLICATE_LOGIN code text, a space, then the
 * caller's message.
 */
using System;

public class DuplicateLoginException : Exception
{
	public DuplicateLoginException(string message) : base(ObfuscatedStrings.GetString(1517075493) + CODE_ERROR + " " + message) {}
	public static string CODE_ERROR = CODEERROR.DUPLICATE_LOGIN.ToString(ObfuscatedStrings.GetString(1517076462));
}
