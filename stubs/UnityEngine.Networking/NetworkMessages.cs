// Stands in for UNET's message pieces: NetworkWriter/NetworkReader (a real little-endian byte
// encoding, packed integers as 7-bit groups, strings as UTF-8 with a length), NetworkInstanceId,
// MsgType, NetworkCRC and the attributes. Does not do: channels, CRC checks, weaving from attributes.
using System.IO;

namespace UnityEngine.Networking
{
    public readonly record struct NetworkInstanceId(uint Value)
    {
        public override string ToString() => Value.ToString();
    }

    public class MsgType
    {
        public const short Rpc = 2;
        public const short Command = 5;
    }

    public class NetworkCRC
    {
        public static void RegisterBehaviour(string name, int channel) { }
    }

    public class CommandAttribute : System.Attribute { public int channel; }
    public class ClientRpcAttribute : System.Attribute { public int channel; }
    public class SyncVarAttribute : System.Attribute { public string hook; }
    public class NetworkSettingsAttribute : System.Attribute { public int channel; public float sendInterval = 0.1f; }

    public class NetworkWriter
    {
        readonly MemoryStream m_Stream = new MemoryStream();
        readonly BinaryWriter w;

        public NetworkWriter() { w = new BinaryWriter(m_Stream); }

        public void Write(short value) => w.Write(value);
        public void Write(int value) => w.Write(value);
        public void Write(float value) => w.Write(value);
        public void Write(bool value) => w.Write(value);
        /// <summary>
        /// The string's length prefix is BinaryWriter's 7-bit-group count, not UNET's two-byte
        /// length.
        /// </summary>
        public void Write(string value) => w.Write(value ?? "");
        public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
        public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
        public void Write(Color value) { Write(value.r); Write(value.g); Write(value.b); Write(value.a); }
        public void Write(NetworkInstanceId value) => WritePackedUInt32(value.Value);
        /// <summary>
        /// Values of 128 and up are written in a different byte form than UNET's packed encoding.
        /// For example, 300 becomes 0xAC 0x02 here but 241 then 60 in UNET, so only this reader
        /// decodes the result.
        /// </summary>
        public void WritePackedUInt32(uint value) => w.Write7BitEncodedInt((int)value);
        public void WritePackedUInt64(ulong value) => w.Write7BitEncodedInt64((long)value);

        public byte[] ToArray() => m_Stream.ToArray();
    }

    public class NetworkReader
    {
        readonly BinaryReader r;

        public NetworkReader(byte[] buffer) { r = new BinaryReader(new MemoryStream(buffer)); }

        public short ReadInt16() => r.ReadInt16();
        public int ReadInt32() => r.ReadInt32();
        public float ReadSingle() => r.ReadSingle();
        public bool ReadBoolean() => r.ReadBoolean();
        public string ReadString() => r.ReadString();
        public Vector3 ReadVector3() => new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
        public Quaternion ReadQuaternion() => new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
        public Color ReadColor() => new Color(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
        public NetworkInstanceId ReadNetworkId() => new NetworkInstanceId(ReadPackedUInt32());
        public uint ReadPackedUInt32() => (uint)r.Read7BitEncodedInt();
        public ulong ReadPackedUInt64() => (ulong)r.Read7BitEncodedInt64();
    }
}
