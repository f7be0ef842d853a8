/*
 * Defines the JSON shape of the monitoring document and of the report. A document holds groups, a
 * group holds devices, a device holds its connection and credential settings and its monitors, and
 * each monitor holds an OID and a rule. Each class has only public get and set properties, so
 * Newtonsoft.Json maps each property to a JSON key of the same name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AlveNix.Cag.Common.NetworkMonitoring
{
    /// <summary>
    /// The monitoring document that a caller hands in, and the report written back in the same shape.
    /// </summary>
    public class SnmpDocumentStruct
    {
        public string Version { get; set; }
        /// <summary>
        /// A key that is absent from the JSON leaves its property at its default: null for a list
        /// or string, false for a bool, 0 for an int.
        /// </summary>
        public List<SnmpGroupStruct> Groups { get; set; }
    }

    public class SnmpGroupStruct
    {
        public string Name { get; set; }
        public List<SnmpDeviceStruct> Devices { get; set; }
    }

    public class SnmpDeviceStruct
    {
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// A device without an SnmpVersion key gets V1, and one without an Authentication or
        /// Encryption key gets None, because these are the zero members of their enums.
        /// </summary>
        public SnmpVersion SnmpVersion { get; set; }
        public string Community { get; set; }
        public string Context { get; set; }
        public string V3User { get; set; }
        public string V3Password { get; set; }
        public string V3EncryptionKey { get; set; }
        public SnmpAuth Authentication { get; set; }
        public SnmpEnc Encryption { get; set; }
        public string PlatformDeviceUid { get; set; }
        public string PlatformMonitorUid { get; set; }
        public bool SendsEmail { get; set; }
        public bool CreatesTicket { get; set; }
        public int Severity { get; set; }
        public List<SnmpMonitorStruct> Monitors { get; set; }
    }

    public class SnmpMonitorStruct
    {
        public string Name { get; set; }
        public string OID { get; set; }
        public SnmpRuleStruct Rule { get; set; }
    }

    public class SnmpRuleStruct
    {
        public string Description { get; set; }
        public string AlertIf { get; set; }
        public bool DontEvaluate { get; set; }
        public string Current { get; set; }
        public bool InAlert { get; set; }
        public string Error { get; set; }
    }

    // The enums are written by name, as the document gives them.
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SnmpVersion { V1, V2, V3 }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum SnmpAuth { None, MD5, SHA }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum SnmpEnc { None, DES, AES128, AES192, AES256, TripleDES }
}
