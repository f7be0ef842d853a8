/*
 * Defines two unions: ValidatedRequest, whose Good and Bad cases each wrap a Request, and
 * ApiCallFilter, whose cases are AllDevices, with no data, and PlatformDeviceUID, which carries a
 * string. Values are built through the static New members or the AllDevices property, and told
 * apart by the Is properties or a type test on the case class, whose Item gives the payload.
 * Constructors are internal, so outside this assembly no further cases can be added and no case
 * can be built except through those members.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Snmp
{
    public static partial class Api
    {
        /// <summary>
        /// The two tracks of validation: Good requests go on to be sent, Bad ones are only reported.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class ValidatedRequest
        {
            [DebuggerNonUserCode]
            internal ValidatedRequest() { }

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static ValidatedRequest NewGood(Request item) { return new ValidatedRequest.Good(item); }

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static ValidatedRequest NewBad(Request item) { return new ValidatedRequest.Bad(item); }

            /// <summary>
            /// Tests the case class of the value, not the request inside it.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsGood { [DebuggerNonUserCode] get { return this is ValidatedRequest.Good; } }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsBad { [DebuggerNonUserCode] get { return this is ValidatedRequest.Bad; } }

            [Serializable]
            public class Good : ValidatedRequest
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Request item;

                [DebuggerNonUserCode]
                internal Good(Request item) { this.item = item; }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public Request Item { [DebuggerNonUserCode] get { return this.item; } }
            }

            [Serializable]
            public class Bad : ValidatedRequest
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Request item;

                [DebuggerNonUserCode]
                internal Bad(Request item) { this.item = item; }

                /// <summary>
                /// The 1 marks a field of the case at index 1, Bad, after Good at 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public Request Item { [DebuggerNonUserCode] get { return this.item; } }
            }
        }

        /// <summary>
        /// Which requests an api call lets through: all of them, or those of one platform device.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class ApiCallFilter
        {
            [DebuggerNonUserCode]
            internal ApiCallFilter() { }

            /// <summary>
            /// One shared instance, created when the class is initialized, so AllDevices returns
            /// the same object on every read; the case carries no data, so one suffices.
            /// </summary>
            internal static readonly ApiCallFilter _unique_AllDevices = new _AllDevices();

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static ApiCallFilter AllDevices { get { return _unique_AllDevices; } }

            /// <summary>
            /// Unlike AllDevices, every call makes a new object, so two filters for the same UID
            /// are distinct instances.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static ApiCallFilter NewPlatformDeviceUID(string item) { return new ApiCallFilter.PlatformDeviceUID(item); }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPlatformDeviceUID { [DebuggerNonUserCode] get { return this is ApiCallFilter.PlatformDeviceUID; } }

            [Serializable]
            internal class _AllDevices : ApiCallFilter { }

            [Serializable]
            public class PlatformDeviceUID : ApiCallFilter
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal PlatformDeviceUID(string item) { this.item = item; }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public string Item { [DebuggerNonUserCode] get { return this.item; } }
            }
        }
    }
}
