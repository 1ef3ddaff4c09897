/*
 * Declares the contract for PPS user controls that show article and technology data, and adds the
 * content-change and protection behaviour of its two base interfaces. Hosts pass base articles in
 * to load, create or update technology data, and implementations report back through three events.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ArtikelModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace WindowsControlLibrary.SpecialControls {
	/// <summary>
	/// Das Interface der PPS-Usercontrols, die Artikel- und Technologiedaten anzeigen.
	/// </summary>
	public interface IPPSControl: IContentchangeableControl, IProtectableControl {
		
		string GetDateLastKalk(Artikel artikel);
		void LadenProdArtDaten(BasisArtikel basisartikel);
		bool TechnologieAnlegen(BasisArtikel basisartikel);
		void UpdateTechnologieKopfdaten(BasisArtikel basisartikel);
		void LadenMitTaste(BasisArtikel basisartikel);
		void FocusTechForm();
		bool KurztextAutomatischÜbernehmen { get; }
		void AgDatenInLangtext();
		void UpdateTechnologieKurztext(BasisArtikel basisartikel, MehrsprachenText mehrsprachenText, bool append);
		void DurchlaufzeitErmitteln(BasisArtikel basisartikel);
		/// <summary>
		/// Uebermittelt Referenz auf Artikelformular an das PPSControl.
		/// </summary>
		System.Windows.Forms.Form ArtikelFormular {set;}
		event EventHandler LangbeschreibungGeändert;
		/// <summary>
		/// Because this uses CancelEventHandler, a subscriber can set Cancel on the CancelEventArgs
		/// to ask that opening be stopped.
		/// </summary>
		event System.ComponentModel.CancelEventHandler TechnologieÖffnen;
		event EventHandler TechnologieFormGeschlossen;
	}
}
