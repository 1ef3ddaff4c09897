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
	/// Lager > Stücklisten) zeigt das Fenster die Liste ohne OK.
	/// </summary>
	public class StücklistenFormular : ZephirDialog
	{
		private ZephirLabel laSuche;
		private ZephirTextBox tbSuche;
		private ZephirButton buSuchen;
		private ZephirListView lv;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chDatum;
		private readonly bool auswahl;
		private WaWi.Stückliste.Stückliste stückliste;

		public StücklistenFormular(User user) : this(user, false, "") { }

		public StücklistenFormular(User user, bool Auswahl) : this(user, Auswahl, "") { }

		/// <param name="Parameter">Suchtext, mit dem die Liste zuerst gefüllt wird</param>
		public StücklistenFormular(User user, bool Auswahl, string Parameter)
		{
			InitializeComponent();
			this.auswahl = Auswahl;
			buOK.Visible = Auswahl;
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
			// Ein Doppelklick wählt die Zeile wie OK.
			if (auswahl && lv.SelectedItems.Count == 1)
				buOK.PerformClick();
		}

		private void InitializeComponent()
		{
			this.laSuche = new ZephirLabel();
			this.tbSuche = new ZephirTextBox();
			this.buSuchen = new ZephirButton();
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
			this.tbSuche.Size = new System.Drawing.Size(320, 21);
			this.tbSuche.TabIndex = 1;
			this.tbSuche.KeyDown += new KeyEventHandler(this.tbSuche_KeyDown);
			// 
			// buSuchen
			// 
			this.buSuchen.Location = new System.Drawing.Point(416, 7);
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.Size = new System.Drawing.Size(88, 23);
			this.buSuchen.TabIndex = 2;
			this.buSuchen.Text = "Suchen";
			this.buSuchen.Click += new EventHandler(this.buSuchen_Click);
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
			this.Controls.Add(this.lv);
			this.Name = "StücklistenFormular";
			this.Text = "Stücklisten";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
