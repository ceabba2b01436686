/*
 * Holds a set of simulation and front-end types. The largest, TargetFormation, reduces a list of
 * blocks to a mass-weighted center, averaged weight and spread, and optionally a rotation that
 * aligns the blocks with the axes plus a per-axis inertia sum, then hands one reused result object
 * to a callback. Around it sit small commands that forward injected data to an event dispatcher or
 * other services, a one-byte-per-value int list payload, a record read from binary data, a shop
 * screen adapter, and a chat command registry that fetches the caller's privileges through a
 * service request before running a named handler. Services arrive through [Inject] property
 * setters, and members that use a service expect it to be set first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Authentication;
using Mothership;
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// All work happens inside Compute, which stores the block list in a field that the private helpers
/// read, so those helpers only make sense during that call.
/// </summary>
internal sealed class TargetFormation
{
	/// <summary>
	/// Compute fills this holder and hands it to the callback; each TargetFormation reuses one
	/// instance, so a listener that keeps the reference sees the values of later Compute calls.
	/// </summary>
	internal sealed class FormationResult
	{
		public Vector3 Position;

		/// <summary>
		/// Summed per-block inertia diagonal in the rotated frame when orientation is computed,
		/// otherwise Vector3.one.
		/// </summary>
		public Vector3 Scale;

		public Quaternion Rotation;

		/// <summary>
		/// Plain average of lnn over the blocks, not weighted by mass.
		/// </summary>
		public float Weight;

		/// <summary>
		/// Plain average of lno over the blocks.
		/// </summary>
		public float Spread;

		public void Set(Vector3 position, Vector3 scale, Quaternion rotation, float weight, float spread)
		{
			Position = position;
			Scale = scale;
			Rotation = rotation;
			Weight = weight;
			Spread = spread;
		}
	}

	private readonly float[,] identity;

	private FormationResult result;

	private Action<FormationResult> onComputed;

	private FasterList<Block> blocks;

	/// <summary>
	/// Scratch map from block to its offset from the center, cleared and refilled by each
	/// ComputeRotation and rotated in place as each axis pair is processed.
	/// </summary>
	private Dictionary<Block, Vector3> offsets;

	private TargetType targetType;

	public TargetFormation(Action<FormationResult> onComputed, int capacity, TargetType targetType)
	{
		identity = new float[3, 3]
		{
			{ 1f, 0f, 0f },
			{ 0f, 1f, 0f },
			{ 0f, 0f, 1f }
		};
		result = new FormationResult();
		offsets = new Dictionary<Block, Vector3>(capacity);
		this.onComputed = onComputed;
		this.targetType = targetType;
	}

	public void Compute(FasterList<Block> blocks, bool computeOrientation)
	{
		Quaternion rotation = Quaternion.identity;
		Vector3 center;
		Vector3 scale = Vector3.one;
		this.blocks = blocks;
		float weight;
		float spread;
		ComputeCenter(out center, out weight, out spread);
		// Scale depends on the rotation, so it is computed after it; without orientation the
		// result keeps identity rotation and unit scale.
		if (computeOrientation)
		{
			rotation = ComputeRotation(center);
			scale = ComputeScale(center, rotation);
		}
		result.Set(center, scale, rotation, weight, spread);
		onComputed(result);
	}

	/// <summary>
	/// A block's grid cell converted to world space, plus lob turned by the block's orientation and
	/// scaled to cell size for this targetType.
	/// </summary>
	private Vector3 GetBlockPosition(Block block)
	{
		return GridConversion.ByteToWorldPosition(block.position, targetType) + GridConversion.ScaleVectorByCellSize(CubeCellState.GetOrientation(block.Orientation) * block.lob, targetType);
	}

	/// <summary>
	/// Mass is lnl * lnm per block and weights the center; e.g. masses 1 and 3 at x = 0 and x = 4
	/// give x = (0 + 12) / 4 = 3. With an empty list both divisions are by zero and the float
	/// results are NaN.
	/// </summary>
	private void ComputeCenter(out Vector3 center, out float weight, out float spread)
	{
		center = Vector3.zero;
		weight = 0f;
		spread = 0f;
		float totalMass = 0f;
		// ToArrayFast exposes the backing array, which can be longer than Count, so the loop is
		// bounded by Count rather than by the array length.
		Block[] array = blocks.ToArrayFast();
		for (int i = 0; i < blocks.Count; i++)
		{
			Block block = array[i];
			float mass = block.lnl * block.lnm;
			totalMass += mass;
			center += mass * GetBlockPosition(block);
			weight += block.lnn;
			spread += block.lno;
		}
		center /= totalMass;
		weight /= (float)blocks.Count;
		spread /= (float)blocks.Count;
	}

	/// <summary>
	/// Zeroes each off-axis product in turn, like one Jacobi sweep: the pairs (0,1), (0,2) and
	/// (1,2) are handled in that order, rotating about the remaining axes 2, 1 and 0, and each pair
	/// sees offsets already rotated by the earlier ones. Only lnl weights these sums, unlike the
	/// lnl * lnm mass used for the center.
	/// </summary>
	private Quaternion ComputeRotation(Vector3 center)
	{
		offsets.Clear();
		Block[] array = blocks.ToArrayFast();
		for (int i = 0; i < blocks.Count; i++)
		{
			Block key = array[i];
			Vector3 value = GetBlockPosition(key) - center;
			offsets[key] = value;
		}
		Vector3 euler = Vector3.zero;
		for (int first = 0; first < 3; first++)
		{
			for (int second = first + 1; second < 3; second++)
			{
				int axis = GetRemainingAxis(first, second);
				float product = 0f;
				float difference = 0f;
				for (int l = 0; l < blocks.Count; l++)
				{
					Block block = array[l];
					Vector3 offset = offsets[block];
					float u = offset[first];
					float v = offset[second];
					// The sign of u is flipped for the pairs that rotate about axes 0 and 2, which
					// negates product and so the sign of their angle; the squared terms in
					// difference are unaffected.
					if (axis == 0 || axis == 2)
					{
						u *= -1f;
					}
					product += block.lnl * u * v;
					difference += block.lnl * (u * u - v * v);
				}
				// The angle solves tan(2θ) = -product / difference; e.g. product 2 and difference
				// 2 give θ = atan(-1) / 2 = -π/8, about -22.5 degrees. Atan keeps θ within ±π/4.
				product *= 2f;
				float angle;
				// A zero product means the pair is already uncoupled; a zero difference makes the
				// ratio infinite, so θ becomes π/4 with the sign opposite to product.
				if (product == 0f)
				{
					angle = 0f;
				}
				else if (difference == 0f)
				{
					angle = (0f - Mathf.Sign(product)) * Mathf.PI * 0.25f;
				}
				else
				{
					angle = Mathf.Atan((0f - product) / difference) * 0.5f;
				}
				// Stored in degrees (57.29578 is 180/π) because Quaternion.Euler takes degrees,
				// while the cos and sin below use the radian value.
				euler[axis] = angle * 57.29578f;
				// Every offset is turned by θ within the plane so the next axis pair works on
				// updated coordinates; without this the three angles would be computed
				// independently of each other.
				for (int m = 0; m < blocks.Count; m++)
				{
					Block key2 = array[m];
					Vector3 rotated = offsets[key2];
					float u2 = rotated[first];
					float v2 = rotated[second];
					float cos = Mathf.Cos(angle);
					float sin = Mathf.Sin(angle);
					rotated[first] = u2 * cos - v2 * sin;
					rotated[second] = u2 * sin + v2 * cos;
					offsets[key2] = rotated;
				}
			}
		}
		// Each Euler component is brought into (-45, 45] by quarter turns. A quarter turn also
		// swaps the other two components, so handling a later axis can move a component already
		// handled earlier.
		for (int n = 0; n < 3; n++)
		{
			while (euler[n] <= -45f)
			{
				RotateQuarterTurn(ref euler, n, 1f);
			}
			while (euler[n] > 45f)
			{
				RotateQuarterTurn(ref euler, n, -1f);
			}
		}
		return Quaternion.Euler(euler);
	}

	/// <summary>
	/// Returns the index in 0..2 that is neither argument, e.g. (0, 2) gives 1.
	/// </summary>
	private int GetRemainingAxis(int first, int second)
	{
		for (int axis = 0; axis < 3; axis++)
		{
			if (axis != first && axis != second)
			{
				return axis;
			}
		}
		return 0;
	}

	/// <summary>
	/// Turns the angle vector itself by 90 degrees about axis, which swaps and negates the other
	/// two components, then shifts that axis's own component by 90; e.g. axis 2, direction 1 maps
	/// (10, 20, -45) to (-20, 10, 45).
	/// </summary>
	private void RotateQuarterTurn(ref Vector3 euler, int axis, float direction)
	{
		Vector3 turn = Vector3.zero;
		turn[axis] = direction * 90f;
		euler = Quaternion.Euler(turn) * euler;
		euler[axis] = euler[axis] + direction * 90f;
	}

	/// <summary>
	/// Sums each block's inertia diagonal, measured about center in the frame of rotation; the
	/// total becomes FormationResult.Scale.
	/// </summary>
	private Vector3 ComputeScale(Vector3 center, Quaternion rotation)
	{
		Vector3 zero = Vector3.zero;
		for (int i = 0; i < blocks.Count; i++)
		{
			Block block = blocks[i];
			Vector3 offset = GetBlockPosition(block) - center;
			Vector3 inertia = ComputeBlockInertia(block, offset, rotation);
			zero += inertia;
		}
		return zero;
	}

	/// <summary>
	/// Splits lnl among the colliders in loi by volume, adds each collider's box inertia to its
	/// parallel-axis shift, and blends the sum. If loi is empty or every size has zero volume,
	/// totalVolume is 0, the loop is skipped and the result is a zero vector.
	/// </summary>
	private Vector3 ComputeBlockInertia(Block block, Vector3 offset, Quaternion rotation)
	{
		Vector3 zero = Vector3.zero;
		float totalVolume = GetTotalVolume(block.loi);
		if (totalVolume > 0f)
		{
			int count = block.loi.Length;
			for (int i = 0; i < count; i++)
			{
				BoundsBase bounds = block.loi[i].uoh;
				Vector3 size = bounds.GetSize();
				float volume = Mathf.Abs(size.x * size.y * size.z);
				float mass = block.lnl * (volume / totalVolume);
				Vector3 boxInertia = ComputeBoxInertia(bounds.GetSize(), mass);
				Vector3 boundsCenter = bounds.GetCenterOffset();
				// The inverse rotation moves the offset into the formation's frame, so the
				// diagonal terms are taken about the rotated axes.
				Vector3 local = Quaternion.Inverse(rotation) * (offset + boundsCenter);
				float distanceSquared = Vector3.Dot(local, local);
				float[,] scaledIdentity = ScaleMatrix(identity, distanceSquared);
				float[,] outer = OuterProduct(local, local);
				float[,] difference = SubtractMatrices(scaledIdentity, outer);
				float[,] parallelAxis = ScaleMatrix(difference, mass);
				// Only the diagonal of m(|r|²I - r rᵀ) is kept, which is m(|r|² - r_i²) per axis;
				// e.g. r = (1, 2, 0) and m = 2 give (8, 2, 10).
				Vector3 shift = new Vector3(parallelAxis[0, 0], parallelAxis[1, 1], parallelAxis[2, 2]);
				for (int j = 0; j < 3; j++)
				{
					// Both terms are made non-negative, so a negative lnl cannot reduce the total.
					boxInertia[j] = Mathf.Abs(boxInertia[j]);
					shift[j] = Mathf.Abs(shift[j]);
				}
				Vector3 total = boxInertia + shift;
				zero += total;
			}
		}
		BlendWithUniform(ref zero);
		return zero;
	}

	/// <summary>
	/// Solid-box inertia: m/12 times the sum of squares of the two other sides; e.g. size (2, 4, 6)
	/// and m = 12 give (52, 40, 20).
	/// </summary>
	private Vector3 ComputeBoxInertia(Vector3 size, float mass)
	{
		float factor = mass / 12f;
		Vector3 inertia = Vector3.zero;
		for (int axis = 0; axis < 3; axis++)
		{
			float first = size[(axis + 1) % 3];
			float second = size[(axis + 2) % 3];
			inertia[axis] = factor * (first * first + second * second);
		}
		return inertia;
	}

	private float[,] ScaleMatrix(float[,] matrix, float factor)
	{
		float[,] scaled = new float[3, 3];
		for (int row = 0; row < 3; row++)
		{
			for (int column = 0; column < 3; column++)
			{
				scaled[row, column] = matrix[row, column] * factor;
			}
		}
		return scaled;
	}

	private float[,] OuterProduct(Vector3 left, Vector3 right)
	{
		float[,] product = new float[3, 3];
		for (int row = 0; row < 3; row++)
		{
			for (int column = 0; column < 3; column++)
			{
				product[row, column] = left[row] * right[column];
			}
		}
		return product;
	}

	private float[,] SubtractMatrices(float[,] left, float[,] right)
	{
		float[,] difference = new float[3, 3];
		for (int row = 0; row < 3; row++)
		{
			for (int column = 0; column < 3; column++)
			{
				difference[row, column] = left[row, column] - right[row, column];
			}
		}
		return difference;
	}

	/// <summary>
	/// Keeps 80 percent of the vector and adds 20 percent of its length spread equally over the
	/// three axes; e.g. (3, 0, 4), length 5, becomes about (3.18, 0.58, 3.78). A zero vector stays
	/// zero.
	/// </summary>
	private void BlendWithUniform(ref Vector3 inertia)
	{
		float magnitude = inertia.magnitude;
		Vector3 normalized = inertia.normalized;
		Vector3 directional = normalized * magnitude * 0.8f;
		Vector3 uniform = Vector3.one.normalized * magnitude * 0.2f;
		inertia = directional + uniform;
	}

	/// <summary>
	/// Sum of absolute box volumes of the colliders' uoh bounds, used as the denominator when
	/// splitting mass.
	/// </summary>
	private float GetTotalVolume(ColliderInfo[] colliders)
	{
		float total = 0f;
		for (int i = 0; i < colliders.Length; i++)
		{
			Vector3 size = colliders[i].uoh.GetSize();
			total += Mathf.Abs(size.x * size.y * size.z);
		}
		return total;
	}
}

/// <summary>
/// Wire format is a little-endian Int32 count followed by one byte per value, so [3, 200] becomes 6
/// bytes. A value outside 0..255 makes Convert.ToByte throw OverflowException during Serialize.
/// </summary>
internal sealed class IntListPayload : SerializableBase
{
	private List<int> values;

	/// <summary>
	/// Stores the caller's list itself, not a copy, so later changes to that list show up in
	/// Serialize.
	/// </summary>
	public IntListPayload(List<int> values)
	{
		SetValues(values);
	}

	public IntListPayload(byte[] data)
		: base(data)
	{
	}

	public List<int> GetValues()
	{
		return values;
	}

	private void SetValues(List<int> values)
	{
		this.values = values;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(GetValues().Count);
				for (int i = 0; i < GetValues().Count; i++)
				{
					binaryWriter.Write(Convert.ToByte(GetValues()[i]));
				}
				return memoryStream.ToArray();
			}
		}
	}

	/// <summary>
	/// Starts from a new list; a count larger than the bytes present makes ReadByte throw
	/// EndOfStreamException.
	/// </summary>
	public override void Deserialize(byte[] data)
	{
		SetValues(new List<int>());
		using (MemoryStream input = new MemoryStream(data))
		{
			using (BinaryReader binaryReader = new BinaryReader(input))
			{
				int count = binaryReader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					GetValues().Add(Convert.ToInt32(binaryReader.ReadByte()));
				}
			}
		}
	}
}

/// <summary>
/// Forwards visibility, show and hide requests to the injected IRobotShop service and reports fixed
/// screen settings.
/// </summary>
internal sealed class ShopScreenComponent : IComponent, IGuiScreenView
{
	/// <summary>
	/// Starts as an empty delegate so it can be invoked without a null check even after every
	/// callback is removed.
	/// </summary>
	private Action onOpened = delegate
	{
	};

	private IRobotShop services;

	[Inject]
	internal IRobotShop Services
	{
		private get
		{
			return services;
		}
		set
		{
			services = value;
		}
	}

	public void AddCallback(Action callback)
	{
		onOpened += callback;
	}

	public void RemoveCallback(Action callback)
	{
		onOpened -= callback;
	}

	public GuiScreens GetScreenType()
	{
		return GuiScreens.RobotShop;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.FullScreenInterface;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyGUINoSwitching;
	}

	public bool IsFullScreen()
	{
		return false;
	}

	public bool HasBackground()
	{
		return true;
	}

	public void SetVisible(bool visible)
	{
		Services.SetRoboshopActive(visible);
	}

	public bool IsPersistent()
	{
		return false;
	}

	public ScreenLayer GetLayer()
	{
		return default(ScreenLayer);
	}

	public ScreenOpenResult Show()
	{
		ScreenOpenResult result = Services.ShowShop();
		// Callbacks run only when ShowShop returns the default ScreenOpenResult value.
		if (result == default(ScreenOpenResult))
		{
			onOpened();
		}
		return result;
	}

	public bool Hide()
	{
		bool result = Services.HideShop();
		return result;
	}

	public bool IsActive()
	{
		// Only this member tolerates a missing service; the others dereference Services directly.
		if (Services == null)
		{
			return false;
		}
		return Services.IsShopViewActive();
	}
}

internal sealed class WeaponSelectCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private WeaponLoadoutData loadout;

	private IEventDispatcher dispatcher;

	[Inject]
	public IEventDispatcher Dispatcher
	{
		private get
		{
			return dispatcher;
		}
		set
		{
			dispatcher = value;
		}
	}

	public ICommand Inject(object data)
	{
		// The as cast leaves loadout null for any other type, and Execute then sends null.
		loadout = data as WeaponLoadoutData;
		return this;
	}

	public void Execute()
	{
		Dispatcher.SendEvent(NetworkEvent.WeaponSelect, loadout);
	}
}

/// <summary>
/// Read-only fields set once in the constructor.
/// </summary>
internal sealed class PartyPopupMenuEntry
{
	public readonly UIWidget Widget;

	public readonly string Label;

	public readonly PartyPopupMenuItems Items;

	public PartyPopupMenuEntry(UIWidget widget, string label, PartyPopupMenuItems items)
	{
		Widget = widget;
		Label = label;
		Items = items;
	}
}

/// <summary>
/// Filter settings with their starting values; every field is public and mutable.
/// </summary>
internal sealed class ItemFilterState2
{
	public ItemSortMode SortMode = ItemSortMode.COMBAT_RATING;

	public Mothership.MovementType MovementType = Mothership.MovementType.Wheel;

	public Mothership.WeaponType WeaponType = Mothership.WeaponType.LaserCannon;

	public uint Mask = 0u;

	public bool OnlyOwned = false;

	public bool OnlyAvailable = false;

	public bool Inverted = false;

	public string SearchText = string.Empty;

	public TextSearchField SearchField = TextSearchField.ALL;

	public TextSearchMode SearchMode = TextSearchMode.STARTS_WITH;

	public int SelectedIndex = -1;
}

internal sealed class SurrenderCommand : ICommand, IInjectableCommand<int>
{
	private int id;

	private IEventDispatcher dispatcher;

	private GameTimerService navigation;

	private FrameTimer player;

	[Inject]
	internal IEventDispatcher Dispatcher
	{
		private get
		{
			return dispatcher;
		}
		set
		{
			dispatcher = value;
		}
	}

	[Inject]
	internal GameTimerService Navigation
	{
		private get
		{
			return navigation;
		}
		set
		{
			navigation = value;
		}
	}

	[Inject]
	internal FrameTimer Player
	{
		private get
		{
			return player;
		}
		set
		{
			player = value;
		}
	}

	public ICommand Inject(int id)
	{
		this.id = id;
		return this;
	}

	/// <summary>
	/// The elapsed seconds are read from FrameTimer into the packet and sent before
	/// GameTimerService is asked to finish.
	/// </summary>
	public void Execute()
	{
		IntFloatPacket2 packet = new IntFloatPacket2(id, Player.GetElapsedSeconds());
		Dispatcher.SendEvent(NetworkEvent.SurrenderRequest, packet);
		Navigation.RequestFinish();
	}
}

/// <summary>
/// Values are set only by the constructor; the setters are private.
/// </summary>
internal sealed class PlacementData
{
	private int id;

	private Vector3 position;

	private Quaternion rotation;

	public PlacementData(int id, Vector3 position, Quaternion rotation)
	{
		SetPosition(position);
		SetRotation(rotation);
		SetId(id);
	}

	public int GetId()
	{
		return id;
	}

	private void SetId(int id)
	{
		this.id = id;
	}

	public Vector3 GetPosition()
	{
		return position;
	}

	private void SetPosition(Vector3 position)
	{
		this.position = position;
	}

	public Quaternion GetRotation()
	{
		return rotation;
	}

	private void SetRotation(Quaternion rotation)
	{
		this.rotation = rotation;
	}
}

internal sealed partial class ChatCommandHandler
{
	internal partial struct ChatCommand
	{
		/// <summary>
		/// Shown after the failure message when the handler returns false or the word count is out
		/// of range.
		/// </summary>
		public readonly string Usage;

		private readonly CommandPriority priority;

		/// <summary>
		/// Only the delegate's target is held, and weakly, with the method kept as MethodInfo, so
		/// registering a command does not keep the handler's object alive.
		/// </summary>
		private readonly WeakReference target;

		private readonly MethodInfo method;

		private readonly int minArguments;

		private readonly int maxArguments;

		public ChatCommand(CommandPriority priority, Func<string, bool> handler, string usage, int minArguments, int maxArguments)
		{
			this.priority = priority;
			target = new WeakReference(handler.Target);
			method = handler.Method;
			Usage = usage;
			this.minArguments = minArguments;
			this.maxArguments = maxArguments;
		}

		/// <summary>
		/// Developer accepts any of the three flags, SuperAdmin Tertiary or Secondary, Admin only
		/// Secondary, and any other priority, such as Puny, is open to every caller.
		/// </summary>
		public bool IsAllowedFor(TargetFlags flags)
		{
			switch (priority)
			{
			case CommandPriority.Developer:
				return flags.IsPrimary || flags.IsTertiary || flags.IsSecondary;
			case CommandPriority.SuperAdmin:
				return flags.IsTertiary || flags.IsSecondary;
			case CommandPriority.Admin:
				return flags.IsSecondary;
			default:
				return true;
			}
		}

		/// <summary>
		/// Returns false without calling the handler when the word count is out of range; otherwise
		/// returns the handler's own result through reflection.
		/// </summary>
		public bool Invoke2(string arguments)
		{
			if (!HasValidArgumentCount(arguments))
			{
				return false;
			}
			object instance = target.Target;
			return (bool)method.Invoke(instance, new string[1] { arguments });
		}

		private bool HasValidArgumentCount(string arguments)
		{
			// Words are counted by splitting on single spaces, so "a b" counts 2 but "a  b" counts
			// 3; input that NameValidator.IsNullOrWhiteSpace accepts counts 0.
			int count = ((!NameValidator.IsNullOrWhiteSpace(arguments)) ? arguments.Split(' ').Length : 0);
			if (count < minArguments)
			{
				return false;
			}
			if (count > maxArguments)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Keys compare ignoring case, so a lookup matches whatever case the user typed.
	/// </summary>
	private readonly Dictionary<string, ChatCommand> commands = new Dictionary<string, ChatCommand>(StringComparer.OrdinalIgnoreCase);

	private SocialChatBase chat;

	private IServiceRequestFactory requestFactory;

	[Inject]
	internal SocialChatBase Chat
	{
		private get
		{
			return chat;
		}
		set
		{
			chat = value;
		}
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}

	/// <summary>
	/// Registers the help command at Puny priority, which IsAllowedFor passes for every caller,
	/// with any number of arguments.
	/// </summary>
	public ChatCommandHandler()
	{
		Register(ObfuscatedStrings.GetString(1517072952), ChatCommand.CommandPriority.Puny, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517072947)), ShowHelp, 0, int.MaxValue);
	}

	/// <summary>
	/// Splits at the first occurrence of the separator; the argument part starts one character past
	/// that index and is empty when no separator is found.
	/// </summary>
	public static void SplitCommand(string input, out string command, out string arguments)
	{
		string separator = ObfuscatedStrings.GetString(1517061721);
		int index = input.IndexOf(separator, StringComparison.Ordinal);
		if (index != -1)
		{
			command = input.Substring(0, index);
			arguments = input.Substring(index + 1);
		}
		else
		{
			command = input;
			arguments = string.Empty;
		}
	}

	/// <summary>
	/// Privileges are fetched by a service request on every input and the command runs in its
	/// answer callback; a status message is shown when TryExecute reports an unknown or disallowed
	/// command.
	/// </summary>
	public void HandleInput(string text)
	{
		RequestPrivileges(delegate(TargetFlags flags)
		{
			if (!TryExecute(text, flags))
			{
				Chat.ShowStatus(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517072976)));
			}
		});
	}

	public void Register(string name, ChatCommand.CommandPriority priority, string usage, Func<string, bool> handler, int minArguments, int maxArguments)
	{
		name = name.ToLower();
		ChatCommand value = new ChatCommand(priority, handler, usage, minArguments, maxArguments);
		// Add throws ArgumentException if a command with the same name, in any case, is already
		// registered.
		commands.Add(name, value);
	}

	public void Unregister(string name)
	{
		// Removing an absent name only logs a warning.
		if (commands.ContainsKey(name))
		{
			commands.Remove(name);
		}
		else
		{
			Utility.Console.LogWarning(string.Format(ObfuscatedStrings.GetString(1517072923), name));
		}
	}

	internal void SendMessage(string message)
	{
		Chat.ShowStatus(message);
	}

	/// <summary>
	/// Returns true at once so the usage line is not shown; the list itself comes later from a
	/// second privilege request.
	/// </summary>
	private bool ShowHelp(string arguments)
	{
		RequestPrivileges(ListCommands);
		return true;
	}

	/// <summary>
	/// False means empty text, an unknown command or one not allowed for these flags; true means it
	/// was found and allowed, whether or not its handler accepted the arguments, with rejected
	/// arguments answered by the usage line.
	/// </summary>
	private bool TryExecute(string text, TargetFlags flags)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		string command = null;
		string arguments = null;
		SplitCommand(text, out command, out arguments);
		command = command.ToLower();
		ChatCommand value;
		if (!commands.TryGetValue(command, out value))
		{
			return false;
		}
		if (value.IsAllowedFor(flags))
		{
			if (!value.Invoke2(arguments))
			{
				Chat.ShowStatus(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517073898)) + ObfuscatedStrings.GetString(1517061721) + value.Usage);
			}
			return true;
		}
		return false;
	}

	private void RequestPrivileges(Action<TargetFlags> onResult)
	{
		// Creates a ccq request from the factory, with an answer that passes the flags to onResult
		// and errors to ErrorReporter2.ShowError.
		RequestFactory.Create<ccq>().SetAnswer(new ServiceAnswer<TargetFlags>(onResult, new Action<ServiceBehaviour>(ErrorReporter2.ShowError))).Execute();
	}

	/// <summary>
	/// Lists only commands the caller may run, in the dictionary's enumeration order.
	/// </summary>
	private void ListCommands(TargetFlags flags)
	{
		StringBuilder stringBuilder = new StringBuilder(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517073872)));
		stringBuilder.Append('\n');
		foreach (KeyValuePair<string, ChatCommand> item in commands)
		{
			if (item.Value.IsAllowedFor(flags))
			{
				stringBuilder.Append(item.Key);
				stringBuilder.Append(ObfuscatedStrings.GetString(1517071747));
			}
		}
		Chat.ShowStatus(stringBuilder.ToString());
	}
}

internal static class DataPathHelper
{
	private static string basePath;

	/// <summary>
	/// Hashes the current username with SHA-1 and appends its first four bytes as decimal numbers
	/// without separators, e.g. bytes 7, 200, 15, 0 give 7200150, then formats that into a path
	/// under GetBasePath.
	/// </summary>
	public static string BuildUserTag()
	{
		HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
		string username = User.Instance().Username;
		byte[] bytes = Encoding.UTF8.GetBytes(username);
		byte[] array = hashAlgorithm.ComputeHash(bytes);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < 4; i++)
		{
			stringBuilder.Append(array[i]);
		}
		string result = string.Format(ObfuscatedStrings.GetString(1517059231), GetBasePath(), ObfuscatedStrings.GetString(1517059213) + stringBuilder + ObfuscatedStrings.GetString(1517059190));
		return result;
	}

	/// <summary>
	/// Built once from Application.dataPath and cached in basePath for later calls.
	/// </summary>
	public static string GetBasePath()
	{
		if (basePath == null)
		{
			basePath = Application.dataPath + ObfuscatedStrings.GetString(1517059168);
		}
		return basePath;
	}

	/// <summary>
	/// Keeps only the part from the last '/' onward, slash included, e.g. a/b/c.txt gives the base
	/// path plus /c.txt; a path without '/' is appended whole.
	/// </summary>
	public static string ResolvePath(string path)
	{
		int index = path.LastIndexOf('/');
		if (index == -1)
		{
			return GetBasePath() + path;
		}
		return GetBasePath() + path.Substring(index);
	}
}

/// <summary>
/// Adds no members to Observable&lt;int&gt;.
/// </summary>
internal sealed class IntObservable4 : Observable<int>
{
}

internal sealed class PersistedRecord
{
	private int version;

	private string name;

	private string host;

	private string region;

	private double rating;

	private double balance;

	private int level;

	private DateTime validUntil;

	private bool isActive;

	private string token;

	private DateTime cooldownEnd;

	private uint flags;

	private int count;

	private bool isLocked;

	private string note;

	private byte[] payload;

	/// <summary>
	/// Fields are read in this exact order, so input data must follow it field for field. Each
	/// Int64 is a count of TimeSpan ticks added to UtcNow at load time, turning a stored duration
	/// into an absolute time; e.g. 600,000,000 ticks gives a time one minute after the read.
	/// </summary>
	public PersistedRecord(BinaryReader reader)
	{
		SetVersion(reader.ReadInt32());
		SetName(reader.ReadString());
		SetHost(reader.ReadString());
		SetRegion(reader.ReadString());
		SetRating(reader.ReadDouble());
		SetBalance(reader.ReadDouble());
		SetLevel(reader.ReadInt32());
		TimeSpan timeSpan = new TimeSpan(reader.ReadInt64());
		SetValidUntil(DateTime.UtcNow + timeSpan);
		SetIsActive(reader.ReadBoolean());
		SetToken(reader.ReadString());
		TimeSpan timeSpan2 = new TimeSpan(reader.ReadInt64());
		SetCooldownEnd(DateTime.UtcNow + timeSpan2);
		// The Int32 is cast to uint keeping its bits, so -1 becomes 4294967295.
		SetFlags((uint)reader.ReadInt32());
		SetCount(reader.ReadInt32());
		SetIsLocked(reader.ReadBoolean());
		SetNote(reader.ReadString());
		// ReadBytes returns fewer than length bytes if the stream ends early.
		int length = reader.ReadInt32();
		SetPayload(reader.ReadBytes(length));
	}

	private void SetVersion(int value)
	{
		version = value;
	}

	public int GetVersion()
	{
		return version;
	}

	private void SetName(string value)
	{
		name = value;
	}

	public string GetName()
	{
		return name;
	}

	private void SetHost(string value)
	{
		host = value;
	}

	public string GetHost()
	{
		return host;
	}

	private void SetRegion(string value)
	{
		region = value;
	}

	public string GetRegion()
	{
		return region;
	}

	private void SetRating(double value)
	{
		rating = value;
	}

	public double GetRating()
	{
		return rating;
	}

	private void SetBalance(double value)
	{
		balance = value;
	}

	public double GetBalance()
	{
		return balance;
	}

	private void SetLevel(int value)
	{
		level = value;
	}

	public int GetLevel()
	{
		return level;
	}

	private void SetValidUntil(DateTime value)
	{
		validUntil = value;
	}

	public DateTime GetValidUntil()
	{
		return validUntil;
	}

	private void SetIsActive(bool value)
	{
		isActive = value;
	}

	public bool GetIsActive()
	{
		return isActive;
	}

	private void SetToken(string value)
	{
		token = value;
	}

	public string GetToken()
	{
		return token;
	}

	private void SetCooldownEnd(DateTime value)
	{
		cooldownEnd = value;
	}

	public DateTime GetCooldownEnd()
	{
		return cooldownEnd;
	}

	private void SetFlags(uint value)
	{
		flags = value;
	}

	public uint GetFlags()
	{
		return flags;
	}

	private void SetCount(int value)
	{
		count = value;
	}

	public int GetCount()
	{
		return count;
	}

	private void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	private void SetNote(string value)
	{
		note = value;
	}

	public string GetNote()
	{
		return note;
	}

	private void SetPayload(byte[] value)
	{
		payload = value;
	}

	public byte[] GetPayload()
	{
		return payload;
	}
}

internal sealed class WeaponFireCommand2 : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	/// <summary>
	/// Created once per command instance and reused, with itemSize overwritten by every Execute.
	/// </summary>
	private ItemDescriptor itemDescriptor = new GenericItemDescriptor(ItemCategory.NanoBeam, ItemSize.Huge);

	private EffectEndEvent effectEvent;

	private ShotProcessor ballistics;

	private TimedEffectTicker combat;

	private WeaponFireHandler damage;

	[Inject]
	internal ShotProcessor Ballistics
	{
		private get
		{
			return ballistics;
		}
		set
		{
			ballistics = value;
		}
	}

	[Inject]
	public TimedEffectTicker Combat
	{
		private get
		{
			return combat;
		}
		set
		{
			combat = value;
		}
	}

	[Inject]
	public WeaponFireHandler Damage
	{
		private get
		{
			return damage;
		}
		set
		{
			damage = value;
		}
	}

	public ICommand Inject(object data)
	{
		effectEvent = data as EffectEndEvent;
		return this;
	}

	/// <summary>
	/// Needs Inject to have received an EffectEndEvent. Does nothing for an empty hit list;
	/// otherwise ends the effect through ReleaseEnd, runs the hits through ProcessShots, and passes
	/// its result with only the first hit to FireWeapon.
	/// </summary>
	public void Execute()
	{
		if (effectEvent.hitList.Count > 0)
		{
			Combat.ReleaseEnd(effectEvent, TargetType.Player);
			itemDescriptor.itemSize = effectEvent.itemSize;
			bool processed = Ballistics.ProcessShots(effectEvent.hitList, effectEvent.shooterId, effectEvent.targetType);
			Damage.FireWeapon(TargetType.Player, effectEvent.hitList[0], processed, itemDescriptor, effectEvent.shooterId, effectEvent.dispersion, effectEvent.direction, 0);
		}
	}
}

internal sealed class GameServiceFactory : ServiceRequestFactory, IServiceRequestFactory, dmb
{
	/// <summary>
	/// Registers its type relations with the ServiceRequestFactory base in the constructor, before
	/// any request can be created through this instance.
	/// </summary>
	public GameServiceFactory()
	{
		AddRelation<IAntiCheatRequest, AntiCheatTokenRequest, TokenData>();
		AddRelation<brv, btb, js>();
		AddRelation<bfo, PlayerDataRequest>();
	}
}
