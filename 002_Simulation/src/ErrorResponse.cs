using System.IO;

internal sealed class ErrorResponse : SerializableBase {
    public ErrorCode Error;
    public string CustomMessage;

    // Initializes a new instance of the ErrorResponse class.
    public ErrorResponse(byte[] data) : base(data) {
    }

    // Initializes a new instance of the ErrorResponse class.
    public ErrorResponse(ErrorCode error) {
        Error = error;
    }

    // Initializes a new instance of the ErrorResponse class.
    public ErrorResponse(string customMessage) {
        CustomMessage = customMessage;
        Error = ErrorCode.STR_ERR_CUSTOM_STRING;
    }

    // Serializes the object into a byte array.
    public override byte[] Serialize() {
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                writer.Write((int)Error);
                if (Error == ErrorCode.STR_ERR_CUSTOM_STRING) {
                    writer.Write(CustomMessage);
                }
                return stream.ToArray();
            }
        }
    }

    // Deserializes the object from a byte array.
    public override void Deserialize(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            using (BinaryReader reader = new BinaryReader(stream)) {
                Error = (ErrorCode)reader.ReadInt32();
                if (Error == ErrorCode.STR_ERR_CUSTOM_STRING) {
                    CustomMessage = reader.ReadString();
                }
            }
        }
    }
}
