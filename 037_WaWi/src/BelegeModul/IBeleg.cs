/*
 * Declares the contract for a lockable document stored as a database row that can produce a
 * Bewegungsobjekt through ILagerbewegung. It holds its lines in Positionen and ArtikelPositionen,
 * finds article lines by ID, and exposes totals, per-Steuerschlüssel decimal arrays and
 * BelegStatistik values next to the NeuBerechnen and GesamtWerteAktualisieren calls. Amount
 * conversions such as WertAnzeigen, WertEingeben and the paired *_zu_* methods take decimal-place
 * counts and Währung arguments. Transfer from a source document uses InitBelegÜberführung with
 * ArtikelPositionsÜberführung and TextPositionsÜberführung, and MaxÜberführungsmenge and
 * MaxRückführungsmenge return a decimal for a given line.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Collections;
using WindowsControlLibrary.Änderungsverfolgung;
using WährungsModul;

namespace BelegeModul
{
	public interface IBeleg : ILockableDatensatz, IDatensatz, IDatabaseRow, LagerModul.ILagerbewegung
	{
		int NksPreise { get; }
		WindowsControlLibrary.Änderungsverfolgung.History History { get; }
		bool FakturawerteGeschützt { get; }
		bool Barzahlung { get; set; }
		int AngebotsStatusID { get; set; }
		WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Gesamtgewicht { get; set; }
		bool AnschriftÄnderungsDialogAktiv { get; set; }
		IList TempRohstoffpreiseList { get; }
		void NeueLieferfristBerechnen();
		WährungsModul.Währung AnzeigeWährung { get; }
		/// <summary>
		/// Of these four overloads, anzNKS and währung are each optional, so the shorter forms
		/// leave those choices to the implementation.
		/// </summary>
		decimal WertAnzeigen(decimal wert);
		decimal WertAnzeigen(decimal wert, int anzNKS);
		decimal WertAnzeigen(decimal wert, WährungsModul.Währung währung);
		decimal WertAnzeigen(decimal wert, int anzNKS, WährungsModul.Währung währung);
		decimal WertAnzeigen2(decimal wert);
		decimal WertAnzeigen2(decimal wert, int anzNKS);
		/// <summary>
		/// The conversions are declared in pairs whose names swap the two sides, such as Wert_MW2BW
		/// with Wert_BW2MW and GUI_zu_MW with MW_zu_GUI. Each pair takes the same three parameters.
		/// </summary>
		decimal Wert_MW2BW(decimal wert, int anzNKS, WährungsModul.Währung währung);
		decimal Wert_BW2MW(decimal wert, int anzNKS, WährungsModul.Währung währung);
		decimal GUI_zu_MW(decimal wert, int anzNKS, WährungsModul.Währung währung);
		decimal MW_zu_GUI(decimal wert, int anzNKS, WährungsModul.Währung währung);
		decimal GUI_zu_BW(decimal wert, int anzNKS, WährungsModul.Währung währung);
		decimal BW_zu_GUI(decimal wert, int anzNKS, WährungsModul.Währung währung);
		/// <summary>
		/// This conversion runs one way only, with no counterpart declared, and its currency
		/// argument is named KatArtWährung.
		/// </summary>
		decimal KAW_zu_GUI(decimal wert, int anzNKS, WährungsModul.Währung KatArtWährung);
		decimal WertEingeben(decimal wert);
		decimal WertEingeben(decimal wert, int anzNKS);
		bool DruckInBelegwährung { get; }
		BelegeFormularBase BelegeForm { get; set; }
		int PositionsnummernSchrittweite { get; set; }
		/// <summary>
		/// Returns a bool and also fills istBezahlt and gezahlterBetrag. Because these are out
		/// parameters, they must be assigned on every path, including when the method returns
		/// false.
		/// </summary>
		bool ProformarechnungFinden(out bool istBezahlt, out decimal gezahlterBetrag);
		bool ProformarechnungFinden(out bool istBezahlt, out decimal gezahlterBetrag, int posID);
		decimal ProformarechnungBetrag { get; set; }
		IArtikelPosition GetArtikelPositionByID(int artikelPositionID);
		/// <summary>
		/// Unlike LeaveEditmode, this returns a bool, so callers can check its outcome. Each of the
		/// two methods takes its own hauptbelege flag.
		/// </summary>
		bool QueryEditmode(bool hauptbelegeSperren);
		void LeaveEditmode(bool hauptbelegeEntsperren);
		bool MarkiereHauptbelegAlsGesperrt(int hauptbelegID);
		IDictionary HauptBelege { get; }
		void NeuBerechnen();
		BasisArtikelPosition QueryHauptBelegPos(int bestellungID, int bestellungsPositionID);
		void LoadPositions();
		void SetGedruckt(bool gedruckt);
		GeschäftspartnerModul.Ansprechpartner Ansprechpartner { get; set; }
		bool Repariert { get; set; }
		bool Umgerechnet { get; set; }
		decimal Kurs { get; set; }
		ZephirDate KursDatum { get; set; }
		WährungsModul.Währung Währung { get; set; }
		bool IsFremdwährung { get; set; }
		int Chance { get; set; }
		bool IsDeleted { get; }
		/// <summary>
		/// The second overload adds ignorePPSconstraints. IsDeleted is get-only, so callers cannot
		/// set it through this interface.
		/// </summary>
		void Delete(bool bestandzurücksetzen);
		void Delete(bool bestandzurücksetzen, bool ignorePPSconstraints);
		void Load();
		decimal MaxÜberführungsmenge(IArtikelPosition pos);
		void FälligkeitsDatumBerechnen();
		Lieferanschrift GetDefaultLieferanschrift();
		ArtikelModul.ChargenVorgabe ChargenVorgabe { get; set; }
		ZephirDate AUbestätigtAm { get; set; }
		bool DruckAsAUBestätigung { get; set; }
		int ChargenAddon { get; set; }
		ArtikelModul.SerialVorgabe SerialVorgabe { get; set; }
		int SerialAddon { get; set; }
		decimal MaxRückführungsmenge(IArtikelPosition pos);
		/// <summary>
		/// Takes the source IBeleg plus a Geschäftspartner, while ArtikelPositionsÜberführung and
		/// TextPositionsÜberführung each handle a single source line.
		/// </summary>
		void InitBelegÜberführung(IBeleg quellBeleg, GeschäftspartnerModul.Geschäftspartner auftragKunde);
		IArtikelPosition ArtikelPositionsÜberführung(IArtikelPosition quellPos, decimal abrufmenge);
		/// <summary>
		/// Returns an IPosition rather than an ITextPosition, so callers must cast to reach the
		/// text members.
		/// </summary>
		IPosition TextPositionsÜberführung(ITextPosition quellPos);
		void BelegVerifizieren();
		BelegTyp[] VorgängerBelegTypen();
		Lieferanschrift GetLieferanschriftFromID(int lieferanschriftID);
		FiBuModul.Steuerschlüssel SteuerschlüsselTest(int stSchlID);
		FiBuModul.Steuerschlüssel TrySteuerschlüsselHinzufügen(int stSchlID, int variantenid);
		void KomplettPrüfung();
		bool IstFolgeBelegVon(IBeleg beleg);
		/// <summary>
		/// Takes a plain IList of positions and returns an array, while BelegStat_MW and
		/// BelegStat_BW expose two BelegStatistik values separately.
		/// </summary>
		BelegStatistik[] GesamtWerteAktualisieren(IList positionen);
		BelegStatistik BelegStat_MW { get; }
		BelegStatistik BelegStat_BW { get; }
		string GeschäftspartnerBez { get; }
		string FälligkeitsDatumBez { get; }
		string LieferantenAnsp { get; set; }
		PreisbasisEnum PreisbasisÜberführung { get; set; }
		int Lieferantennummer { get; }
		string LieferantenBez { get; }
		string LieferantenBez2 { get; }
		string LieferantenBez3 { get; }
		long BelegNummer { get; set; }
		string VolleNummer { get; }
		string BelegNummer2 { get; set; }
		WindowsControlLibrary.AnschriftControls.Anschrift Anschrift { get; }
		ZephirDate FälligkeitsDatum { get; set; }
		ZephirDate FälligkeitsDatum2 { get; set; }
		ZephirDate FälligkeitsDatumBestätigt { get; set; }
		ZephirDate BelegDatum { get; set; }
		string Notizen { get; set; }
		ZephirDate Geändert { get; }
		ZephirDate Erstellt { get; }
		BelegTyp BelegTyp { get; }
		TypSchlüssel TypSchlüssel { get; set; }
		WindowsControlLibrary.Belege.BruttoNetto BruttoNetto { get; set; }
		bool Ausgedruckt { get; set; }
		/// <summary>
		/// This is an int here, unlike the string Version on IArtikelPosition.
		/// RowLockerVersionChanged is a separate get-only flag.
		/// </summary>
		int Version { get; set; }
		bool RowLockerVersionChanged { get; }
		bool Geschützt { get; set; }
		bool Abgeschlossen { get; set; }
		bool Bezahlt { get; set; }
		bool Archiv { get; set; }
		Benutzerverwaltung.User Bearbeiter { get; set; }
		PersonalModul.Personal Betreuer { get; set; }
		PositionsCollection Positionen { get; }
		ArtikelPositionsCollection ArtikelPositionen { get; }
		int GeschäftspartnerID { get; }
		GeschäftspartnerModul.Geschäftspartner Geschäftspartner { get; set; }
		decimal Skontobetrag1 { get; }
		decimal Skontobetrag2 { get; }
		decimal Skontiert1 { get; }
		decimal Skontiert2 { get; }
		decimal SteuerBetrag { get; }
		decimal BruttoGesamtWert { get; }
		decimal NettoGesamtWert { get; }
		decimal Gesamtwert { get; }
		decimal BelegRabatt { get; set; }
		FiBuModul.Zahlungsbedingung Zahlungsbedingung { get; set; }
		string ZahlungsbedingungMatchcode { get; }
		Steuerschlüsselwrapper Steuerschlüssel { get; }
		decimal[] SteuerschlüsselGesamtWert { get; }
		decimal[] SteuerschlüsselGesamtWertNetto { get; }
		decimal[] SteuerschlüsselGesamtWertBrutto { get; }
		decimal[] SteuerschlüsselSteuerBetrag { get; }
		bool Bestätigt { get; set; }
		bool RechnungErhalten { get; set; }
		bool WareErhalten { get; set; }
		bool VorgangAbgeschlossen { get; set; }
		bool Verbucht { get; set; }
		ProjektModul.Projekt DefaultProjekt { get; set; }
		LagerModul.LagerPlatz DefaultLagerplatz { get; set; }
		FiBuModul.Kostenstelle DefaultKostenstelle { get; set; }
		FiBuModul.Kostenstelle DefaultKostenträger { get; set; }
		FiBuModul.Kostenstelle DefaultKostenstelle2 { get; set; }
		FiBuModul.Kostenstelle DefaultKostenträger2 { get; set; }
		FiBuModul.Kostenstelle DefaultKostenstelle3 { get; set; }
		FiBuModul.Kostenstelle DefaultKostenträger3 { get; set; }
		ProvisionsgruppenModul.Vertreter DefaultVertreter1 { get; set; }
		ProvisionsgruppenModul.Vertreter DefaultVertreter2 { get; set; }
		int DefaultVertreterAnteil2 { get; set; }
		bool KomplettLieferung { get; set; }
		bool DirektLieferung { get; set; }
		string ObjektBezeichnung { get; set; }
		/// <summary>
		/// The typ argument is a KonsistenzFehlerTyp. KonsistenzFehlerTypen returns that flags
		/// type, so it can hold several bits at once.
		/// </summary>
		void AddWarning(string s, KonsistenzFehlerTyp typ);
		void SynchronisiereLieferanschriften(LieferanschriftCollection lanschriften);
		string WarningMessage { get; }
		KonsistenzFehlerTyp KonsistenzFehlerTypen { get; }
		decimal RohGesamtWert { get; }
		decimal RohGesamtWertBrutto { get; }
		decimal RohGesamtWertNetto { get; }
		LieferanschriftCollection Lieferanschriften { get; set; }
		FiBuModul.Base.ZahlungsArt Zahlungsart { get; set; }
		string Fakturahinweis { get; set; }
		ArtikelDruckAnsicht DefaultArtikelDruckAnsicht { get; set; }
		ArtikelDruckAnsicht DefaultArtikelDruckAnsichtVorbeleg { get; set; }
		BelegDruckeinstellungen BelegDruckeinstellungen { get; set; }
		bool VertreterAbgerechnet { get; set; }
		int PreisListe { get; set; }
		decimal Rohgewinn { get; }
		decimal Marge { get; }
		decimal BereitsBezahlt { get; set; }
		bool DatevAusgelagert { get; set; }
		int DefaultLieferanschriftID { get; set; }
		/// <summary>
		/// Takes the index to insert at and returns the number as a string.
		/// </summary>
		string GetNewPosNumber(int einfügenBeiIndex);
		ZephirDate LetzteZahlung { get; set; }
	} // public interface IBeleg

	/// <summary>
	/// The three options have implicit values 0, 1 and 2, so a default-initialized field of this
	/// type holds NurIndex.
	/// </summary>
	public enum PosNummerierungsOptionen
	{
		NurIndex,
		NurNumerisch,
		Alle
	}

	/// <summary>
	/// This is the type of IBeleg.PreisbasisÜberführung. Katalogartikel is 0 and therefore the
	/// default, and Automatisch is 3.
	/// </summary>
	public enum PreisbasisEnum
	{
		Katalogartikel, Stammartikel, Selbstkostenpreis, Automatisch
	}

	/// <summary>
	/// It has the same member names and values (0 to 2) as ZeichnungsnummerBehandlung but is a
	/// distinct type, so a cast between the two maps by value.
	/// </summary>
	public enum SerialBehandlung
	{
		Keine, Ja, EingabeErzwingen
	}

	public enum ZeichnungsnummerBehandlung
	{
		Keine, Ja, EingabeErzwingen
	}

	/// <summary>
	/// These are bit flags: Fehlerfrei = 0 means no bit is set, and values combine by OR, so
	/// Rohgewinn | Anderes = 5. Test with (x &amp; Rundungsfehler) != 0, because
	/// HasFlag(Fehlerfrei) is true for every value.
	/// </summary>
	[Flags]
	public enum KonsistenzFehlerTyp
	{
		Fehlerfrei = 0,
		Rohgewinn = 1,
		Rundungsfehler = 2,
		Anderes = 4
	}
}
