/*
 * Defines print options for production orders as bit flags on an EnumWrapper base, each with a
 * translated label. Every named option is a distinct single bit from 0x01 to 0x80000, so options
 * can be combined as an int with bitwise OR. The implicit conversion to int yields the ID, or 0
 * for null. The implicit conversion from int wraps any value, including a combination, in a new
 * instance labelled "combined" and built with autoAdd false. The named options instead use the
 * constructor that passes true. GetByID and GetValues forward to the base lookups for this type
 * and cast the result.
 */
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace PPS.Fertigungsaufträge.Druckoptionen
{
	/// <summary>
	/// Summary description for FADruckOptionen.
	/// </summary>
	public class FADruckOptionen : EnumWrapper
	{
		/// <summary>
		/// Each value is a separate power of two, so flags combine without overlap: FALangtext |
		/// Bemerkungen gives 0x03, and adding AGLangtext gives 0x23.
		/// </summary>
		public static readonly FADruckOptionen
			FALangtext = new FADruckOptionen(0x01,Sprachtools.Translate("FA-Langtext")),
			Bemerkungen = new FADruckOptionen(0x02,Sprachtools.Translate("Bemerkungen")),
			TechKurztext = new FADruckOptionen(0x04,Sprachtools.Translate("Tech-Kurztext")),
			Eingelagert = new FADruckOptionen(0x08,Sprachtools.Translate("Eingelagert")),

			Arbeitsgang = new FADruckOptionen(0x10, Sprachtools.Translate("Arbeitsgang")),
			AGLangtext = new FADruckOptionen(0x20, Sprachtools.Translate("AG-Langtext")),
			AGKurztext = new FADruckOptionen(0x40, Sprachtools.Translate("AG-Kurztext")),
			AGTA = new FADruckOptionen(0x80, Sprachtools.Translate("AG-TS")),
			AGTS = new FADruckOptionen(0x100, Sprachtools.Translate("AG-TP")),

			BDEHistorie = new FADruckOptionen(0x200, Sprachtools.Translate("BDE-Historie")),
			BDESoll = new FADruckOptionen(0x400, Sprachtools.Translate("BDE-Sollmenge")),
			BDEIst = new FADruckOptionen(0x800, Sprachtools.Translate("BDE-Istmenge")),
			BDEDiff = new FADruckOptionen(0x1000, Sprachtools.Translate("BDE-Differenz")),
			BDEAuss = new FADruckOptionen(0x2000, Sprachtools.Translate("BDE-Ausschuss")),
			BDEMehr = new FADruckOptionen(0x4000, Sprachtools.Translate("BDE-Mehrarbeit")),
			BDENach = new FADruckOptionen(0x8000, Sprachtools.Translate("BDE-Nacharbeit")),

			AGgelöscht = new FADruckOptionen(0x10000, Sprachtools.Translate("gelöschter AG")),

			FLLohnschein = new FADruckOptionen(0x20000, Sprachtools.Translate("FL in Lohnschein")),
			FLPDLSnachWB = new FADruckOptionen(0x40000, Sprachtools.Translate("FL in PDLS nach WB")),
			KundenLieferAdresse = new FADruckOptionen(0x80000, Sprachtools.Translate("Lieferadresse"));

		/// <summary>
		/// Passes autoAdd true to the base, as every named option above does.
		/// </summary>
		public FADruckOptionen(int ID, string bezeichnung) : base(ID, bezeichnung, true)
		{
		}

		public FADruckOptionen(int ID, string bezeichnung, bool autoAdd) : base(ID, bezeichnung, autoAdd)
		{
		}

		/// <summary>
		/// Hides the base GetByID and casts its result, so the base lookup must return an
		/// FADruckOptionen for this type.
		/// </summary>
		public static new FADruckOptionen GetByID(int val)
		{	
			return (FADruckOptionen)EnumWrapper.GetByID(typeof(FADruckOptionen), val);			
		}

		public static new FADruckOptionen[] GetValues()
		{
			return (FADruckOptionen[])EnumWrapper.GetValues(typeof (FADruckOptionen));
		}

		/// <summary>
		/// Null converts to 0, which means no options are set.
		/// </summary>
		public static implicit operator int(FADruckOptionen tpo)
		{
			if (tpo != null)
				return tpo.ID;
			else
				return 0;
		}

		/// <summary>
		/// Each conversion creates a new object with autoAdd false, so (FADruckOptionen)0x03 yields
		/// a fresh "combined" instance rather than one of the named fields.
		/// </summary>
		public static implicit operator FADruckOptionen(int ID)
		{
			return new FADruckOptionen(ID, "combined", false);
 		}

	}
}
