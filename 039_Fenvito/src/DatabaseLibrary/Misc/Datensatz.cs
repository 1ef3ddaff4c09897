/*
 * Helpers for record IDs and three-valued conversions. The TriState conversions map negative or
 * null to Indeterminate, 0 to False and positive to True. For IDs, 0 means no record and IDs from
 * 1 up are valid.
 */
using System;

namespace DatabaseLibrary.Misc
{
	public struct TriState
	{
        [System.Diagnostics.DebuggerStepThrough]
        public static eTriState Convert(bool B) => B ? eTriState.True : eTriState.False;

        [System.Diagnostics.DebuggerStepThrough]
        public static eTriState Convert(sbyte? B) => B.HasValue && B.Value >= 0 ? (B.Value > 0 ? eTriState.True : eTriState.False) : eTriState.Indeterminate;
        [System.Diagnostics.DebuggerStepThrough]
        public static eTriState Convert(sbyte B) => B >= 0 ? (B > 0 ? eTriState.True : eTriState.False) : eTriState.Indeterminate;

        [System.Diagnostics.DebuggerStepThrough]
        public static eTriState Convert(int? B) => B.HasValue && B.Value >= 0 ? (B.Value > 0 ? eTriState.True : eTriState.False) : eTriState.Indeterminate;
        [System.Diagnostics.DebuggerStepThrough]
        public static eTriState Convert(int B) => B >= 0 ? (B > 0 ? eTriState.True : eTriState.False) : eTriState.Indeterminate;
    }
}
namespace DatabaseLibrary.Base
{
	public static class DatensatzToolkit
	{
        public const int NullDatensatzID     = 0;
        public const int StandardDatensatzID = 1;


        /// <summary>
        /// A null row yields 0, the NullDatensatzID value.
        /// </summary>
        public static int GetNullSafeID(this IDatabaseRow Datensatz) => Datensatz == null ? 0 : Datensatz.ID;


        public static bool IsValidID(this int ID) => ID >= StandardDatensatzID;
        public static bool IsValidID(this int? ID) => ID.HasValue && ID.Value >= StandardDatensatzID;

        /// <summary>
        /// True for the same reference, including both null, or for two non-null rows with equal
        /// ID. Example: two separate rows with ID 5 compare equal, but a row and null do not.
        /// </summary>
        public static bool Vergleich(this IDatabaseRow D1, IDatabaseRow D2) => object.ReferenceEquals(D1, D2) || (D1 != null && D2 != null && D1.ID == D2.ID);
    }
}
