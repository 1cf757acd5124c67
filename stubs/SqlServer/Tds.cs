// The TDS wire format that the stand-in needs: packets, the reading of client values (TYPE_INFO and
// data), and the writing of tokens and typed values.
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>Messages split into packets of an 8-byte header; the last packet has status bit 0x01 (EOM).</summary>
sealed class Packets(Stream stream)
{
    /// <summary>
    /// Fixed: the packet size a client asks for in LOGIN7 is never read, whereas SQL Server agrees
    /// to the client's size.
    /// </summary>
    public const int Size = 4096;

    public byte[] Read(out byte type, out byte status)
    {
        var body = new MemoryStream();
        type = 0; status = 0;
        for (bool first = true; ; first = false)
        {
            byte[] header = Exactly(8);
            if (header == null) return null;
            if (first) { type = header[0]; status = header[1]; }
            body.Write(Exactly((header[2] << 8 | header[3]) - 8));
            if ((header[1] & 0x01) != 0) return body.ToArray();
        }
    }

    public void Write(byte type, byte[] data)
    {
        int offset = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(Size - 8, data.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = type;
            packet[1] = (byte)(offset + n == data.Length ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            // SPID and window stay 0 in every packet; SQL Server puts the session's id in the
            // header.
            packet[6] = id++;
            Array.Copy(data, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
        } while (offset < data.Length);
        stream.Flush();
    }

    private byte[] Exactly(int n)
    {
        var buffer = new byte[n];
        for (int read = 0; read < n;)
        {
            int got = stream.Read(buffer, read, n - read);
            if (got == 0) return null;
            read += got;
        }
        return buffer;
    }
}

/// <summary>Reads a client message: little-endian numbers, UCS-2 text and typed values.</summary>
sealed class Reader(byte[] data)
{
    /// <summary>
    /// Every CHAR, VARCHAR and TEXT value is decoded with this one code page, ignoring the
    /// collation that each value carries, unlike SQL Server.
    /// </summary>
    public static readonly Encoding Ansi = Encoding.GetEncoding(936); // the code page of the collation sent at login
    public int Pos;
    public bool More => Pos < data.Length;

    public byte U8() => data[Pos++];
    public ushort U16() { Pos += 2; return BitConverter.ToUInt16(data, Pos - 2); }
    public int I32() { Pos += 4; return BitConverter.ToInt32(data, Pos - 4); }
    public long I64() { Pos += 8; return BitConverter.ToInt64(data, Pos - 8); }
    public byte[] Bytes(int n) { Pos += n; return data[(Pos - n)..Pos]; }
    public string Ucs(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string Rest() => Encoding.Unicode.GetString(Bytes(data.Length - Pos));

    /// <summary>Skips ALL_HEADERS, which begins SQL batches, RPCs and transaction requests.</summary>
    public void SkipHeaders() { int total = I32(); Pos += total - 4; }

    /// <summary>A parameter's TYPE_INFO and value, as a .NET value (DBNull for NULL).</summary>
    public object TypedValue()
    {
        byte type = U8();
        switch (type)
        {
            case 0x1F: return DBNull.Value;                              // NULLTYPE
            case 0x30: return (int)U8();                                 // INT1
            case 0x34: return (int)(short)U16();                         // INT2
            case 0x38: return I32();                                     // INT4
            case 0x7F: return I64();                                     // INT8
            case 0x32: return U8() != 0;                                 // BIT
            case 0x3E: return BitConverter.Int64BitsToDouble(I64());     // FLT8
            case 0x3D: return ReadDateTime();                            // DATETIME
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24:      // INTN BITN FLTN DATETIMN GUID
            {
                U8();
                int n = U8();
                if (n == 0) return DBNull.Value;
                if (type == 0x68) return U8() != 0;
                if (type == 0x6F) return ReadDateTime();
                if (type == 0x24) return new Guid(Bytes(16)).ToString();
                if (type == 0x6D) return n == 4 ? BitConverter.ToSingle(Bytes(4)) : BitConverter.Int64BitsToDouble(I64());
                return n switch { 1 => (int)U8(), 2 => (int)(short)U16(), 4 => I32(), _ => (object)I64() };
            }
            case 0x6A: case 0x6C:                                        // DECIMALN NUMERICN
            {
                U8(); U8();
                byte scale = U8();
                int n = U8();
                if (n == 0) return DBNull.Value;
                bool positive = U8() == 1;
                var magnitude = new BigInteger(Bytes(n - 1), isUnsigned: true);
                decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                return positive ? value : -value;
            }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD: // (N)(VAR)CHAR, (VAR)BINARY
            {
                int max = U16();
                bool text = type != 0xA5 && type != 0xAD;
                if (text) Bytes(5);
                byte[] bytes;
                if (max == 0xFFFF) bytes = Plp();
                else { int n = U16(); bytes = n == 0xFFFF ? null : Bytes(n); }
                return Decode(type, bytes);
            }
            case 0x23: case 0x63: case 0x22:                             // TEXT NTEXT IMAGE
            {
                I32();
                if (type != 0x22) Bytes(5);
                int n = I32();
                return Decode(type, n == -1 ? null : Bytes(n));
            }
            // Types such as DATE, TIME, DATETIME2, DATETIMEOFFSET, MONEY, XML, SQL_VARIANT and
            // table-valued parameters end here, though SQL Server accepts them.
            default: throw new NotSupportedException($"TDS type 0x{type:X2} is not supported by the stand-in");
        }
    }

    private static object Decode(byte type, byte[] bytes)
    {
        if (bytes == null) return DBNull.Value;
        if (type == 0xA5 || type == 0xAD || type == 0x22) return bytes;
        return type == 0xE7 || type == 0xEF || type == 0x63 ? Encoding.Unicode.GetString(bytes) : Ansi.GetString(bytes);
    }

    private byte[] Plp()
    {
        if (I64() == -1) return null;
        var all = new MemoryStream();
        for (int n = I32(); n != 0; n = I32()) all.Write(Bytes(n));
        return all.ToArray();
    }

    private DateTime ReadDateTime()
    {
        int days = I32();
        long ticks = (uint)I32();
        return Tokens.Epoch.AddDays(days).AddTicks((ticks * 10_000_000 + 150) / 300);
    }
}

/// <summary>The kinds of value the stand-in sends back, and the .NET types they come from.</summary>
enum Kind { Int, SmallInt, BigInt, Bit, Decimal, Float, DateTime, Text, Binary }

sealed record Column(string Name, Kind Kind, int Scale = 0)
{
    public static Kind KindOf(Type t) =>
        t == typeof(int) || t == typeof(uint) || t == typeof(sbyte) || t == typeof(byte) || t == typeof(ushort) ? Kind.Int
        : t == typeof(short) ? Kind.SmallInt
        : t == typeof(long) || t == typeof(ulong) ? Kind.BigInt
        : t == typeof(bool) ? Kind.Bit
        : t == typeof(decimal) ? Kind.Decimal
        : t == typeof(double) || t == typeof(float) ? Kind.Float
        : t == typeof(DateTime) ? Kind.DateTime
        : t == typeof(byte[]) ? Kind.Binary
        : Kind.Text;
}

/// <summary>Builds a reply: tokens in little-endian order, texts in UCS-2.</summary>
sealed class Tokens
{
    public static readonly DateTime Epoch = new(1900, 1, 1);
    // Chinese_PRC_CI_AS: LCID 0x0804 (code page 936), case-, kana- and width-insensitive
    public static readonly byte[] Collation = [0x04, 0x08, 0xD0, 0x00, 0x00];
    private readonly MemoryStream m = new();

    public byte[] ToArray() => m.ToArray();
    public int Length => (int)m.Length;
    public void U8(int v) => m.WriteByte((byte)v);
    public void U16(int v) => m.Write(BitConverter.GetBytes((ushort)v));
    public void I32(int v) => m.Write(BitConverter.GetBytes(v));
    public void I64(long v) => m.Write(BitConverter.GetBytes(v));
    public void Bytes(byte[] b) => m.Write(b);
    public void BVarchar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarchar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void Done(byte token, int status, int command, long count)
    {
        U8(token); U16(status); U16(command); I64(count);
    }

    /// <summary>ENVCHANGE with B_VARBYTE values (collation, transaction descriptor).</summary>
    public void EnvChange(int type, byte[] newValue, byte[] oldValue) =>
        EnvChange(type, newValue, oldValue, newValue.Length, oldValue.Length);

    /// <summary>ENVCHANGE with B_VARCHAR values (database, packet size).</summary>
    public void EnvChange(int type, string newValue, string oldValue) =>
        EnvChange(type, Encoding.Unicode.GetBytes(newValue), Encoding.Unicode.GetBytes(oldValue), newValue.Length, oldValue.Length);

    private void EnvChange(int type, byte[] newValue, byte[] oldValue, int newLength, int oldLength)
    {
        U8(0xE3); U16(3 + newValue.Length + oldValue.Length); U8(type);
        U8(newLength); Bytes(newValue); U8(oldLength); Bytes(oldValue);
    }

    public void Error(int number, string message, int severity = 16)
    {
        message = message.Length > 4000 ? message[..4000] : message;
        var body = new Tokens();
        body.I32(number); body.U8(1); body.U8(severity);
        body.UsVarchar(message); body.BVarchar("stand-in"); body.BVarchar(""); body.I32(1);
        U8(0xAA); U16(body.Length); Bytes(body.ToArray());
    }

    /// <summary>COLMETADATA, a ROW for each row, then DONE / DONEINPROC with the row count.</summary>
    public void Result(IList<Column> columns, IEnumerable<object[]> rows, byte done)
    {
        U8(0x81); U16(columns.Count);
        foreach (Column c in columns)
        {
            // Every column is reported nullable with user type 0, whatever the real column allows.
            I32(0); U16(0x0001);                 // user type; nullable
            TypeInfo(c);
            BVarchar(c.Name.Length > 128 ? c.Name[..128] : c.Name);
        }
        long count = 0;
        foreach (object[] row in rows)
        {
            U8(0xD1);
            for (int i = 0; i < columns.Count; i++) Value(columns[i], row[i]);
            count++;
        }
        Done(done, 0x11, 0xC1, count);            // DONE_MORE | DONE_COUNT, SELECT
    }

    public void TypeInfo(Column c)
    {
        // Decimals always go as precision 38, and text and binary as MAX types, not the declared
        // sizes that SQL Server reports.
        switch (c.Kind)
        {
            case Kind.Int: U8(0x26); U8(4); break;
            case Kind.SmallInt: U8(0x26); U8(2); break;
            case Kind.BigInt: U8(0x26); U8(8); break;
            case Kind.Bit: U8(0x68); U8(1); break;
            case Kind.Float: U8(0x6D); U8(8); break;
            case Kind.DateTime: U8(0x6F); U8(8); break;
            case Kind.Decimal: U8(0x6A); U8(17); U8(38); U8(c.Scale); break;
            case Kind.Binary: U8(0xA5); U16(0xFFFF); break;
            default: U8(0xE7); U16(0xFFFF); Bytes(Collation); break;    // NVARCHAR(MAX)
        }
    }

    public void Value(Column c, object v)
    {
        bool isNull = v == null || v is DBNull;
        if (c.Kind is Kind.Text or Kind.Binary)
        {
            if (isNull) { I64(-1); return; }
            byte[] bytes = c.Kind == Kind.Binary ? (byte[])v
                : Encoding.Unicode.GetBytes(v is byte[] b ? Encoding.UTF8.GetString(b) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
            I64(bytes.Length);
            if (bytes.Length > 0) { I32(bytes.Length); Bytes(bytes); }
            I32(0);
            return;
        }
        if (isNull) { U8(0); return; }
        switch (c.Kind)
        {
            case Kind.Int: U8(4); I32(Convert.ToInt32(v)); break;
            case Kind.SmallInt: U8(2); U16(Convert.ToInt16(v)); break;
            case Kind.BigInt: U8(8); I64(Convert.ToInt64(v)); break;
            case Kind.Bit: U8(1); U8(Convert.ToBoolean(v) ? 1 : 0); break;
            case Kind.Float: U8(8); I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); break;
            case Kind.DateTime:
            {
                DateTime d = Convert.ToDateTime(v);
                long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / 10_000_000);
                int days = (d.Date - Epoch).Days;
                if (ticks >= 300L * 86400) { ticks = 0; days++; }
                U8(8); I32(days); I32((int)ticks);
                break;
            }
            case Kind.Decimal:
            {
                decimal d = Math.Round(Convert.ToDecimal(v), c.Scale);
                var unscaled = new BigInteger(d * (decimal)Math.Pow(10, c.Scale));
                byte[] magnitude = BigInteger.Abs(unscaled).ToByteArray(isUnsigned: true);
                U8(17); U8(unscaled.Sign >= 0 ? 1 : 0);
                Bytes(magnitude); Bytes(new byte[16 - magnitude.Length]);
                break;
            }
        }
    }
}
