using System;
using System.Collections;
using System.Collections.Generic;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Eine Technologie(-kopie), die eine andere als Baugruppe verwendet: Technologie.GetVerwandeBaugruppen
	/// verfolgt von ihr aus die Einbettungen nach oben und schreibt dabei den Pfad mit.
	/// </summary>
	public class BaugruppenTechnologieEntry
	{
		/// <summary>
		/// Sortiert nach der zuletzt erreichten einbettenden Technologie (so liest die Suche die Zeilen).
		/// </summary>
		public static readonly EntryComparer ComparerEinbettendeTechnologie = new EntryComparer(true);

		/// <summary>
		/// Sortiert das Ergebnis nach der verwendeten Technologie.
		/// </summary>
		public static readonly EntryComparer Comparer = new EntryComparer(false);

		/// <summary>
		/// Vergleicht zwei Einträge (für List&lt;T&gt;.Sort und ArrayList.Sort).
		/// </summary>
		public class EntryComparer : IComparer<BaugruppenTechnologieEntry>, IComparer
		{
			private readonly bool nachEinbettenderTechnologie;

			internal EntryComparer(bool nachEinbettenderTechnologie)
			{
				this.nachEinbettenderTechnologie = nachEinbettenderTechnologie;
			}

			public int Compare(BaugruppenTechnologieEntry a, BaugruppenTechnologieEntry b)
			{
				return nachEinbettenderTechnologie
					? a.LetzteEinbettendeTechnologie.CompareTo(b.LetzteEinbettendeTechnologie)
					: a.TechnologieID.CompareTo(b.TechnologieID);
			}

			public int Compare(object a, object b)
			{
				return Compare((BaugruppenTechnologieEntry)a, (BaugruppenTechnologieEntry)b);
			}
		}

		public BaugruppenTechnologieEntry(int TechnologieID, DateTime GeändertAm)
		{
			this.TechnologieID = TechnologieID;
			this.GeändertAm = GeändertAm;
			// die Suche beginnt bei der Technologie selbst
			this.LetzteEinbettendeTechnologie = TechnologieID;
			this.Pfad = string.Empty;
		}

		public int TechnologieID { get; private set; }
		public DateTime GeändertAm { get; private set; }
		public int LetzteEinbettendeTechnologie { get; set; }
		public string Pfad { get; set; }
		/// <summary>
		/// Freies Anhängsel des Aufrufers (z.B. die Listenzeile, die der Eintrag füllt).
		/// </summary>
		public object Tag { get; set; }
	}
}
