using System;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using WaWi.Artikel.Gebindeverwaltung;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung {
	/// <summary>
	/// Abstrakte Klasse für alle Folgeverarbeitungsobjekte.
	/// </summary>
	public abstract class FolgeverarbeitungsObjekt {
		/// <summary>Datenbank ID.</summary>
		protected int id;
		/// <summary>
		/// Parent Artikel.
		/// </summary>
		protected Artikel parentArtikel;
		private FolgeverarbeitungsTyp typ;

		/// <summary>
		/// Speichern des FolgeverarbeitungsObjekts.
		/// </summary>
		public abstract void Save();

		/// <summary>
		/// Löschen des FolgeverarbeitungsObjekts.
		/// </summary>
		public abstract void Delete();

		/// <summary>
		/// Gets Endbezeichnung des FolgeverarbeitungsObjekts
		/// </summary>
		public abstract string Beschreibung { get; }

		/// <summary>
		/// Gets or sets Typ.
		/// </summary>
		public FolgeverarbeitungsTyp FolgeverarbeitungsTyp {
			get { return typ; }
			set { typ = value; }
		}

		/// <summary>Gets or sets der Parent Artikel.</summary>
		public Artikel ParentArtikel {
			get { return parentArtikel; }
			set { parentArtikel = value; }
		}

		/// <summary>
		/// Standardkonstruktor.
		/// </summary>
		public FolgeverarbeitungsObjekt() {

		}

		/// <summary>
		/// Konstruktor für den Datenbankload.
		/// </summary>
		/// <param name="ParentArtikel">Mutter Artikel</param>
		/// <param name="Typ">Folgeverarbeitungstyp</param>
		public FolgeverarbeitungsObjekt(Artikel ParentArtikel, FolgeverarbeitungsTyp Typ) {
			parentArtikel = ParentArtikel;
			typ = Typ;
		}

		/// <summary>
		/// Konstruktor für neue Objekte.
		/// </summary>
		/// <param name="ParentArtikel">Mutter Artikel</param>
		/// <param name="Typ">Folgeverarbeitungstyp</param>
		/// <param name="Id">Datenbank ID</param>
		public FolgeverarbeitungsObjekt(Artikel ParentArtikel, FolgeverarbeitungsTyp Typ, int Id)
			: this(ParentArtikel, Typ) {
			id = Id;
		}

		/// <summary>Gets or sets ID.</summary>
		public int ID {
			get { return id; }
			set { id = value; }
		}

		/// <summary>Gets boolean value indicating if new record.</summary>
		public bool IsNew {
			// DatensatzToolkit.IsValidID decides what counts as unsaved; objects made with the
			// two-argument constructor keep id at its default of 0.
			get { return !DatensatzToolkit.IsValidID(id); }
		}

		/// <summary>
		/// Erstellen von Gebindeträgern Objekten.
		/// </summary>
		/// <param name="artikel">Artikel, for which the Objects shall be loaded.</param>
		/// <returns>Array mit Objekten.</returns>
		public static FolgeverarbeitungsObjekt[] GetGebindeträger(Artikel artikel) {
			List<FolgeverarbeitungsObjekt> items = new List<FolgeverarbeitungsObjekt>();

			// The SQL is built by joining the article ID and the type ID into the text. Filtering
			// on one eTyp makes ORDER BY eTyp have no effect.
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM folgeartikel WHERE ArtikelID=" + artikel.ID.ToString() + " AND eTyp=" + FolgeverarbeitungsTyp.Gebindeträger.ID.ToString() + " ORDER BY eTyp")) {
				while (dr.Read()) {
					items.Add(new Gebindeträger(artikel, dr));
				}
			}
			return items.ToArray();
		}

		/// <summary>
		/// Erstellen der FolgeverarbeitungsObjekte.
		/// </summary>
		/// <param name="artikel">Artikel, for which the Objects shall be loaded.</param>
		/// <returns>Array mit Objekten.</returns>
		public static FolgeverarbeitungsObjekt[] GetFolgeverarbeitungsObjekte(Artikel artikel) {
			List<FolgeverarbeitungsObjekt> items = new List<FolgeverarbeitungsObjekt>();

			// Surcharges are matched on VariantenID, not ArtikelID, and use the same article ID.
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM rohstoffaufpreis WHERE VariantenID=" + artikel.ID.ToString())) {
				while (dr.Read()) {
					items.Add(new RohstoffZuschlag(artikel, dr));
				}
			}

			// Carriers (eTyp 7) are left out here and loaded only through GetGebindeträger, so the
			// list view adds them separately.
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM folgeartikel WHERE ArtikelID=" + artikel.ID.ToString() + " AND (eTyp=" + FolgeverarbeitungsTyp.FolgeArtikel.ID.ToString() + " OR eTyp=" + FolgeverarbeitungsTyp.AlternativArtikel.ID.ToString() + ") ORDER BY eTyp")) {
				while (dr.Read()) {
					// Within one ArtikelID query, eTyp picks the class: 2 gives Alternativartikel,
					// anything else is taken as Folgeartikel. Rows come in type order, so
					// follow-up articles (1) come before alternatives (2).
					if (FolgeverarbeitungsTyp.AlternativArtikel.ID == dr.GetInt32("eTyp")) {
						items.Add(new Alternativartikel(artikel, dr));
					} else {
						items.Add(new Folgeartikel(artikel, dr));
					}
				}
			}

			// Packing plans always follow the surcharges and folgeartikel rows in the returned
			// array.
			foreach (PackplanZuordnung plz in PackplanZuordnung.Load(artikel)) {
				items.Add(plz);
			}

			return items.ToArray();
		}
	} // End of class
}
