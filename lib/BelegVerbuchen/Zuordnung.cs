using System;
using System.Collections.Generic;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;

namespace BelegVerbuchen
{
	/// <summary>
	/// Eine Gruppe von Belegpositionen, die auf dasselbe Konto mit demselben Steuerschlüssel,
	/// derselben Kostenstelle und demselben Kostenträger gebucht werden (BelegBuchung.ArtikelzuBuchungListe).
	/// </summary>
	public class Zuordnung
	{
		private decimal nettoWert;
		private decimal steuerBetrag;
		private decimal qstWert;

		/// <summary>Legt die Gruppe mit ihrer ersten Position an; ohne eigenes Konto gilt das
		/// Kosten- (Einkauf) bzw. Erlöskonto (Verkauf) des Steuerschlüssels.</summary>
		public Zuordnung(IArtikelPosition Artikel)
		{
			this.Steuerschlüssel = Artikel.Steuerschlüssel;
			this.Kostenstelle = Artikel.Kostenstelle;
			this.Kostenträger = Artikel.Kostenträger;
			this.FiBuKonto = Artikel.FiBuKonto;
			if (this.FiBuKonto == null && this.Steuerschlüssel != null)
			{
				this.FiBuKonto = Artikel.Beleg != null && BelegTypen.IsEinkaufbeleg(Artikel.Beleg.BelegTyp)
					? this.Steuerschlüssel.Kostenkonto
					: this.Steuerschlüssel.Erlöskonto;
			}
			this.ArtikelListe.Add(Artikel);
			this.Add_THIS(Artikel);
		}

		public List<IArtikelPosition> ArtikelListe { get; } = new List<IArtikelPosition>();
		public IKontoInterface FiBuKonto { get; set; }
		public Steuerschlüssel Steuerschlüssel { get; set; }
		public Kostenstelle Kostenstelle { get; set; }
		public Kostenstelle Kostenträger { get; set; }

		public decimal GesamtNettoWert { get; private set; }
		public decimal SteuerBetrag { get; private set; }
		public decimal GesamtBruttoWert { get; private set; }
		public decimal GesamtQStWert { get; private set; }

		/// <summary>Zählt die Werte einer Position zur Gruppe.</summary>
		public void Add_THIS(IArtikelPosition Artikel)
		{
			this.nettoWert += Artikel.GesamtPreisNetto;
			this.steuerBetrag += Artikel.GesamtPreisBrutto - Artikel.GesamtPreisNetto;
			this.qstWert += Artikel.QStGesamtBetrag;
		}

		/// <summary>Setzt die Gesamtwerte der Gruppe (auf 2 Stellen gerundet).</summary>
		public void GesamtwerteBerechnen()
		{
			this.GesamtNettoWert = Math.Round(this.nettoWert, 2);
			this.SteuerBetrag = Math.Round(this.steuerBetrag, 2);
			this.GesamtBruttoWert = this.GesamtNettoWert + this.SteuerBetrag;
			this.GesamtQStWert = Math.Round(this.qstWert, 2);
		}
	}
}
