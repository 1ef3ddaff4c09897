using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.KategorienControls
{
	/// <summary>
	/// Die Kategorienbäume der Tabelle kategorien. Die ID ist die KategorienID des Wurzelknotens (root) des Baums;
	/// None steht für "kein bestimmter Baum".
	/// </summary>
	public class KategorienTyp : EnumWrapper
	{
		private KategorienTyp(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static KategorienTyp GetByID(int id)
		{
			return (KategorienTyp)EnumWrapper.GetByID(typeof(KategorienTyp), id);
		}

		public static KategorienTyp[] GetValues()
		{
			return (KategorienTyp[])EnumWrapper.GetValues(typeof(KategorienTyp));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator KategorienTyp(int id)
		{
			return GetByID(id);
		}

		/// <summary>Die ID (die KategorienID des Wurzelknotens), wie sie in der Datenbank steht; null gilt als None (0).</summary>
		public static explicit operator int(KategorienTyp typ)
		{
			return ReferenceEquals(typ, null) ? 0 : typ.ID;
		}

		public static readonly KategorienTyp None = new KategorienTyp(0, "");
		public static readonly KategorienTyp ArtikelKategorien = new KategorienTyp(1, "Artikelkategorien");
		public static readonly KategorienTyp KundenKategorien = new KategorienTyp(2, "Kundenkategorien");
		public static readonly KategorienTyp LieferantenKategorien = new KategorienTyp(3, "Lieferantenkategorien");
		public static readonly KategorienTyp WarenKategorien = new KategorienTyp(4, "Warenkategorien");
		public static readonly KategorienTyp PersonalKategorien = new KategorienTyp(5, "Personalkategorien");
		public static readonly KategorienTyp StuecklistenKategorien = new KategorienTyp(6, "Stücklistenkategorien");
		public static readonly KategorienTyp AufgabenKategorien = new KategorienTyp(7, "Aufgabenkategorien");
		public static readonly KategorienTyp TourKategorien = new KategorienTyp(8, "Tourkategorien");
		public static readonly KategorienTyp InteressentenKategorien = new KategorienTyp(9, "Interessentenkategorien");
		public static readonly KategorienTyp AdressKategorien = new KategorienTyp(10, "Adresskategorien");
	}
}
