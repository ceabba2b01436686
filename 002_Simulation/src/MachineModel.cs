using System.IO;

internal sealed class MachineModel
{
	public MachineModel()
	{
		this.cubes = new KeyedItemList();
	}

	public MachineModel(MachineModel other)
	{
		this.cubes = new KeyedItemList();
		for (int i = 0; i < other.cubes.GetCount(); i++)
		{
			this.cubes.TryAdd(new CubeCellState(other.cubes[i]));
		}
		this.colorData = other.colorData;
	}

	public MachineModel(byte[] data)
	{
		this.cubes = new KeyedItemList();
		if (data == null)
		{
			return;
		}
		using (MemoryStream stream = new MemoryStream(data))
		{
			using (BinaryReader reader = new BinaryReader(stream))
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					CubeCellState cell = new CubeCellState();
					cell.Sequence = reader.ReadUInt32();
					cell.Offset = new Byte3(reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
					cell.Face = reader.ReadByte();
					cell.RotationIndex = reader.ReadByte();
					this.cubes.TryAdd(cell);
				}
			}
		}
	}

	public byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(this.cubes.GetCount());
				for (int i = 0; i < this.cubes.GetCount(); i++)
				{
					CubeCellState cell = this.cubes[i];
					writer.Write(cell.Sequence);
					writer.Write(cell.Offset.x);
					writer.Write(cell.Offset.y);
					writer.Write(cell.Offset.z);
					writer.Write(cell.Face);
					writer.Write(cell.RotationIndex);
				}
			}
			return stream.ToArray();
		}
	}

	public KeyedItemList GetCurrentMachineData()
	{
		return this.cubes;
	}

	public void LoadRobotColorData(byte[] data)
	{
		this.colorData = data;
	}

	public byte[] GetColorData()
	{
		return this.colorData;
	}

	private KeyedItemList cubes;

	private byte[] colorData;
}
