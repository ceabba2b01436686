/// <summary>
/// Serialises an id and a list of bools as an int id, an int count and one byte per bool, then
/// reads them back in that order. CubeTypeRecord pairs a cube type with an unsigned quantity.
/// </summary>
internal sealed class BoolListData : SerializableBase {
    private int _id;

    private Svelto.DataStructures.FasterList<bool> _bools;
    public BoolListData(int id, Svelto.DataStructures.FasterList<bool> bools) {
        SetId(id);
        SetBools(bools);
    }
    public BoolListData(byte[] data) : base(data) {
    }
    public int GetId() {
        return _id;
    }
    private void SetId(int id) {
        _id = id;
    }
    public Svelto.DataStructures.FasterList<bool> GetBools() {
        return _bools;
    }
    private void SetBools(Svelto.DataStructures.FasterList<bool> bools) {
        _bools = bools;
    }
    public override byte[] Serialize() {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream)) {
                writer.Write(GetId());
                writer.Write(GetBools().Count);
                for (int i = 0; i < GetBools().Count; i++) {
                    writer.Write(GetBools()[i]);
                }
                return stream.ToArray();
            }
        }
    }
    public override void Deserialize(byte[] data) {
        // A new list replaces any previous one, so reading into a reused instance never appends to
        // old values. For example, id 7 with [true, false] is read from 4 + 4 + 2 = 10 bytes.
        SetBools(new Svelto.DataStructures.FasterList<bool>());
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data)) {
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream)) {
                SetId(reader.ReadInt32());
                for (int count = reader.ReadInt32(), i = 0; i < count; i++) {
                    GetBools().Add(reader.ReadBoolean());
                }
            }
        }
    }
}
internal sealed class CubeTypeRecord {
    public CubeTypeID CubeType;

    public uint quantity;
}
