// Replaces the outside SnmpSharpNet library: a stand-in written from its callers and the SNMP RFCs.
using System;
using System.IO;
using System.Text;

namespace SnmpSharpNet
{
    /// <summary>An SNMP message of any version.</summary>
    public abstract class SnmpPacket
    {
        public abstract Pdu Pdu { get; }

        /// <summary>The BER encoding of the whole message.</summary>
        public abstract byte[] encode();

        /// <summary>Reads a message from the first length octets of buf; returns its length. Throws on bad data.</summary>
        public abstract int decode(byte[] buf, int length);

        /// <summary>Reads the outer SEQUENCE and the version; returns the end of the message.</summary>
        private protected static int EnterMessage(byte[] buf, int length, int version, ref int pos)
        {
            if (length < 0 || length > buf.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(length));
            }
            int end = AsnType.Enter(buf, ref pos, length, 0x30);
            long found = AsnType.ReadInteger(buf, ref pos, end);
            if (found != version)
            {
                throw new InvalidDataException($"SNMP: message version {found}, expected {version}.");
            }
            return end;
        }
    }

    /// <summary>The community-based message of SNMPv1 (RFC 1157) and SNMPv2c (RFC 1901).</summary>
    public abstract class SnmpCommunityPacket : SnmpPacket
    {
        private readonly int version;
        private readonly byte[] community;
        private readonly Pdu pdu = new Pdu();

        private protected SnmpCommunityPacket(int version, string community)
        {
            this.version = version;
            // A request without a community sends an empty one.
            this.community = Encoding.UTF8.GetBytes(community ?? "");
        }

        public override Pdu Pdu => pdu;

        public override byte[] encode() =>
            AsnType.Tlv(0x30, AsnType.EncodeInteger(0x02, version), AsnType.Tlv(0x04, community), pdu.Encode());

        /// <summary>Takes the PDU of a message of this version, whatever community it carries.</summary>
        public override int decode(byte[] buf, int length)
        {
            int pos = 0;
            int end = EnterMessage(buf, length, version, ref pos);
            AsnType.ReadOctets(buf, ref pos, end);
            pdu.Decode(buf, ref pos, end);
            return end;
        }
    }

    /// <summary>An SNMPv1 message (version field 0).</summary>
    public class SnmpV1Packet : SnmpCommunityPacket
    {
        public SnmpV1Packet(string community) : base(0, community) { }
    }

    /// <summary>An SNMPv2c message (version field 1).</summary>
    public class SnmpV2Packet : SnmpCommunityPacket
    {
        public SnmpV2Packet(string community) : base(1, community) { }
    }
}
