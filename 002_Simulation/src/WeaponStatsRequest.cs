/*
 * Fetches the weapon stats table with operation 47 and exposes the request as a task with isDone,
 * progress and completion callbacks. The parsed stats are kept in the static
 * GameStaticState.WeaponStatsById, which all instances share. When that cache is set, Execute
 * skips the server. Instead it hands a read-only wrapper of the cache to the answer's success
 * callback and completes. ParseResponse turns each per-weapon hashtable into a WeaponStatsData,
 * fills the cache and marks the task complete. ClearCache forces the next Execute to fetch again.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed partial class WeaponStatsRequest : ConnectionRequestBase<IDictionary<int, WeaponStatsData>>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IDictionary<int, WeaponStatsData>>, ICompletionTask
{
	public WeaponStatsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517130410), 3)
	{
	}

	private event Action<bool> onComplete;

	public bool isDone
	{
		get
		{
			return _isDone;
		}
	}

	private void SetIsDone(bool value)
	{
		_isDone = value;
	}

	public float GetProgress()
	{
		return _progress;
	}

	private void SetProgress(float value)
	{
		_progress = value;
	}

	public IAbstractTask WithCallback(Action<bool> callback)
	{
		// Callbacks accumulate; each one added fires on every later Complete, and the same
		// instance is returned for chaining.
		onComplete += callback;
		return this;
	}

	protected override byte GetOperationCode()
	{
		return 47;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		// The request carries no parameters; only the operation code matters.
		return new OperationRequest
		{
			Parameters = new Dictionary<byte, object>(),
			OperationCode = GetOperationCode()
		};
	}

	public override void Execute()
	{
		if (GameStaticState.WeaponStatsById == null)
		{
			base.Execute();
		}
		else
		{
			// Both the answer and its succeed callback may be absent, so each is checked before
			// the cached result is delivered.
			if (GetAnswer() != null && GetAnswer().succeed != null)
			{
				GetAnswer().succeed((IDictionary<int, WeaponStatsData>)new ReadOnlyDictionary<int, WeaponStatsData>(GameStaticState.WeaponStatsById));
			}
			Complete();
		}
	}

	protected override IDictionary<int, WeaponStatsData> ParseResponse(OperationResponse response)
	{
		// Parameter 57 must be present and must hold a Dictionary<string, Hashtable>; otherwise
		// the lookup or cast throws before the cache is touched.
		Dictionary<int, WeaponStatsData> stats = ParseWeaponStatsTable((Dictionary<string, Hashtable>)response.Parameters[(byte)57]);
		GameStaticState.WeaponStatsById = stats;
		// Complete runs inside parsing, so onComplete listeners see isDone true before this method
		// returns the result.
		Complete();
		return (IDictionary<int, WeaponStatsData>)new ReadOnlyDictionary<int, WeaponStatsData>(stats);
	}

	private void Complete()
	{
		// isDone is never reset, so after the first completion the instance stays done even if
		// Execute is called again.
		SetIsDone(true);
		SetProgress(1f);
		if (onComplete != null)
		{
			onComplete(true);
		}
	}

	public void ClearCache()
	{
		GameStaticState.WeaponStatsById = null;
	}

	private static WeaponStatsData ParseWeaponStats(Hashtable table)
	{
		// Values are passed by position into the WeaponStatsData constructor, each read by a key
		// id, so their order must match the constructor's parameters. Missing keys fall back per
		// reader: ReadDouble gives 0, while ReadInt and ReadSingle give the fallback written
		// beside them. For example, ReadSingle(table, 1517131408, 1f) yields 1 when that key is
		// absent.
		return new WeaponStatsData(
			ReadInt(table, 1517130376, 0),
			ReadDouble(table, 1517130358),
			ReadDouble(table, 1517130329),
			ReadDouble(table, 1517130305),
			ReadDouble(table, 1517130287),
			ReadDouble(table, 1517130261),
			ReadDouble(table, 1517130242),
			ReadDouble(table, 1517131242),
			ReadDouble(table, 1517131219),
			ReadDouble(table, 1517131187),
			ReadDouble(table, 1517131155),
			ReadDouble(table, 1517131122),
			ReadDouble(table, 1517131084),
			ReadDouble(table, 1517131050),
			ReadDouble(table, 1517131009),
			ReadDouble(table, 1517130974),
			ReadDouble(table, 1517130933),
			ReadDouble(table, 1517130897),
			ReadDouble(table, 1517130856),
			ReadDouble(table, 1517130822),
			ReadDouble(table, 1517130795),
			ReadDouble(table, 1517130771),
			ReadDouble(table, 1517131774),
			ReadDouble(table, 1517131747),
			ReadDouble(table, 1517131715),
			ReadDouble(table, 1517131697),
			ReadDouble(table, 1517131687),
			ReadDouble(table, 1517131665),
			ReadInt(table, 1517131644, 0),
			ReadDouble(table, 1517131618),
			ReadDouble(table, 1517131589),
			ReadDouble(table, 1517131563),
			ReadInt(table, 1517131501, 0),
			ReadInt(table, 1517131529, 1),
			ReadDouble(table, 1517131470),
			ReadDouble(table, 1517131437),
			ReadSingle(table, 1517131408, 1f),
			ReadSingle(table, 1517131380, 0f),
			ReadInt(table, 1517131345, 1),
			ReadSingle(table, 1517131318, 0f),
			ReadSingle(table, 1517131303, 0f),
			ReadSingle(table, 1517131282, 1f),
			ReadFloatArray(table, 1517132276),
			ReadDouble(table, 1517132258),
			ReadDouble(table, 1517132241),
			ReadDouble(table, 1517132224),
			ReadDouble(table, 1517132206),
			ReadDouble(table, 1517132187),
			ReadDouble(table, 1517132162),
			ReadDouble(table, 1517132133),
			ReadDouble(table, 1517132104),
			ReadDouble(table, 1517132090),
			ReadDouble(table, 1517132071),
			ReadDouble(table, 1517132050),
			ReadDouble(table, 1517132035),
			ReadDouble(table, 1517132013),
			ReadDouble(table, 1517131988),
			ReadDouble(table, 1517131966),
			ReadSingle(table, 1517131942, 0f),
			ReadSingle(table, 1517131922, 0f),
			ReadSingle(table, 1517131905, 0f));
	}

	private static int ReadInt(Hashtable table, int keyId, int fallback)
	{
		string key = ObfuscatedStrings.GetString(keyId);
		if (table.ContainsKey(key))
		{
			// Convert.ToInt32 accepts numeric types and numeric strings; for example, a stored "3"
			// becomes 3.
			return Convert.ToInt32(table[key]);
		}
		return fallback;
	}

	private static float ReadDouble(Hashtable table, int keyId)
	{
		string key = ObfuscatedStrings.GetString(keyId);
		if (table.ContainsKey(key))
		{
			// The value is read as double and then narrowed to float; for example, a stored 2.5
			// returns 2.5f, while very precise doubles lose digits.
			return (float)Convert.ToDouble(table[key]);
		}
		return 0f;
	}

	private static float ReadSingle(Hashtable table, int keyId, float fallback)
	{
		string key = ObfuscatedStrings.GetString(keyId);
		if (table.ContainsKey(key))
		{
			// Unlike ReadDouble, this converts straight to float and lets the caller choose the
			// default.
			return Convert.ToSingle(table[key]);
		}
		return fallback;
	}

	private static float[] ReadFloatArray(Hashtable table, int keyId)
	{
		string key = ObfuscatedStrings.GetString(keyId);
		if (table.ContainsKey(key))
		{
			// This is a direct cast, so a value of any other type, such as a double array, throws
			// InvalidCastException.
			return (float[])table[key];
		}
		// An absent key yields an empty array rather than null.
		return new float[0];
	}

	private bool _isDone;
	private float _progress;
}
