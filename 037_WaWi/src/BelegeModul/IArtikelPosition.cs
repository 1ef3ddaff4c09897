/*
 * Declares the contract for an article position of an IBeleg. It merges IPosition, IDatabaseRow
 * and ILagerplanung, and adds quantities, prices, unit factors, FiBuModul and LagerModul
 * references, serial, batch and drawing-number handling, and links to predecessor and follow-up
 * positions. Derived amounts such as GesamtPreis, Rohertrag and Marge are get-only, while inputs
 * like Menge, EinzelPreis and Rabatt can be set. Stock work goes through Lagerplanen from
 * ILagerplanung together with Lagerplanung_buchen and RefreshLagerplanungen. IBeleg hands these
 * objects out through GetArtikelPositionByID and ArtikelPositionsÜberführung.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Stammdaten;

namespace BelegeModul
{
	/// <summary>
	/// IDatabaseRow already comes in through IPosition, so listing it again adds no members, and an
	/// implementer provides a single set.
	/// </summary>
	public interface IArtikelPosition : IPosition, DatabaseLibrary.IDatabaseRow, LagerModul.ILagerplanung
	{
		bool PositionsCache { get; set; }
		/// <summary>
		/// The property is get-only, so callers can change the list's contents but cannot replace
		/// the list.
		/// </summary>
		List<LagerModul.ArtikelObjekt> listPositionsCache { get; }

		string Zeichnungsnummer { get; set; }
		/// <summary>
		/// This is a string here, whereas IBeleg.Version is an int.
		/// </summary>
		string Version { get; set; }

		GeschäftspartnerModul.Geschäftspartner ZugeordneterGeschäftspartner { get; set; }

		void Reload();
		void RefreshLagerplanungen();
		void DemandTeilabrufMenge(decimal abrufmenge);
		bool TeilabrufZulässig { get; }
		bool Vorgangabgeschlossen();

		AlternativPosition AlternativPosition { get; set; }
		/// <summary>
		/// Returns another IArtikelPosition, so a caller can follow predecessors one step at a
		/// time, while GetVorgängerPositionID exposes two related IDs through out parameters.
		/// </summary>
		IArtikelPosition VorgängerPosition { get; }
		string[] VorgängerBelegPosInfo();
		/// <summary>
		/// The result is a two-dimensional string array, and this contract does not fix what its
		/// rows and columns hold.
		/// </summary>
		string[,] FolgeBelegPosInfo(int einkaufsArtikelPositionsID, BelegTyp bTyp);

		DatabaseLibrary.Base.IDatensatz LagerführungsDatensatz { get; }

		/// <summary>
		/// This is the three-flag overload. The parameterless Delete inherited from IPosition is
		/// still part of the contract, so implementations must provide both.
		/// </summary>
		void Delete(bool bestandzurücksetzen, bool deletingBeleg, bool ignorePPScontraints);
		int[] ConstraintFeAuftragBelegZuordnungIDs();
		void BelegAbhängigeWerteLaden(IBeleg beleg);
		/// <summary>
		/// Every implementation must assign both out values on every return path.
		/// </summary>
		void GetVorgängerPositionID(out int hauptBelegPositionID, out int folgeBelegPositionID);

		SerialBehandlung SerialBehandlung { get; }
		ChargenBehandlung ChargenBehandlung { get; }
		ZeichnungsnummerBehandlung ZeichnungsnummerBehandlung { get; }
		bool Skontierbar { get; set; }
		bool Provisionierbar { get; set; }

		/// <summary>
		/// All four overloads take a LieferbarkeitsTyp and return a decimal. The others add the
		/// benötigt amount, the two bool flags, or both.
		/// </summary>
		decimal GetMaxLieferMenge(LieferbarkeitsTyp typ);

		decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, decimal benötigt);

		decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, bool warnungenAnzeigen, bool negativZulässigeAlsLieferbarAnzeigen);
		decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, bool warnungenAnzeigen, bool negativZulässigeAlsLieferbarAnzeigen, decimal benötigt);

		void Lagerplanung_buchen(bool Planung);

		bool Direktlieferung { get; set; }
		bool PositionReservieren { get; set; }
		int DirektlieferungsAuftragsPositionID { get; set; }

		decimal ZuÜberführendeSeriennummern { get; }
		bool EinlagerungErzeugen { get; }
		bool RüstscheinErzeugen { get; }
		bool LebenslaufErzeugen { get; set; }
		ArtikelModul.SerienNrVerw SerienNrVerw { get; }
		/// <summary>
		/// Unlike SerienNrVerw, this variant also has a setter. ChargenNrVerw and
		/// ChargenNrVerwOhneArtikelLaden split the same way.
		/// </summary>
		ArtikelModul.SerienNrVerw SerienNrVerwOhneArtikelLaden { get; set; }
		ArtikelModul.ChargenNrVerw ChargenNrVerw { get; }
		ArtikelModul.ChargenNrVerw ChargenNrVerwOhneArtikelLaden { get; set; }
		ArtikelModul.ZeichnungsNrVerw ZeichnungsNrVerw { get; }
		bool Bestandsführung { get; }

		#region Read-Only Properties
		/// <summary>
		/// Several members in this region also declare setters, such as BelegPositionsNummer and
		/// VDAverwSchl, so the region label is not a rule.
		/// </summary>
		int BelegID { get; }
		bool BelegGeladen { get; }
		string BelegPositionsNummer { get; set; }
		string BelegPositionsNummerAlternativ { get; set; }
		string BelegPositionsNummerAngezeigt { get; }
		string KundenPositionsNummer { get; set; }
		string ZeichenKunde { get; set; }

		string QuellBelegIdOhneQuellbeleg { get; set; }
		string LagerKunde { get; set; }
		VDA.VDAverwendungsschlüssel VDAverwSchl { get; set; }
		IArtikelPosition BestellungsPosition { get; }
		/// <summary>
		/// ZephirReadOnlyCollection declares no add or remove members, so the objects can only be
		/// read by index, validated and saved through it.
		/// </summary>
		ZephirReadOnlyCollection EinzelObjekte { get; }
		#endregion


		#region read/write Properties
		string ArtikelNummer { get; set; }
		string ArtikelNummer2 { get; set; }
		string Bestellnummer { get; set; }
		string Bezeichnung1 { get; set; }
		string Bezeichnung2 { get; set; }
		string Notizen { get; set; }
		string LangText { get; set; }
		string KurzText { get; set; }
		string Einheit { get; set; }
		decimal Menge { get; set; }
		decimal FaktorEinheitZuVKZurAnzeige { get; }
		decimal FaktorEinheitZuVKZurBerechnung { get; }
		bool bFaktorVkZuEk { get; set; }

		decimal MaxMenge { get; set; }
		decimal AbgerufeneMenge { get; set; }
		decimal AbschlagsMenge { get; set; }

		decimal PosMengeImHB { get; set; }
		decimal InRechnung { get; set; }
		decimal RetoureMenge { get; set; }

		decimal EinzelPreis { get; set; }
		decimal EinzelPreisInEinkaufsEinheit { get; }
		/// <summary>
		/// This contract gives GesamtPreis and its Brutto and Netto variants no setter.
		/// </summary>
		decimal GesamtPreis { get; }
		decimal EinzelPreisBrutto { get; }
		decimal GesamtPreisBrutto { get; }
		decimal EinzelPreisNetto { get; }
		decimal GesamtPreisNetto { get; }
		decimal Rabatt { get; set; }

		ProjektModul.Projekt Projekt { get; set; }

		FiBuModul.Kostenstelle Kostenstelle { get; set; }
		FiBuModul.Kostenstelle Kostenträger { get; set; }

		FiBuModul.Steuerschlüssel Steuerschlüssel { get; set; }
		FiBuModul.Base.IKontoInterface FiBuKonto { get; set; }

		LagerModul.LagerPlatz ZielLager { get; set; }
		DatabaseLibrary.ZephirDate FälligkeitsDatum { get; set; }
		DatabaseLibrary.ZephirDate FälligkeitsDatum2 { get; set; }
		DatabaseLibrary.ZephirDate bestFälligkeitsDatum { get; set; }
		DatabaseLibrary.ZephirDate MappedLieferfrist { get; set; }

		bool HatFolgeposition { get; }
		Lieferanschrift Lieferanschrift { get; set; }

		bool Lagerbebucht { get; }


		WaWi.Artikel.Artikelstamm.Artikel Artikel { get; set; }
		int FremdleistungFlag { get; set; }
		StücklistenModul.Stückliste Stückliste { get; set; }
		LieferantenkatalogModul.Lieferantenkatalog Lieferantenartikel { get; set; }
		int LieferantenartikelID { get; }
		int ArtikelID { get; }

		int TeilsummenZugehörigkeit { get; set; }

		ExportType StücklistenImportType { get; set; }
		int StücklistenImportObjekte { get; set; }

		ProvisionsgruppenModul.Vertreter Vertreter1 { get; set; }
		ProvisionsgruppenModul.Vertreter Vertreter2 { get; set; }
		int VertreterAnteil2 { get; set; }
		decimal EKP { get; set; }

		/// <summary>
		/// This property is set-only, so the written factor cannot be read back through this
		/// interface. Callers read the separate ZurAnzeige and ZurBerechnung getters instead.
		/// </summary>
		decimal EinheitUmrechnungsFaktor { set; }
		decimal EinheitUmrechnungsFaktorZurAnzeige { get; }
		decimal EinheitUmrechnungsFaktorZurBerechnung { get; }
		bool bEkVkEinheitenUnterschiedlich { get; }
		bool bVerkaufseinheitAusgewählt { get; }
		bool bLieferantenartikelMitBasisartikelVerkauf { get; }
		decimal PreisProMenge { get; set; }
		decimal Rohertrag { get; }
		decimal Marge { get; }

		bool Markiert { get; set; }

		#endregion

		void SaveKurzText();
		void SaveLangText();
		decimal GetMaximaleObjektMengeUmrechnung();

		LagerModul.LagerPlatz Ausgangslager { get; set; }
	} // public interface IArtikelPosition
} // namespace BelegeModul
