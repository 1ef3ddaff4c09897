using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPS.Fertigungsaufträge.Kalkulation;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Die Einträge der Menüs Funktionen, Planen, Drucken und Übernehmen (und die BDE-Korrektur), die der Designerteil
	/// nicht verbindet: sie öffnen die Dialoge und Drucke des Auftrags wie die Auftragsliste (FertigungsauftragFormular).
	/// </summary>
	public partial class FertigungsauftragEditForm
	{
		private void MenüVerbinden()
		{
			miNachkalkulation.Click += (s, e) => Zeigen(() => new NachKalkulationDialog(aktAuftrag, false));
			// Kalkulation starts the Nachkalkulation only where it has no sub-entries (Initialisieren adds them after this)
			miKalkulation.Click += (s, e) => { if (miKalkulation.DropDownItems.Count == 0) Zeigen(() => new NachKalkulationDialog(aktAuftrag, false)); };
			miTerminübersicht.Click += (s, e) => Ausführen(() => FertigungsauftragAktionen.Zeitübersicht(aktAuftrag));
			miDispoübersicht.Click += (s, e) => Zeigen(() => new Disposition.Programmgesteuert.DispoControlFormular(false, aktAuftrag));
			miMaterialKosten.Click += (s, e) => Zeigen(() => new MaterialkostenDialog(aktAuftrag));
			miMatEntAuto.Click += (s, e) => Zeigen(() => new GlobaleMaterialentnahmeDialog(aktAuftrag), true);
			miEinlagerung.Click += (s, e) => { if (GewähltePosition != null) Zeigen(() => new FertigungsauftragLagerDialog(GewähltePosition), true); };
			miEinlagerungRückgängig.Click += (s, e) => { if (GewähltePosition != null) Zeigen(() => new EinlagernRückgängigDialog(GewähltePosition), true); };
			miTerminieren.Click += (s, e) => Planen(false);
			miPlantafelÖffnen.Click += (s, e) => Planen(true);
			miGrobterminierung.Click += (s, e) => Zeigen(() => new Planung.Kapazitätsplanung.Grobplanung(aktAuftrag), true);
			miDisponieren.Click += miDisponieren_Click;
			miEtikettenDruck.Click += miEtikettenDruck_Click;
			miBDEListe.Click += (s, e) => Ausführen(() => FertigungsauftragDruck.BDEListenDrucken(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9, FilterFapID, FilterArbeitskraftID, FilterMaschinenID));
			miLohnscheinWB.Click += (s, e) => Ausführen(() => Druck_LSnachWerkbereich.Drucken(aktAuftrag));
			miProdDLScheinWB.Click += (s, e) => Ausführen(() => Druck_ProduktionsDLSnachWerkbereich.Drucken(aktAuftrag));
			miPackanweisung.Click += miPackanweisung_Click;
			tsÜbergabe.Click += (s, e) => Übergabe();
			buBDEKorrektur.Click += (s, e) => Zeigen(() => new BDE.BDEKorrekturDialog(aktAuftrag, true), true);
			miMateriallisteSD.Click += (s, e) => Sammeldruck(aktAuftrag, a => a.MaterialGedruckt, "Die Materialliste wurde bereits gedruckt. Soll sie erneut gedruckt werden?",
				a => { FertigungsauftragDruck.MAListeDrucken(a, null, true, FilterFapID, FilterArbeitskraftID, FilterMaschinenID); a.MaterialGedruckt = true; });
			miLohnscheinSD.Click += (s, e) => Sammeldruck(aktAuftrag, a => a.LohnscheinGedruckt, "Die Lohnscheine wurden bereits gedruckt. Sollen sie erneut gedruckt werden?",
				a => { FertigungsauftragDruck.DruckLohn(a, null, true, FilterFapID, FilterArbeitskraftID, FilterMaschinenID); a.LohnscheinGedruckt = true; });
			miProdDLScheinSD.Click += (s, e) => Sammeldruck(aktAuftrag, a => a.DurchlaufGedruckt, "Der Produktionsdurchlaufschein wurde bereits gedruckt. Soll er erneut gedruckt werden?",
				a => { FertigungsauftragDruck.ProdDLScheinDrucken(a, null, true, FilterFapID, FilterArbeitskraftID, FilterMaschinenID); a.DurchlaufGedruckt = true; });
			miBDEListeSD.Click += (s, e) => Sammeldruck(aktAuftrag, a => false, null,
				a => FertigungsauftragDruck.BDEListenDrucken(a, null, true, FilterFapID, FilterArbeitskraftID, FilterMaschinenID));
			miVorkalkulation.Click += (s, e) => Zeigen(() => new VorkalkulationDialog(aktAuftrag), true);
			miAutoDispo.Click += (s, e) => Planungsschritt(() => FertigungsauftragAktionen.Disponieren(aktAuftrag, true));
			miDispLöschen.Click += (s, e) => Planungsschritt(() => FertigungsauftragAktionen.DispositionLöschen(aktAuftrag));
			miTermLöschen.Click += (s, e) => Planungsschritt(() => FertigungsauftragAktionen.TerminierungLöschen(aktAuftrag));
			miGrobterminierungLöschen.Click += (s, e) => Planungsschritt(() => FertigungsauftragAktionen.LöscheGrobterminierung(aktAuftrag));
			miTerminierungKWLöschen.Click += (s, e) => Planungsschritt(() => FertigungsauftragAktionen.LöscheKwterminierung(aktAuftrag));
			miMateriallisteMitUnterbaugruppen.Click += (s, e) => Drucken(aktAuftrag.MaterialGedruckt, "Die Materialliste wurde bereits gedruckt. Soll sie erneut gedruckt werden?",
				() => { FertigungsauftragDruck.MAListeMItUADruck(aktAuftrag, this, false, FilterFapID, FilterArbeitskraftID, FilterMaschinenID); aktAuftrag.MaterialGedruckt = true; cbMaterial.Checked = true; });
			miFehlerSammelKarte.Click += (s, e) => Drucken(aktAuftrag.FehlerSammelGedruckt, "Die Fehlersammelkarte wurde bereits gedruckt. Soll sie erneut gedruckt werden?",
				() => { FertigungsauftragDruck.FehlerSammelDruck(aktAuftrag, this, false, FilterFapID, FilterArbeitskraftID, FilterMaschinenID); aktAuftrag.FehlerSammelGedruckt = true; });
			miQualitaetMessung.Click += (s, e) => Drucken(aktAuftrag.QualitaetsKontrollGedruckt, "Die Qualitätskontrollkarte wurde bereits gedruckt. Soll sie erneut gedruckt werden?",
				() => { FertigungsauftragDruck.QualitaetskontrollDruck(aktAuftrag, this, false, FilterFapID, FilterArbeitskraftID, FilterMaschinenID); aktAuftrag.QualitaetsKontrollGedruckt = true; });
			tsÜbernehmen.DropDownItems.Add(miÜbernahme);
			tsÜbernehmen.ButtonClick += (s, e) => miÜbernahme.PerformClick();
			miÜbernahme.Click += miÜbernahme_Click;
		}

		/// <summary>
		/// Übernahme: das gespeicherte Fertigungsangebot (offene Änderungen werden vorher gesichert oder verworfen) wird
		/// zum Fertigungsauftrag, seine Ressourcenbelegungen mit
		/// (RessourcenbelegungsLoader.SetRessourcenbelegungenFromAngebot2Auftrag); ein Auftrag bleibt, wie er ist.
		/// </summary>
		private void miÜbernahme_Click(object sender, EventArgs e)
		{
			if (aktAuftrag == null || aktAuftrag.IsNew || aktAuftrag.Fertigungsauftragtyp != WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Angebot
				|| !Speicherabfrage() || !DatensatzSperren())
				return;
			Ausführen(() =>
			{
				aktAuftrag.Fertigungsauftragtyp = WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Auftrag;
				aktAuftrag.Save();
				Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.RessourcenbelegungsLoader.SetRessourcenbelegungenFromAngebot2Auftrag(aktAuftrag);
				miNeuLaden_Click(this, EventArgs.Empty);
				Text = Sprachtools.Translate("Fertigungsauftrag {0}", aktAuftrag.VolleNummer);
			});
		}

		/// <summary>Ein Schritt der Planung am gesperrten, gespeicherten Auftrag (wie Disponieren); danach wird er neu geladen.</summary>
		private void Planungsschritt(Action Schritt)
		{
			if (aktAuftrag == null || aktAuftrag.IsNew || !DatensatzSperren())
				return;
			Ausführen(() =>
			{
				Schritt();
				miNeuLaden_Click(this, EventArgs.Empty);
			});
		}

		/// <summary>Ein Druck des Auftrags wie in der Auftragsliste; ein schon gedruckter fragt vorher.</summary>
		private void Drucken(bool Gedruckt, string Frage, Action Druck)
		{
			if (!tsDruckenDropDown.Enabled || Gedruckt && MessageBox.Show(this, Sprachtools.Translate(Frage), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;
			Ausführen(Druck);
		}

		/// <summary>
		/// Sammeldruck wie in der Auftragsliste: erst die Unteraufträge (rekursiv, der tiefste zuerst), dann der Auftrag
		/// selbst, im Schnelldruck; ein schon gedruckter fragt vorher, sein Druckstatus wird gleich gesichert.
		/// </summary>
		private void Sammeldruck(Fertigungsauftrag Auftrag, Func<Fertigungsauftrag, bool> Gedruckt, string Frage, Action<Fertigungsauftrag> Drucken)
		{
			if (!tsDruckenDropDown.Enabled)
				return;
			Ausführen(() =>
			{
				foreach (Fertigungsauftrag unterauftrag in Auftrag.UnterAufträge)
					Sammeldruck(unterauftrag, Gedruckt, Frage, Drucken);
				if (Gedruckt(Auftrag) && MessageBox.Show(this, Sprachtools.Translate(Frage), Sprachtools.TranslateVar(Auftrag.Art.ToString()) + " " + Auftrag.AuftragNummer, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				Drucken(Auftrag);
				Auftrag.DruckstatusSichern();
				cbMaterial.Checked = aktAuftrag.MaterialGedruckt;
				cbLohnschein.Checked = aktAuftrag.LohnscheinGedruckt;
				cbDurchlauf.Checked = aktAuftrag.DurchlaufGedruckt;
			});
		}

		/// <summary>Die in der Positionsliste gewählte Position (Arbeitsgang), sonst null.</summary>
		private FertigungsauftragPosition GewähltePosition
		{
			get { return lvPositionen.SelectedItems.Count == 0 ? null : lvPositionen.SelectedItems[0].Tag as FertigungsauftragPosition; }
		}

		/// <summary>Führt Aktion am geladenen Auftrag aus; ein Fehler wird gemeldet.</summary>
		private void Ausführen(Action Aktion)
		{
			if (aktAuftrag == null || aktAuftrag.IsNew)
				return;
			try
			{
				Aktion();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>Zeigt den Dialog des geladenen Auftrags; mit NeuLaden wird der Auftrag danach neu geladen.</summary>
		private void Zeigen(Func<Form> Dialog, bool NeuLaden = false)
		{
			Ausführen(() =>
			{
				using (Form dlg = Dialog())
					if (dlg.DialogResult != DialogResult.Abort)
						dlg.ShowDialog(this);
				if (NeuLaden)
					miNeuLaden_Click(this, EventArgs.Empty);
			});
		}

		private void miDisponieren_Click(object sender, EventArgs e)
		{
			if (aktAuftrag == null || aktAuftrag.IsNew || !DatensatzSperren())
				return;
			Ausführen(() =>
			{
				if (FertigungsauftragAktionen.Disponieren(aktAuftrag, false))
				{
					MaskenLaden();
					UpdateButtons();
				}
			});
		}

		private void miEtikettenDruck_Click(object sender, EventArgs e)
		{
			Ausführen(() =>
			{
				using (EtikettendruckDialog dlg = new EtikettendruckDialog(aktAuftrag))
					if (dlg.ShowDialog(this) == DialogResult.OK)
						FertigungsauftragDruck.EtikettenDruck(aktAuftrag, dlg.AnzahlEtiketten, dlg.MengePro, this, isSchnellDruckAltCtrl || isSchnellDruckF9);
			});
		}

		/// <summary>Druckt die Packanweisung nach dem Packplan des Artikels der Technologie (bei mehreren nach Wahl).</summary>
		private void miPackanweisung_Click(object sender, EventArgs e)
		{
			miLetztesDruck = miPackanweisung;
			if (aktAuftrag == null || aktAuftrag.IsNew || !tsDruckenDropDown.Enabled)
				return;
			if (aktAuftrag.PackanweisungGedruckt && MessageBox.Show(this, Sprachtools.Translate("Die Packanweisung wurde bereits gedruckt. Soll sie erneut gedruckt werden?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;
			WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.TryLoad(aktAuftrag.Technologie.TechnologieNummer);
			if (artikel == null)
				return;
			List<WaWi.Artikel.Artikelstamm.Folgeverarbeitung.PackplanZuordnung> packpläne = WaWi.Artikel.Artikelstamm.Folgeverarbeitung.PackplanZuordnung.Load(artikel);
			WaWi.Artikel.Artikelstamm.Folgeverarbeitung.PackplanZuordnung packplan;
			if (packpläne.Count == 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Es wurde kein Packplan für diesen Fertigungsauftrag gefunden."), Sprachtools.Translate("Kein Packplan vorhanden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (packpläne.Count == 1)
				packplan = packpläne[0];
			else
				using (PackplanAuswahlDialog dlg = new PackplanAuswahlDialog(artikel, packpläne))
				{
					if (dlg.ShowDialog(this) != DialogResult.OK)
						return;
					packplan = dlg.PackplanZuordnung;
				}
			FertigungsauftragDruck.PackanweisungDrucken(aktAuftrag, packplan, this, isSchnellDruckAltCtrl || isSchnellDruckF9);
			cbPackanweisung.Checked = true;
			aktAuftrag.PackanweisungGedruckt = true;
		}
	}
}
