/*
 * Shows a searchable list of payment terms. The user picks a field in the combo box and types a
 * search text. Changing the field searches at once. Typing starts a 500 ms timer whose tick runs
 * the search. The search builds one filter from the chosen field, counts the matching rows, then
 * reads them into list rows tagged with their ZBEDID. UpdateListViewItem later finds a row by that
 * tag to refresh it. No search runs until the inherited dbConn is set.
 */
using System;
using FiBuModul.Zahlungsbedingungen;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul
{
	public class ZahlungsbedingungSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// These texts are both the combo box entries and the switch case labels in SucheBeginnen,
		/// so renaming one changes what is shown and what is matched.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Bezeichnung = "Bezeichnung";
		private const string Nummer = "Nummer";
		private const string SkontoTage = "Skonto Tage 1";
		private const string NettoTage = "Netto Tage";
		private const string SkontoSatz = "Skonto Satz 1";

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoListView lvZahlungsbedingung;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chSkontoTage;
		private System.Windows.Forms.ColumnHeader chSkontoSatz;
		private System.Windows.Forms.ColumnHeader chSkontoTage2;
		private System.Windows.Forms.ColumnHeader chSkontoSatz2;
		private ColumnHeader chNettoTage;
		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoLabel label1;
		public WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public System.Windows.Forms.GroupBox ZahlungsbedingungGroupBox;
        private ColumnHeader chMatchcode;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
		/// <summary>
		/// Only DisplayResultStatus compares a hit count against this limit.
		/// </summary>
		private int displayMax = 5000;
		/// <summary>
		/// Goes into the join on SprachText so each payment term joins the texts of this language
		/// only.
		/// </summary>
		private int defaultSprachID = 1;
		public ZahlungsbedingungSuchPanel()
		{
			InitializeComponent();
			this.cobSuchFelder.Items.Add(AlleFelder);
			this.cobSuchFelder.Items.Add(Nummer);					
			this.cobSuchFelder.Items.Add(Bezeichnung);
			this.cobSuchFelder.Items.Add(SkontoTage);
			this.cobSuchFelder.Items.Add(NettoTage);
			this.cobSuchFelder.Items.Add(SkontoSatz);
			// Makes AlleFelder the initial search field.
			this.cobSuchFelder.Text = AlleFelder;
		}

		/// <summary>
		/// A non-empty number is searched in aMatchcode only. Null or empty falls back to the
		/// translated "*" across all fields. Setting the text starts the delay timer through
		/// tbSuchText_TextChanged.
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			// aufruf suche mit vorauswahl.
			if ((nummer != null) && (nummer != ""))
			{
				this.tbSuchText.Text = nummer;
				this.cobSuchFelder.Text = Nummer;
			}
			else
			{
				// ganz normal im alle abfeldern anzeigen
				this.tbSuchText.Text = Sprachtools.Translate("*");
				this.cobSuchFelder.Text = AlleFelder;
			}
		}

		/// <summary>
		/// Einstellen wie viele SuchErgebnisse maximal angezeigt werden sollen,
		/// bevor eine Fehlermeldung angezeigt wird
		/// </summary>
		public int DisplayMax
		{
			get { return this.displayMax; }
			set { this.displayMax = value; }
		}

		/// <summary>
		/// Steuerelement: Textbox für Suchtext
		/// </summary>
		public WindowsControlLibrary.FenvitoTextBox SuchText
		{
			get { return this.tbSuchText; }
		}

		/// <summary>
		/// Steuerelement: ListeView für Ergebnis
		/// </summary>
		public WindowsControlLibrary.FenvitoListView ZahlungsbedingungListView
		{
			get { return this.lvZahlungsbedingung; }
		}

		/// <summary>
		/// Suche starten
		/// </summary>
		public override void SucheBeginnen()
		{
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}

        /// <summary>
        /// Aktualisiert den Eintrag in der Liste
        /// </summary>
        /// <param name="zahlungsbedingung">Zahlungsbedingung</param>
        public void UpdateListViewItem(Zahlungsbedingung zahlungsbedingung)
        {
            // Finds the row whose Tag equals the ID, as stored when the search filled the list.
            // Terms that are not in the current result are ignored.
            ListViewItem lvi = this.ZahlungsbedingungListView.FindByTag(zahlungsbedingung.ZahlungsbedingungenID);

            if (lvi != null)
            {
                // Pads the row so every column index below is valid. For example, 3 sub-items and
                // 7 columns get 4 empty ones.
                while (lvi.SubItems.Count < this.lvZahlungsbedingung.Columns.Count)
                {
                    lvi.SubItems.Add("");
                }

                // Each header's Index is its position in Columns, so values land under the right
                // header. Dragging a column to reorder it does not change this Index.
                lvi.SubItems[this.chBezeichnung.Index].Text = zahlungsbedingung.Bezeichnung;
                lvi.SubItems[this.chMatchcode.Index].Text = zahlungsbedingung.Matchcode;
                lvi.SubItems[this.chNettoTage.Index].Text = zahlungsbedingung.NettoTage.ToString();
                lvi.SubItems[this.chSkontoSatz.Index].Text = zahlungsbedingung.SkontoSatz.ToString();
                lvi.SubItems[this.chSkontoSatz2.Index].Text = zahlungsbedingung.SkontoSatz2.ToString();
                lvi.SubItems[this.chSkontoTage.Index].Text = zahlungsbedingung.SkontoTage.ToString();
                lvi.SubItems[this.chSkontoTage2.Index].Text = zahlungsbedingung.SkontoTage2.ToString();
            }
        }

		/// <summary>
		/// Suche beginnen
		/// </summary>
		/// <param name="search">Suchtext</param>
		/// <param name="searchLocation">Suchbereich</param>
		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a connection, the list and status text keep their old contents.
			if (this.dbConn == null)
			{
				return;
			}

			string sql = " select z.ZBEDID, aMatchcode,z.aBezeichnung,z.SkontoTage, z.fpskonto,z.SkontoTage2,z.fpskonto2,z.NettoTage ";
			// The count query and the row query share this from/where part, so both use the same
			// filter. The trailing "and" expects the condition appended below.
			string sqlWhere = " from Zahlungsbedingungen z left join SprachText t on z.ZBEDID = t.TexteID and t.SprachID=" + this.defaultSprachID.ToString() + " where bHidden=0 and ";
			// An empty text is passed to GetSuchString as "*".
			if (search == "")
			{
				search = "*";
			}

			switch (searchLocation)
			{
				case AlleFelder:
					// The two Skonto choices below search both the first and second columns of
					// their pair.
					sqlWhere += SucheToolkit.GetSuchString(new string[] { "z.aBezeichnung", "z.NettoTage", "z.fpskonto", "z.fpskonto2", "z.SKontoTage", "z.aMatchcode" }, search);
					break;
				
				case Nummer:
					sqlWhere += SucheToolkit.GetSuchString(new string[] { "z.aMatchcode" }, search);
					break;

				case Bezeichnung:
					sqlWhere += SucheToolkit.GetSuchString(new string[] { "z.aBezeichnung" }, search);
					break;

				case SkontoTage:
					sqlWhere += SucheToolkit.GetSuchString(new string[] { "z.SKontoTage", "z.SKontoTage2"}, search);
					break;

				case NettoTage:
					sqlWhere += SucheToolkit.GetSuchString(new string[] { "z.NettoTage" }, search);
					break;

				case SkontoSatz:
					sqlWhere += SucheToolkit.GetSuchString(new string[] { "z.fpskonto", "z.fpskonto2" }, search);
					break;
			}

			//Datensätze zählen
			int count = int.Parse(dbConn.gettext("select count( z.ZBEDID) " + sqlWhere));

			//Sicherheitsabfrage bei mehr als 100
			if (count > 100)
			{
				this.tbSearchResult.Text = "Zu viele Datensätze gefunden(" 
											+ count + "). Es werden nur 100 angezeigt.";
			}
			else
			{
				this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count.ToString());
			}

			// Rows are collected first, so the visible list is cleared only after reading has
			// finished.
			ArrayList list = new ArrayList(100);
			using (IDataReaderEx reader = dbConn.getResultReaderEx(sql + sqlWhere))
			{
				while (reader.Read())
				{
					// The string array sized to the column count gives one sub-item per column for
					// the index assignments.
					ListViewItem lvi = new ListViewItem(new string[lvZahlungsbedingung.Columns.Count]);
                    lvi.SubItems[this.chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    lvi.SubItems[this.chMatchcode.Index].Text = reader.GetString("aMatchcode");
                    lvi.SubItems[this.chNettoTage.Index].Text = reader.GetString("Nettotage");
                    lvi.SubItems[this.chSkontoSatz.Index].Text = reader.GetString("fpSkonto");
                    lvi.SubItems[this.chSkontoSatz2.Index].Text = reader.GetString("fpSkonto2");
                    lvi.SubItems[this.chSkontoTage.Index].Text = reader.GetString("Skontotage");
                    lvi.SubItems[this.chSkontoTage2.Index].Text = reader.GetString("Skontotage2");

                    // The integer ZBedID stored here is the key that UpdateListViewItem searches
                    // for.
                    lvi.Tag = reader.GetInt32("ZBedID");
					list.Add(lvi);
				}
			}
			
			this.lvZahlungsbedingung.Items.Clear();
			
			// BeginUpdate/EndUpdate let the whole batch be added without redrawing after each
			// item.
			this.lvZahlungsbedingung.BeginUpdate();
			this.lvZahlungsbedingung.Items.AddRange((ListViewItem[])list.ToArray(typeof(ListViewItem)));
			this.lvZahlungsbedingung.EndUpdate();
		}


		/// <summary>
		/// Ergebnisleiste Suche
		/// </summary>
		/// <param name="count">Anzahl der Treffer</param>
		private void DisplayResultStatus(int count)
		{
			// Worked example: with DisplayMax 5000, a count of 6000 gives the "too many" text, 0
			// gives "Keine Datensätze gefunden.", and 12 gives "Datensätze: 12".
			if (count > this.DisplayMax)
			{
				this.tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", this.DisplayMax);
				return;
			}
			else if (count == 0)
			{
				this.tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
				return;
			}
			else
			{
				tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
			}
		}
		

		/// <summary>
		/// Starten der Suche
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A field change searches at once with the current text, bypassing the timer.
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}

		/// <summary>
		/// TimerEvent für die verzögerte Suche starten
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			// The timer is started only when it is not running. The search therefore fires 500 ms
			// after the first keystroke of a burst, not after the last one.
			this.tbSearchResult.Text = "";
			if (!this.suchVerzögerungsTimer.Enabled)
			{
				this.suchVerzögerungsTimer.Interval = 500;
				this.suchVerzögerungsTimer.Start();
			}
		}

		/// <summary>
		/// nach der Zeit wird gesucht
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes this a one-shot, so the next text change can start the timer
			// again.
			suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}

        /// <summary>
		/// Setzt den Fokus auf das Suchtextfeld
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			// Focus and Select together put the input cursor into the search text box.
			this.SuchText.Focus();
			this.SuchText.Select();
		}

		/// <summary>
		/// Liefert das listView
		/// </summary>
		public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				// Exposes the result list to the base panel as its active list.
				return this.lvZahlungsbedingung;
			}
		}


		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The timer was created with components, so disposing the container also disposes the
			// timer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		/// <summary>
		/// The order of Columns.AddRange fixes each header's Index. Matchcode comes first and
		/// SkontoSatz2 last. This order decides which sub-item each value is written to.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.lvZahlungsbedingung = new WindowsControlLibrary.FenvitoListView();
            this.chMatchcode = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chNettoTage = new System.Windows.Forms.ColumnHeader();
            this.chSkontoTage = new System.Windows.Forms.ColumnHeader();
            this.chSkontoSatz = new System.Windows.Forms.ColumnHeader();
            this.chSkontoTage2 = new System.Windows.Forms.ColumnHeader();
            this.chSkontoSatz2 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.ZahlungsbedingungGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.ZahlungsbedingungGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // lvZahlungsbedingung
            // 
            this.lvZahlungsbedingung.AllowColumnReorder = true;
            this.lvZahlungsbedingung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.lvZahlungsbedingung.BackColor = System.Drawing.SystemColors.Window;
            this.lvZahlungsbedingung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMatchcode,
            this.chBezeichnung,
            this.chNettoTage,
            this.chSkontoTage,
            this.chSkontoSatz,
            this.chSkontoTage2,
            this.chSkontoSatz2});
            this.lvZahlungsbedingung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZahlungsbedingung.FullRowSelect = true;
            this.lvZahlungsbedingung.GridLines = true;
            this.lvZahlungsbedingung.HideSelection = false;
            this.lvZahlungsbedingung.Location = new System.Drawing.Point(3, 17);
            this.lvZahlungsbedingung.Name = "lvZahlungsbedingung";
            this.lvZahlungsbedingung.Protected = false;
            this.lvZahlungsbedingung.Size = new System.Drawing.Size(386, 276);
            this.lvZahlungsbedingung.TabIndex = 0;
            this.lvZahlungsbedingung.UseCompatibleStateImageBehavior = false;
            this.lvZahlungsbedingung.View = System.Windows.Forms.View.Details;
            // 
            // chMatchcode
            // 
            this.chMatchcode.Text = "Code";
            this.chMatchcode.Width = 50;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 120;
            // 
            // chNettoTage
            // 
            this.chNettoTage.Text = "Netto Tage";
            this.chNettoTage.Width = 100;
            // 
            // chSkontoTage
            // 
            this.chSkontoTage.Text = "Skonto Tage 1";
            this.chSkontoTage.Width = 100;
            // 
            // chSkontoSatz
            // 
            this.chSkontoSatz.Text = "Skonto Satz 1";
            this.chSkontoSatz.Width = 100;
            // 
            // chSkontoTage2
            // 
            this.chSkontoTage2.Text = "Skonto Tage 2";
            this.chSkontoTage2.Width = 100;
            // 
            // chSkontoSatz2
            // 
            this.chSkontoSatz2.Text = "Skonto Satz 2";
            this.chSkontoSatz2.Width = 100;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(184, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.ItemHeight = 15;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(376, 16);
            this.tbSearchResult.TabIndex = 3;
            // 
            // ZahlungsbedingungGroupBox
            // 
            this.ZahlungsbedingungGroupBox.Controls.Add(this.lvZahlungsbedingung);
            this.ZahlungsbedingungGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ZahlungsbedingungGroupBox.ForeColor = System.Drawing.Color.Black;
            this.ZahlungsbedingungGroupBox.Location = new System.Drawing.Point(0, 80);
            this.ZahlungsbedingungGroupBox.Name = "ZahlungsbedingungGroupBox";
            this.ZahlungsbedingungGroupBox.Size = new System.Drawing.Size(392, 296);
            this.ZahlungsbedingungGroupBox.TabIndex = 1;
            this.ZahlungsbedingungGroupBox.TabStop = false;
            this.ZahlungsbedingungGroupBox.Text = "Zahlungsbedingung";
            // 
            // ZahlungsbedingungSuchPanel
            // 
            this.Controls.Add(this.ZahlungsbedingungGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Name = "ZahlungsbedingungSuchPanel";
            this.Size = new System.Drawing.Size(392, 376);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ZahlungsbedingungGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
