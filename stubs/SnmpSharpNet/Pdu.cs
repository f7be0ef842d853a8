// Replaces the outside SnmpSharpNet library: a stand-in written from its callers and the SNMP RFCs.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SnmpSharpNet
{
    /// <summary>PDU tags (RFC 1157, RFC 3416).</summary>
    public enum PduType : byte
    {
        Get = 0xA0,
        GetNext = 0xA1,
        Response = 0xA2,
        Set = 0xA3,
        Trap = 0xA4,
        GetBulk = 0xA5,
        Inform = 0xA6,
        V2Trap = 0xA7,
        Report = 0xA8,
    }

    /// <summary>A variable binding: an OID and its value.</summary>
    public class Vb
    {
        internal Vb(Oid oid, AsnType value)
        {
            Oid = oid;
            Value = value;
        }

        public Oid Oid { get; }
        public AsnType Value { get; }

        /// <summary>This library only sends GET requests, whose values are all NULL (RFC 3416 4.2.1).</summary>
        internal byte[] Encode() => AsnType.Tlv(0x30, Oid.Encode(), AsnType.Tlv(0x05));
    }

    /// <summary>The variable bindings of a PDU.</summary>
    public class VbCollection
    {
        private readonly List<Vb> items = new List<Vb>();

        internal VbCollection() { }

        public Vb this[int index] => items[index];
        public int Count => items.Count;

        /// <summary>Adds a variable with a NULL value, as a GET request carries it.</summary>
        public void Add(string oid) => items.Add(new Vb(new Oid(oid), new Null()));

        internal byte[] Encode() => AsnType.Tlv(0x30, items.Select(vb => vb.Encode()).ToArray());

        internal void Decode(byte[] buf, ref int pos, int end)
        {
            items.Clear();
            int listEnd = AsnType.Enter(buf, ref pos, end, 0x30);
            while (pos < listEnd)
            {
                int vbEnd = AsnType.Enter(buf, ref pos, listEnd, 0x30);
                var oid = AsnType.ReadValue(buf, ref pos, vbEnd) as Oid ?? throw new InvalidDataException("SNMP: variable binding without an OID");
                items.Add(new Vb(oid, AsnType.ReadValue(buf, ref pos, vbEnd)));
                pos = vbEnd;
            }
        }
    }

    /// <summary>A PDU (RFC 3416 section 3): type, request id, error status and index, variable bindings.</summary>
    public class Pdu : AsnType
    {
        internal Pdu() { }

        public PduType Type { get; set; } = PduType.Get;
        public int RequestId { get; set; }
        public int ErrorStatus { get; private set; }
        public int ErrorIndex { get; private set; }
        public VbCollection VbList { get; } = new VbCollection();
        public int VbCount => VbList.Count;

        internal virtual byte[] Encode() =>
            Tlv((byte)Type, EncodeInteger(0x02, RequestId), EncodeInteger(0x02, ErrorStatus), EncodeInteger(0x02, ErrorIndex), VbList.Encode());

        internal virtual void Decode(byte[] buf, ref int pos, int end)
        {
            byte tag = ReadHeader(buf, ref pos, end, out int length);
            // Every PDU but the SNMPv1 Trap shares this layout.
            if (tag < 0xA0 || tag > 0xA8 || tag == (byte)PduType.Trap)
            {
                throw new InvalidDataException($"SNMP: unsupported PDU tag 0x{tag:X2}");
            }
            int pduEnd = pos + length;
            Type = (PduType)tag;
            RequestId = (int)ReadInteger(buf, ref pos, pduEnd);
            ErrorStatus = (int)ReadInteger(buf, ref pos, pduEnd);
            ErrorIndex = (int)ReadInteger(buf, ref pos, pduEnd);
            VbList.Decode(buf, ref pos, pduEnd);
            pos = pduEnd;
        }
    }

    /// <summary>The SNMPv3 scoped PDU (RFC 3412 section 6): context engine id and name, then the PDU.</summary>
    public class ScopedPdu : Pdu
    {
        internal ScopedPdu() { }

        public OctetString ContextEngineId { get; } = new OctetString();
        public OctetString ContextName { get; } = new OctetString();

        internal override byte[] Encode() => Tlv(0x30, ContextEngineId.Encode(), ContextName.Encode(), base.Encode());

        internal override void Decode(byte[] buf, ref int pos, int end)
        {
            int scopedEnd = Enter(buf, ref pos, end, 0x30);
            ContextEngineId.Set(ReadOctets(buf, ref pos, scopedEnd));
            ContextName.Set(ReadOctets(buf, ref pos, scopedEnd));
            base.Decode(buf, ref pos, scopedEnd);
            pos = scopedEnd;
        }
    }
}
