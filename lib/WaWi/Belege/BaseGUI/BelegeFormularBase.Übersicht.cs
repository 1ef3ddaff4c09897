using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WaWi.Belege.UBLXML;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Was Einkaufs- und Verkaufsbelegeformular in ihren Konstruktoren von der Übersicht erwarten: Init verbindet
	/// Suchpanel und Detailseite, die Auswahl im Suchpanel zeigt den Beleg (Kopfdaten, Status, Positionen),
	/// InitÜberführung richtet die Überführung in den Zielbeleg ein, MenüAnpassen die Knöpfe des Modus.
	/// </summary>
	public partial class BelegeFormularBase
	{
		/// <summary>Init: die Übersicht; nach InitÜberführung: die Überführung (eigene Benutzereinstellungen).</summary>
		protected internal ÜberführungsTyp überführungsTyp = ÜberführungsTyp.Init;

		/// <summary>Ob Konsignationsbelege angelegt werden dürfen (Lizenz Konsignation).</summary>
		protected bool konsigationEnabled;

		/// <summary>Die Beschriftung des Geschäftspartners (Kunde/Lieferant) auf der Detailseite.</summary>
		private string geschäftspartnerBez = "";

		/// <summary>
		/// Verbindet Suchpanel und Detailseite mit der Maske (Suche: die Maske startet mit der Suche); die Auswahl
		/// in den Belegelisten des Suchpanels zeigt den Beleg; Funktionen > Beleg abschließen und Belegstruktur anzeigen
		/// führen die Handler des Suchpanels aus.
		/// </summary>
		protected void Init(bool Suche)
		{
			InitZephirBaseClass(SuchPanel, tcFormular, Suche);
			konsigationEnabled = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Konsignation) > 0;
			buMengeGleichRestmenge.Click += buMengeGleichRestmenge_Click;
			if (SuchPanel == null)
				return;
			miVorbelege.Click += SuchPanel.buVorbelege_Click;
			miAbschließen.Click += SuchPanel.miAbschließen_Click;
			foreach (ZephirListView lv in new ZephirListView[] { SuchPanel.BelegeListView, SuchPanel.BestellungsListView, SuchPanel.PreisanfrageListView, SuchPanel.FolgeBelegeListView })
				if (lv != null)
				{
					lv.SelectedIndexChanged += delegate(object sender, EventArgs e) { OnBelegAusgewählt(sender); };
					lv.DoubleClick += delegate { if (!belegÜbernahmeModus) BearbeitenAusführen(); };
				}
		}

		/// <summary>Übernehmen (Überführung): der angezeigte Beleg geht in den Zielbeleg.</summary>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == tsÜbernehmen)
				Übernehmen();
			else
				base.OnToolstripItemClick(e);
		}

		/// <summary>
		/// Überführt den angezeigten Beleg in den Zielbeleg: Positionen mit eingetragener Überführungsmenge nur mit
		/// diesen Mengen, sonst komplett; danach schließt die Übersicht mit OK.
		/// </summary>
		private void Übernehmen()
		{
			if (ZielBeleg == null || beleg == null || !tsÜbernehmen.Enabled)
				return;
			bool mitMengen = false;
			foreach (WaWi.Belege.Interfaces.IPosition pos in beleg.Positionen)
				if (pos.TempÜberführungsMenge != 0)
					mitMengen = true;
			ÜberführungsTyp typ = mitMengen ? ÜberführungsTyp.Positionsüberführung : ÜberführungsTyp.Komplettüberführung;
			Belegüberführung überführung = new Belegüberführung();
			if (!überführung.TeillieferungsTest(beleg, ZielBeleg, typ))
				return;
			if (überführung.ÜberführungStarten(this, beleg, typ, ZielBeleg, false, false, belegController, Token))
			{
				DialogResult = DialogResult.OK;
				if (!Modal)
					Close();
			}
		}

		/// <summary>Menge = Restmenge: jede Position des angezeigten Belegs wird mit ihrer Restmenge überführt.</summary>
		private void buMengeGleichRestmenge_Click(object sender, EventArgs e)
		{
			if (beleg == null || ZielBeleg == null)
				return;
			Belegüberführung.MengeGleichRestMenge(beleg, ZielBeleg, true);
			lvPositionen.RefreshItems();
		}

		/// <summary>Setzt die Beschriftung des Geschäftspartners (Kunde oder Lieferant) der Detailseite.</summary>
		protected void SetGeschäftspartnerBez(string Bezeichnung)
		{
			geschäftspartnerBez = Bezeichnung;
			lbGeschäftspartner.Text = Bezeichnung;
		}

		/// <summary>
		/// Richtet die Überführung in den Zielbeleg ein: der Zielbeleg hält die Sperre (sein Token und die von ihm
		/// gesperrten Hauptbelege gelten für die Übersicht), es werden nur passende Belege gezeigt.
		/// </summary>
		protected void InitÜberführung()
		{
			if (ZielBeleg == null)
				return;
			belegÜbernahmeModus = true;
			überführungsTyp = ÜberführungsTyp.Komplettüberführung;
			überführungsToken = ZielBeleg.RowLockerToken;
			übfGesperrteHB = ZielBeleg.GesperrteHauptBelegeIDs_List ?? new System.Collections.ObjectModel.ReadOnlyCollection<int>(new int[0]);
			lvPositionen.SetÜberführungszielBeleg(ZielBeleg);
			Text = Sprachtools.Translate("Überführung in") + " " + BelegTypenEnum.GetByID(ZielBeleg.BelegTyp) + " " + ZielBeleg.BelegNummer;
			BelegFilterAnwenden(ZielBeleg);
		}

		/// <summary>
		/// Knöpfe des Modus: in der Überführung nur Übernehmen (neue Belege, Löschen und Kopieren nicht), sonst
		/// Neu nach dem Recht der Rolle und kein Übernehmen.
		/// </summary>
		protected void MenüAnpassen()
		{
			tsÜbernehmen.Visible = belegÜbernahmeModus;
			tsNeuDropDown.Visible = !belegÜbernahmeModus;
			tsNeuDropDown.Enabled = HatRecht(RoleAccess.New);
			tsNeu.Visible = false;
			tsLöschen.Visible = false;
			tsKopieren.Visible = false;
			tsSpeichern.Visible = false;
			tsVerwerfen.Visible = false;
			miAbschließen.Visible = !belegÜbernahmeModus;
		}

		/// <summary>
		/// Gibt die Menüpunkte des Neu-Knopfs auch im Kontextmenü der Belegelisten des Suchpanels (Untermenü Neu);
		/// ein Klick dort löst den Menüpunkt aus. Trennlinien: die Trennstriche werden mit übernommen.
		/// </summary>
		protected void CloneMenuItem(ToolStripItem[] Items, bool Trennlinien)
		{
			if (SuchPanel == null)
				return;
			foreach (ZephirListView lv in new ZephirListView[] { SuchPanel.BelegeListView, SuchPanel.BestellungsListView, SuchPanel.PreisanfrageListView })
			{
				if (lv == null || lv.contextMenu == null)
					continue;
				MenuItem neu = new MenuItem(Sprachtools.Translate("Neu"));
				foreach (ToolStripItem item in Items)
				{
					if (item is ToolStripSeparator)
					{
						if (Trennlinien)
							neu.MenuItems.Add("-");
						continue;
					}
					ToolStripItem original = item;
					MenuItem kopie = new MenuItem(original.Text, delegate { if (original.Enabled && tsNeuDropDown.Enabled) original.PerformClick(); });
					neu.MenuItems.Add(kopie);
				}
				// Freigabe und Sichtbarkeit wie im Neu-Knopf, wenn das Menü aufgeht (aus, wenn der Knopf aus ist)
				neu.Popup += delegate
				{
					int i = 0;
					foreach (ToolStripItem item in Items)
					{
						if (item is ToolStripSeparator && !Trennlinien)
							continue;
						neu.MenuItems[i].Enabled = item.Enabled && tsNeuDropDown.Enabled;
						neu.MenuItems[i].Visible = item.Available;
						i++;
					}
				};
				neu.Visible = !belegÜbernahmeModus;
				lv.contextMenu.MenuItems.Add(neu);
			}
		}

		/// <summary>
		/// Die Auswahl im Suchpanel: lädt den gewählten Beleg (keiner gewählt: die Detailseite wird geleert) und zeigt
		/// Kopfdaten, Status und Positionen.
		/// </summary>
		protected void OnBelegAusgewählt(object sender)
		{
			if (SuchPanel == null)
				return;
			ListView lv = sender as ListView ?? SuchPanel.ActiveListView;
			int id = 0;
			if (lv != null && lv.SelectedIndices.Count == 1 && lv.SelectedItems[0].Tag is int)
				id = (int)lv.SelectedItems[0].Tag;
			if (id == 0)
			{
				SuchPanel.CurrentBeleg = null;
				NachSuche_KeinBelegAusgewählt();
				LeereMaskeLaden(tcFormular);
				lbGeschäftspartner.Text = geschäftspartnerBez;
				lvPositionen.ClearAllItems();
				UpdateButtons();
				return;
			}
			beleg = belegController.Lade_Beleg(id);
			belegidselektiert = id;
			SuchPanel.CurrentBeleg = beleg;
			BelegAnzeigen();
			UpdateButtons();
		}

		/// <summary>Zeigt Kopfdaten, Status und Positionen des Belegs auf der Detailseite.</summary>
		private void BelegAnzeigen()
		{
			bool warLaden = isLoading;
			isLoading = true;
			try
			{
				tbBelegnummer2.Text = beleg.BelegNummer2;
				tbLieferant.Text = beleg.GeschäftspartnerBez;
				tbBelegRabatt.Value = beleg.BelegRabatt;
				tbEnergieZuschlag.Value = beleg.EnergiekostenZuschlag;
				cobBruttoNetto.SelectedItem = beleg.BruttoNetto;
				cbArchiv.Checked = beleg.Archiv;
				cbWareErhalten.Checked = beleg.WareErhalten;
				cbVerbucht.Checked = beleg.Verbucht;
				cbRechnungErhalten.Checked = beleg.RechnungErhalten;
				cbDATEVausgelagert.Checked = beleg.DatevAusgelagert;
				cbBezahlt.Checked = beleg.Bezahlt;
				cbBestätigt.Checked = beleg.Bestätigt;
				cbVersendet.Checked = beleg.Ausgedruckt;
				lvPositionen.FillListview(beleg);
			}
			finally
			{
				isLoading = warLaden;
			}
		}

		/// <summary>Öffnet den angezeigten Beleg im Bearbeitungsformular (im Hauptfenster oder als Dialog, wie NeuerBeleg).</summary>
		protected override void Bearbeiten()
		{
			if (beleg == null)
				return;
			BelegEditFormularBase formular = GetBelegEditFormular(beleg, false);
			if (BelegEditFormMDI && MdiParent != null)
			{
				formular.MdiParent = MdiParent;
				formular.Show();
			}
			else
			{
				using (formular)
					formular.ShowDialog(this);
			}
		}

		/// <summary>Druckt den angezeigten Beleg.</summary>
		protected override void Drucken()
		{
			BelegDrucken(false, Schnelldruck, false, null);
		}

		protected override bool HatDatensatz
		{
			get { return beleg != null; }
		}

		/// <summary>
		/// Druckt den angezeigten Beleg (mit Zugferd: die elektronische Rechnung dazu); nach dem Druck gilt er als
		/// ausgedruckt.
		/// </summary>
		protected void BelegDrucken(bool Aufkleberdruck, bool Schnelldruck, bool ElekRechnung, ZugferdXMLExport Zugferd)
		{
			if (beleg == null)
				return;
			try
			{
				Belegdruck druck = new Belegdruck();
				druck.Aufkleberdruck = Aufkleberdruck;
				druck.ElekRechnung = ElekRechnung;
				druck.Zugferd = Zugferd;
				druck.Drucken(this, beleg, Schnelldruck);
				if (druck.Ausgedruckt)
					cbVersendet.Checked = true;
			}
			catch (DatabaseLibrary.Base.ZephirIllegalOperationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>Exportiert den angezeigten Hauptbeleg als XML-Datei (wie das Bearbeitungsformular).</summary>
		protected void miExportXML_Click(object sender, EventArgs e)
		{
			try
			{
				if (beleg == null)
					throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Beleg aus."));
				string bezeichnung = BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung + " " + beleg.BelegNummer.ToString();
				using (SaveFileDialog sfd = new SaveFileDialog())
				{
					sfd.FileName = bezeichnung.Replace(" ", "_") + "_" + User.Current.Datenbankverbindung.GetDateTime().ToString("yyyyMMdd-HHmmss") + ".xml";
					sfd.Title = bezeichnung + " " + Sprachtools.Translate("exportieren");
					if (sfd.ShowDialog(this) == DialogResult.OK)
					{
						new WaWi.Belege.ImportExport.HauptBelegExport(beleg).SpeichereXML(sfd.FileName);
						MessageBox.Show(this, Sprachtools.Translate("{0} erfolgreich exportiert.", bezeichnung), Sprachtools.Translate("Beleg exportieren"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			catch (Exception x)
			{
				ZephirEvents.Notification(x.Message);
			}
		}

		/// <summary>
		/// Import eines Hauptbelegs aus XML: der Import (HauptBelegImport mit seinem Dialog) steht in diesem Stand
		/// nicht; der Anwender erfährt es.
		/// </summary>
		protected void miImportXML_Click(object sender, EventArgs e)
		{
			ZephirEvents.Notification(Sprachtools.Translate("Der Import von Belegen aus XML ist nicht verfügbar."));
		}

		/// <summary>Liest die Benutzereinstellungen unter dem Schlüssel (Übersicht oder Überführung).</summary>
		protected void BenutzereinstellungenLaden(Type Schlüssel)
		{
			BenutzereinstellungenLaden(Schlüssel, null);
		}

		/// <summary>Liest Breite des Suchpanels unter dem Schlüssel (Übersicht oder Überführung).</summary>
		protected void BenutzereinstellungenLaden(Type Schlüssel, string Zusatz)
		{
			if (user == null || SuchPanel == null)
				return;
			int breite = user.GetIntValue(Schlüssel, (Zusatz ?? "") + "SuchPanelBreite", 0);
			if (breite > 0)
				SuchPanel.Width = breite;
		}

		/// <summary>Schreibt die Breite des Suchpanels unter dem Schlüssel.</summary>
		protected void BenutzereinstellungenSpeichern(Type Schlüssel)
		{
			if (user == null || SuchPanel == null)
				return;
			user.SetIntValue(Schlüssel, "SuchPanelBreite", SuchPanel.Width);
		}
	}
}
