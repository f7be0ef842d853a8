// Replaces the outside SnmpSharpNet library: a stand-in written from its callers and the SNMP RFCs.
using System;
using System.IO;
using System.Security.Cryptography;

namespace SnmpSharpNet
{
    /// <summary>
    /// An SNMPv3 message (RFC 3412 section 6) with the User-based Security Model (RFC 3414).
    /// A packet with no user and an empty engine id encodes as an engine-id discovery request.
    /// </summary>
    public class SnmpV3Packet : SnmpPacket
    {
        private const byte AuthFlag = 0x01;
        private const byte PrivFlag = 0x02;
        private const byte ReportableFlag = 0x04;
        private const int UsmSecurityModel = 3;

        // msgFlags of the last message read.
        private byte flags;

        public SnmpV3Packet() { }

        /// <summary>msgID.</summary>
        public int MessageId { get; set; }
        /// <summary>msgMaxSize: the largest message the sender can take.</summary>
        public int MaxMessageSize { get; set; } = 65507;
        public UserSecurityModel USM { get; } = new UserSecurityModel();
        public ScopedPdu ScopedPdu { get; } = new ScopedPdu();
        public override Pdu Pdu => ScopedPdu;

        public void NoAuthNoPriv(byte[] userName) =>
            USM.SetUser(userName, AuthenticationDigests.None, null, PrivacyProtocols.None, null);

        public void authNoPriv(byte[] userName, byte[] authPassword, AuthenticationDigests proto) =>
            USM.SetUser(userName, proto, authPassword, PrivacyProtocols.None, null);

        public void authPriv(byte[] userName, byte[] authPassword, AuthenticationDigests authProto, byte[] privPassword, PrivacyProtocols privProto) =>
            USM.SetUser(userName, authProto, authPassword, privProto, privPassword);

        /// <summary>The agent's engine boots and time, as discovery found them.</summary>
        public void SetEngineTime(int engineBoots, int engineTime)
        {
            USM.EngineBoots = engineBoots;
            USM.EngineTime = engineTime;
        }

        public override byte[] encode()
        {
            bool auth = USM.Authentication != AuthenticationDigests.None;
            bool priv = USM.Privacy != PrivacyProtocols.None;
            byte[] privParameters = Array.Empty<byte>();
            byte[] data = ScopedPdu.Encode();
            if (priv)
            {
                data = AsnType.Tlv(0x04, USM.Encrypt(data, out privParameters));
            }
            byte messageFlags = (byte)(ReportableFlag | (auth ? AuthFlag : 0) | (priv ? PrivFlag : 0));
            byte[] header = AsnType.Tlv(0x30,
                AsnType.EncodeInteger(0x02, MessageId),
                AsnType.EncodeInteger(0x02, MaxMessageSize),
                AsnType.Tlv(0x04, new[] { messageFlags }),
                AsnType.EncodeInteger(0x02, UsmSecurityModel));
            byte[] security = USM.Encode(new byte[auth ? UserSecurityModel.DigestLength : 0], privParameters);
            byte[] message = AsnType.Tlv(0x30, AsnType.EncodeInteger(0x02, 3), header, AsnType.Tlv(0x04, security), data);
            if (auth)
            {
                // The digest field is followed only by msgPrivacyParameters and the data.
                int digestOffset = message.Length - data.Length - AsnType.Tlv(0x04, privParameters).Length - UserSecurityModel.DigestLength;
                USM.Digest(message).CopyTo(message, digestOffset);
            }
            return message;
        }

        /// <summary>Reads only the header and the security parameters (this also sets MessageId).</summary>
        public UserSecurityModel GetUSM(byte[] buf, int length)
        {
            ReadHeader(buf, length, out _, out _);
            return USM;
        }

        /// <summary>
        /// Reads a whole message with this packet's user: checks the digest and decrypts. Throws when
        /// either fails, and when the packet has a password but the message is not authenticated
        /// (snmpd answers a wrong password with such a Report, usmStatsWrongDigests).
        /// </summary>
        public override int decode(byte[] buf, int length)
        {
            bool expectAuth = USM.Authentication != AuthenticationDigests.None;
            int end = ReadHeader(buf, length, out int pos, out var security);
            if ((flags & AuthFlag) != 0)
            {
                USM.Verify(buf[..end], security.authParameters, security.authOffset);
            }
            else if (expectAuth)
            {
                throw new CryptographicException("SNMPv3: the reply is not authenticated.");
            }
            if ((flags & PrivFlag) != 0)
            {
                byte[] plain = USM.Decrypt(AsnType.ReadOctets(buf, ref pos, end), security.privParameters);
                int plainPos = 0;
                ScopedPdu.Decode(plain, ref plainPos, plain.Length);
            }
            else
            {
                ScopedPdu.Decode(buf, ref pos, end);
            }
            return end;
        }

        /// <summary>
        /// Reads msgVersion, msgGlobalData and msgSecurityParameters; leaves pos at msgData and
        /// returns the end of the message.
        /// </summary>
        private int ReadHeader(byte[] buf, int length, out int pos, out (byte[] authParameters, int authOffset, byte[] privParameters) security)
        {
            pos = 0;
            int end = EnterMessage(buf, length, 3, ref pos);
            int headerEnd = AsnType.Enter(buf, ref pos, end, 0x30);
            MessageId = (int)AsnType.ReadInteger(buf, ref pos, headerEnd);
            MaxMessageSize = (int)AsnType.ReadInteger(buf, ref pos, headerEnd);
            byte[] messageFlags = AsnType.ReadOctets(buf, ref pos, headerEnd);
            if (messageFlags.Length != 1 || AsnType.ReadInteger(buf, ref pos, headerEnd) != UsmSecurityModel)
            {
                throw new InvalidDataException("SNMPv3: bad msgFlags or a security model other than USM.");
            }
            flags = messageFlags[0];
            pos = headerEnd;
            int securityEnd = AsnType.Enter(buf, ref pos, end, 0x04);
            security = USM.Decode(buf, ref pos, securityEnd);
            pos = securityEnd;
            return end;
        }
    }
}
