/*
 * A selectable drawing mode for the planning board background, built as an EnumWrapper with two
 * fixed values. The instances pair an integer ID with a translated label, and the static helpers
 * cast the base class lookups back to this type.
 */
using WindowsControlLibrary.Base;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
	/// <summary>
	/// Zeichenmodus für den Plantafel-Hintergrund
	/// </summary>
	public class PlanGroundAnzeigemodus : EnumWrapper
	{
        public PlanGroundAnzeigemodus ( int val,string bez )
            : base ( val , bez )
		{

		}
		
        /// <summary>
        /// The IDs are what GetByID looks up: 0 gives Normal and 1 gives Ressourcenpools.
        /// </summary>
        public static PlanGroundAnzeigemodus Normal = new PlanGroundAnzeigemodus ( 0 , WindowsControlLibrary.Globalization.Sprachtools.Translate ( "Normal" ) );
		public static PlanGroundAnzeigemodus Ressourcenpools = new PlanGroundAnzeigemodus ( 1 , WindowsControlLibrary.Globalization.Sprachtools.Translate ( "Ressourcenpools" ) );

		/// <summary>
		/// Gibts alle Values
		/// </summary>
        public static PlanGroundAnzeigemodus[] GetValues()
		{
            return (PlanGroundAnzeigemodus[])(EnumWrapper.GetValues(typeof(PlanGroundAnzeigemodus)));
		}

		/// <summary>
		/// Gets Value by Value
		/// </summary>
        public static PlanGroundAnzeigemodus GetByID ( int val )
		{
			return (PlanGroundAnzeigemodus)EnumWrapper.GetByID(typeof(PlanGroundAnzeigemodus), val);
		}
	}
}
