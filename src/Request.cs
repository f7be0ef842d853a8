/*
 * Defines V3Request, the case of Request that carries a V3RequestData payload, fixed at
 * construction and read back through Item, along with debugger proxies for the V1Request and
 * V2Request cases that show just their payload. Each case keeps its payload in an internal field
 * hidden from the debugger, so the debugger lists the payload once, through the Item property.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Snmp
{
    public static partial class Api
    {
        public abstract partial class Request
        {
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class V3Request : Request
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly V3RequestData item;

                /// <summary>
                /// Internal, so only code in this assembly can create the case; the payload is
                /// stored as given.
                /// </summary>
                [DebuggerNonUserCode]
                internal V3Request(V3RequestData item)
                {
                    this.item = item;
                }

                /// <summary>
                /// The 2 marks this as a field of the case at index 2 of Request, after V1 at 0 and
                /// V2 at 1 as their proxies' Item properties mark; the 0 is the field's position
                /// within that case.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public V3RequestData Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy that shows only the payload of a V1Request.
            /// </summary>
            [SpecialName]
            internal class V1RequestDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal V1Request _obj;

                [DebuggerNonUserCode]
                public V1RequestDebugView(V1Request obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public V1RequestData Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads the wrapped request's internal item field directly, so the proxy
                        // shows the same payload that request holds.
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy that shows only the payload of a V2Request.
            /// </summary>
            [SpecialName]
            internal class V2RequestDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal V2Request _obj;

                [DebuggerNonUserCode]
                public V2RequestDebugView(V2Request obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public V2RequestData Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }
        }
    }
}
