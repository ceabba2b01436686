/*
 * Exposes the System.Type of the result a provider returns.
 */
using UnityEngine;

namespace PlayMaker
{
	public interface IPlaymakerDataprovidedResult
	{
		System.Type ReturnType { get; }
	}
}
