using System;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace StücklistenModul
{
	/// <summary>
	/// Die Stücklisten (Tabelle stuecklisten) mit Suche nach Nummer und Bezeichnung. Als Auswahl (Stücklisten-Picker)
	/// gibt OK oder ein Doppelklick die gewählte Stückliste zurück (<see cref="Stückliste"/>); sonst (Menü
	/// Lager > Stücklisten) zeigt das Fenster die Liste ohne OK, und "Neu", "Bearbeiten" oder ein Doppelklick öffnen
	/// eine neue oder die gewählte Stückliste im Stücklisteneditor (WaWi.Stückliste.Edit_Form).
	/// </summary>
	public class StücklistenFormular : ZephirDialog
	{
		private ZephirLabel laSuche;
		private ZephirTextBox tbSuche;
		private ZephirButton buSuchen;
		private ZephirButton buNeu;
		private ZephirButton buBearbeiten;
		private ZephirListView lv;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chDatum;
		private readonly bool auswahl;
		private WaWi.Stückliste.Stückliste stückliste;
		// die Rechte an den Stücklisten: Lizenz und Rolle des Stücklisteneditors (Edit_Form)
		private DatensatzPermSet dsPermSet;

		public StücklistenFormular(User user) : this(user, false, "") { }

		public StücklistenFormular(User user, bool Auswahl) : this(user, Auswahl, "") { }

		/// <param name="Parameter">Suchtext, mit dem die Liste zuerst gefüllt wird</param>
		public StücklistenFormular(User user, bool Auswahl, string Parameter)
		{
			dsPermSet = new DatensatzPermSet("01", CallaTia.LizenzTyp.WaWi, false, this);
			InitializeComponent();
			this.auswahl = Auswahl;
			buOK.Visible = Auswahl;
			buNeu.Visible = buBearbeiten.Visible = !Auswahl;
			buNeu.Enabled = dsPermSet.New;
			if (!Auswahl)
				buAbbrechen.Text = Sprachtools.Translate("Schließen");
			if (User.Current == null)
				return;
			tbSuche.Text = Parameter ?? "";
			Suchen();
		}

		/// <summary>Die ID der gewählten Stückliste (nach OK), sonst 0; der Aufrufer setzt sie nach dem Einfügen zurück.</summary>
		public int CopyID { get; set; }

		/// <summary>Die gewählte Stückliste (nach OK), sonst null.</summary>
		public WaWi.Stückliste.Stückliste Stückliste
		{
			get { return stückliste; }
		}

		/// <summary>
		/// Füllt die Liste mit den Stücklisten, deren Nummer oder Bezeichnung den Suchtext enthält.
		/// </summary>
		private void Suchen()
		{
			lv.BeginUpdate();
			lv.Items.Clear();
			string muster = "%" + tbSuche.Text.Trim() + "%";
			using (IDataReader dr = User.Current.Datenbankverbindung.getResultReader(
				"SELECT StuecklistenID, aNummer, aBezeichnung, dateDatum FROM stuecklisten WHERE aNummer LIKE @muster OR aBezeichnung LIKE @muster ORDER BY aNummer",
				new Parameter("muster", muster)))
			{
				while (dr.Read())
				{
					ListViewItem lvi = new ListViewItem(new string[] {
						Convert.ToString(dr["aNummer"]),
						Convert.ToString(dr["aBezeichnung"]),
						dr["dateDatum"] is DateTime datum ? datum.ToShortDateString() : "" });
					lvi.Tag = Convert.ToInt32(dr["StuecklistenID"]);
					lv.Items.Add(lvi);
				}
			}
			lv.EndUpdate();
			if (lv.Items.Count > 0)
				lv.Items[0].Selected = true;
			buOK.Enabled = lv.Items.Count > 0;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			stückliste = null;
			CopyID = 0;
			if (!e.Cancel && auswahl && DialogResult == DialogResult.OK && lv.SelectedItems.Count == 1)
			{
				CopyID = (int)lv.SelectedItems[0].Tag;
				stückliste = new WaWi.Stückliste.Stückliste(User.Current.Datenbankverbindung, CopyID);
			}
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			Suchen();
		}

		private void tbSuche_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				Suchen();
				e.Handled = e.SuppressKeyPress = true;
			}
		}

		private void lv_DoubleClick(object sender, EventArgs e)
		{
			// Ein Doppelklick wählt die Zeile wie OK, in der Liste des Menüs öffnet er sie.
			if (auswahl && lv.SelectedItems.Count == 1)
				buOK.PerformClick();
			else if (!auswahl)
				buBearbeiten.PerformClick();
		}

		/// <summary>
		/// Der Stücklisteneditor für eine neue (ID 0) oder die Stückliste mit der ID; eine bestehende wird erst
		/// gesperrt und geladen (wie im Stücklisteneditor der Positionen). Bearbeitet sie ein anderer Benutzer, kommt
		/// eine Meldung und kein Editor (null). Ohne das Recht zu bearbeiten wird eine bestehende ungesperrt nur gezeigt,
		/// ohne das Recht Neu keine neue angelegt (null).
		/// </summary>
		public WaWi.Stückliste.Edit_Form EditFormular(int ID)
		{
			bool bearbeiten = ID == 0 ? dsPermSet.New : dsPermSet.Edit;
			if (ID == 0 && !bearbeiten)
				return null;
			DB_Connection db = User.Current.Datenbankverbindung;
			WaWi.Stückliste.Stückliste stl = ID == 0 ? new WaWi.Stückliste.Stückliste(db) : new WaWi.Stückliste.Stückliste(db, ID);
			try
			{
				if (ID != 0 && (!bearbeiten || stl.QueryEditmode()))
					stl.Load();
			}
			catch (WindowsControlLibrary.EditmodeFailedException ef)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Stückliste '{0}' wird bereits vom Benutzer '{1}' bearbeitet.", stl.SL_Nummer, ef.User.Username), Sprachtools.Translate(" Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return null;
			}
			return new WaWi.Stückliste.Edit_Form(User.Current, stl, false, !bearbeiten);
		}

		private void Öffnen(int ID)
		{
			try
			{
				using (WaWi.Stückliste.Edit_Form form = EditFormular(ID))
					form?.ShowDialog(this);
			}
			catch (TypeInitializationException ex) when (ex.InnerException is BadImageFormatException)
			{
				// Die Stücklistenklasse lädt nur im signierten Programm (ihre Ladeprüfung).
				MessageBox.Show(this, Sprachtools.Translate("Der Stücklisteneditor steht in diesem Programm nicht zur Verfügung."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			Suchen();
		}

		private void buNeu_Click(object sender, EventArgs e)
		{
			Öffnen(0);
		}

		private void buBearbeiten_Click(object sender, EventArgs e)
		{
			if (lv.SelectedItems.Count == 1)
				Öffnen((int)lv.SelectedItems[0].Tag);
		}

		private void InitializeComponent()
		{
			this.laSuche = new ZephirLabel();
			this.tbSuche = new ZephirTextBox();
			this.buSuchen = new ZephirButton();
			this.buNeu = new ZephirButton();
			this.buBearbeiten = new ZephirButton();
			this.lv = new ZephirListView();
			this.chNummer = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.chDatum = new ColumnHeader();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 8);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 23);
			this.laSuche.Text = "Suche";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSuche
			// 
			this.tbSuche.Location = new System.Drawing.Point(88, 8);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(224, 21);
			this.tbSuche.TabIndex = 1;
			this.tbSuche.KeyDown += new KeyEventHandler(this.tbSuche_KeyDown);
			// 
			// buSuchen
			// 
			this.buSuchen.Location = new System.Drawing.Point(320, 7);
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.Size = new System.Drawing.Size(88, 23);
			this.buSuchen.TabIndex = 2;
			this.buSuchen.Text = "Suchen";
			this.buSuchen.Click += new EventHandler(this.buSuchen_Click);
			this.buNeu.Location = new System.Drawing.Point(510, 7);
			this.buNeu.Name = "buNeu";
			this.buNeu.Size = new System.Drawing.Size(82, 23);
			this.buNeu.Text = "Neu";
			this.buNeu.Click += new EventHandler(this.buNeu_Click);
			this.buBearbeiten.Location = new System.Drawing.Point(416, 7);
			this.buBearbeiten.Name = "buBearbeiten";
			this.buBearbeiten.Size = new System.Drawing.Size(88, 23);
			this.buBearbeiten.Text = "Bearbeiten";
			this.buBearbeiten.Click += new EventHandler(this.buBearbeiten_Click);
			// 
			// lv
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 150;
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 300;
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 90;
			this.lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lv.Columns.AddRange(new ColumnHeader[] { this.chNummer, this.chBezeichnung, this.chDatum });
			this.lv.FullRowSelect = true;
			this.lv.HideSelection = false;
			this.lv.Location = new System.Drawing.Point(8, 40);
			this.lv.MultiSelect = false;
			this.lv.Name = "lv";
			this.lv.Size = new System.Drawing.Size(584, 320);
			this.lv.TabIndex = 3;
			this.lv.View = View.Details;
			this.lv.DoubleClick += new EventHandler(this.lv_DoubleClick);
			// 
			// StücklistenFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 410);
			this.Controls.Add(this.laSuche);
			this.Controls.Add(this.tbSuche);
			this.Controls.Add(this.buSuchen);
			this.Controls.Add(this.buNeu);
			this.Controls.Add(this.buBearbeiten);
			this.Controls.Add(this.lv);
			this.Name = "StücklistenFormular";
			this.Text = "Stücklisten";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
