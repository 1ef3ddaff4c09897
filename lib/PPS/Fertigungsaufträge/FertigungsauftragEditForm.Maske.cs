using System;
using System.ComponentModel;
using System.Windows.Forms;
using PPS.Planung.Technologien;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The order mask's own reading and writing of the order: the fields from the order (MaskenLaden), the order from
	/// the fields (DatenUebernehmen), the sub-order lists, the history snapshot, and the handlers the other pieces wire.
	/// </summary>
	public partial class FertigungsauftragEditForm
	{
		/// <summary>
		/// Fills the mask from the order, as the order list's detail view does (FertigungsauftragFormular.MaskenLadenÖffentlich);
		/// neuLaden: the lazily filled tabs are read again.
		/// </summary>
		private void MaskenLaden(bool neuLaden)
		{
			bool vLoading = isLoading;
			isLoading = true;
			try
			{
				UpdateFilter();
				if (aktAuftrag == null)
				{
					LeereMaskeLaden(tcFormular);
					return;
				}

				ucTechnologie.Technologie = aktAuftrag.Technologie;
				tbZeichnungsNummer.Text = aktAuftrag.ZeichnungsNummer ?? "";
				tbVersion.Text = aktAuftrag.Version ?? "";
				zdtVersionVon.ZephirValue = aktAuftrag.VersionVon;
				tbBez2.Text = aktAuftrag.Bez2 ?? "";
				tbBez.Text = aktAuftrag.Technologie != null ? aktAuftrag.Technologie.Bezeichnung : "";

				ucSollmenge.WertEinheit = aktAuftrag.Sollmenge;
				ucZusatzmenge.WertEinheit = aktAuftrag.Zusatzmenge;
				ucMehrmenge.WertEinheit = aktAuftrag.Mehrmenge;

				tbArt.Text = (aktAuftrag.Art != null) ? aktAuftrag.Art.Bezeichnung : "";
				tbStatus.Text = (aktAuftrag.Status != null) ? aktAuftrag.Status.Bezeichnung : "";
				tbAuftragsnummer.Text = aktAuftrag.VolleNummer;
				dtAngelegt.ZephirValue = aktAuftrag.AngelegtAm;
				dtEingesteuert.ZephirValue = aktAuftrag.EingesteuertAm;
				dtFrühester.ZephirValue = aktAuftrag.FruehestensFertigAm;
				dtSpätester.ZephirValue = aktAuftrag.SpaetestensBeginnAm;
				dtFertiggestellt.ZephirValue = aktAuftrag.FertiggestelltAm;
				dtWunschstart.ZephirValue = aktAuftrag.WunschStart;
				dtWunschFertig.ZephirValue = aktAuftrag.WunschFertig;
				dtEinsteuernBis.ZephirValue = aktAuftrag.EinzusteuernBis;
				zdtAngebotsfrist.ZephirValue = aktAuftrag.AngebotsFrist;
				zdtLieferfrist.ZephirValue = aktAuftrag.LieferFrist;
				cbLohnschein.Checked = aktAuftrag.LohnscheinGedruckt;
				cbMaterial.Checked = aktAuftrag.MaterialGedruckt;
				cbMuster.Checked = aktAuftrag.IstMuster;
				cbDurchlauf.Checked = aktAuftrag.DurchlaufGedruckt;
				cbPackanweisung.Checked = aktAuftrag.PackanweisungGedruckt;
				cbDruckoption.SetFlagFA(aktAuftrag.Druckoptionen);
				rbAusBezProdmenge.Checked = aktAuftrag.AusschussNachProduktionsmenge;
				rbAusBezGutmenge.Checked = !aktAuftrag.AusschussNachProduktionsmenge;
				if (aktAuftrag.Bearbeiter != null)
					ucBearbeiter.Mitarbeiter = aktAuftrag.Bearbeiter;
				if (aktAuftrag.Werkbereich != null)
					ucWerkbereiche.Organisationseinheit = aktAuftrag.Werkbereich;
				zdtLieferfrist.ForeColor = aktAuftrag.IstLieferterminFix ? System.Drawing.Color.Red : Control.DefaultForeColor;
				SetEingelagerteMengeUndFertigZu();

				UpdatePositionen();
				ucBelegzuordnung.Init(aktAuftrag, aktAuftrag.BelegZuordnungCollection);
				kurztextVorschau();

				if (neuLaden)
					ResetGeladen();
				if (!aktAuftrag.IsLoading)
					tcFormular_SelectedIndexChanged(null, null);
			}
			finally
			{
				isLoading = vLoading;
			}
			if (Customizing != null)
				Customizing.RecordChanged();
		}

		/// <summary>
		/// Takes the entered values into the order (before saving and after every change of a field).
		/// </summary>
		private void DatenUebernehmen()
		{
			if (aktAuftrag == null)
				return;
			if (ucTechnologie.Technologie != null && (aktAuftrag.Technologie == null || aktAuftrag.Technologie.ID != ucTechnologie.Technologie.ID))
				aktAuftrag.Technologie = ucTechnologie.Technologie;
			aktAuftrag.ZeichnungsNummer = tbZeichnungsNummer.Text;
			aktAuftrag.Version = tbVersion.Text;
			aktAuftrag.VersionVon = zdtVersionVon.ZephirValue;
			aktAuftrag.Sollmenge = ucSollmenge.WertEinheit;
			aktAuftrag.Zusatzmenge = ucZusatzmenge.WertEinheit;
			aktAuftrag.WunschStart = dtWunschstart.ZephirValue;
			aktAuftrag.WunschFertig = dtWunschFertig.ZephirValue;
			aktAuftrag.EinzusteuernBis = dtEinsteuernBis.ZephirValue;
			aktAuftrag.IstMuster = cbMuster.Checked;
			aktAuftrag.AusschussNachProduktionsmenge = rbAusBezProdmenge.Checked;
			aktAuftrag.Druckoptionen = cbDruckoption.GetFlagFA();
			if (ucBearbeiter.Mitarbeiter != null)
				aktAuftrag.Bearbeiter = ucBearbeiter.Mitarbeiter;
			aktAuftrag.Werkbereich = ucWerkbereiche.Organisationseinheit as PPS.Organisationseinheiten.Werkbereich;
		}

		/// <summary>
		/// A variation simulation is planned only: its quantities and dates stay locked, its print menu off.
		/// </summary>
		private void UpdateFormForIsSimuliert()
		{
			bool simuliert = aktAuftrag != null && aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Variantionssimulation;
			tsDruckenDropDown.Enabled = !simuliert;
			if (simuliert)
			{
				ucSollmenge.Protected = true;
				ucZusatzmenge.Protected = true;
				dtWunschstart.Protected = true;
				dtWunschFertig.Protected = true;
			}
		}

		/// <summary>
		/// Fills both sub-order lists (quantity tab and master-data tab) with the sub-orders of the order.
		/// </summary>
		private void UpdateUnteraufträgeListView()
		{
			UnteraufträgeFüllen(lvListeUnteraufträge, false);
			UnteraufträgeFüllen(lvListeUnteraufträge2, true);
		}

		private void UnteraufträgeFüllen(TreeListView liste, bool mitArtikel)
		{
			liste.Items.Clear();
			if (aktAuftrag == null || aktAuftrag.IsNew)
				return;
			foreach (Fertigungsauftrag ua in aktAuftrag.UnterAufträge)
			{
				TreeListViewItem item = new TreeListViewItem(new string[liste.Columns.Count], false);
				item.SubItems[0].Text = ua.VolleNummer;
				item.SubItems[1].Text = ua.Technologie != null ? ua.Technologie.Nummer : "";
				item.SubItems[2].Text = ua.Status != null ? ua.Status.Bezeichnung : "";
				int i = mitArtikel ? 4 : 3;
				item.SubItems[i].Text = ua.Technologie != null ? ua.Technologie.Bezeichnung : "";
				item.SubItems[i + 1].Text = Format.NKSMinAnzeige(ua.Sollmenge.Wert);
				item.SubItems[i + 2].Text = Format.NKSMinAnzeige(ua.Zusatzmenge.Wert);
				item.Tag = ua.ID;
				liste.Items.Add(item);
			}
		}

		/// <summary>
		/// Keeps the values the history message compares against after saving (the state as loaded or last saved).
		/// </summary>
		private void AktuellenFASichernInDummy()
		{
			FaHelpHis.Vollnummer = aktAuftrag.VolleNummer;
			FaHelpHis.ID = aktAuftrag.ID;
			FaHelpHis.Sollmenge = aktAuftrag.Sollmenge == null ? null : new WertEinheit(aktAuftrag.Sollmenge.Wert, aktAuftrag.Sollmenge.AktEinheit);
			FaHelpHis.Zusatzmenge = aktAuftrag.Zusatzmenge == null ? null : new WertEinheit(aktAuftrag.Zusatzmenge.Wert, aktAuftrag.Zusatzmenge.AktEinheit);
			FaHelpHis.FA_Start = aktAuftrag.WunschStart == null ? DateTime.MinValue : aktAuftrag.WunschStart.Date;
			FaHelpHis.FA_Ende = aktAuftrag.WunschFertig == null ? DateTime.MinValue : aktAuftrag.WunschFertig.Date;
			FaHelpHis.EinsteuernBis = aktAuftrag.EinzusteuernBis == null ? DateTime.MinValue : aktAuftrag.EinzusteuernBis.Date;
			FaHelpHis.Druckoptionen = aktAuftrag.Druckoptionen;
		}

		/// <summary>
		/// Writes what changed against the saved state (quantities, dates) into the order's change history.
		/// </summary>
		private void EintragHistory()
		{
			string änderungen = "";
			if (FaHelpHis.Sollmenge != null && aktAuftrag.Sollmenge != null && FaHelpHis.Sollmenge.Wert != aktAuftrag.Sollmenge.Wert)
				änderungen += Sprachtools.Translate("Sollmenge von {0} auf {1} geändert.", Format.NKSMinAnzeige(FaHelpHis.Sollmenge.Wert), Format.NKSMinAnzeige(aktAuftrag.Sollmenge.Wert)) + " ";
			if (FaHelpHis.Zusatzmenge != null && aktAuftrag.Zusatzmenge != null && FaHelpHis.Zusatzmenge.Wert != aktAuftrag.Zusatzmenge.Wert)
				änderungen += Sprachtools.Translate("Zusatzmenge von {0} auf {1} geändert.", Format.NKSMinAnzeige(FaHelpHis.Zusatzmenge.Wert), Format.NKSMinAnzeige(aktAuftrag.Zusatzmenge.Wert)) + " ";
			if (aktAuftrag.WunschStart != null && FaHelpHis.FA_Start != aktAuftrag.WunschStart.Date)
				änderungen += Sprachtools.Translate("Wunschstart geändert.") + " ";
			if (aktAuftrag.WunschFertig != null && FaHelpHis.FA_Ende != aktAuftrag.WunschFertig.Date)
				änderungen += Sprachtools.Translate("Wunschende geändert.") + " ";
			if (aktAuftrag.EinzusteuernBis != null && FaHelpHis.EinsteuernBis != aktAuftrag.EinzusteuernBis.Date)
				änderungen += Sprachtools.Translate("Einsteuern bis geändert.") + " ";
			if (änderungen.Length > 0)
				ZephirEvents.Notification(Sprachtools.Translate("Fertigungsauftrag {0}: {1}", aktAuftrag.VolleNummer, änderungen.Trim()));
		}

		/// <summary>Shows the routing's short text in the master-data tab.</summary>
		private void kurztextVorschau()
		{
			if (aktAuftrag == null || aktAuftrag.Technologie == null)
			{
				tbKurztext.Text = "";
				return;
			}
			tbKurztext.Text = aktAuftrag.Technologie.Bezeichnung;
			tabSprachenKurztext.MehrsprachenText = aktAuftrag.Technologie.KurzBeschreibung;
			tabSprachenLangtext.MehrsprachenText = aktAuftrag.LangText;
		}

		/// <summary>Takes the long text entered into the order's text (saved with the order).</summary>
		private void tabSprachenLangtextSpeichern()
		{
			tabSprachenLangtext.SpeichernVorbereiten();
		}

		/// <summary>Takes the short text entered into the routing's text.</summary>
		private void tabSprachenKurztextSpeichern()
		{
			tabSprachenKurztext.SpeichernVorbereiten();
		}

		#region Handler

		private void lvHistoryCollapse_Click(object sender, EventArgs e)
		{
			if (lvHistory.ItemsCount > 0)
				lvHistory.CollapseAll();
		}

		private void lvHistoryExpand_Click(object sender, EventArgs e)
		{
			if (lvHistory.ItemsCount > 0)
				lvHistory.ExpandAll();
		}

		/// <summary>Fixes the delivery date (or frees it again): a fixed date is shown red.</summary>
		private void miLierferFix_Click(object sender, EventArgs e)
		{
			if (aktAuftrag == null)
				return;
			aktAuftrag.IstLieferterminFix = !aktAuftrag.IstLieferterminFix;
			aktAuftrag.SetModified();
			zdtLieferfrist.ForeColor = aktAuftrag.IstLieferterminFix ? System.Drawing.Color.Red : Control.DefaultForeColor;
			UpdateButtons();
		}

		private void contextmenu_popup(object sender, EventArgs e)
		{
			miLierferFix.Text = aktAuftrag != null && aktAuftrag.IstLieferterminFix
				? Sprachtools.Translate("Liefertermin freigeben")
				: Sprachtools.Translate("Liefertermin fixieren");
			miLierferFix.Enabled = tsSpeichern.Enabled || tsBearbeiten.Enabled;
		}

		/// <summary>A position was changed in the list: the order is changed, quantities and buttons follow.</summary>
		private void lvPositionen_OnUpdate(object sender, EventArgs e)
		{
			if (isLoading || aktAuftrag == null)
				return;
			aktAuftrag.SetModified();
			UpdateListViews();
			UpdateButtons();
		}

		private void lvPositionen_Click(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void lvPositionen_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// The new order stored when its routing was chosen (CreateFertigungsauftrag saves it for its sub-orders):
		/// until Speichern, Verwerfen deletes it again with its sub-orders.
		/// </summary>
		private Fertigungsauftrag beiTechnologiewahlGespeichert;

		/// <summary>
		/// A routing chosen for a new order: the order is built from it (its work steps and material list become the
		/// order's positions, Fertigungsauftrag.CreateFertigungsauftrag) and the mask shows them. A routing picked again
		/// before the first Speichern: the order stored with the earlier one is deleted with its routing copy (as Verwerfen
		/// does), and a new order of the same type is built from the routing picked now.
		/// </summary>
		private void ucTechnologie_AuswahlGeändert(object sender, EventArgs e)
		{
			if (isLoading || aktAuftrag == null || (!aktAuftrag.IsNew && aktAuftrag != beiTechnologiewahlGespeichert) || ucTechnologie.Technologie == null)
				return;
			try
			{
				if (!aktAuftrag.IsNew)
				{
					FertigungsauftragTyp typ = aktAuftrag.Fertigungsauftragtyp;
					aktAuftrag.Delete();
					aktAuftrag = new Fertigungsauftrag();
					aktAuftrag.Fertigungsauftragtyp = typ;
				}
				DatenUebernehmen();
				beiTechnologiewahlGespeichert = aktAuftrag;
				aktAuftrag.CreateFertigungsauftrag(ucTechnologie.Technologie, true, false, false);
				aktAuftrag.SetModified();
				MaskenLaden(true);
			}
			catch (ApplicationException ex)
			{
				ProgressDialogAsync.DisposeProgressbar();
				ZephirEvents.Notification(ex);
			}
			UpdateButtons();
		}

		/// <summary>A new target quantity is taken into the order and its positions are recalculated.</summary>
		private void ucSollmenge_Validating(object sender, CancelEventArgs e)
		{
			MengeÜbernehmen();
		}

		private void ucZusatzmenge_Validating(object sender, CancelEventArgs e)
		{
			MengeÜbernehmen();
		}

		private void ucMehrmenge_Validating(object sender, CancelEventArgs e)
		{
			if (isLoading || aktAuftrag == null)
				return;
			UpdateButtons();
		}

		private void ucLosgroesse_Validating(object sender, CancelEventArgs e)
		{
			if (isLoading || aktAuftrag == null)
				return;
			UpdateButtons();
		}

		private void MengeÜbernehmen()
		{
			if (isLoading || aktAuftrag == null)
				return;
			if (aktAuftrag.Sollmenge != null && aktAuftrag.Zusatzmenge != null
				&& aktAuftrag.Sollmenge.Wert == ucSollmenge.Wert && aktAuftrag.Zusatzmenge.Wert == ucZusatzmenge.Wert)
				return;
			DatenUebernehmen();
			if (aktAuftrag.HauptPosition != null)
			{
				aktAuftrag.HauptPosition.SollMenge = aktAuftrag.MengeGesamt;
				aktAuftrag.HauptPosition.MengeEF = aktAuftrag.MengeGesamt;
				MengenVerrechnen();
			}
			aktAuftrag.SetModified();
			UpdatePositionen();
			UpdateButtons();
		}

		/// <summary>Converts the values of the clicked quantity column to the next larger unit.</summary>
		private void miUmrechnen_Click(object sender, EventArgs e)
		{
			lvPositionen.Refresh();
		}

		private void miUmrechnenEinzeln_Click(object sender, EventArgs e)
		{
			lvPositionen.Refresh();
		}

		private void miNeuLaden_Click(object sender, EventArgs e)
		{
			if (aktAuftrag == null || aktAuftrag.IsNew)
				return;
			miLetztesFunktionen = miNeuLaden;
			aktAuftrag = new Fertigungsauftrag(aktAuftrag.ID);
			ResetGeladen();
			FertigungsauftragLaden(true);
		}

		private void miEinsteuern_Click(object sender, EventArgs e)
		{
			if (!tsFunktionen.Enabled || !miEinsteuern.Enabled)
				return;
			Einsteuern();
		}

		private void miFertigstellen_Click(object sender, EventArgs e)
		{
			if (!tsFunktionen.Enabled || !miFertigstellen.Enabled)
				return;
			if (!DatensatzSperren())
				return;
			miLetztesFunktionen = miFertigstellen;
			Fertigstellen(ref aktAuftrag);
			UpdateButtons();
		}

		private int FilterFapID
		{
			get { return cobFilterArbeitsgang.SelectedIndex <= 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID; }
		}

		private int FilterArbeitskraftID
		{
			get { return ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID; }
		}

		private int FilterMaschinenID
		{
			get { return ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID; }
		}

		private void miMaterialliste_Click(object sender, EventArgs e)
		{
			miLetztesDruck = miMateriallisteKomplett;
			if (!tsDruckenDropDown.Enabled)
				return;
			if (aktAuftrag.MaterialGedruckt && MessageBox.Show(this, Sprachtools.Translate("Die Materialliste wurde bereits gedruckt. Soll sie erneut gedruckt werden?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;
			FertigungsauftragDruck.MAListeDrucken(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9, FilterFapID, FilterArbeitskraftID, FilterMaschinenID);
			cbMaterial.Checked = true;
			aktAuftrag.MaterialGedruckt = true;
		}

		private void miProdDLSchein_Click(object sender, EventArgs e)
		{
			miLetztesDruck = miProdDLSchein;
			if (!tsDruckenDropDown.Enabled)
				return;
			if (aktAuftrag.DurchlaufGedruckt && MessageBox.Show(this, Sprachtools.Translate("Der Produktionsdurchlaufschein wurde bereits gedruckt. Soll er erneut gedruckt werden?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;
			FertigungsauftragDruck.ProdDLScheinDrucken(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9, FilterFapID, FilterArbeitskraftID, FilterMaschinenID);
			cbDurchlauf.Checked = true;
			aktAuftrag.DurchlaufGedruckt = true;
		}

		private void miLohnschein_Click(object sender, EventArgs e)
		{
			miLetztesDruck = miLohnschein;
			if (!tsDruckenDropDown.Enabled)
				return;
			if (aktAuftrag.LohnscheinGedruckt && MessageBox.Show(this, Sprachtools.Translate("Die Lohnscheine wurden bereits gedruckt. Sollen sie erneut gedruckt werden?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;
			FertigungsauftragDruck.DruckLohn(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9, FilterFapID, FilterArbeitskraftID, FilterMaschinenID);
			cbLohnschein.Checked = true;
			aktAuftrag.LohnscheinGedruckt = true;
		}

		/// <summary>The quantity tab's inner tabs: the sub-order list is filled when it is shown.</summary>
		private void tcGanzUnten_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tcGanzUnten.SelectedTab == tpUnteraufträge2)
				UpdateUnteraufträgeListView();
		}

		#endregion Handler
	}
}
