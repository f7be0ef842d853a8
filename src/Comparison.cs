/*
 * Gives the IdInfo, MonitorData and V3SecurityData records structural comparison, equality and
 * hashing by turning each value into an object array of its fields and walking two such arrays
 * side by side. The per-type methods differ only in which field list they build, which comparer
 * they pass and, for hashing, which seed they use. Comparison and equality stop at the first field
 * that differs, so the order of each array is also the sort order. Each walk takes its length from
 * the first array, so both arrays must come from the same field list and, for security data, the
 * same case.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace Snmp
{
    public static partial class Api
    {
        // The structural comparison, hash and equality of the IdInfo, MonitorData and V3SecurityData
        // records: every field in field order, with F#'s generic comparison of each field.

        internal static object[] IdInfoFields(IdInfo x)
        {
            // Thirteen fields with idValue first, so two IdInfo values with different ids compare
            // by id alone and no later field is read.
            return new object[] { x.idValue, x.groupIdValue, x.deviceIdValue, x.groupNameValue, x.deviceDescValue, x.deviceEnabledValue, x.ipValue, x.versionValue, x.platformDeviceUidValue, x.platformMonitorUidValue, x.sendsEmailValue, x.createsTicketValue, x.severityValue };
        }

        /// <summary>
        /// Five fields; a field added to MonitorData counts in these comparisons, equality checks
        /// and hashes only once it is listed here.
        /// </summary>
        internal static object[] MonitorDataFields(MonitorData x)
        {
            return new object[] { x.oidValue, x.oidDescriptionValue, x.ruleAlertValue, x.ruleDescValue, x.ruleEnabledValue };
        }

        /// <summary>
        /// The fields of the case that the value holds; callers have already checked that both sides
        /// hold the same case.
        /// </summary>
        internal static object[] SecurityDataFields(V3SecurityData x)
        {
            if (x is V3SecurityData.Username u)
            {
                return new object[] { u.item };
            }
            else if (x is V3SecurityData.Authorization a)
            {
                return new object[] { a.item1, a.item2, a.item3 };
            }
            else if (x is V3SecurityData.Privacy p)
            {
                return new object[] { p.item1, p.item2, p.item3, p.item4, p.item5 };
            }
            else
            {
                // Any value that is none of the first three cases is cast to Unknown without a
                // test.
                V3SecurityData.Unknown k = (V3SecurityData.Unknown)x;
                return new object[] { k.item1, k.item2, k.item3 };
            }
        }

        /// <summary>
        /// Returns the first non-zero field result. For example, x = {1, "b"} and y = {1, "a"} give
        /// 0 for the first field and a positive value for the second, which is returned. Equal
        /// arrays give 0.
        /// </summary>
        internal static int CompareFields(IComparer comp, object[] x, object[] y)
        {
            for (int i = 0; i < x.Length; i++)
            {
                int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, x[i], y[i]);
                if (c != 0)
                {
                    return c;
                }
            }
            return 0;
        }

        internal static bool FieldsEqual(IEqualityComparer comp, object[] x, object[] y)
        {
            for (int i = 0; i < x.Length; i++)
            {
                // Without a comparer, equality is F#'s ER semantics, as the typed Equals has it.
                bool equal = comp == null
                    ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object>(x[i], y[i])
                    : LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, x[i], y[i]);
                if (!equal)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Folds the fields in reverse order, as the generated GetHashCode of MonitorData does.
        /// </summary>
        internal static int HashFields(IEqualityComparer comp, int seed, object[] x)
        {
            int h = seed;
            for (int i = x.Length - 1; i >= 0; i--)
            {
                // Each step mixes the field's hash with the running value shifted both ways. C#
                // arithmetic is unchecked by default, so overflow wraps. With seed 0 and one
                // field, h = -1640531527 + hash(field), because (0 << 6) + (0 >> 2) is 0.
                h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, x[i]) + ((h << 6) + (h >> 2)));
            }
            return h;
        }

        internal static int CompareIdInfo(IdInfo x, IdInfo y, Unit unitVar)
        {
            return CompareFields(LanguagePrimitives.GenericComparer, IdInfoFields(x), IdInfoFields(y));
        }

        internal static int CompareIdInfoWith(IComparer comp, IdInfo x, IdInfo y, Unit unitVar)
        {
            return CompareFields(comp, IdInfoFields(x), IdInfoFields(y));
        }

        internal static int GetIdInfoHash(IEqualityComparer comp, IdInfo x, Unit unitVar)
        {
            // Uses seed 0, whereas the security data uses its case tag.
            return HashFields(comp, 0, IdInfoFields(x));
        }

        internal static bool IdInfoEqualsWith(IdInfo x, IdInfo y, IEqualityComparer comp, Unit unitVar)
        {
            return FieldsEqual(comp, IdInfoFields(x), IdInfoFields(y));
        }

        internal static bool IdInfoEquals(IdInfo x, IdInfo y, Unit unitVar)
        {
            return FieldsEqual(null, IdInfoFields(x), IdInfoFields(y));
        }

        internal static int CompareMonitorData(MonitorData x, MonitorData y, Unit unitVar)
        {
            return CompareFields(LanguagePrimitives.GenericComparer, MonitorDataFields(x), MonitorDataFields(y));
        }

        /// <summary>
        /// Gives the same result as CompareMonitorData, with the generic comparer.
        /// </summary>
        internal static int CompareMonitorDataOrdinal(MonitorData x, MonitorData y, Unit unitVar)
        {
            return CompareMonitorData(x, y, unitVar);
        }

        internal static int CompareSecurityData(V3SecurityData x, V3SecurityData y, Unit unitVar)
        {
            return CompareFields(LanguagePrimitives.GenericComparer, SecurityDataFields(x), SecurityDataFields(y));
        }

        internal static int CompareSecurityDataWith(IComparer comp, V3SecurityData x, V3SecurityData y, Unit unitVar)
        {
            return CompareFields(comp, SecurityDataFields(x), SecurityDataFields(y));
        }

        internal static int GetSecurityDataHash(IEqualityComparer comp, V3SecurityData x, Unit unitVar)
        {
            // The case tag seeds the hash, so equal fields in different cases hash apart.
            return HashFields(comp, x.Tag, SecurityDataFields(x));
        }

        internal static bool SecurityDataEqualsWith(V3SecurityData x, V3SecurityData y, IEqualityComparer comp, Unit unitVar)
        {
            return FieldsEqual(comp, SecurityDataFields(x), SecurityDataFields(y));
        }

        internal static bool SecurityDataEquals(V3SecurityData x, V3SecurityData y, Unit unitVar)
        {
            return FieldsEqual(null, SecurityDataFields(x), SecurityDataFields(y));
        }
    }
}
