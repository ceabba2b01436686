/*
 * Loads a machine's movement data, from the shared GameStaticState cache when possible and from
 * the server otherwise. Execute answers from the cache if the id resolves and EntityLookup holds a
 * model for it. Otherwise the base request sends operation 43 with the id under key 45.
 * ParseResponse stores the returned id, model, checksum, layout, movement categories and control
 * settings in EntityLookup, and BuildResult copies them into a MachineMovementContext. A parsed
 * response, a cache hit or a failure each set isDone and invoke any onComplete callback.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class MachineDataRequest : ConnectionRequestBase<MachineMovementContext>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<MachineMovementContext>, IServiceRequest<uint?>, LoadMachineMovementRequest
{
	public MachineDataRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517129487), 3)
	{
	}

	public bool isDone
	{
		get
		{
			return this.done;
		}
	}

	private void SetDone(bool value)
	{
		this.done = value;
	}

	/// <summary>
	/// With HashKeys cleared, later requests without an id go to the server.
	/// </summary>
	public void ClearCachedMachineId()
	{
		GameStaticState.HashKeys = null;
	}

	public void Inject(uint? machineId)
	{
		if (machineId == null && GameStaticState.HashKeys != null)
		{
			// With no id given, the first cached key becomes the id, so Execute can answer from
			// the cache.
			this.machineId = new uint?(GameStaticState.HashKeys[0]);
			return;
		}
		this.machineId = machineId;
	}

	public override void Execute()
	{
		// GetMachineId returns -1 when there is neither an id nor a HashKeys array, which skips
		// the cache and goes to the server.
		if (GameStaticState.HashKeys != null && this.GetMachineId() != -1 && GameStaticState.EntityLookup.ContainsKey((uint)this.GetMachineId()) && GameStaticState.EntityLookup[(uint)this.GetMachineId()].Model != null)
		{
			this.AnswerFromCache(this.GetAnswer());
			this.MarkDone();
			return;
		}
		base.Execute();
	}

	public IAbstractTask OnComplete(Action<bool> callback)
	{
		this.onComplete += callback;
		return this;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.Parameters = new Dictionary<byte, object>();
		// When no id is known, -1 is sent as is, and the response then supplies the id.
		operationRequest.Parameters[45] = this.GetMachineId();
		operationRequest.OperationCode = this.GetOperationCode();
		return operationRequest;
	}

	protected override MachineMovementContext ParseResponse(OperationResponse response)
	{
		uint num = (uint)Convert.ToInt32(response.Parameters[45]);
		// When the request was made without an id, the server's id becomes the cached key, and the
		// one-slot HashKeys array is created first if needed.
		if (this.machineId == null)
		{
			if (GameStaticState.HashKeys == null)
			{
				GameStaticState.HashKeys = new uint[1];
			}
			GameStaticState.HashKeys[0] = num;
			this.machineId = new uint?(num);
		}
		byte[] data = (byte[])response.Parameters[49];
		int num2 = Convert.ToInt32(response.Parameters[51]);
		int[] data2 = (int[])response.Parameters[52];
		int[] array = (int[])response.Parameters[56];
		int num3 = Convert.ToInt32(response.Parameters[59]);
		bool value = Convert.ToBoolean(response.Parameters[60]);
		ControlType controlType = ControlType.NotSet;
		// Only 0 and 1 map to a ControlType; any other value leaves NotSet.
		if (num3 == 0 || num3 == 1)
		{
			controlType = (ControlType)num3;
		}
		MachineModel value2 = new MachineModel(data);
		// An entry is created once per id and updated in place, so repeated loads overwrite the
		// same MachineConfig.
		if (!GameStaticState.EntityLookup.ContainsKey(num))
		{
			GameStaticState.EntityLookup.Add(num, new MachineConfig());
		}
		GameStaticState.EntityLookup[num].Model = value2;
		GameStaticState.EntityLookup[num].Checksum = (uint)num2;
		GameStaticState.EntityLookup[num].Layout = new WeaponOrderWithOverflow(data2);
		GameStaticState.EntityLookup[num].MovementCategories = new FasterList<MovementCategory>(array.Length);
		for (int i = 0; i < array.Length; i++)
		{
			int value3 = array[i];
			GameStaticState.EntityLookup[num].MovementCategories.Add((MovementCategory)value3);
		}
		GameStaticState.EntityLookup[num].Controls.controlType = controlType;
		GameStaticState.EntityLookup[num].Controls.verticalStrafing = value;
		// MarkDone fires onComplete before the parsed result is returned to the base class.
		this.MarkDone();
		return this.BuildResult();
	}

	protected override void OnFailed(Exception error)
	{
		base.OnFailed(error);
		this.MarkDone();
	}

	private void AnswerFromCache(IServiceAnswer<MachineMovementContext> answer)
	{
		if (answer != null && answer.succeed != null)
		{
			MachineMovementContext obj = this.BuildResult();
			answer.succeed(obj);
		}
	}

	private MachineMovementContext BuildResult()
	{
		MachineMovementContext result = new MachineMovementContext
		{
			lastTick = this.machineId.Value
		};
		// The machine id goes into lastTick and the stored checksum into startTick.
		MachineConfig machineData = GameStaticState.EntityLookup[this.machineId.Value];
		result.machineModel = new MachineModel(machineData.Model);
		result.startTick = machineData.Checksum;
		result.movementSettings = machineData.Layout;
		result.movementCategories = machineData.MovementCategories;
		result.controlSettings = machineData.Controls;
		return result;
	}

	private void MarkDone()
	{
		this.SetDone(true);
		if (this.onComplete != null)
		{
			this.onComplete(true);
		}
	}

	protected override byte GetOperationCode()
	{
		return 43;
	}

	/// <summary>
	/// Resolves the id lazily: an explicit id wins, then the first cached key (which is also
	/// stored), and -1 otherwise.
	/// </summary>
	private int GetMachineId()
	{
		if (this.machineId != null)
		{
			return (int)this.machineId.Value;
		}
		if (GameStaticState.HashKeys != null)
		{
			this.machineId = new uint?(GameStaticState.HashKeys[0]);
			return (int)this.machineId.Value;
		}
		return -1;
	}

	private uint? machineId;

	private Action<bool> onComplete;

	private bool done;
}
