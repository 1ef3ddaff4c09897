using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Serials
{
	/// <summary>
	/// Sucht die Lagereinzelobjekte (Serien, Chargen, Zeichnungsnummern; Tabelle lagereinzelobjekte) eines Artikels.
	/// Nach OK stehen die gewählten Objekte in <see cref="LagereinzelObjektListe"/> (das erste in
	/// <see cref="LagereinzelObjekt"/>); Suchergebnisse anderer Fundorte liefert dieser Dialog nicht.
	/// </summary>
	public class SerialSuchFormular : ZephirDialog
	{
		private ZephirLabel laSuche;
		private ZephirTextBox tbSuche;
		private ZephirButton buSuchen;
		private ZephirListView lv;
		private ColumnHeader chSerie;
		private ColumnHeader chCharge;
		private ColumnHeader chZeichnung;
		private ColumnHeader chVersion;
		private ColumnHeader chMenge;
		private readonly bool nurLagerobjekte;
		private WaWi.Artikel.Artikelstamm.Artikel artikel;
		private int variantenID;

		/// <summary>Kennung, unter der <see cref="CloseNotification"/> das Schließen meldet.</summary>
		public Guid CloseNotificationID { get; set; }

		/// <summary>Meldet das Schließen des Formulars unter <see cref="CloseNotificationID"/>.</summary>
		public event EventHandler<WindowsControlLibrary.CloseNotificationEventArgs> CloseNotification;

		public SerialSuchFormular(User user, bool Auswahl, bool NurLagerobjekte) : this(user, Auswahl, NurLagerobjekte, false) { }

		/// <param name="NurLagerobjekte">nur Objekte mit Bestand (Menge über 0)</param>
		/// <param name="Mehrfachauswahl">mehrere Objekte wählbar</param>
		public SerialSuchFormular(User user, bool Auswahl, bool NurLagerobjekte, bool Mehrfachauswahl)
		{
			InitializeComponent();
			this.nurLagerobjekte = NurLagerobjekte;
			lv.MultiSelect = Mehrfachauswahl;
			buOK.Visible = Auswahl;
		}

		public SuchergebnisObjekt SuchergebnisObjekt
		{
			get { return SuchergebnisObjektListe.Count > 0 ? SuchergebnisObjektListe[0] : null; }
		}

		public List<SuchergebnisObjekt> SuchergebnisObjektListe { get; } = new List<SuchergebnisObjekt>();

		public LagerEinzelobjekt LagereinzelObjekt
		{
			get { return LagereinzelObjektListe.Count > 0 ? LagereinzelObjektListe[0] : null; }
		}

		public List<LagerEinzelobjekt> LagereinzelObjektListe { get; } = new List<LagerEinzelobjekt>();

		public void LagerSuche(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge)
		{
			LagerSuche(Artikel, Serial, Charge, "");
		}

		/// <summary>Sucht die Objekte des Artikels des Lagereinzelobjekts mit dessen Serie und Charge.</summary>
		public void LagerSuche(LagerEinzelobjekt Leo)
		{
			artikel = null;
			variantenID = Leo != null ? Leo.VariantenID : 0;
			tbSuche.Text = Leo != null ? (Leo.Serial ?? "").Trim() : "";
			Suchen(tbSuche.Text, Leo != null ? (Leo.Charge ?? "").Trim() : "", "");
		}

		/// <summary>Sucht die Objekte des Artikels, deren Serie, Charge und Zeichnungsnummer die Texte enthalten.</summary>
		public void LagerSuche(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge, string Zeichnungsnummer)
		{
			artikel = Artikel;
			variantenID = Artikel != null ? Artikel.ID : 0;
			tbSuche.Text = (Serial ?? "").Trim();
			Suchen((Serial ?? "").Trim(), (Charge ?? "").Trim(), (Zeichnungsnummer ?? "").Trim());
		}

		private void Suchen(string Serial, string Charge, string Zeichnungsnummer)
		{
			lv.BeginUpdate();
			lv.Items.Clear();
			string sql = "SELECT LagerObjektID, aSeriennummer, aChargenNummer, aZeichnungsnummer, aVersion, fpMenge FROM lagereinzelobjekte "
				+ "WHERE xNullMengeFlag=0 AND aSeriennummer LIKE @serie AND aChargenNummer LIKE @charge AND aZeichnungsnummer LIKE @zeichnung"
				+ (variantenID > 0 ? " AND VariantenID=@variante" : "") + (nurLagerobjekte ? " AND fpMenge>0" : "")
				+ " ORDER BY aSeriennummer, aChargenNummer";
			using (IDataReader dr = User.Current.Datenbankverbindung.getResultReader(sql,
				new Parameter("serie", "%" + Serial + "%"), new Parameter("charge", "%" + Charge + "%"),
				new Parameter("zeichnung", "%" + Zeichnungsnummer + "%"), new Parameter("variante", variantenID)))
			{
				while (dr.Read())
				{
					ListViewItem lvi = new ListViewItem(new string[] {
						Convert.ToString(dr["aSeriennummer"]), Convert.ToString(dr["aChargenNummer"]),
						Convert.ToString(dr["aZeichnungsnummer"]), Convert.ToString(dr["aVersion"]),
						Convert.ToDecimal(dr["fpMenge"]).ToString("0.###") });
					lvi.Tag = Convert.ToInt32(dr["LagerObjektID"]);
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
			LagereinzelObjektListe.Clear();
			if (!e.Cancel && DialogResult == DialogResult.OK)
				foreach (ListViewItem lvi in lv.SelectedItems)
					LagereinzelObjektListe.Add(new LagerEinzelobjekt((int)lvi.Tag));
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			CloseNotification?.Invoke(this, new WindowsControlLibrary.CloseNotificationEventArgs(CloseNotificationID));
		}

		/// <summary>OK nur mit Treffern (das Anzeigepanel der Seriennummern ruft es nach seinen Änderungen).</summary>
		public void SetButtons()
		{
			buOK.Enabled = lv.Items.Count > 0;
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			Suchen(tbSuche.Text.Trim(), "", "");
		}

		private void lv_DoubleClick(object sender, EventArgs e)
		{
			if (buOK.Visible && lv.SelectedItems.Count > 0)
				buOK.PerformClick();
		}

		private void InitializeComponent()
		{
			this.laSuche = new ZephirLabel();
			this.tbSuche = new ZephirTextBox();
			this.buSuchen = new ZephirButton();
			this.lv = new ZephirListView();
			this.chSerie = new ColumnHeader();
			this.chCharge = new ColumnHeader();
			this.chZeichnung = new ColumnHeader();
			this.chVersion = new ColumnHeader();
			this.chMenge = new ColumnHeader();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			this.laSuche.Location = new System.Drawing.Point(8, 8);
			this.laSuche.Size = new System.Drawing.Size(80, 23);
			this.laSuche.Text = "Seriennummer";
			this.tbSuche.Location = new System.Drawing.Point(88, 8);
			this.tbSuche.Size = new System.Drawing.Size(320, 21);
			this.tbSuche.TabIndex = 1;
			this.buSuchen.Location = new System.Drawing.Point(416, 7);
			this.buSuchen.Size = new System.Drawing.Size(88, 23);
			this.buSuchen.TabIndex = 2;
			this.buSuchen.Text = "Suchen";
			this.buSuchen.Click += new EventHandler(this.buSuchen_Click);
			this.chSerie.Text = "Seriennummer";
			this.chSerie.Width = 150;
			this.chCharge.Text = "Charge";
			this.chCharge.Width = 120;
			this.chZeichnung.Text = "Zeichnungsnummer";
			this.chZeichnung.Width = 120;
			this.chVersion.Text = "Version";
			this.chVersion.Width = 70;
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = HorizontalAlignment.Right;
			this.chMenge.Width = 80;
			this.lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lv.Columns.AddRange(new ColumnHeader[] { this.chSerie, this.chCharge, this.chZeichnung, this.chVersion, this.chMenge });
			this.lv.FullRowSelect = true;
			this.lv.HideSelection = false;
			this.lv.Location = new System.Drawing.Point(8, 40);
			this.lv.Size = new System.Drawing.Size(584, 320);
			this.lv.TabIndex = 3;
			this.lv.View = View.Details;
			this.lv.DoubleClick += new EventHandler(this.lv_DoubleClick);
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 410);
			this.Controls.Add(this.laSuche);
			this.Controls.Add(this.tbSuche);
			this.Controls.Add(this.buSuchen);
			this.Controls.Add(this.lv);
			this.Name = "SerialSuchFormular";
			this.Text = "Serien- und Chargensuche";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
