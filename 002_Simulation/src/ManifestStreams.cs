/*
 * Hands out lazily created shared objects. GetContext wraps a single process-wide PropertyKeys in
 * a new ILInterpreter on every call, and GetManifestStream opens an embedded resource stream once
 * and returns that same stream afterwards.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class ManifestStreams
{
	public ManifestStreams()
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static ILInterpreter GetContext()
	{
		if (ManifestStreams.propertyKeys != null)
		{
			return new ILInterpreter(ManifestStreams.propertyKeys);
		}
		ManifestStreams.propertyKeys = new PropertyKeys();
		return new ILInterpreter(ManifestStreams.propertyKeys);
	}

	public static Stream GetManifestStream()
	{
		if (ManifestStreams.manifestStream != null)
		{
			return ManifestStreams.manifestStream;
		}
		ManifestStreams.manifestStream = typeof(ManifestStreams).Assembly.GetManifestResourceStream("7909f9c5411d4160a74328d48abf54f3");
		return ManifestStreams.manifestStream;
	}

	/// <summary>
	/// ThreadStatic gives each thread its own cached stream, so each thread opens the resource
	/// once.
	/// </summary>
	[ThreadStatic]
	private static Stream manifestStream;

	private static PropertyKeys propertyKeys;
}
