/*
 * Lists the open items of one account in a detail list. The constructor runs the query at once, so
 * the list is already filled when the dialog is shown. The account is matched against
 * Kunden.Nummer, and the Einkauf flag decides whether the purchase or the sales collective account
 * number appears. Rows whose remaining amount is zero are skipped, and the configured close key
 * cancels and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Geschäftspartner;

public class OPInfoDialog : ZephirBaseDialog
{
	private IContainer components;

	private ZephirListView lvOPListView;

	private ColumnHeader chBelegNR;

	private ColumnHeader chBelDatum;

	private ColumnHeader chFoSkonto;

	private ColumnHeader chOP;

	private ColumnHeader chBuchText;

	private ColumnHeader chFakturahinweis;

	private ColumnHeader chUrSoll;

	private ColumnHeader chUrHaben;

	private ColumnHeader chFmSkonto1;

	private ColumnHeader chFmSkonto2;

	private ColumnHeader chSkonto1;

	private ColumnHeader chSkonto2;

	private ColumnHeader chMStatus;

	private ColumnHeader chMahnstufe;

	private ColumnHeader chLtzMahn;

	private ColumnHeader chSammelkonto;

	public OPInfoDialog(int KontoID, bool Einkauf)
	{
		InitializeComponent();
		SucheBeginnen(KontoID, Einkauf);
	}

	private void SucheBeginnen(int KontoID, bool Einkauf)
	{
		// Without a current user or with an invalid ID, no query runs and the list stays empty.
		if (User.Current == null || !DatensatzToolkit.IsValidID(KontoID))
		{
			return;
		}
		// Restbetrag is the Haben remainder minus the Soll remainder; SEK and SVK are the numbers
		// of the purchase and sales collective accounts taken from the joined booking.
		string text = "select k.Nummer as Nummer,op.*, b.aBuchungText as text, b.aFakturaNotizen, op.fpUmsatzHaben - op.fpUmsatzSoll as opbetrag, op.fpRestbetragHaben - op.fpRestbetragSoll as Restbetrag, sk3.Nummer AS SEK, sk4.Nummer AS SVK ";
		// The parameter is compared with the customer number, not with KundenID.
		string commandText = " FROM offene_Posten op LEFT JOIN Kunden k ON op.KundenID = k.KundenID  LEFT JOIN Buchung b ON op.BuchungID = b.BuchungID LEFT JOIN sachkonto sk3 ON sk3.SachkontoID = b.SammelkontoEK  LEFT JOIN sachkonto sk4 ON sk4.SachkontoID = b.SammelkontoVK  WHERE k.Nummer = " + KontoID;
		// Items are collected first and added later in a single AddRange call between BeginUpdate
		// and EndUpdate.
		List<ListViewItem> list = new List<ListViewItem>(1000);
		using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(text + commandText))
		{
			while (dataReaderEx.Read())
			{
				// Only items with a nonzero remainder are shown; for example, a Haben remainder of
				// 0 and a Soll remainder of 120.00 gives -120.00, so the item is listed.
				decimal @decimal = dataReaderEx.GetDecimal("Restbetrag");
				if (@decimal != decimal.Zero)
				{
					// Each item gets one empty subitem per column, so every cell can be addressed
					// by its column header's Index.
					ListViewItem listViewItem = new ListViewItem(new string[lvOPListView.Columns.Count]);
					listViewItem.SubItems[chBelegNR.Index].Text = dataReaderEx.GetString("aBelegNr1");
					listViewItem.SubItems[chBelDatum.Index].Text = dataReaderEx.GetDateTime("dateBelegDatum").ToShortDateString();
					listViewItem.SubItems[chFoSkonto.Index].Text = dataReaderEx.GetDateTime("datefaelligohnesk").ToShortDateString();
					// The OP amount column shows the remainder, not the computed opbetrag.
					listViewItem.SubItems[chOP.Index].Text = @decimal.ToString("n2");
					listViewItem.SubItems[chBuchText.Index].Text = dataReaderEx.GetString("text");
					listViewItem.SubItems[chFakturahinweis.Index].Text = dataReaderEx.GetNullsafeString("aFakturaNotizen");
					listViewItem.SubItems[chUrSoll.Index].Text = dataReaderEx.GetDecimal("fpUmsatzSoll").ToString("n2");
					listViewItem.SubItems[chUrHaben.Index].Text = dataReaderEx.GetDecimal("fpUmsatzHaben").ToString("n2");
					listViewItem.SubItems[chFmSkonto1.Index].Text = dataReaderEx.GetDateTime("datefaelligmitsk1").ToShortDateString();
					listViewItem.SubItems[chFmSkonto2.Index].Text = dataReaderEx.GetDateTime("datefaelligmitsk2").ToShortDateString();
					listViewItem.SubItems[chSkonto1.Index].Text = dataReaderEx.GetDecimal("fpSkontoBetrag1").ToString("n2");
					listViewItem.SubItems[chSkonto2.Index].Text = dataReaderEx.GetDecimal("fpSkontoBetrag2").ToString("n2");
					// An empty cell means dunning is allowed; a false bMahnstatus shows the
					// translated Mahnsperre.
					listViewItem.SubItems[chMStatus.Index].Text = (dataReaderEx.GetBoolean("bMahnstatus") ? "" : Sprachtools.Translate("Mahnsperre"));
					listViewItem.SubItems[chMahnstufe.Index].Text = dataReaderEx.GetString("Mahnstufe");
					// A null or DateTime.MinValue last-dunning date is shown as an empty cell.
					listViewItem.SubItems[chLtzMahn.Index].Text = ((!(dataReaderEx.GetZephirDate("dateLtzMahn") == null) && !(dataReaderEx.GetZephirDate("dateLtzMahn") == DateTime.MinValue)) ? dataReaderEx.GetDateTime("dateLtzMahn").ToShortDateString() : "");
					// Sales shows the sales collective account (SVK), and purchase shows the
					// purchase one (SEK).
					if (!Einkauf)
					{
						listViewItem.SubItems[chSammelkonto.Index].Text = dataReaderEx.GetString("SVK");
					}
					else
					{
						listViewItem.SubItems[chSammelkonto.Index].Text = dataReaderEx.GetString("SEK");
					}
					list.Add(listViewItem);
				}
			}
		}
		lvOPListView.Items.Clear();
		lvOPListView.BeginUpdate();
		lvOPListView.Items.AddRange(list.ToArray());
		lvOPListView.EndUpdate();
		// Scrolls to the last item so the end of the list is visible.
		if (lvOPListView.Items.Count > 0)
		{
			lvOPListView.EnsureVisible(lvOPListView.Items.Count - 1);
		}
	}

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		// The close key comes from the configurable key assignment and closes the dialog with
		// Cancel.
		if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Schließen))
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
			return true;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(OPInfoDialog));
		lvOPListView = new ZephirListView();
		chBelegNR = new ColumnHeader();
		chBelDatum = new ColumnHeader();
		chFoSkonto = new ColumnHeader();
		chOP = new ColumnHeader();
		chBuchText = new ColumnHeader();
		chFakturahinweis = new ColumnHeader();
		chUrSoll = new ColumnHeader();
		chUrHaben = new ColumnHeader();
		chFmSkonto1 = new ColumnHeader();
		chFmSkonto2 = new ColumnHeader();
		chSkonto1 = new ColumnHeader();
		chSkonto2 = new ColumnHeader();
		chMStatus = new ColumnHeader();
		chMahnstufe = new ColumnHeader();
		chLtzMahn = new ColumnHeader();
		chSammelkonto = new ColumnHeader();
		SuspendLayout();
		lvOPListView.AllowColumnReorder = true;
		lvOPListView.BackColor = Color.Beige;
		lvOPListView.Columns.AddRange(new ColumnHeader[] { chBelegNR, chBelDatum, chFoSkonto, chOP, chBuchText, chFakturahinweis, chUrSoll, chUrHaben, chFmSkonto1, chFmSkonto2, chSkonto1, chSkonto2, chMStatus, chMahnstufe, chLtzMahn, chSammelkonto });
		lvOPListView.Dock = DockStyle.Fill;
		lvOPListView.ForeColor = SystemColors.ControlText;
		lvOPListView.FullRowSelect = true;
		lvOPListView.GridLines = true;
		lvOPListView.HideSelection = false;
		lvOPListView.Location = new Point(1, 1);
		lvOPListView.MultiSelect = true;
		lvOPListView.Name = "lvOPListView";
		lvOPListView.Protected = true;
		lvOPListView.Size = new Size(971, 464);
		lvOPListView.SpalteAnpassen = true;
		lvOPListView.SpaltenGeschützt = new int[1];
		lvOPListView.TabIndex = 18;
		lvOPListView.UseCompatibleStateImageBehavior = false;
		lvOPListView.View = View.Details;
		chBelegNR.Text = "Belegnr.";
		chBelegNR.Width = 57;
		chBelDatum.Text = "Belegdatum";
		chBelDatum.Width = 79;
		chFoSkonto.Text = "Fällig o.SK";
		chFoSkonto.Width = 71;
		chOP.Text = "OP-Betrag";
		chOP.TextAlign = HorizontalAlignment.Right;
		chOP.Width = 69;
		chBuchText.Text = "Buchungstext";
		chBuchText.Width = 86;
		chFakturahinweis.Text = "Fakturahinweis";
		chFakturahinweis.Width = 86;
		chUrSoll.Text = "Urspr. Soll";
		chUrSoll.TextAlign = HorizontalAlignment.Right;
		chUrSoll.Width = 66;
		chUrHaben.Text = "Urspr. Haben";
		chUrHaben.TextAlign = HorizontalAlignment.Right;
		chUrHaben.Width = 82;
		chFmSkonto1.Text = "Fällig SK1";
		chFmSkonto1.Width = 68;
		chFmSkonto2.Text = "Fällig SK2";
		chFmSkonto2.Width = 68;
		chSkonto1.Text = "Skonto1";
		chSkonto1.TextAlign = HorizontalAlignment.Right;
		chSkonto1.Width = 58;
		chSkonto2.Text = "Skonto2 ";
		chSkonto2.TextAlign = HorizontalAlignment.Right;
		chMStatus.Text = "Mahnstatus";
		chMStatus.Width = 76;
		chMahnstufe.Text = "Mahnstufe";
		chMahnstufe.Width = 69;
		chLtzMahn.Text = "Ltz.Mahn";
		chSammelkonto.Text = "Sammelkonto";
		AutoScaleBaseSize = new Size(6, 14);
		ClientSize = new Size(973, 466);
		Controls.Add(lvOPListView);
		FormBorderStyle = FormBorderStyle.Sizable;
		Icon = (Icon)resources.GetObject("$this.Icon");
		IsMdiContainer = true;
		KeyPreview = true;
		MinimumSize = new Size(688, 344);
		Name = "OPInfoDialog";
		Padding = new Padding(1);
		ShowInTaskbar = true;
		StartPosition = FormStartPosition.WindowsDefaultLocation;
		Text = "Offene Posten";
		ResumeLayout(false);
	}
}
