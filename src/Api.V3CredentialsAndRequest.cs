/*
 * Wraps single strings for the V3 user name, password and encryption key, holds four agent engine
 * values in a record, and defines a three-case Request union over V1, V2 and V3 request data. Each
 * string wrapper orders with string.CompareOrdinal, tests equality with string.Equals, and hashes
 * by adding its field hash to the constant -1640531527 plus shifted copies of a running value.
 * Request learns its case from the runtime subtype: Tag maps V1, V2 and V3 to 0, 1 and 2, and
 * equality and hashing first match that tag and then defer to the carried item. Each parameterless
 * GetHashCode passes the F# generic equality comparer to the comparer overload, so both overloads
 * give the same value.
 */
namespace Snmp
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Core;
    using Snmp;
    using SnmpSharpNet;

    public static partial class Api
    {
        public partial class V3Username : IEquatable<V3Username>, IStructuralEquatable, IComparable<V3Username>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// For any normal instance call the this != null guard passes, so the trailing return
            /// of 0 is reached only when the method runs without an instance.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    string userName = this.item;
                    int userNameHash;
                    if (userName != null)
                    {
                        userNameHash = userName.GetHashCode();
                    }
                    else
                    {
                        userNameHash = 0;
                    }
                    // With hash still 0 the shifts add nothing, so the result is the string hash
                    // minus 1640531527. A null user name hashes to -1640531527. The sum wraps on
                    // overflow in the default unchecked context. Example: a string hash of 100
                    // gives -1640531427. The comp argument is not consulted.
                    hash = -1640531527 + (userNameHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            /// <summary>
            /// Forwards to the comparer overload. That overload ignores its argument, so the result
            /// depends only on the wrapped string.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Two wrappers are equal when their strings match by ordinal string.Equals, and two
            /// null strings count as equal. A null obj, or any object that is not a V3Username,
            /// gives false. The comparer is not used.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    V3Username v3Username = obj as V3Username;
                    if (v3Username != null)
                    {
                        return string.Equals(this.item, v3Username.item);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Has the same rules as the comparer overload but takes a typed argument, so no cast
            /// is needed. A null argument returns false.
            /// </summary>
            public bool Equals(V3Username obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return string.Equals(this.item, obj.item);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// The as cast turns a foreign type into null, so a mismatch returns false instead of
            /// throwing before the typed Equals is called.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                V3Username v3Username = obj as V3Username;
                if (v3Username != null)
                {
                    return this.Equals(v3Username);
                }
                return false;
            }
        }

        /// <summary>
        /// Wraps one string as a single-case union. Ordering is ordinal, equality is ordinal, and a
        /// null argument sorts before any instance. Instances are built only through NewV3Password,
        /// because the constructor is internal.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class V3Password : IEquatable<V3Password>, IStructuralEquatable, IComparable<V3Password>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Readonly and set only by the constructor, so equality and hash stay fixed for the
            /// life of the instance. The constructor does not check it, so it may hold null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// This is the public way to create a value. It passes the string through unchanged and
            /// accepts null.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static V3Password NewV3Password(string item)
            {
                return new V3Password(item);
            }

            /// <summary>
            /// Stores the string as given, with no trimming or null check.
            /// </summary>
            [DebuggerNonUserCode]
            internal V3Password(string item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// There is only one case, so the tag is always 0.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return 0;
                }
            }

            /// <summary>
            /// The DebuggerDisplay attribute uses this to render the value with F# structured
            /// formatting (%+0.8A), which includes the wrapped string.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<V3Password, string>>(new PrintfFormat<FSharpFunc<V3Password, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Compares the strings ordinally, so "a" against "b" gives a negative value and the
            /// result follows char codes, not culture. An instance against a null argument returns
            /// 1.
            /// </summary>
            public int CompareTo(V3Password obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return string.CompareOrdinal(this.item, obj.item);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// The direct cast throws InvalidCastException when obj is not a V3Password. A null obj
            /// casts to null and then returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((V3Password)obj);
            }

            /// <summary>
            /// The cast throws for a foreign type. A null obj takes the outer else and returns 1.
            /// Otherwise the order is ordinal, as in the typed overload, and the comparer is never
            /// used.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                V3Password v3Password;
                if ((v3Password = (V3Password)obj) != null)
                {
                    if (this != null)
                    {
                        if (v3Password != null)
                        {
                            return string.CompareOrdinal(this.item, v3Password.item);
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else if (v3Password != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 1;
                }
            }

            /// <summary>
            /// Uses the same single-step fold as V3Username, so a password and a user name with the
            /// same string hash to the same int. The comparer argument is ignored.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    string password = this.item;
                    int passwordHash;
                    if (password != null)
                    {
                        passwordHash = password.GetHashCode();
                    }
                    else
                    {
                        passwordHash = 0;
                    }
                    // The running value is 0, so the shifted terms are 0. For example, a string
                    // hash of -5 gives -5 - 1640531527 = -1640531532, and a null string gives
                    // -1640531527.
                    hash = -1640531527 + (passwordHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            /// <summary>
            /// Ties the parameterless hash to the comparer overload so both overloads give the same
            /// value, which Equals needs for dictionary use.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the strings ordinally and ignores the comparer. A foreign type or null
            /// gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    V3Password v3Password = obj as V3Password;
                    if (v3Password != null)
                    {
                        return string.Equals(this.item, v3Password.item);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// A null argument returns false. Two instances that both hold null strings are equal.
            /// </summary>
            public bool Equals(V3Password obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return string.Equals(this.item, obj.item);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// The as cast keeps a foreign type from throwing and sends it to false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                V3Password v3Password = obj as V3Password;
                if (v3Password != null)
                {
                    return this.Equals(v3Password);
                }
                return false;
            }
        }

        /// <summary>
        /// Has the same shape as V3Password: one internal string, ordinal ordering and equality,
        /// and the same hash fold. The two types never compare equal to each other, because each
        /// Equals checks its own type.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class V3EncryptionKey : IEquatable<V3EncryptionKey>, IStructuralEquatable, IComparable<V3EncryptionKey>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Set once in the constructor and may be null. Hash, equality and ordering all read
            /// only this field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// The public factory. It passes the key string through without validation.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static V3EncryptionKey NewV3EncryptionKey(string item)
            {
                return new V3EncryptionKey(item);
            }

            /// <summary>
            /// Stores the string exactly as given.
            /// </summary>
            [DebuggerNonUserCode]
            internal V3EncryptionKey(string item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// Always 0, because the union has a single case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return 0;
                }
            }

            /// <summary>
            /// Backs the DebuggerDisplay attribute and renders the value, including the key string,
            /// with F# structured formatting.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<V3EncryptionKey, string>>(new PrintfFormat<FSharpFunc<V3EncryptionKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Ordinal order on the key strings. An instance against null gives 1, so null sorts
            /// first.
            /// </summary>
            public int CompareTo(V3EncryptionKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return string.CompareOrdinal(this.item, obj.item);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// A non-key argument makes the cast throw InvalidCastException. A null argument
            /// compares as 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((V3EncryptionKey)obj);
            }

            /// <summary>
            /// Null obj returns 1 through the outer branch, and the inner null tests then always
            /// see a non-null value. The comparer argument takes no part.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                V3EncryptionKey v3EncryptionKey;
                if ((v3EncryptionKey = (V3EncryptionKey)obj) != null)
                {
                    if (this != null)
                    {
                        if (v3EncryptionKey != null)
                        {
                            return string.CompareOrdinal(this.item, v3EncryptionKey.item);
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else if (v3EncryptionKey != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 1;
                }
            }

            /// <summary>
            /// The key hash is added once to -1640531527, so a string hash of 0 gives exactly
            /// -1640531527, the same as a null key.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    string key = this.item;
                    int keyHash;
                    if (key != null)
                    {
                        keyHash = key.GetHashCode();
                    }
                    else
                    {
                        keyHash = 0;
                    }
                    hash = -1640531527 + (keyHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            /// <summary>
            /// Routes through the comparer overload so both hash paths agree.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Ordinal equality of the key strings. Null and foreign types give false, and the
            /// comparer is unused.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    V3EncryptionKey v3EncryptionKey = obj as V3EncryptionKey;
                    if (v3EncryptionKey != null)
                    {
                        return string.Equals(this.item, v3EncryptionKey.item);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Typed form of the same test. A null argument is false.
            /// </summary>
            public bool Equals(V3EncryptionKey obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return string.Equals(this.item, obj.item);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Foreign types become null through the as cast and return false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                V3EncryptionKey v3EncryptionKey = obj as V3EncryptionKey;
                if (v3EncryptionKey != null)
                {
                    return this.Equals(v3EncryptionKey);
                }
                return false;
            }
        }

        /// <summary>
        /// Holds an engine id with three ints as a record with structural equality: two records are
        /// equal only when all four values match. Unlike the string wrappers, it does not implement
        /// ordering.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class V3AgentEngineData : IEquatable<V3AgentEngineData>, IStructuralEquatable
        {
            /// <summary>
            /// These backing fields are internal and not readonly, so code in this assembly can
            /// change them. A change after the record is used as a hash key alters its hash.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OctetString engineIdValue;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int engineBootsValue;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int engineTimeValue;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int engineSizeValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public OctetString engineId
            {
                get
                {
                    return this.engineIdValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int engineBoots
            {
                get
                {
                    return this.engineBootsValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int engineTime
            {
                get
                {
                    return this.engineTimeValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int engineSize
            {
                get
                {
                    return this.engineSizeValue;
                }
            }

            /// <summary>
            /// Copies the four values in with no range or null check. A null engineId is accepted.
            /// </summary>
            public V3AgentEngineData(OctetString engineId, int engineBoots, int engineTime, int engineSize)
            {
                this.engineIdValue = engineId;
                this.engineBootsValue = engineBoots;
                this.engineTimeValue = engineTime;
                this.engineSizeValue = engineSize;
            }

            /// <summary>
            /// Folds the four values into one int. Because each step shifts the prior result, the
            /// same values in different fields give different hashes.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    // Fields are folded in reverse declaration order: size first, engine id last.
                    // Each step adds the running value shifted left 6 and right 2. Reordering
                    // these lines changes every hash value but not equality. Example: with size
                    // 10, the first step takes hash from 0 to 10 - 1640531527 = -1640531517.
                    hash = -1640531527 + (this.engineSizeValue + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (this.engineTimeValue + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (this.engineBootsValue + ((hash << 6) + (hash >> 2)));
                    // Only the engine id goes through the passed comparer. The three ints are
                    // added as their raw values.
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<OctetString>(comp, this.engineIdValue) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            /// <summary>
            /// Uses the F# generic equality comparer for the engine id part, matching the hash the
            /// comparer overload would give with that comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Tests the engine id first, with the passed comparer, then boots, time and size by
            /// value. The &amp;&amp; chain stops at the first mismatch. A foreign or null obj gives
            /// false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    V3AgentEngineData v3AgentEngineData = obj as V3AgentEngineData;
                    if (v3AgentEngineData != null)
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<OctetString>(comp, this.engineIdValue, v3AgentEngineData.engineIdValue) && this.engineBootsValue == v3AgentEngineData.engineBootsValue && this.engineTimeValue == v3AgentEngineData.engineTimeValue && this.engineSizeValue == v3AgentEngineData.engineSizeValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Compares the engine id with the F# equivalence-relation form of generic equality
            /// instead of a passed comparer, then compares the three ints by value.
            /// </summary>
            public bool Equals(V3AgentEngineData obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<OctetString>(this.engineIdValue, obj.engineIdValue) && this.engineBootsValue == obj.engineBootsValue && this.engineTimeValue == obj.engineTimeValue && this.engineSizeValue == obj.engineSizeValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// The as cast makes foreign types return false instead of throwing.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                V3AgentEngineData v3AgentEngineData = obj as V3AgentEngineData;
                if (v3AgentEngineData != null)
                {
                    return this.Equals(v3AgentEngineData);
                }
                return false;
            }
        }

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract partial class Request : IEquatable<Request>, IStructuralEquatable
        {
            /// <summary>
            /// Request is a closed union. The internal constructor stops code outside this assembly
            /// from adding cases, and each case is a nested subclass that carries one data item.
            /// </summary>
            [DebuggerNonUserCode]
            internal Request()
            {
            }

            /// <summary>
            /// Instantiate a new Request of case V3Request
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Request NewV3Request(V3RequestData item)
            {
                // Returns the V3 case. The argument is stored without a null check.
                return new Request.V3Request(item);
            }

            /// <summary>
            /// Check if the Request is of case V3Request
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsV3Request
            {
                [DebuggerNonUserCode]
                get
                {
                    // A plain runtime type test, with no tag lookup.
                    return this is Request.V3Request;
                }
            }

            /// <summary>
            /// Instantiate a new Request of case V2Request
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Request NewV2Request(V2RequestData item)
            {
                // Builds the V2 case around the given data.
                return new Request.V2Request(item);
            }

            /// <summary>
            /// Check if the Request is of case V2Request
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsV2Request
            {
                [DebuggerNonUserCode]
                get
                {
                    return this is Request.V2Request;
                }
            }

            /// <summary>
            /// Instantiate a new Request of case V1Request
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Request NewV1Request(V1RequestData item)
            {
                // Builds the V1 case around the given data.
                return new Request.V1Request(item);
            }

            /// <summary>
            /// Check if the Request is of case V1Request
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsV1Request
            {
                [DebuggerNonUserCode]
                get
                {
                    return this is Request.V1Request;
                }
            }

            /// <summary>
            /// Get the corresponding <i>System.Int32</i> tag value
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                // Tests V3 first, then V2. Any instance that is neither reports 0, the V1 tag. The
                // values 0, 1 and 2 match the UnionCase indices on the factories.
                [DebuggerNonUserCode]
                get
                {
                    int result;
                    if (!(this is Request.V3Request))
                    {
                        if (!(this is Request.V2Request))
                        {
                            result = 0;
                        }
                        else
                        {
                            result = 1;
                        }
                    }
                    else
                    {
                        result = 2;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Used by the DebuggerDisplay attribute to print the whole request, including the
            /// carried item, in F# structured form.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Request, string>>(new PrintfFormat<FSharpFunc<Request, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Seeds the running value with the tag before adding the item hash, so different cases
            /// with equal item hashes still differ. With item hash h, tag 0 gives h - 1640531527,
            /// tag 1 adds (1&lt;&lt;6)+(1&gt;&gt;2) = 64, and tag 2 adds 128. The item must be
            /// non-null, or the call on it throws NullReferenceException.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    int tag = this.Tag;
                    int result;
                    if (tag == 0)
                    {
                        // The cast cannot fail here, because tag 0 was derived from the same
                        // runtime type.
                        Request.V1Request v1Request = (Request.V1Request)this;
                        hash = 0;
                        hash = -1640531527 + (v1Request.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        result = hash;
                    }
                    else if (tag == 1)
                    {
                        // Tag 1 guarantees a V2Request. The seed of 1 contributes 64 to the sum.
                        Request.V2Request v2Request = (Request.V2Request)this;
                        hash = 1;
                        hash = -1640531527 + (v2Request.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        result = hash;
                    }
                    else
                    {
                        // Only V3Request reaches this branch. The seed of 2 contributes 128.
                        Request.V3Request v3Request = (Request.V3Request)this;
                        hash = 2;
                        hash = -1640531527 + (v3Request.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        result = hash;
                    }
                    return result;
                }
                return 0;
            }

            /// <summary>
            /// Proxies the GetHashCode(IEqualityComparer) overload (using <see cref="T:Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer"/>), ensuring the hashes ignore custom hashing and equality on this type
            /// </summary>
            public sealed override int GetHashCode()
            {
                // Passes the generic equality comparer down, so the item hashes are computed with
                // it.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Computes both tags inline rather than through Tag, using the same V3, V2, else-0
            /// test. A case mismatch returns false before any cast, so the casts below always
            /// succeed.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    Request request = obj as Request;
                    if (request != null)
                    {
                        int thisTag = (this is Request.V3Request) ? 2 : ((this is Request.V2Request) ? 1 : 0);
                        int otherTag = (request is Request.V3Request) ? 2 : ((request is Request.V2Request) ? 1 : 0);
                        if (thisTag == otherTag)
                        {
                            bool result;
                            // Tests V1 first. The remaining branches rely on the tags already
                            // being equal, so the other object has the same subtype.
                            if (!(this is Request.V1Request))
                            {
                                if (!(this is Request.V2Request))
                                {
                                    Request.V3Request v3Request = (Request.V3Request)this;
                                    Request.V3Request v3Request2 = (Request.V3Request)request;
                                    // Defers to the item's comparer overload of Equals, so the
                                    // comparer passed in reaches the nested data.
                                    result = v3Request.item.Equals(v3Request2.item, comp);
                                }
                                else
                                {
                                    Request.V2Request v2Request = (Request.V2Request)this;
                                    Request.V2Request v2Request2 = (Request.V2Request)request;
                                    result = v2Request.item.Equals(v2Request2.item, comp);
                                }
                            }
                            else
                            {
                                Request.V1Request v1Request = (Request.V1Request)this;
                                Request.V1Request v1Request2 = (Request.V1Request)request;
                                result = v1Request.item.Equals(v1Request2.item, comp);
                            }
                            return result;
                        }
                        return false;
                    }
                    return false;
                }
                // For a normal instance call this branch is not reached, because the guard above
                // always passes.
                return obj == null;
            }

            /// <summary>
            /// Same case test as the comparer overload, but the item comparison calls the typed
            /// Equals without a comparer. A null argument returns false.
            /// </summary>
            public bool Equals(Request obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int thisTag = (this is Request.V3Request) ? 2 : ((this is Request.V2Request) ? 1 : 0);
                        int otherTag = (obj is Request.V3Request) ? 2 : ((obj is Request.V2Request) ? 1 : 0);
                        if (thisTag == otherTag)
                        {
                            bool result;
                            // A case mismatch has already returned false, so each cast here
                            // matches the subtype of both requests.
                            if (!(this is Request.V1Request))
                            {
                                if (!(this is Request.V2Request))
                                {
                                    Request.V3Request v3Request = (Request.V3Request)this;
                                    Request.V3Request v3Request2 = (Request.V3Request)obj;
                                    result = v3Request.item.Equals(v3Request2.item);
                                }
                                else
                                {
                                    Request.V2Request v2Request = (Request.V2Request)this;
                                    Request.V2Request v2Request2 = (Request.V2Request)obj;
                                    result = v2Request.item.Equals(v2Request2.item);
                                }
                            }
                            else
                            {
                                Request.V1Request v1Request = (Request.V1Request)this;
                                Request.V1Request v1Request2 = (Request.V1Request)obj;
                                result = v1Request.item.Equals(v1Request2.item);
                            }
                            return result;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Other types return false through the as cast. Any Request goes to the typed Equals
            /// above.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Request request = obj as Request;
                if (request != null)
                {
                    return this.Equals(request);
                }
                return false;
            }

            /// <summary>
            /// Case 0 of the union. It carries one V1RequestData, and the debugger shows it through
            /// V1RequestDebugView.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Request.V1RequestDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class V1Request : Request
            {
                /// <summary>
                /// Readonly after construction. Request's Equals and GetHashCode read it directly
                /// after casting.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly V1RequestData item;

                /// <summary>
                /// Internal, so V1 requests are created through Request.NewV1Request.
                /// </summary>
                [DebuggerNonUserCode]
                internal V1Request(V1RequestData item)
                {
                    this.item = item;
                }

                /// <summary>
                /// Public read access to the carried data. It returns the stored reference, which
                /// may be null.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public V1RequestData Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Request.V2RequestDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public partial class V2Request : Request
            {
                /// <summary>
                /// The V2RequestData this case carries. It is set once by the internal constructor,
                /// and Request's equality and hash read it after a cast.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly V2RequestData item;

                /// <summary>
                /// Reached only through Request.NewV2Request, which passes the data in unchanged.
                /// </summary>
                [DebuggerNonUserCode]
                internal V2Request(V2RequestData item)
                {
                    this.item = item;
                }
            }
        }
    }
}
