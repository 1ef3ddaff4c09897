/*
 * Declares two contracts for a production order position: a full one with quantities, times, links
 * to the preceding work step and methods for recording, and a light one that holds only data and
 * IDs.
 */
using System.Collections;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Enumerations;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;
using PPS.Planung.Technologien.PositionenUndCollections;

namespace PPS.Fertigungsaufträge
{
	public interface IFertigungsauftragPosition
	{	
		string Bezeichnung {get; set;}
		ArrayList UnterPositionen {get; set;}
		WertEinheit IstMenge{get; set;}
		WertEinheit SollMenge{get; set;}
		/// <summary>
		/// Read-only, because the value is taken from the preceding work step, not set directly.
		/// </summary>
		WertEinheit SollMengeLautVorhergehendemAG{get;}
		WertEinheit SollMengeOhneGeplantenAusschuss{get; set;}
		WertEinheit Ausschuss{get; set;}
		WertEinheit Nacharbeit{get; set;}
		WertEinheit Mehrarbeit{get; set;}
		WertEinheit IstZeit{get; set;}
		WertEinheit SollZeit{get; set;}
		WertEinheit IstZeitMaschine {get; set;}
		WertEinheit SollZeitMaschine {get; set;}
		WertEinheit RüstzeitIst{get; set;}
		WertEinheit RüstzeitSoll{get; set;}
		WertEinheit MengeFF {get; set;}
		FertigungsauftragPosition VorgängerArbeitsgangFAP {get;}
		TechnologiePosition TechPosition {get;}
		int AusschussgrundID {get; set;}

		void SetModified();
		/// <summary>
		/// The rüst flag marks the logged time as setup time rather than working time.
		/// </summary>
		void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft, Maschine maschine, bool rüst);
		void MengenMelden(WertEinheit zurückgemeldet, WertEinheit ausschuss, WertEinheit mehrmenge, WertEinheit nacharbeit, Arbeitskraft arbeitskraft, Maschine maschine, bool terminal);
		/// <summary>
		/// This overload also takes the agID of the work step the report belongs to.
		/// </summary>
		void MengenMelden(WertEinheit zurückgemeldet, WertEinheit ausschuss, WertEinheit mehrmenge, WertEinheit nacharbeit, Arbeitskraft arbeitskraft, Maschine maschine, int agID, bool terminal);
	}

	/// <summary>
	/// Unlike the full interface, TechPosition can be set here, and Typ and the ID fields are
	/// added; there are no methods.
	/// </summary>
	public interface IFertigungsauftragPositionLight 
	{
		string Bezeichnung {get; set;}
		ArrayList UnterPositionen {get; set;}
		WertEinheit IstMenge{get; set;}
		WertEinheit SollMenge{get; set;}
		WertEinheit Ausschuss{get; set;}
		WertEinheit Nacharbeit{get; set;}
		WertEinheit Mehrarbeit{get; set;}
		WertEinheit IstZeit{get; set;}
		WertEinheit SollZeit{get; set;}
		WertEinheit IstZeitMaschine {get; set;}
		WertEinheit SollZeitMaschine {get; set;}
		WertEinheit RüstzeitIst{get; set;}
		WertEinheit RüstzeitSoll{get; set;}
		WertEinheit MengeFF {get; set;}
		TechnologiePosition TechPosition {get; set;}
		WindowsControlLibrary.Interfaces.FAPositionsTyp Typ {get; set;}
		
		string PositionsNummer {get;set;}
		int TechPosID {get;set;}
		int KomponentenID {get;set;}
		int TechPosMatZuordnungID {get;set;}
		int ID{get;set;}
	}
}
