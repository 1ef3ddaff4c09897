/*
 * Shows the material costs of one production order, one row per material variant of its
 * technology, next to the last purchase price taken from either an order or an incoming invoice.
 * The constructor sets up the columns and the price-source combo box, stores the order, loads the
 * list through FillListView and writes the total. FillListView runs one grouped query for the
 * rows, then one more query per row for the last price, picked by the combo box index. It adds
 * each row's cost to gesamtkosten. Changing the combo box resets that total and reloads the list.
 * The order must be stored before any load does work.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für MaterialkostenDialog.
	/// </summary>
	public class MaterialkostenDialog : ZephirDialog
	{
        /// <summary>
        /// The order whose technology ID filters the material query. It stays null until the
        /// constructor assigns it, and while it is null FillListView does nothing.
        /// </summary>
        private Fertigungsauftrag auftrag;
         /// <summary>
         /// Sum of the Kosten column over the loaded rows, shown in tbGesamtkosten after each load.
         /// </summary>
         decimal gesamtkosten =0.0m;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private ZephirListView lvMaterialkosten;
        /// <summary>
        /// The headers are used only for their Index. Dragging columns (AllowColumnReorder) changes
        /// DisplayIndex, not Index, so the subitem positions stay valid.
        /// </summary>
        private ColumnHeader chBez;
        private ColumnHeader chNr;
        private ColumnHeader chSoll;
        private ColumnHeader chEntnommen;
        private ColumnHeader chEkp;
        private ColumnHeader chKosten;
        private ColumnHeader chRohertrag;
        private ColumnHeader chBez2;
        private ColumnHeader chKostenPreis;
        private Panel panel2;
        private Panel panel1;
        private ZephirTextBox tbGesamtkosten;
        private Label label1;
        /// <summary>
        /// Index 0 takes the last price from orders and index 1 from incoming invoices.
        /// FillListView reads SelectedIndex to choose the price query.
        /// </summary>
        private ZephirComboBox cobAuswahl;
        private ZephirLabel laAuswahl;
        private ColumnHeader chLetzterLieferant;
        private ColumnHeader chLetzteBestellung;
        private ColumnHeader chLagermenge;
        private ColumnHeader chReserviert;
        private ColumnHeader chEKEinheit;
        private ColumnHeader chBestellt;
        private ColumnHeader chKatNummer;

        /// <summary>
        /// Builds only the designer controls. With no order assigned, no list is ever loaded.
        /// </summary>
        public MaterialkostenDialog()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

        /// <summary>
        /// fa must not be null, because its VolleNummer is read for the title right after it is
        /// assigned.
        /// </summary>
        public MaterialkostenDialog(Fertigungsauftrag fa) : this()
        {
            // The dialog is read-only, so only a Close button is offered.
            buOK.Visible = false;
            this.buAbbrechen.Text = "Schließen".Translate();
            // Columns not set here keep the enum's default value.
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvMaterialkosten.Columns.Count];
            columnTypes[chBez.Index] = ZephirColumnTypes.Text;
            columnTypes[chNr.Index] = ZephirColumnTypes.Text;
            columnTypes[chSoll.Index] = ZephirColumnTypes.Decimal;
            columnTypes[chEntnommen.Index] = ZephirColumnTypes.Decimal;
            columnTypes[chEkp.Index] = ZephirColumnTypes.Currency;
            columnTypes[chRohertrag.Index] = ZephirColumnTypes.Currency;
            // The array has one entry per column, indexed like the Columns collection.
            lvMaterialkosten.SetColumnTypes(columnTypes);
            cobAuswahl.Items.AddRange(new string[2]
            {
                "Letzter EK aus Bestellung".Translate(),
                "Letzter EK aus Rechnung".Translate()
            }); 
            // Setting the index fires SelectedIndexChanged before auftrag is assigned.
            // FillListView then returns at its null check, so the list is loaded only once,
            // further down.
            cobAuswahl.SelectedIndex = 0;

            // Assigned only after SelectedIndex is set, so the single real load is the explicit
            // call below.
            auftrag = fa;

            this.Text = "Materialkostenübersicht:".Translate() + auftrag.VolleNummer;
            // gesamtkosten is still 0 here, so the total written afterwards covers exactly this
            // load.
            FillListView();

            // The total uses the same number of decimals as the unit prices.
            tbGesamtkosten.Text = gesamtkosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString());
        }

        private void FillListView()
        {
            // Guards the call made from the combo box event during construction.
            if (auftrag == null) return;
            // Cleared so that switching the price source replaces the rows instead of appending to
            // them.
            lvMaterialkosten.Items.Clear();
            string sql = "";
            // Rebuilt for every row, since it embeds that row's variant ID.
            string sql2 = "";

            // Number format for prices. For example, with 2 decimals configured, nkspr is "n2" and
            // 1234.5 is shown as 1,234.50 with group separators of the current culture.
            string nkspr = "n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString();
            // Format for quantities, built the same way from the quantity decimals setting.
            string nksmb = "n" + ZephirEinrichtung.GetEinrichtung().MengenAnzeigenMinNKS_PPS.ToString();
            // Opened before the query runs. The finally block below closes it.
            ProgressDialogAsync.StartProgressbar(this, "Die Materialkostenübersicht wird geladen...".Translate());

            // The inner query builds one row per material position. Its cost sums quantity * EKP /
            // EKMenge over the withdrawn stock objects, with a zero or NULL EKMenge treated as 1.
            // For example, 10 * 5.00 / 100 gives 0.50. The outer query merges positions of the
            // same variant and sums withdrawal, cost and planned quantity.
            sql = @"SELECT temp.id AS ID, temp.Nummer, SUM(Entnahme)AS Entnahme, temp.Bez, temp.Lagermenge AS Lagermenge, 
				temp.Reserviert AS Reserviert, temp.Bestellt AS Bestellt, SUM(temp.Kosten) AS Kosten, SUM(Sollmenge) AS Sollmenge, temp.Bez2
				FROM (SELECT v.variantenid AS ID, IF(matpos.bDirektArtikel, '*', v.aartikelnummer) AS Nummer, matpos.aartikelbezeichnung AS Bez, matpos.fpentnommen AS Entnahme,
				v.fpBestand AS Lagermenge, v.fpreserviert AS Reserviert, v.fpBestellt AS Bestellt, SUM(leo.fpMenge * leo.fpEKP / IF(ekf1.fpEKMenge = 0 OR ekf1.fpEKMenge IS NULL, 1, ekf1.fpEKMenge)) AS Kosten, 
				fap.fpsollmenge AS Sollmenge, v.aBeschr AS Bez2 
				FROM techposmatzuordnung matpos 
				LEFT JOIN varianten v ON v.variantenid=matpos.variantenid 
				JOIN Basisartikel ba ON ba.basisartikelid=v.basisartikelid 
				JOIN fertigungsauftragsposition fap ON matpos.TechPosMatZuordnungID = fap.TechPosMatID 
				LEFT JOIN lagereinzelobjekte leo ON leo.FapID = fap.PositionID 
				LEFT JOIN einkauffaktor ekf1 ON ekf1.EKFaktorID = leo.EKFaktorID 
				WHERE matpos.OberTechnologieID=" + auftrag.Technologie.ID.ToString() + " GROUP BY matpos.TechPosMatZuordnungID) AS temp GROUP BY id";

            try
            {
                // The reader stays open while getSingleRow_Raw runs the per-row price queries, so
                // both run during the same read loop.
                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql, new DatabaseLibrary.Parameter[0]))
                {
                    // The choice of source is read again for every row, but it cannot change while
                    // the loop runs.
                    while (reader.Read())
                    {
                        //Aus der Liste auswählen ob aus Rechnung oder Bestellung
                        if (cobAuswahl.SelectedIndex == 0)
                            //Letzter ek bestellung
                            sql2 = "SELECT li.aFirm1 AS Lieferantennummer" +
                                ",eb.dateausgang AS Liefertermin,eb.BelegID AS BelegID, pos.fpEinzelPreis AS EKP," +
                                @"eb.BelegNummer AS Belegnummer, IF(ekf.fpEKMenge = 0 OR ekf.fpEKMenge IS NULL, 1, ekf.fpEKMenge) AS EKMenge," +
                                "IF(pos.ePositionsTyp =" + ((int)WindowsControlLibrary.Belege.PositionsTyp.Katalogartikel).ToString() + ", pos.aArtikelNummer, '') AS KatNummer " +
                                "FROM varianten v1 " + "LEFT JOIN bestellungartikelpositionen pos ON v1.variantenid=pos.ArtikelID " +
                                 "JOIN einkaufbeleg eb ON eb.BelegID = pos.BestellungID  AND eb.BelegTyp=" + ((int)WindowsControlLibrary.Belege.BelegTyp.Bestellung).ToString() +
                                " JOIN kunden li ON li.KundenID = eb.GeschaeftspartnerID " + "JOIN einkauffaktor ekf ON ekf.EKFaktorID = pos.EKFaktorID " +
                                "WHERE v1.variantenid=" + reader.GetInt32("ID").ToString() +
                                " " + "ORDER BY Liefertermin DESC LIMIT 1";
                        //Letzter EK Rechnung
                        else
                            sql2 = "SELECT li.aFirm1 AS Lieferantennummer" +
                                ",eb.dateausgang AS Liefertermin,eb.BelegID AS BelegID, pos.fpEinzelPreis AS EKP," +
                               @"eb.BelegNummer AS Belegnummer,IF(ekf.fpEKMenge = 0 OR ekf.fpEKMenge IS NULL, 1, ekf.fpEKMenge) AS EKMenge," +
                                "IF(bap.ePositionsTyp =" + ((int)WindowsControlLibrary.Belege.PositionsTyp.Katalogartikel).ToString() + ", bap.aArtikelNummer, '') AS KatNummer " +
                                "FROM varianten v1 " + "LEFT JOIN bestellungartikelpositionen bap ON v1.variantenid=bap.ArtikelID " +
                                "LEFT JOIN einkaufartikelpositionen pos ON pos.BestellungArtikelPositionenID = bap.BestellungArtikelPositionenID " +
                                "JOIN einkaufbeleg eb ON eb.BelegID = pos.BelegID  " +
                                "AND eb.BelegTyp=" + ((int)WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung).ToString() +
                                " JOIN kunden li ON li.KundenID = eb.GeschaeftspartnerID " + "JOIN einkauffaktor ekf ON ekf.EKFaktorID = bap.EKFaktorID " +
                                "WHERE v1.variantenid=" + reader.GetInt32("ID").ToString() +
                                " " +
                                "ORDER BY Liefertermin DESC LIMIT 1";

                        // One extra query per material row. A null result means no matching
                        // document was found, and the last-price columns stay empty.
                        IList letzterEK = User.Current.Datenbankverbindung.getSingleRow_Raw(sql2, new Parameter[0]);

                        // Each subitem starts as an empty string and is created up front, so any
                        // column index can be assigned regardless of display order.
                        ListViewItem li = new ListViewItem(new string[lvMaterialkosten.Columns.Count]);
                        // Shows "*" for direct articles, as set by the IF in the inner query.
                        li.SubItems[chNr.Index].Text = reader.GetString("Nummer");
                        li.SubItems[chBez.Index].Text = reader.GetString("Bez");
                        li.SubItems[chBez2.Index].Text = reader.GetString("Bez2");
                        li.SubItems[chSoll.Index].Text = reader.GetDecimal("Sollmenge").ToString(nksmb);
                        li.SubItems[chEntnommen.Index].Text = reader.GetDecimal("Entnahme").ToString(nksmb);
                        // Stock, reserved and ordered come from the LEFT JOINed variant and can be
                        // NULL, hence the null-safe reads.
                        li.SubItems[chLagermenge.Index].Text = reader.GetNullsafeDecimal("Lagermenge").ToString(nksmb);
                        li.SubItems[chReserviert.Index].Text = reader.GetNullsafeDecimal("Reserviert").ToString(nksmb);
                        li.SubItems[chBestellt.Index].Text = reader.GetNullsafeDecimal("Bestellt").ToString(nksmb);
                        // Kosten is NULL when no stock objects match the position, because SQL SUM
                        // over only NULLs gives NULL. That is why it is read null-safely here and
                        // in the total.
                        li.SubItems[chKosten.Index].Text = reader.GetNullsafeDecimal("Kosten").ToString(nkspr);
                        // An item with nothing withdrawn would divide by zero, so it shows a plain
                        // 0 instead of a formatted price.
                        li.SubItems[chKostenPreis.Index].Text = reader.GetDecimal("Entnahme") == decimal.Zero ? 0.ToString() : (reader.GetNullsafeDecimal("Kosten") / reader.GetDecimal("Entnahme")).ToString(nkspr);

                        //Letzter EK
                        if (letzterEK != null)
                        {
                            // Indices follow the column order of the SELECT in sql2: 0 supplier, 3
                            // EKP, 4 document number, 5 EKMenge, 6 catalogue number. Reordering
                            // that SELECT breaks these reads.
                            li.SubItems[chEkp.Index].Text = Convert.ToDecimal(letzterEK[3]).ToString(nkspr);
                            // EKMenge as delivered by the SQL, with 0 and NULL already turned into
                            // 1.
                            li.SubItems[chEKEinheit.Index].Text = Convert.ToDecimal(letzterEK[5]).ToString(nksmb);
                            // Planned cost at the last price minus the actual cost. For example,
                            // 20 * 3.00 / 1 - 50.00 gives 10.00. EKMenge cannot be zero here
                            // because the SQL already replaces 0 and NULL with 1.
                            li.SubItems[chRohertrag.Index].Text = ((reader.GetDecimal("Sollmenge") * Convert.ToDecimal(letzterEK[3])) /
                                Convert.ToDecimal(letzterEK[5]) - reader.GetNullsafeDecimal("Kosten")).ToString(nkspr);
                            // Shows the document number of the order or invoice, depending on the
                            // selected source.
                            li.SubItems[chLetzteBestellung.Index].Text = letzterEK[4].ToString();
                            li.SubItems[chLetzterLieferant.Index].Text = letzterEK[0].ToString();
                            // Empty unless the position type of that document line is a catalogue
                            // article.
                            li.SubItems[chKatNummer.Index].Text = letzterEK[6].ToString();
                        }

                        // The running total includes rows read before an exception, so after a
                        // failed load it covers only part of the list.
                        gesamtkosten = gesamtkosten + reader.GetNullsafeDecimal("Kosten");

                        // Queued on the list view and made visible by ShowAddedListViewItems after
                        // the loop.
                        lvMaterialkosten.Items.AddOptimiert(li);

                    }
                }
                // Reached only when the whole loop finishes. After an exception this call is
                // skipped.
                lvMaterialkosten.Items.ShowAddedListViewItems();
            }
            catch (Exception)
            {
                // Any failure, including one in a per-row price query, ends loading with a message
                // and keeps the rows added so far.
                ZephirEvents.Notification("Die Liste konnte nicht geladen werden.".Translate());
            }
            finally
            {
                // The progress bar is closed on every path, including after an error.
                ProgressDialogAsync.DisposeProgressbar();
            }
        }


        private void cobAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FillListView only adds to gesamtkosten, so the total must be reset before a reload
            // or it would count every row twice.
            gesamtkosten = 0.0m;
            // With auftrag still null during construction, this call returns at once and
            // gesamtkosten stays 0.
            FillListView();
            // Same format as in the constructor, so the total keeps the price decimals after each
            // reload.
            tbGesamtkosten.Text = gesamtkosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString());
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then hands over to the base
        /// dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. It adds the 16 columns in their initial display order, matching the 16
        /// entries of SpaltenGeschützt, and wires SelectedIndexChanged, which is why setting
        /// SelectedIndex in the constructor already reaches the handler.
        /// </summary>
        private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cobAuswahl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.laAuswahl = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvMaterialkosten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBez = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBez2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chSoll = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chEntnommen = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chEkp = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chEKEinheit = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chKostenPreis = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chKosten = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chRohertrag = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chLetzteBestellung = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chLetzterLieferant = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chLagermenge = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chReserviert = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbGesamtkosten = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chBestellt = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chKatNummer = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(799, 7);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(711, 7);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 534);
            this.buttonPanel.Size = new System.Drawing.Size(885, 40);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(885, 534);
            this.groupBox1.TabIndex = 1001;
            this.groupBox1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cobAuswahl);
            this.panel2.Controls.Add(this.laAuswahl);
            this.panel2.Controls.Add(this.lvMaterialkosten);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(879, 476);
            this.panel2.TabIndex = 2;
            // 
            // cobAuswahl
            // 
            this.cobAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAuswahl.FormattingEnabled = true;
            this.cobAuswahl.Location = new System.Drawing.Point(180, 13);
            this.cobAuswahl.Name = "cobAuswahl";
            this.cobAuswahl.SelectedID = 0;
            this.cobAuswahl.Size = new System.Drawing.Size(189, 23);
            this.cobAuswahl.TabIndex = 2;
            this.cobAuswahl.SelectedIndexChanged += new System.EventHandler(this.cobAuswahl_SelectedIndexChanged);
            // 
            // laAuswahl
            // 
            this.laAuswahl.Location = new System.Drawing.Point(33, 13);
            this.laAuswahl.Name = "laAuswahl";
            this.laAuswahl.Size = new System.Drawing.Size(141, 21);
            this.laAuswahl.TabIndex = 1;
            this.laAuswahl.Text = "Auswahlstrategie";
            this.laAuswahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvMaterialkosten
            // 
            this.lvMaterialkosten.AllowColumnReorder = true;
            this.lvMaterialkosten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMaterialkosten.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterialkosten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chBez,
            this.chBez2,
            this.chSoll,
            this.chEntnommen,
            this.chEkp,
            this.chEKEinheit,
            this.chKostenPreis,
            this.chKosten,
            this.chRohertrag,
            this.chLetzteBestellung,
            this.chLetzterLieferant,
            this.chLagermenge,
            this.chBestellt,
            this.chReserviert,
            this.chKatNummer});
            this.lvMaterialkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterialkosten.FullRowSelect = true;
            this.lvMaterialkosten.GridLines = true;
            this.lvMaterialkosten.HideSelection = false;
            this.lvMaterialkosten.Location = new System.Drawing.Point(0, 46);
            this.lvMaterialkosten.MultiSelect = true;
            this.lvMaterialkosten.Name = "lvMaterialkosten";
            this.lvMaterialkosten.Protected = false;
            this.lvMaterialkosten.Size = new System.Drawing.Size(879, 430);
            this.lvMaterialkosten.SpalteAnpassen = true;
            this.lvMaterialkosten.SpaltenGeschützt = new int[16];
            this.lvMaterialkosten.TabIndex = 0;
            this.lvMaterialkosten.UseCompatibleStateImageBehavior = false;
            this.lvMaterialkosten.View = System.Windows.Forms.View.Details;
            // 
            // chNr
            // 
            this.chNr.Text = "Nummer";
            this.chNr.Width = 70;
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 88;
            // 
            // chBez2
            // 
            this.chBez2.Text = "Bezeichnung 2";
            this.chBez2.Width = 133;
            // 
            // chSoll
            // 
            this.chSoll.Text = "Sollmenge";
            this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSoll.Width = 76;
            // 
            // chEntnommen
            // 
            this.chEntnommen.Text = "Entnommene Menge";
            this.chEntnommen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEntnommen.Width = 141;
            // 
            // chEkp
            // 
            this.chEkp.Text = "Soll-EKP";
            this.chEkp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEkp.Width = 92;
            
            // chEKEinheit
            // 
            this.chEKEinheit.Text = "EK-Einheit";
            this.chEKEinheit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chKostenPreis
            // 
            this.chKostenPreis.Text = "Ist-EKP";
            this.chKostenPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chKosten
            // 
            this.chKosten.Text = "Kosten";
            this.chKosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKosten.Width = 67;
            // 
            // chRohertrag
            // 
            this.chRohertrag.Text = "Rohertrag";
            this.chRohertrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRohertrag.Width = 78;
            // 
            // chLetzteBestellung
            // 
            this.chLetzteBestellung.Text = "Letzte Belegnummer";
            this.chLetzteBestellung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chLetzterLieferant
            // 
            this.chLetzterLieferant.Text = "Letzter Lieferant";
            this.chLetzterLieferant.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chLagermenge
            // 
            this.chLagermenge.Text = "Lagermenge";
            this.chLagermenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chReserviert
            // 
            this.chReserviert.Text = "Reservierte Menge";
            this.chReserviert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbGesamtkosten);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 493);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(879, 38);
            this.panel1.TabIndex = 1;
            // 
            // tbGesamtkosten
            // 
            this.tbGesamtkosten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbGesamtkosten.BackColor = System.Drawing.Color.Beige;
            this.tbGesamtkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGesamtkosten.Location = new System.Drawing.Point(743, 11);
            this.tbGesamtkosten.Name = "tbGesamtkosten";
            this.tbGesamtkosten.Protected = true;
            this.tbGesamtkosten.ReadOnly = true;
            this.tbGesamtkosten.Size = new System.Drawing.Size(127, 21);
            this.tbGesamtkosten.TabIndex = 1;
            this.tbGesamtkosten.TabStop = false;
            this.tbGesamtkosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(649, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Gesamtkosten";
            // 
            // chBestellt
            // 
            this.chBestellt.Text = "Bestellt";
            this.chBestellt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chKatNummer
            // 
            this.chKatNummer.Text = "Katalogart.-Nr";
         
            
            // 
            // MaterialkostenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(885, 574);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize =  new System.Drawing.Size(901, 612);
            this.Name = "MaterialkostenDialog";
            this.Text = "Materialkosten";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
