/*
 * Lists the open items assigned to one payment position in a details list view. Assigning
 * PositionID, or a tick of the delay timer, runs the search: it reads the open items tied to the
 * position through the assignment table, turns each row into a list item, and then swaps the
 * list's contents. The search needs the database connection taken from the User setter, so User
 * must be assigned before PositionID, or the search quietly does nothing.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Zahlungsverkehr
{
	public class OPZahlungSuchPanel : UserControl
	{
		#region WinDesigner Variables
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chKurs;
		private System.Windows.Forms.ColumnHeader chZahlungskurs;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.Windows.Forms.ColumnHeader chBelegNR;
		private System.Windows.Forms.ColumnHeader chFmSkonto1;
		private System.Windows.Forms.ColumnHeader chFmSkonto2;
		private System.Windows.Forms.ColumnHeader chSoll;
		private System.Windows.Forms.ColumnHeader chHaben;
		private System.Windows.Forms.ColumnHeader chBuchText;
		private System.Windows.Forms.ColumnHeader chfoSkonto;
		private System.Windows.Forms.ColumnHeader chSkonto;
		private System.Windows.Forms.ColumnHeader chSkonto2;
		private System.Windows.Forms.ColumnHeader chRGNr2;
		private System.Windows.Forms.ColumnHeader chMStatus;
		private System.Windows.Forms.ColumnHeader chMahnstufe;
		private System.Windows.Forms.ColumnHeader chzahlArt;
		private System.Windows.Forms.ColumnHeader chKtoNr;
		private FocusableGroupBox gbOP;
		private FenvitoListView lvOPListView;
		private ColumnHeader chBelDatum;
		#endregion

		// fields
		private DB_Connection dbConn = null;
		private User user = null;
		/// <summary>
		/// Payment position whose open items are shown; 0 means none, and the search skips any
		/// value of 0 or below.
		/// </summary>
		int positionID = 0;
		int displayMax = 5000;
	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbOP = new WindowsControlLibrary.FocusableGroupBox();
			this.lvOPListView = new WindowsControlLibrary.FenvitoListView();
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
			this.chKurs = new System.Windows.Forms.ColumnHeader();
			this.chZahlungskurs = new System.Windows.Forms.ColumnHeader();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.gbOP.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbOP
			// 
			this.gbOP.Controls.Add(this.lvOPListView);
			this.gbOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbOP.ForeColor = System.Drawing.Color.Black;
			this.gbOP.Location = new System.Drawing.Point(0, 0);
			this.gbOP.Name = "gbOP";
			this.gbOP.Size = new System.Drawing.Size(552, 160);
			this.gbOP.TabIndex = 0;
			this.gbOP.TabStop = false;
			// 
			// lvOPListView
			// 
			this.lvOPListView.AllowColumnReorder = true;
			this.lvOPListView.BackColor = System.Drawing.Color.AliceBlue;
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
            this.chKurs,
            this.chZahlungskurs});
			this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvOPListView.ForeColor = System.Drawing.Color.AliceBlue;
			this.lvOPListView.FullRowSelect = true;
			this.lvOPListView.GridLines = true;
			this.lvOPListView.HideSelection = false;
			this.lvOPListView.Location = new System.Drawing.Point(3, 17);
			this.lvOPListView.Name = "lvOPListView";
			this.lvOPListView.Protected = true;
			this.lvOPListView.Size = new System.Drawing.Size(546, 140);
			this.lvOPListView.TabIndex = 16;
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
			this.chSoll.Text = "Soll";
			this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSoll.Width = 50;
			// 
			// chHaben
			// 
			this.chHaben.Text = "Haben";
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
			this.chSkonto.Text = "Skonto";
			this.chSkonto.Width = 50;
			// 
			// chSkonto2
			// 
			this.chSkonto2.Text = "Skonto2 %";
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
			// chKurs
			// 
			this.chKurs.Text = "Bel. Kurs";
			// 
			// chZahlungskurs
			// 
			this.chZahlungskurs.Text = "Zahlungskurs";
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// OPZahlungSuchPanel
			// 
			this.Controls.Add(this.gbOP);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Name = "OPZahlungSuchPanel";
			this.Size = new System.Drawing.Size(552, 160);
			this.gbOP.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public OPZahlungSuchPanel()
		{
			// Dieser Aufruf ist für den Komponenten-Designer erforderlich.
			InitializeComponent();
		}
		/// <summary>
		/// Setting this starts a search straight away, even when the value is unchanged, so each
		/// assignment reloads the list from the database.
		/// </summary>
		public int PositionID
		{
			get { return positionID; }
			
			set
			{
				positionID = value;
				SucheBeginnen( positionID );
			}
		}

		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}

		/// <summary>
		/// Reading returns the session's current user; assigning stores the value and takes its
		/// database connection, or clears the connection on null, which makes later searches return
		/// early.
		/// </summary>
		public User User
		{
			get
			{
				return Benutzerverwaltung.User.Current;
				
			}
			set
			{
                this.user = value;
				if(value != null)
					this.dbConn = value.Datenbankverbindung;
				else
					this.dbConn = null;
			}
		}

		public FenvitoListView OPListView
		{
			get { return this.lvOPListView; }
		}

		#region Op Suche
		/// <summary>
		/// Repeats the search for the stored position, for example to refresh the list after the
		/// open items have changed.
		/// </summary>
		public void SucheBeginnen()
		{
			SucheBeginnen( PositionID );
		}

		private void SucheBeginnen( int positionID )
		{
			// With no position or no connection the method returns without touching the list, so
			// any earlier result stays visible.
			if( positionID <= 0 || dbConn == null ) return;

            string sql =
                " select op.OPID as opid, " +
                "        k.Nummer as Nummer, " +
                "        op.dateBelegDatum as BelDatum," +
                "        op.aBelegNr1 as BelegNR, " +
                "        fpRestbetragSoll, fpRestbetragHaben, " +
                "        eKontoArt," +
                "        fpSkontoBetrag1, fpSkontoBetrag2, " +
                "        datefaelligmitsk1, datefaelligmitsk2,op.datefaelligohneSk, " +
                "        op.eZahlungsart as Zahlungsart, " +
                "        op.Mahnstufe as Mahnstufe, " +
                "        b.aBuchungText as BuchungText, " +
                "        b.aBelegnr2 as Belegnr2, " +
                "        op.bMahnstatus as Mahnstatus, " +
                "        op.fpKurs, " +
                "        op.fpZahlungskurs "
                ;

            // The position id is an int, so it can only add digits to the WHERE clause. Only open
            // items with an assignment row for this position pass the filter, although the
            // assignment table is joined with a left join.
            string sqlSuche =
                      " from offene_Posten op" +
                      " left join  Kunden k on k.KundenID = op.KundenID " +
                      " left join  Buchung b on op.BuchungID=b.BuchungID " +
                      " left join opZahlungZuordnung opz on op.opid = opz.opid" +
                      " where opz.ZahlungspositionID =  " + positionID;

            // Alle vorhandenen Einträge in ein Array laden...
            ArrayList groupItemList = new ArrayList(100);

            // Grouping by OPID keeps one row per open item when several assignment or join rows
            // match it, so no item appears twice.
            using (IDataReaderEx reader = dbConn.getResultReaderEx(sql + sqlSuche + " group by op.OPID")
                                                                          )
            {
                while (reader.Read())
                {
                    // Neuen Eintrag erstellen
                    ListViewItem neu = new ListViewItem(new string[this.lvOPListView.Columns.Count]);
                    // Cells are addressed through each column's Index, its place in the Columns
                    // collection, so user column reordering does not shift the values. The item
                    // was built with one empty cell per column, so every index exists.
                    neu.SubItems[this.chBelegNR.Index].Text = reader.GetString("BelegNR");
                    neu.SubItems[this.chBelDatum.Index].Text = reader.GetDateTime("BelDatum").ToShortDateString();
                    neu.SubItems[this.chFmSkonto1.Index].Text = reader.GetDateTime("datefaelligmitsk1").ToShortDateString();
                    neu.SubItems[this.chFmSkonto2.Index].Text = reader.GetDateTime("datefaelligmitsk2").ToShortDateString();
                    neu.SubItems[this.chKtoNr.Index].Text = Sprachtools.Translate("{0}{1}"
                                                                      , KontoArt.GetByID(reader.GetInt32("eKontoArt"))
                                                                      , reader.GetString("Nummer"));
                    neu.SubItems[this.chfoSkonto.Index].Text = reader.GetDateTime("datefaelligohneSk").ToShortDateString();
                    neu.SubItems[this.chHaben.Index].Text = reader.GetDecimal("fpRestbetragHaben").ToString("n2");
                    neu.SubItems[this.chSoll.Index].Text = reader.GetDecimal("fpRestbetragSoll").ToString("n2");
                    neu.SubItems[this.chBuchText.Index].Text = reader.GetString("BuchungText");
                    neu.SubItems[this.chMahnstufe.Index].Text = reader.GetInt32("Mahnstufe").ToString();
                    // Shows "Mahnsperre" when the flag is false and leaves the cell empty when it
                    // is true.
                    neu.SubItems[this.chMStatus.Index].Text = !reader.GetBoolean("Mahnstatus") ? "Mahnsperre" : "";
                    neu.SubItems[this.chRGNr2.Index].Text = reader.GetString("Belegnr2");
                    neu.SubItems[this.chSkonto.Index].Text = reader.GetDecimal("fpSkontoBetrag1").ToString("n2");
                    neu.SubItems[this.chSkonto2.Index].Text = reader.GetDecimal("fpSkontoBetrag2").ToString("n2");
                    neu.SubItems[this.chzahlArt.Index].Text = ((EnumWrapper)ZahlungsArt.GetByID(reader.GetInt32("Zahlungsart"))).Bezeichnung;
                    neu.SubItems[this.chKurs.Index].Text = reader.GetDecimal("fpKurs").ToString("n6");
                    neu.SubItems[this.chZahlungskurs.Index].Text = reader.GetDecimal("fpZahlungskurs").ToString("n6");
                    // The OPID goes into Tag so that callers reading OPListView can map a selected
                    // row back to its open item.
                    neu.Tag = reader.GetInt32("OPID");

                    // Rows are collected before the list is cleared, so an exception while reading
                    // leaves the old entries in place.
                    groupItemList.Add(neu);
                }
            }

            // alte einträge löschen...
            this.lvOPListView.Items.Clear();
            // Adding all items in one AddRange between BeginUpdate and EndUpdate avoids a repaint
            // for each row.
            this.lvOPListView.BeginUpdate();
            // Neue Einträge hinzufügen
            this.lvOPListView.Items.AddRange((ListViewItem[])groupItemList.ToArray(typeof(ListViewItem)));
            this.lvOPListView.EndUpdate();
		}

		#endregion

		#region OP Suche
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each start of the timer lead to a single search.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}
		#endregion
	}
}
