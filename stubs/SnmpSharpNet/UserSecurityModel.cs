// Replaces the outside SnmpSharpNet library: a stand-in written from its callers and the SNMP RFCs.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;

namespace SnmpSharpNet
{
    /// <summary>Authentication protocols: HMAC-MD5-96 and HMAC-SHA-96 (RFC 3414 sections 6 and 7).</summary>
    public enum AuthenticationDigests
    {
        None,
        MD5,
        SHA1,
    }

    /// <summary>
    /// Privacy protocols: DES-CBC (RFC 3414 section 8), AES-CFB128 (RFC 3826; 192 and 256 with the
    /// key extension of draft-blumenthal-aes-usm, as net-snmp's AES-192/AES-256) and 3DES-EDE
    /// (draft-reeder-snmpv3-usm-3desede).
    /// </summary>
    public enum PrivacyProtocols
    {
        None,
        DES,
        AES128,
        AES192,
        AES256,
        TripleDES,
    }

    /// <summary>
    /// The User-based Security Model (RFC 3414): the msgSecurityParameters of a message, and the
    /// user's secrets that sign, check, encrypt and decrypt it.
    /// </summary>
    public class UserSecurityModel
    {
        /// <summary>Length of the truncated HMAC in msgAuthenticationParameters.</summary>
        internal const int DigestLength = 12;

        // Source of the DES/3DES salt counter and the AES salt: starts at a random value and
        // increases with every encrypted message (RFC 3414 8.1.1.1, RFC 3826 3.1.2.1).
        private static long saltCounter = RandomNumberGenerator.GetInt32(int.MaxValue);

        // Ku by hash and password: deriving it hashes a megabyte, and every packet needs it again.
        private static readonly ConcurrentDictionary<(AuthenticationDigests, string), byte[]> PasswordKeys =
            new ConcurrentDictionary<(AuthenticationDigests, string), byte[]>();

        private byte[] authPassword;
        private byte[] privPassword;

        internal UserSecurityModel() { }

        /// <summary>msgAuthoritativeEngineID.</summary>
        public OctetString EngineId { get; } = new OctetString();
        /// <summary>msgAuthoritativeEngineBoots.</summary>
        public int EngineBoots { get; internal set; }
        /// <summary>msgAuthoritativeEngineTime.</summary>
        public int EngineTime { get; internal set; }
        /// <summary>msgUserName.</summary>
        public OctetString UserName { get; } = new OctetString();

        internal AuthenticationDigests Authentication { get; private set; }
        internal PrivacyProtocols Privacy { get; private set; }

        internal void SetUser(byte[] userName, AuthenticationDigests authentication, byte[] authPassword, PrivacyProtocols privacy, byte[] privPassword)
        {
            if (privacy != PrivacyProtocols.None && authentication == AuthenticationDigests.None)
            {
                throw new ArgumentException("Privacy needs an authentication protocol.");
            }
            UserName.Set(userName);
            Authentication = authentication;
            this.authPassword = authPassword;
            Privacy = privacy;
            this.privPassword = privPassword;
        }

        internal byte[] Encode(byte[] authParameters, byte[] privParameters) =>
            AsnType.Tlv(0x30,
                EngineId.Encode(),
                AsnType.EncodeInteger(0x02, EngineBoots),
                AsnType.EncodeInteger(0x02, EngineTime),
                UserName.Encode(),
                AsnType.Tlv(0x04, authParameters),
                AsnType.Tlv(0x04, privParameters));

        /// <summary>
        /// Reads UsmSecurityParameters; returns msgAuthenticationParameters with its offset in buf,
        /// and msgPrivacyParameters.
        /// </summary>
        internal (byte[] authParameters, int authOffset, byte[] privParameters) Decode(byte[] buf, ref int pos, int end)
        {
            int usmEnd = AsnType.Enter(buf, ref pos, end, 0x30);
            EngineId.Set(AsnType.ReadOctets(buf, ref pos, usmEnd));
            EngineBoots = (int)AsnType.ReadInteger(buf, ref pos, usmEnd);
            EngineTime = (int)AsnType.ReadInteger(buf, ref pos, usmEnd);
            UserName.Set(AsnType.ReadOctets(buf, ref pos, usmEnd));
            byte[] authParameters = AsnType.ReadOctets(buf, ref pos, usmEnd);
            int authOffset = pos - authParameters.Length;
            byte[] privParameters = AsnType.ReadOctets(buf, ref pos, usmEnd);
            pos = usmEnd;
            return (authParameters, authOffset, privParameters);
        }

        // ---- authentication ----

        /// <summary>The 12-octet digest of a whole message whose digest field holds zeros.</summary>
        internal byte[] Digest(byte[] message)
        {
            byte[] key = LocalizedKey(authPassword);
            byte[] mac = Authentication == AuthenticationDigests.MD5 ? HMACMD5.HashData(key, message) : HMACSHA1.HashData(key, message);
            return mac[..DigestLength];
        }

        /// <summary>Checks the digest of a received message (RFC 3414 sections 6.3.2 and 7.3.2).</summary>
        internal void Verify(byte[] message, byte[] authParameters, int authOffset)
        {
            if (Authentication == AuthenticationDigests.None)
            {
                throw new CryptographicException("SNMPv3: authenticated message, but no authentication is configured.");
            }
            if (authParameters.Length != DigestLength)
            {
                throw new CryptographicException("SNMPv3: bad msgAuthenticationParameters length.");
            }
            byte[] zeroed = (byte[])message.Clone();
            Array.Clear(zeroed, authOffset, DigestLength);
            if (!CryptographicOperations.FixedTimeEquals(authParameters, Digest(zeroed)))
            {
                throw new CryptographicException("SNMPv3: wrong message digest.");
            }
        }

        // ---- privacy ----

        /// <summary>Encrypts a scoped PDU; gives the msgPrivacyParameters (the salt) to send with it.</summary>
        internal byte[] Encrypt(byte[] plain, out byte[] privParameters)
        {
            long next = Interlocked.Increment(ref saltCounter);
            privParameters = new byte[8];
            if (Privacy == PrivacyProtocols.DES || Privacy == PrivacyProtocols.TripleDES)
            {
                // Salt: engine boots, then a local 32-bit counter.
                BinaryPrimitives.WriteInt32BigEndian(privParameters, EngineBoots);
                BinaryPrimitives.WriteUInt32BigEndian(privParameters.AsSpan(4), (uint)next);
            }
            else
            {
                BinaryPrimitives.WriteInt64BigEndian(privParameters, next);
            }
            return Crypt(plain, privParameters, encrypt: true);
        }

        internal byte[] Decrypt(byte[] cipher, byte[] privParameters)
        {
            if (Privacy == PrivacyProtocols.None)
            {
                throw new CryptographicException("SNMPv3: encrypted message, but no privacy is configured.");
            }
            if (privParameters.Length != 8)
            {
                throw new CryptographicException("SNMPv3: bad msgPrivacyParameters length.");
            }
            return Crypt(cipher, privParameters, encrypt: false);
        }

        private byte[] Crypt(byte[] data, byte[] salt, bool encrypt)
        {
            switch (Privacy)
            {
                case PrivacyProtocols.DES:
                case PrivacyProtocols.TripleDES:
                {
                    // The localized key holds the cipher key and then the 8-octet pre-IV;
                    // IV = pre-IV XOR salt. Plain text is padded to the 8-octet block.
                    int keyLength = Privacy == PrivacyProtocols.DES ? 8 : 24;
                    byte[] key = PrivacyKey(keyLength + 8);
                    byte[] iv = key[keyLength..].Zip(salt, (a, b) => (byte)(a ^ b)).ToArray();
                    using SymmetricAlgorithm cipher = Privacy == PrivacyProtocols.DES ? DES.Create() : TripleDES.Create();
                    cipher.Key = key[..keyLength];
                    return encrypt ? cipher.EncryptCbc(data, iv, PaddingMode.Zeros) : cipher.DecryptCbc(data, iv, PaddingMode.None);
                }
                default:
                {
                    // AES-CFB128 with IV = engine boots, engine time, salt. CFB needs no padding:
                    // the data is run through in whole blocks and the output cut to its length.
                    int keyLength = Privacy == PrivacyProtocols.AES128 ? 16 : Privacy == PrivacyProtocols.AES192 ? 24 : 32;
                    byte[] iv = new byte[16];
                    BinaryPrimitives.WriteInt32BigEndian(iv, EngineBoots);
                    BinaryPrimitives.WriteInt32BigEndian(iv.AsSpan(4), EngineTime);
                    salt.CopyTo(iv, 8);
                    using Aes aes = Aes.Create();
                    aes.Key = PrivacyKey(keyLength)[..keyLength];
                    byte[] blocks = new byte[(data.Length + 15) / 16 * 16];
                    data.CopyTo(blocks, 0);
                    byte[] result = encrypt
                        ? aes.EncryptCfb(blocks, iv, PaddingMode.None, 128)
                        : aes.DecryptCfb(blocks, iv, PaddingMode.None, 128);
                    return result[..data.Length];
                }
            }
        }

        /// <summary>
        /// The localized privacy key, extended when the hash is shorter than the cipher needs:
        /// 3DES appends the key run through password-to-key and localization again
        /// (draft-reeder-snmpv3-usm-3desede 2.1); AES-192/256 append the hash of the key so far
        /// (draft-blumenthal-aes-usm-04 3.1.2.1).
        /// </summary>
        private byte[] PrivacyKey(int length)
        {
            byte[] key = LocalizedKey(privPassword);
            byte[] block = key;
            while (key.Length < length)
            {
                block = Privacy == PrivacyProtocols.TripleDES ? LocalizedKey(block) : Hash(key);
                key = AsnType.Concat(key, block);
            }
            return key;
        }

        // ---- keys (RFC 3414 section 2.6 and appendix A.2) ----

        /// <summary>The user's key for a password, localized with the engine id: Kul = H(Ku | engineID | Ku).</summary>
        private byte[] LocalizedKey(byte[] password)
        {
            if (password == null || password.Length == 0)
            {
                throw new ArgumentException("SNMPv3: empty password.");
            }
            byte[] ku = PasswordKeys.GetOrAdd((Authentication, Convert.ToBase64String(password)), k => PasswordToKey(password));
            return Hash(AsnType.Concat(ku, EngineId.ToArray(), ku));
        }

        /// <summary>Ku: the hash of a megabyte of the repeated password.</summary>
        private byte[] PasswordToKey(byte[] password)
        {
            byte[] expanded = new byte[1024 * 1024];
            for (int i = 0; i < expanded.Length; i += password.Length)
            {
                password.AsSpan(0, Math.Min(password.Length, expanded.Length - i)).CopyTo(expanded.AsSpan(i));
            }
            return Hash(expanded);
        }

        private byte[] Hash(byte[] data) => Authentication == AuthenticationDigests.MD5 ? MD5.HashData(data) : SHA1.HashData(data);
    }
}
