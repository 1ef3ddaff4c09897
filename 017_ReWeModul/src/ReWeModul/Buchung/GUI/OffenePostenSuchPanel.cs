/*
 * Shows the open items of one account in a list view, one row per item. Setting Konto runs a query
 * on offene_Posten, joined with Kunden and Buchung, and filtered by account number, account type
 * and a status other than 0. Each result row becomes a ListViewItem whose cells are placed by
 * column index and whose Tag holds the OPID. UpdateListView rewrites a single row that is already
 * in the list, which it finds by that Tag, from an OffenePosten object. A search needs dbConn to
 * be set first; without it, assigning Konto returns without querying.
 */
using BuchungModul;
#region

using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using ReWeModul.Buchung.Data;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

#endregion

namespace ReWeModul.Buchung.GUI;

public class OffenePostenSuchPanel : UserControl
{
    /// <summary>
    /// While this field or Konto is null, SucheBeginnen returns at once and the list keeps its
    /// current rows.
    /// </summary>
    public DB_Connection dbConn;
    private IKontoInterface konto;
    private int displayMax;

    private IContainer components;

    /// <summary>
    /// Each Tick stops the timer and then searches, so one Start leads to exactly one search.
    /// </summary>
    private Timer suchVerzögerungsTimer;

    private Panel panel1;
    private FocusableGroupBox gbOP;
    private ZephirListView lvOPListView;
    private ColumnHeader chBelegNR;
    private ColumnHeader chBelDatum;
    private ColumnHeader chFmSkonto1;
    private ColumnHeader chFmSkonto2;
    private ColumnHeader chSoll;
    private ColumnHeader chHaben;
    private ColumnHeader chBuchText;
    private ColumnHeader chfoSkonto;
    private ColumnHeader chSkonto;
    private ColumnHeader chSkonto2;
    private ColumnHeader chRGNr2;
    private ColumnHeader chMStatus;
    private ColumnHeader chMahnstufe;
    private ColumnHeader chzahlArt;
    private ColumnHeader chKtoNr;
    private ColumnHeader chOPBetrag;
    public OffenePostenSuchPanel()
    {
        InitializeComponent();
        // This runs after InitializeComponent, so it overrides whatever the designer set for
        // multi-selection.
        lvOPListView.MultiSelect = true;
        AutoScroll = true;
    }

    public IKontoInterface Konto
    {
        get => konto;
        // Each assignment searches again at once. Assigning null stores it but leaves the list
        // unchanged, because the search returns early.
        set
        {
            konto = value;

            SucheBeginnen(Konto);
        }
    }

    /// <summary>
    /// Setting the connection does not start a search, so set it before Konto or call SucheBeginnen
    /// afterwards.
    /// </summary>
    public DB_Connection DataBase
    {
        set => dbConn = value;
    }

    /// <summary>
    /// Callers can read the selection through this view; each item's Tag is the OPID as an int.
    /// </summary>
    public ZephirListView OPListView => lvOPListView;

    public int DisplayMax
    {
        get => displayMax;
        set => displayMax = value;
    }

    /// <summary>
    /// Searches again with the stored Konto, for example after the timer fires.
    /// </summary>
    public void SucheBeginnen()
    {
        SucheBeginnen(Konto);
    }

    /// <summary>
    /// The parameter shadows the property of the same name, so the checks and the filter below use
    /// the value that was passed in.
    /// </summary>
    private void SucheBeginnen(IKontoInterface? Konto)
    {
        if (dbConn == null || Konto == null)
        {
            return;
        }

        // The op column is UmsatzHaben minus UmsatzSoll. For example, Haben 100 and Soll 30 give
        // 70.
        string query =
            " select OPID," +
            "  op.dateBelegDatum as BelDatum," +
            "op.aBelegNr1 as BelegNR," +
            " fpRestbetragSoll," +
            " fpRestbetragHaben," +
            " fpSkontoBetrag1," +
            " fpSkontoBetrag2," +
            " datefaelligmitsk1," +
            " datefaelligmitsk2," +
            "op.datefaelligohneSk," +
            " op.eZahlungsart as Zahlungsart," +
            " op.Mahnstufe as Mahnstufe, " +
            "b.aBuchungText as BuchungText," +
            " b.aBelegnr2 as Belegnr2," +
            " op.bMahnstatus as Mahnstatus, " +
            "op.fpUmsatzHaben-op.fpUmsatzSoll as op " +
            "from offene_Posten op " +
            "left join  Kunden k on k.KundenID = op.KundenID  left join  Buchung b on op.BuchungID=b.BuchungID  " +
            "where op.estatus <> " + 0
            + " and k.Nummer = " + Konto.KontoNr
            + " and eKontoArt = " + Konto.KontoArt.ID;

        // Rows are collected here while the reader is open. They are added to the view only after
        // the using block has closed the reader.
        List<ListViewItem> list = new List<ListViewItem>();

        using (IDataReaderEx reader = dbConn.getResultReaderEx(query))
        {
            while (reader.Read())
            {
                // The string array is sized to the column count, so every cell exists and can be
                // set through the column's Index. Index is the position in Columns, so reordering
                // columns on screen does not change it.
                ListViewItem item = new ListViewItem(new string[lvOPListView.Columns.Count]);

                item.SubItems[chBelegNR.Index].Text =
                    reader.GetString("BelegNR");
                item.SubItems[chBelDatum.Index].Text =
                    reader.GetDateTime("BelDatum")
                        .ToShortDateString();
                item.SubItems[chFmSkonto1.Index].Text =
                    reader.GetDateTime("datefaelligmitsk1")
                        .ToShortDateString();
                item.SubItems[chFmSkonto2.Index].Text =
                    reader.GetDateTime("datefaelligmitsk2")
                        .ToShortDateString();
                // Joins the string form of KontoArt with the account number, so the text depends
                // on how KontoArt renders itself.
                item.SubItems[chKtoNr.Index].Text = Konto.KontoArt + Konto.KontoNr.ToString();
                item.SubItems[chfoSkonto.Index].Text =
                    reader.GetDateTime("datefaelligohneSk")
                        .ToShortDateString();
                item.SubItems[chHaben.Index].Text =
                    reader.GetDecimal("fpRestbetragHaben")
                        .ToString("n2");
                item.SubItems[chSoll.Index].Text =
                        reader.GetDecimal("fpRestbetragSoll")
                            .ToString("n2");
                item.SubItems[chBuchText.Index].Text =
                    reader.GetString("BuchungText");
                item.SubItems[chMahnstufe.Index].Text = reader.GetInt32("Mahnstufe").ToString();
                // A false Mahnstatus means dunning is blocked and shows "Mahnsperre"; a true value
                // leaves the cell empty.
                item.SubItems[chMStatus.Index].Text =
                    !reader.GetBoolean("Mahnstatus")
                        ? "Mahnsperre"
                        : "";
                item.SubItems[chOPBetrag.Index].Text =
                    reader.GetDecimal("op")
                        .ToString("n2");
                item.SubItems[chRGNr2.Index].Text =
                    reader.GetString("Belegnr2");
                item.SubItems[chSkonto.Index].Text =
                    reader.GetDecimal("fpSkontoBetrag1")
                        .ToString("n2");
                item.SubItems[chSkonto2.Index].Text =
                    reader.GetDecimal("fpSkontoBetrag2")
                        .ToString("n2");
                item.SubItems[chzahlArt.Index].Text =
                        reader.GetString("Zahlungsart");

                // UpdateListView later finds this row through this Tag.
                item.Tag = reader.GetInt32("OPID");

                list.Add(item);
            }
        }

        // BeginUpdate and EndUpdate around AddRange make the view repaint once for the whole batch
        // instead of once per item.
        lvOPListView.Items.Clear();
        lvOPListView.BeginUpdate();
        lvOPListView.Items.AddRange(list.ToArray());
        lvOPListView.EndUpdate();
    }

    /// <summary>
    /// If no row has AktOP.ID as its Tag, nothing changes. The method does not add a missing row.
    /// </summary>
    public void UpdateListView(OffenePosten AktOP)
    {
        ListViewItem? item = OPListView.FindByTag(AktOP.ID);
        if (item != null)
        {
            // Rows with fewer cells than columns are padded first, so the index writes below
            // cannot go out of range.
            while (item.SubItems.Count < OPListView.Columns.Count)
            {
                item.SubItems.Add("");
            }

            item.SubItems[chBelegNR.Index].Text = AktOP.BelegNr1;
            item.SubItems[chBelDatum.Index].Text =
                AktOP.DatumBeleg == null! ? "" : AktOP.DatumBeleg.Date.ToShortDateString();
            item.SubItems[chFmSkonto1.Index].Text =
                AktOP.DatumMitSkonto1 == null!
                    ? ""
                    : AktOP.DatumMitSkonto1.Date.ToShortDateString();
            item.SubItems[chFmSkonto2.Index].Text =
                AktOP.DatumMitSkonto2 == null!
                    ? ""
                    : AktOP.DatumMitSkonto2.Date.ToShortDateString();
            item.SubItems[chKtoNr.Index].Text = AktOP.Geschäftspartner.KontoArt +
                                                AktOP.Geschäftspartner.Nummer.ToString();

            item.SubItems[chfoSkonto.Index].Text =
                AktOP.DatumOhneSkonto == null! ? "" : AktOP.DatumOhneSkonto.Date.ToShortDateString();
            // The one signed Restbetrag is split across the two columns. A positive value goes to
            // RestHaben and a negative one to RestSoll, and zero leaves both empty. For example,
            // -45.5 shows 45.50 (separators per culture) under RestSoll.
            item.SubItems[chHaben.Index].Text =
                AktOP.Restbetrag > 0 ? Math.Abs(AktOP.Restbetrag).ToString("n2") : "";
            item.SubItems[chSoll.Index].Text =
                AktOP.Restbetrag < 0 ? Math.Abs(AktOP.Restbetrag).ToString("n2") : "";
            item.SubItems[chBuchText.Index].Text = AktOP.BuchungText;
            item.SubItems[chMahnstufe.Index].Text = AktOP.MahnStufe.ToString();
            item.SubItems[chMStatus.Index].Text =
                !AktOP.Mahnen ? "Mahnsperre".Translate() : "";
            // This is the same Haben minus Soll difference that the query computes as op.
            item.SubItems[chOPBetrag.Index].Text = (AktOP.UmsatzHaben - AktOP.UmsatzSoll).ToString("n2");
            item.SubItems[chRGNr2.Index].Text = AktOP.BelegNr2;
            item.SubItems[chSkonto.Index].Text =
                AktOP.SkontoBetrag1.ToString("n2");
            item.SubItems[chSkonto2.Index].Text = AktOP.SkontoBetrag2.ToString("n2");
            item.SubItems[chzahlArt.Index].Text = AktOP.ZahlungsArt.Bezeichnung;
        }
    }

    /// <summary>
    /// The timer is stopped before the search so that a slow search does not trigger a second Tick.
    /// </summary>
    private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
    {
        suchVerzögerungsTimer.Stop();
        SucheBeginnen();
    }

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Vom Designer generierter Code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.panel1 = new System.Windows.Forms.Panel();
        this.gbOP = new WindowsControlLibrary.FocusableGroupBox();
        this.lvOPListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
        this.chBelegNR = new System.Windows.Forms.ColumnHeader();
        this.chBelDatum = new System.Windows.Forms.ColumnHeader();
        this.chFmSkonto1 = new System.Windows.Forms.ColumnHeader();
        this.chFmSkonto2 = new System.Windows.Forms.ColumnHeader();
        this.chSoll = new System.Windows.Forms.ColumnHeader();
        this.chHaben = new System.Windows.Forms.ColumnHeader();
        this.chBuchText = new System.Windows.Forms.ColumnHeader();
        this.chfoSkonto = new System.Windows.Forms.ColumnHeader();
        this.chSkonto = new System.Windows.Forms.ColumnHeader();
        this.chSkonto2 = new System.Windows.Forms.ColumnHeader();
        this.chRGNr2 = new System.Windows.Forms.ColumnHeader();
        this.chMStatus = new System.Windows.Forms.ColumnHeader();
        this.chMahnstufe = new System.Windows.Forms.ColumnHeader();
        this.chzahlArt = new System.Windows.Forms.ColumnHeader();
        this.chKtoNr = new System.Windows.Forms.ColumnHeader();
        this.chOPBetrag = new System.Windows.Forms.ColumnHeader();
        this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
        this.panel1.SuspendLayout();
        this.gbOP.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.gbOP);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(552, 160);
        this.panel1.TabIndex = 18;
        // 
        // gbOP
        // 
        this.gbOP.Controls.Add(this.lvOPListView);
        this.gbOP.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gbOP.ForeColor = System.Drawing.Color.Black;
        this.gbOP.Location = new System.Drawing.Point(0, 0);
        this.gbOP.Name = "gbOP";
        this.gbOP.Size = new System.Drawing.Size(552, 160);
        this.gbOP.TabIndex = 58;
        this.gbOP.TabStop = false;
        this.gbOP.Text = "Offene Posten";
        // 
        // lvOPListView
        // 
        this.lvOPListView.AllowColumnReorder = true;
        this.lvOPListView.BackColor = System.Drawing.SystemColors.Window;
        this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBelegNR,
            this.chBelDatum,
            this.chFmSkonto1,
            this.chFmSkonto2,
            this.chSoll,
            this.chHaben,
            this.chBuchText,
            this.chfoSkonto,
            this.chSkonto,
            this.chSkonto2,
            this.chRGNr2,
            this.chMStatus,
            this.chMahnstufe,
            this.chzahlArt,
            this.chKtoNr,
            this.chOPBetrag});
        this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvOPListView.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lvOPListView.FullRowSelect = true;
        this.lvOPListView.GridLines = true;
        this.lvOPListView.HideSelection = false;
        this.lvOPListView.Location = new System.Drawing.Point(3, 16);
        this.lvOPListView.Name = "lvOPListView";
        this.lvOPListView.Protected = false;
        this.lvOPListView.Size = new System.Drawing.Size(546, 141);
        this.lvOPListView.TabIndex = 15;
        this.lvOPListView.UseCompatibleStateImageBehavior = false;
        this.lvOPListView.View = System.Windows.Forms.View.Details;
        // 
        // chBelegNR
        // 
        this.chBelegNR.Text = "Bel.Nr1";
        this.chBelegNR.Width = 50;
        // 
        // chBelDatum
        // 
        this.chBelDatum.Text = "Bel.Dat.";
        this.chBelDatum.Width = 50;
        // 
        // chFmSkonto1
        // 
        this.chFmSkonto1.Text = "Fällig m. Skonto1";
        this.chFmSkonto1.Width = 94;
        // 
        // chFmSkonto2
        // 
        this.chFmSkonto2.Text = "Fällig m.Skonto2";
        this.chFmSkonto2.Width = 91;
        // 
        // chSoll
        // 
        this.chSoll.Text = "RestSoll";
        this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.chSoll.Width = 50;
        // 
        // chHaben
        // 
        this.chHaben.Text = "RestHaben";
        this.chHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.chHaben.Width = 50;
        // 
        // chBuchText
        // 
        this.chBuchText.Text = "Buchungstext";
        this.chBuchText.Width = 80;
        // 
        // chfoSkonto
        // 
        this.chfoSkonto.Text = "ohne Skonto";
        this.chfoSkonto.Width = 80;
        // 
        // chSkonto
        // 
        this.chSkonto.Text = "Skonto1";
        this.chSkonto.Width = 50;
        // 
        // chSkonto2
        // 
        this.chSkonto2.Text = "Skonto2";
        // 
        // chRGNr2
        // 
        this.chRGNr2.Text = "Bel.Nr 2";
        this.chRGNr2.Width = 50;
        // 
        // chMStatus
        // 
        this.chMStatus.Text = "Mahnstatus";
        this.chMStatus.Width = 70;
        // 
        // chMahnstufe
        // 
        this.chMahnstufe.Text = "M.Stufe";
        this.chMahnstufe.Width = 55;
        // 
        // chzahlArt
        // 
        this.chzahlArt.Text = "Zahl.Art";
        this.chzahlArt.Width = 55;
        // 
        // chKtoNr
        // 
        this.chKtoNr.Text = "Konto";
        this.chKtoNr.Width = 50;
        // 
        // chOPBetrag
        // 
        this.chOPBetrag.Text = "Urspr.OP";
        this.chOPBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // suchVerzögerungsTimer
        // 
        this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
        // 
        // OffenePostenSuchPanel
        // 
        this.Controls.Add(this.panel1);
        this.Name = "OffenePostenSuchPanel";
        this.Size = new System.Drawing.Size(552, 160);
        this.panel1.ResumeLayout(false);
        this.gbOP.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion
}
