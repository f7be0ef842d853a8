// Replaces the outside SnmpSharpNet library: a stand-in written from its callers and the SNMP RFCs.
using System;
using System.IO;
using System.Linq;
using System.Numerics;

namespace SnmpSharpNet
{
    /// <summary>
    /// Base of every SNMP value. ToString() gives the value as a report shows it. Also holds the
    /// BER (X.690) helpers that the rest of the library builds on.
    /// </summary>
    public abstract class AsnType
    {
        // ---- writing ----

        /// <summary>Tag, definite length and content.</summary>
        internal static byte[] Tlv(byte tag, params byte[][] content)
        {
            byte[] body = Concat(content);
            // Short form below 128; else 0x80 plus the count of length octets, then those octets.
            byte[] length = new BigInteger(body.Length).ToByteArray(isUnsigned: true, isBigEndian: true);
            byte[] lengthField = body.Length < 0x80 ? length : Concat(new[] { (byte)(0x80 | length.Length) }, length);
            return Concat(new[] { tag }, lengthField, body);
        }

        internal static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        /// <summary>An integer of any of the integer tags, in minimal two's complement.</summary>
        internal static byte[] EncodeInteger(byte tag, BigInteger value) => Tlv(tag, value.ToByteArray(isBigEndian: true));

        // ---- reading ----
        // The readers take the buffer, the current position (advanced past what they read) and the
        // end of the enclosing element, and throw InvalidDataException on anything malformed.

        /// <summary>Reads a tag and length; returns the tag and leaves pos at the content.</summary>
        internal static byte ReadHeader(byte[] buf, ref int pos, int end, out int length)
        {
            if (pos + 2 > end)
            {
                throw new InvalidDataException("BER: truncated header");
            }
            byte tag = buf[pos++];
            int first = buf[pos++];
            if (first < 0x80)
            {
                length = first;
            }
            else
            {
                int count = first & 0x7F;
                if (count == 0 || count > 4 || pos + count > end)
                {
                    throw new InvalidDataException("BER: unsupported length");
                }
                long value = 0;
                for (int i = 0; i < count; i++)
                {
                    value = (value << 8) | buf[pos++];
                }
                if (value > int.MaxValue)
                {
                    throw new InvalidDataException("BER: length too large");
                }
                length = (int)value;
            }
            if (length > end - pos)
            {
                throw new InvalidDataException("BER: length past the end of the data");
            }
            return tag;
        }

        /// <summary>Reads a header that must carry the given tag; returns the end of its content.</summary>
        internal static int Enter(byte[] buf, ref int pos, int end, byte tag)
        {
            byte found = ReadHeader(buf, ref pos, end, out int length);
            if (found != tag)
            {
                throw new InvalidDataException($"BER: expected tag 0x{tag:X2}, found 0x{found:X2}");
            }
            return pos + length;
        }

        internal static long ReadInteger(byte[] buf, ref int pos, int end)
        {
            int contentEnd = Enter(buf, ref pos, end, 0x02);
            long value = Signed(buf[pos..contentEnd]);
            pos = contentEnd;
            return value;
        }

        internal static byte[] ReadOctets(byte[] buf, ref int pos, int end)
        {
            int contentEnd = Enter(buf, ref pos, end, 0x04);
            byte[] value = buf[pos..contentEnd];
            pos = contentEnd;
            return value;
        }

        /// <summary>Reads any value; the tag decides its type.</summary>
        internal static AsnType ReadValue(byte[] buf, ref int pos, int end)
        {
            byte tag = ReadHeader(buf, ref pos, end, out int length);
            byte[] c = buf[pos..(pos + length)];
            pos += length;
            return tag switch
            {
                0x02 => new Integer32((int)Signed(c)),
                0x04 => new OctetString(c),
                0x05 => new Null(),
                0x06 => new Oid(c),
                0x40 => new IpAddress(c),
                0x41 => new Counter32((uint)Unsigned(c)),
                0x42 => new Gauge32((uint)Unsigned(c)),
                0x43 => new TimeTicks((uint)Unsigned(c)),
                0x44 => new Opaque(c),
                0x46 => new Counter64(Unsigned(c)),
                0x80 => new NoSuchObject(),
                0x81 => new NoSuchInstance(),
                0x82 => new EndOfMibView(),
                _ => new UnknownAsnType(tag, c),
            };
        }

        /// <summary>Octets as snmpget prints a Hex-STRING: "80 00 1F 88".</summary>
        internal static string Hex(byte[] data) => string.Join(" ", data.Select(b => b.ToString("X2")));

        private static long Signed(byte[] c)
        {
            if (c.Length < 1 || c.Length > 8)
            {
                throw new InvalidDataException("BER: bad integer length");
            }
            // The first octet is sign-extended.
            return c.Skip(1).Aggregate((long)(sbyte)c[0], (value, b) => (value << 8) | b);
        }

        private static ulong Unsigned(byte[] c)
        {
            // Up to 8 value octets, after an optional leading zero that keeps the sign bit clear.
            if (c.Length < 1 || c.Length > 9 || (c.Length == 9 && c[0] != 0))
            {
                throw new InvalidDataException("BER: bad unsigned integer length");
            }
            return c.Aggregate(0UL, (value, b) => (value << 8) | b);
        }
    }
}
