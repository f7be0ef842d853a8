// Replaces the outside SnmpSharpNet library: a stand-in written from its callers and the SNMP RFCs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SnmpSharpNet
{
    /// <summary>INTEGER (tag 0x02).</summary>
    public class Integer32 : AsnType
    {
        internal Integer32(int value) => Value = value;
        public int Value { get; }
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Unsigned 32-bit value; base of Counter32, Gauge32 and TimeTicks.</summary>
    public class UInteger32 : AsnType
    {
        internal UInteger32(uint value) => Value = value;
        public uint Value { get; }
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Counter32 (tag 0x41).</summary>
    public class Counter32 : UInteger32
    {
        internal Counter32(uint value) : base(value) { }
    }

    /// <summary>Gauge32 / Unsigned32 (tag 0x42).</summary>
    public class Gauge32 : UInteger32
    {
        internal Gauge32(uint value) : base(value) { }
    }

    /// <summary>TimeTicks (tag 0x43), hundredths of a second; shown as the plain tick count.</summary>
    public class TimeTicks : UInteger32
    {
        internal TimeTicks(uint value) : base(value) { }
    }

    /// <summary>Counter64 (tag 0x46).</summary>
    public class Counter64 : AsnType
    {
        internal Counter64(ulong value) => Value = value;
        public ulong Value { get; }
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>OCTET STRING (tag 0x04), compared by value.</summary>
    public class OctetString : AsnType
    {
        private static readonly Encoding StrictUtf8 = new UTF8Encoding(false, true);
        private byte[] data;

        public OctetString() => data = Array.Empty<byte>();
        internal OctetString(byte[] data) => this.data = data;

        public void Set(byte[] value) => data = (byte[])value.Clone();
        public void Set(string value) => data = Encoding.UTF8.GetBytes(value);
        public byte[] ToArray() => (byte[])data.Clone();

        internal byte[] Encode() => Tlv(0x04, data);

        /// <summary>The text when the octets are readable text (as snmpget prints a STRING), else hex.</summary>
        public override string ToString()
        {
            try
            {
                string text = StrictUtf8.GetString(data);
                if (text.All(c => !char.IsControl(c) || c == '\t' || c == '\r' || c == '\n'))
                {
                    return text;
                }
            }
            catch (DecoderFallbackException)
            {
                // Not UTF-8: shown as hex below.
            }
            return Hex(data);
        }

        public override bool Equals(object obj) => obj is OctetString other && data.AsSpan().SequenceEqual(other.data);

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.AddBytes(data);
            return hash.ToHashCode();
        }
    }

    /// <summary>OBJECT IDENTIFIER (tag 0x06); ToString() gives the dotted form.</summary>
    public class Oid : AsnType
    {
        private readonly ulong[] arcs;

        internal Oid(string dotted)
        {
            arcs = dotted.TrimStart('.').Split('.').Select(a => ulong.Parse(a, CultureInfo.InvariantCulture)).ToArray();
            if (arcs.Length < 2 || arcs[0] > 2 || (arcs[0] < 2 && arcs[1] >= 40))
            {
                throw new ArgumentException($"Not a valid OID: {dotted}");
            }
        }

        /// <summary>From BER content: base-128 subidentifiers, the first one holding two arcs.</summary>
        internal Oid(byte[] content)
        {
            var subs = new List<ulong>();
            ulong sub = 0;
            foreach (byte b in content)
            {
                sub = (sub << 7) | (byte)(b & 0x7F);
                if ((b & 0x80) == 0)
                {
                    subs.Add(sub);
                    sub = 0;
                }
            }
            if (subs.Count == 0 || (content[^1] & 0x80) != 0)
            {
                throw new InvalidDataException("BER: bad OID");
            }
            ulong first = Math.Min(subs[0] / 40, 2);
            arcs = new[] { first, subs[0] - 40 * first }.Concat(subs.Skip(1)).ToArray();
        }

        internal byte[] Encode()
        {
            var subs = new[] { 40 * arcs[0] + arcs[1] }.Concat(arcs.Skip(2));
            return Tlv(0x06, subs.SelectMany(Base128).ToArray());
        }

        private static byte[] Base128(ulong sub)
        {
            var octets = new List<byte> { (byte)(sub & 0x7F) };
            for (sub >>= 7; sub > 0; sub >>= 7)
            {
                octets.Insert(0, (byte)(0x80 | (sub & 0x7F)));
            }
            return octets.ToArray();
        }

        public override string ToString() => string.Join(".", arcs);
    }

    /// <summary>NULL (tag 0x05), the value of each variable in a request.</summary>
    public class Null : AsnType
    {
        public override string ToString() => "NULL";
    }

    /// <summary>IpAddress (tag 0x40).</summary>
    public class IpAddress : AsnType
    {
        private readonly byte[] data;
        internal IpAddress(byte[] data) => this.data = data;
        public override string ToString() => string.Join(".", data);
    }

    /// <summary>Opaque (tag 0x44): wrapped BER of some other type, shown as hex.</summary>
    public class Opaque : AsnType
    {
        private readonly byte[] data;
        internal Opaque(byte[] data) => this.data = data;
        public override string ToString() => Hex(data);
    }

    /// <summary>noSuchObject exception value (tag 0x80).</summary>
    public class NoSuchObject : AsnType
    {
        public override string ToString() => "No Such Object available on this agent at this OID";
    }

    /// <summary>noSuchInstance exception value (tag 0x81).</summary>
    public class NoSuchInstance : AsnType
    {
        public override string ToString() => "No Such Instance currently exists at this OID";
    }

    /// <summary>endOfMibView exception value (tag 0x82).</summary>
    public class EndOfMibView : AsnType
    {
        public override string ToString() => "No more variables left in this MIB View (It is past the end of the MIB tree)";
    }

    /// <summary>A value of any tag this library does not know.</summary>
    public class UnknownAsnType : AsnType
    {
        private readonly byte tag;
        private readonly byte[] data;

        internal UnknownAsnType(byte tag, byte[] data)
        {
            this.tag = tag;
            this.data = data;
        }

        public override string ToString() => $"tag 0x{tag:X2}: {Hex(data)}";
    }
}
