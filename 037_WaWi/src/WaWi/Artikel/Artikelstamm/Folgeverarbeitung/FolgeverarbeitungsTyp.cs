using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung {
	/// <summary>
	/// Typ des FolgeverarbeitungsObjekts.
	/// </summary>
	public class FolgeverarbeitungsTyp : EnumWrapper {
		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="bez">Bezeichnung</param>
		private FolgeverarbeitungsTyp(int id, string bez)
			: base(id, bez) {
		}

		/// <summary>
		/// Erstellen des FolgeverarbeitungsTyps unter der angegebenen ID.
		/// </summary>
		/// <param name="val">ID</param>
		/// <returns>FolgeverarbeitungsTyp-Objekt</returns>
		public static FolgeverarbeitungsTyp GetByID(int val) {
			// The cast depends on the base lookup returning an instance created by this class, so
			// IDs should match one of the fields below.
			return (FolgeverarbeitungsTyp)GetByID(typeof(FolgeverarbeitungsTyp), val);
		}

		/// <summary>
		/// Erstellen eines Arrays aller verfügbarer FolgeverarbeitungsTypen.
		/// </summary>
		/// <returns>Array der FolgeverarbeitungsTypen</returns>
		public new static FolgeverarbeitungsTyp[] GetValues() {
			// This hides the base GetValues with a version typed to this class, so callers need no
			// cast.
			return (FolgeverarbeitungsTyp[])GetValues(typeof(FolgeverarbeitungsTyp));
		}

		/// <summary>
		/// Unbekannter Typ.
		/// </summary>
		public static readonly FolgeverarbeitungsTyp Unbekannt = new FolgeverarbeitungsTyp(0, Sprachtools.Translate("Unbekannt"));
		/// <summary>
		/// Folgeartikel Typ.
		/// </summary>
		public static readonly FolgeverarbeitungsTyp FolgeArtikel = new FolgeverarbeitungsTyp(1, Sprachtools.Translate("Folgeartikel"));
		/// <summary>
		/// Alternativartikel Typ.
		/// </summary>
		public static readonly FolgeverarbeitungsTyp AlternativArtikel = new FolgeverarbeitungsTyp(2, Sprachtools.Translate("Alternativartikel"));
		/// <summary>
		/// Rohstoffaufpreis Typ.
		/// </summary>
		public static readonly FolgeverarbeitungsTyp Rohstoffaufpreis = new FolgeverarbeitungsTyp(3, Sprachtools.Translate("Rohstoffaufpreis"));
		/// <summary>
		/// Packplan Typ.
		/// </summary>
		public static readonly FolgeverarbeitungsTyp Packplan = new FolgeverarbeitungsTyp(6, Sprachtools.Translate("Packplan"));
		/// <summary>
		/// Gebindeträger Typ.
		/// </summary>
		public static readonly FolgeverarbeitungsTyp Gebindeträger = new FolgeverarbeitungsTyp(7, Sprachtools.Translate("Gebindeträger"));
	}
}
