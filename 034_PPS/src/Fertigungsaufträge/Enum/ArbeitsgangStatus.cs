/*
 * Lists the status values of an operation (Arbeitsgang) as EnumWrapper instances with translated
 * labels. IDs 1 to 14 cover start, interruption, setup, time recording, scrap, rework, overtime
 * and completion reports. nurPositionen and nurZeiten use 1015 and 1016, well apart from that
 * range. Unlike FADruckOptionen, the constructor calls the two-argument base constructor with no
 * autoAdd flag. GetValues and GetByID forward to the base lookups for this type and cast the
 * result.
 */
using System;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace PPS.Fertigungsaufträge.Enum
{
	/// <summary>
	/// Summary description for ArbeitsgangStatus.
	/// </summary>
	public class ArbeitsgangStatus : EnumWrapper
	{
		/// <summary>
		/// IDs 1 to 14 are contiguous, and each label is passed through Sprachtools.Translate when
		/// the class is initialised.
		/// </summary>
		public static ArbeitsgangStatus Zurückgemeldet = new ArbeitsgangStatus(1, Sprachtools.Translate("Positionen zurückgemeldet"));
		public static ArbeitsgangStatus Unterbrochen = new ArbeitsgangStatus(2, Sprachtools.Translate("Bearbeitung unterbrochen"));
		public static ArbeitsgangStatus Fortgesetzt = new ArbeitsgangStatus(3, Sprachtools.Translate("Bearbeitung fortgesetzt"));
		public static ArbeitsgangStatus Nacharbeit = new ArbeitsgangStatus(4, Sprachtools.Translate("Nacharbeit gemeldet"));
		public static ArbeitsgangStatus Ausschuss = new ArbeitsgangStatus(5, Sprachtools.Translate("Ausschuss gemeldet"));
		public static ArbeitsgangStatus NichtBegonnen = new ArbeitsgangStatus(6, Sprachtools.Translate("Bearbeitung wurde noch nicht begonnen"));
		public static ArbeitsgangStatus Zeiterfassung = new ArbeitsgangStatus(7, Sprachtools.Translate("Zeiterfassung"));
		public static ArbeitsgangStatus BearbeitungBegonnen = new ArbeitsgangStatus(8, Sprachtools.Translate("Bearbeitung begonnen"));
		public static ArbeitsgangStatus BearbeitungBeendet = new ArbeitsgangStatus(9, Sprachtools.Translate("Bearbeitung beendet"));
		public static ArbeitsgangStatus Rüstbeginn = new ArbeitsgangStatus(10, Sprachtools.Translate("Rüstbeginn"));
		public static ArbeitsgangStatus Rüstende = new ArbeitsgangStatus(11, Sprachtools.Translate("Rüstende"));
		public static ArbeitsgangStatus Rüstzeit = new ArbeitsgangStatus(12, Sprachtools.Translate("Rüstzeiterfassung"));
		public static ArbeitsgangStatus Mehrarbeit = new ArbeitsgangStatus(13, Sprachtools.Translate("Mehrarbeit gemeldet"));
		public static ArbeitsgangStatus Fertiggestellt = new ArbeitsgangStatus(14, Sprachtools.Translate("Soll-Ist-Abgleich & AG fertiggestellt"));

		/// <summary>
		/// These two IDs sit at 1015 and 1016, outside the 1 to 14 range, so code that loops over
		/// the report statuses by ID range skips them.
		/// </summary>
		public static ArbeitsgangStatus nurPositionen = new ArbeitsgangStatus(1015, Sprachtools.Translate("nur Positionen"));
		public static ArbeitsgangStatus nurZeiten = new ArbeitsgangStatus(1016, Sprachtools.Translate("nur Zeiten"));

		/// <summary>
		/// Forwards value and label to the two-argument base constructor.
		/// </summary>
		public ArbeitsgangStatus(int val, string bez) 
			: base(val,bez)
		{
		}

	
		/// <summary>
		/// Hides the base GetValues and casts the returned array to ArbeitsgangStatus[].
		/// </summary>
		public new static ArbeitsgangStatus[] GetValues()
		{
			return (ArbeitsgangStatus[])EnumWrapper.GetValues(typeof(ArbeitsgangStatus));
		}

		/// <summary>
		/// Returns the base lookup result cast to ArbeitsgangStatus for the given ID.
		/// </summary>
		public static new ArbeitsgangStatus GetByID(int val)
		{	
			return (ArbeitsgangStatus)EnumWrapper.GetByID(typeof(ArbeitsgangStatus), val);			
		}
	}
}
