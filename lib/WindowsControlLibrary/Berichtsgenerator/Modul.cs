using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Berichtsgenerator
{
	/// <summary>
	/// Der Bereich, zu dem eine Benutzerliste (ein Bericht des Berichtsgenerators) gehört.
	/// </summary>
	public class Modul : EnumWrapper
	{
		private Modul(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static Modul GetByID(int id)
		{
			return (Modul)EnumWrapper.GetByID(typeof(Modul), id);
		}

		public static Modul[] GetValues()
		{
			return (Modul[])EnumWrapper.GetValues(typeof(Modul));
		}

		public static readonly Modul Artikel = new Modul(1, "Artikel");
		public static readonly Modul Belege = new Modul(2, "Belege");
		public static readonly Modul Geschäftspartner = new Modul(3, "Geschäftspartner");
		public static readonly Modul Verkaufsbelege = new Modul(4, "Verkaufsbelege");
		public static readonly Modul Einkaufsbelege = new Modul(5, "Einkaufsbelege");
		public static readonly Modul Kunden = new Modul(6, "Kunden");
		public static readonly Modul Lieferanten = new Modul(7, "Lieferanten");
		public static readonly Modul Lieferantenkatalog = new Modul(8, "Lieferantenkatalog");
		public static readonly Modul GDPdUBelege = new Modul(9, "GDPdU Belege");
		public static readonly Modul GDPdUBuchungen = new Modul(10, "GDPdU Buchungen");
		public static readonly Modul Buchungen = new Modul(11, "Buchungen");
		public static readonly Modul Produktion = new Modul(12, "Produktion");
		public static readonly Modul Mehrfachkalkulation = new Modul(13, "Mehrfachkalkulation");
	}
}
