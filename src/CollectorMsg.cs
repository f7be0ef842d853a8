/*
 * Message type for an F# mailbox. Add carries one byte array, and Get carries a reply channel on
 * which a list of byte arrays is sent back.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Snmp
{
	public static partial class Api
	{
		[Serializable]
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		[CompilationMapping(SourceConstructFlags.SumType)]
		public abstract partial class CollectorMsg: IEquatable<CollectorMsg>, IStructuralEquatable
		{
			[DebuggerNonUserCode]
			internal CollectorMsg() { }
			/// <summary>
			/// Get is union tag 1 and Add is tag 0, so tag order differs from the order the cases
			/// appear here.
			/// </summary>
			[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
			public static CollectorMsg NewGet(FSharpAsyncReplyChannel<FSharpList<byte[]>> item) { return new CollectorMsg.Get(item); }
			/// <summary>
			/// A type test against the Get subclass; no tag field is read.
			/// </summary>
			[DebuggerNonUserCode]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public bool IsGet { [DebuggerNonUserCode] get { return this is CollectorMsg.Get; } }
			[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
			public static CollectorMsg NewAdd(byte[] item) { return new CollectorMsg.Add(item); }
		}
	}
}
