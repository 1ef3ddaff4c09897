/*
 * Defines the four ways a bulk recalculation may apply a calculation schema, as closed EnumWrapper
 * values with IDs 1 to 4. It also defines Ergebnis, a plain row that holds one article's ID, name,
 * schema text and old and new EKP, as produced by the preview.
 */
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace ArtikelModul.Kalkulation
{
	public class KalkulationsSchemaAnwendung : EnumWrapper
	{
		private KalkulationsSchemaAnwendung(int id, string bez) : base(id, bez)
		{ }

		public static KalkulationsSchemaAnwendung GetByID(int val)
		{
			return (KalkulationsSchemaAnwendung)GetByID(typeof(KalkulationsSchemaAnwendung), val);
		}

		public static KalkulationsSchemaAnwendung[] GetValues()
		{
			return (KalkulationsSchemaAnwendung[])GetValues(typeof(KalkulationsSchemaAnwendung));
		}

		public static readonly KalkulationsSchemaAnwendung NichtAnwenden = new KalkulationsSchemaAnwendung(1, "Keine Neukalkulation");
		public static readonly KalkulationsSchemaAnwendung ImmerVorgabe = new KalkulationsSchemaAnwendung(2, "Immer Vorgabekalkulationsschema");
		public static readonly KalkulationsSchemaAnwendung ImmerEigenes = new KalkulationsSchemaAnwendung(3, "Kalkulationsschema des Artikels wenn vorhanden, sonst nicht kalkulieren");
		public static readonly KalkulationsSchemaAnwendung NurVorgabeWennKeinEigenes = new KalkulationsSchemaAnwendung(4, "Kalkulationsschema des Artikels wenn vorhanden, sonst Vorgabe");
	}

	public class Ergebnis
	{
		/// <summary>
		/// This is either a variant ID or a supplier catalog entry ID, depending on which preview
		/// branch built the row.
		/// </summary>
		public int ArtikelID;
		public string ArtikelBezeichnung;
		/// <summary>
		/// Holds the name of the last schema used or, for unsupported EKP schemas, a warning text;
		/// it is empty for catalog rows.
		/// </summary>
		public string Kalkulationsschema;
		public decimal OldEkp;
		public decimal NewEkp;

		public Ergebnis()
		{ }

	}
}
