/*
 * Lists production orders that can be disposed and lets the user dispose the selected one
 * automatically or manually. The list-taking constructor fills the view. Selecting a row stores
 * its order in aktFertigungsauftrag, which enables both buttons. Both buttons call Disponieren,
 * which checks for article locks before disposing. An order that reaches status Disponiert is
 * removed from the list and the view is rebuilt. The dialog closes once the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert;

public partial class DisponierbareFertigungsaufträgeDialog : ZephirBaseDialog
{
	/// <summary>
	/// This is the caller's own list instance, so removing disposed orders here also shrinks the
	/// caller's list.
	/// </summary>
	private List<Fertigungsauftrag> Aufträge;

	/// <summary>
	/// Null whenever no order row is selected, which disables both buttons.
	/// </summary>
	private Fertigungsauftrag aktFertigungsauftrag;

	public DisponierbareFertigungsaufträgeDialog()
	{
		InitializeComponent();
		// Without a current user the header keeps the "?" set in the designer.
		if ((object)User.Current != null)
		{
			chBearbeiter.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");
		}
	}

	public DisponierbareFertigungsaufträgeDialog(List<Fertigungsauftrag> aufträge)
		: this()
	{
		Aufträge = aufträge;
		aktFertigungsauftrag = null;
		ListeFüllen();
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		((Control)buAutomatisch).Enabled = aktFertigungsauftrag != null;
		((Control)buManuell).Enabled = aktFertigungsauftrag != null;
	}

	private void ListeFüllen()
	{
		// Close does not leave the method, so the view is still refilled, here with no rows.
		if (Aufträge.Count == 0)
		{
			base.Close();
		}
		List<ListViewItem> list = new List<ListViewItem>();
		foreach (Fertigungsauftrag item in Aufträge)
		{
			// Sized to the column count so every SubItems index exists before FülleListviewItem
			// writes by column index.
			ListViewItem lvi = new ListViewItem(new string[((ListView)this.lvUmgeplanteAufträge).Columns.Count]);
			FülleListviewItem(lvi, item);
			list.Add(lvi);
		}
		this.lvUmgeplanteAufträge.Items.Clear();
		((ListView)this.lvUmgeplanteAufträge).BeginUpdate();
		this.lvUmgeplanteAufträge.Items.AddRange(list.ToArray());
		((ListView)this.lvUmgeplanteAufträge).EndUpdate();
		// Re-applies the view's sort after the refill.
		lvUmgeplanteAufträge.SortBy();
	}

	private void FülleListviewItem(ListViewItem lvi, Fertigungsauftrag fa)
	{
		if (lvi == null || fa == null)
		{
			return;
		}
		lvi.SubItems[chTyp.Index].Text = (((EnumWrapper)fa.Art != (EnumWrapper)null) ? ((EnumWrapper)fa.Art).Bezeichnung : "");
		lvi.SubItems[chAuftragsNummer.Index].Text = fa.VolleNummer;
		lvi.SubItems[chBezeichnung.Index].Text = ((fa.Technologie != null) ? fa.Technologie.Bezeichnung : "");
		lvi.SubItems[chBezeichnung2.Index].Text = fa.Bez2;
		lvi.SubItems[chTechnologieNummer.Index].Text = ((fa.Technologie != null) ? fa.Technologie.TechnologieNummer : "");
		// Each date column shows date plus short time, or stays empty when the value is null.
		lvi.SubItems[chFertigZum.Index].Text = ((fa.FertiggestelltAm != null) ? (fa.FertiggestelltAm.Date.ToShortDateString() + " " + fa.FertiggestelltAm.Date.ToShortTimeString()) : "");
		lvi.SubItems[chFaStart.Index].Text = ((fa.WunschStart != null) ? (fa.WunschStart.Date.ToShortDateString() + " " + fa.WunschStart.Date.ToShortTimeString()) : "");
		lvi.SubItems[chFaEnde.Index].Text = ((fa.FruehestensFertigAm != null) ? (fa.FruehestensFertigAm.Date.ToShortDateString() + " " + fa.FruehestensFertigAm.Date.ToShortTimeString()) : "");
		lvi.SubItems[chLiefertermin.Index].Text = ((fa.LieferFrist != null) ? (fa.LieferFrist.Date.ToShortDateString() + " " + fa.LieferFrist.Date.ToShortTimeString()) : "");
		lvi.SubItems[chBearbeiter.Index].Text = (((object)fa.Bearbeiter != null) ? fa.Bearbeiter.VollName : "");
		// The selection handler reads the order back from Tag.
		lvi.Tag = fa;
	}

	private void Disponieren(bool automatisch)
	{
		FertigungsauftragPosition abgebrochenePosition = null;
		// Only buAutomatisch is checked because UpdateButtons always enables and disables both
		// buttons together.
		if (!((Control)buAutomatisch).Enabled || aktFertigungsauftrag == null)
		{
			return;
		}
		try
		{
			// An ApplicationException aborts the disposition with a warning.
			aktFertigungsauftrag.AbbruchBeiArtikelSperre(out abgebrochenePosition);
		}
		catch (ApplicationException ex)
		{
			MessageBox.Show((IWin32Window)this, ex.Message + "\r\n" + Sprachtools.Translate("Die Materialdisposition kann nicht durchgeführt werden."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		finally
		{
			// This also runs after the return in the catch. If the order flagged an abort due to
			// an article lock, the parent of the blocked position is opened for editing and the
			// flag is cleared.
			if (aktFertigungsauftrag.AbbruchwegenArtikelsperre && abgebrochenePosition != null)
			{
				aktFertigungsauftrag.PositionBearbeiten(abgebrochenePosition.OberPosition, abgebrochenePosition.Typ);
				aktFertigungsauftrag.AbbruchwegenArtikelsperre = false;
			}
		}
		// A missing or zero total quantity only raises a notification; nothing is disposed.
		if (aktFertigungsauftrag.MengeGesamt == null || aktFertigungsauftrag.MengeGesamt.Wert == default(decimal))
		{
			ZephirEvents.Notification(Sprachtools.Translate("Keine disponierfähigen Materialien gefunden."));
		}
		else if (aktFertigungsauftrag.Disponieren(automatisch) && aktFertigungsauftrag.Status == (EnumWrapper)FertigungsauftragStatus.Disponiert)
		{
			// An order is removed only when Disponieren succeeds and the status really became
			// Disponiert. Otherwise it stays listed for another try.
			Aufträge.Remove(aktFertigungsauftrag);
			ListeFüllen();
		}
	}

	private void lvUmgeplanteAufträge_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (((ListViewItemsBase)this.lvUmgeplanteAufträge.SelectedItems).Count > 0)
		{
			// Only the first selected row is used. A row whose Tag is not an order keeps the
			// previous selection.
			ListViewItem listViewItem = ((ListViewItemsBase)this.lvUmgeplanteAufträge.SelectedItems)[0];
			if (listViewItem.Tag is Fertigungsauftrag)
			{
				aktFertigungsauftrag = (Fertigungsauftrag)listViewItem.Tag;
			}
		}
		else
		{
			aktFertigungsauftrag = null;
		}
		UpdateButtons();
	}

	private void buAutomatisch_Click(object sender, System.EventArgs e)
	{
		Disponieren(automatisch: true);
	}

	private void buManuell_Click(object sender, System.EventArgs e)
	{
		Disponieren(automatisch: false);
	}
}
