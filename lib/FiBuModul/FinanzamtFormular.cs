using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace FiBuModul
{
	/// <summary>
	/// Die Finanzämter (Tabelle finanzaemter), die Steuernummer und Elster-Meldungen nennen: links die Liste
	/// mit Bundesfinanzamtsnummer, Name und Ort, rechts Anschrift und Telefon des gewählten Amts.
	/// </summary>
	public class FinanzamtFormular : ZephirBaseForm2
	{
		/// <summary>Die bearbeiteten Spalten und ihre Beschriftung.</summary>
		private static readonly string[,] Spalten = {
			{ "BUFA_Nr", "BUFA-Nr." }, { "Finanzamtsname", "Name" }, { "Strasse", "Straße" }, { "PLZ", "PLZ" },
			{ "Ort", "Ort" }, { "Telefon", "Telefon" }, { "FAX", "Fax" } };

		private int aktID;
		private bool neu;

		private ZephirListView lvÄmter;
		private ZephirTabControl tcFormular;
		private TabPage tabAmt;
		private readonly Dictionary<string, ZephirTextBox> felder = new Dictionary<string, ZephirTextBox>();

		public FinanzamtFormular()
			: base(CallaTia.LizenzTyp.FiBu, "29")
		{
			InitializeComponent();
			this.InitZephirBaseClass(this.lvÄmter, this.tcFormular, false);
			lvÄmter.SelectedIndexChanged += lvÄmter_SelectedIndexChanged;
			if (dbConn != null)
				ListeLaden();
			Editiermodus(false);
			UpdateButtons();
		}

		/// <summary>Die ID des gewählten Finanzamts (0: keins).</summary>
		public int FinanzamtID
		{
			get { return aktID; }
		}

		/// <summary>Füllt die Liste mit allen Finanzämtern, nach Bundesfinanzamtsnummer.</summary>
		public void ListeLaden()
		{
			lvÄmter.BeginUpdate();
			lvÄmter.Items.Clear();
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT FinanzamtID, BUFA_Nr, Finanzamtsname, Ort FROM finanzaemter ORDER BY BUFA_Nr"))
			{
				while (rd.Read())
				{
					ListViewItem lvi = new ListViewItem(new[] { rd.GetNullsafeString("BUFA_Nr"), rd.GetNullsafeString("Finanzamtsname"), rd.GetNullsafeString("Ort") });
					lvi.Tag = rd.GetInt32("FinanzamtID");
					lvÄmter.Items.Add(lvi);
				}
			}
			lvÄmter.EndUpdate();
		}

		protected override void MaskenLaden()
		{
			foreach (ZephirTextBox tb in felder.Values)
				tb.Text = "";
			if (aktID <= 0)
				return;
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM finanzaemter WHERE FinanzamtID=@id", new Parameter("@id", aktID)))
			{
				if (rd.Read())
					foreach (KeyValuePair<string, ZephirTextBox> feld in felder)
						feld.Value.Text = rd.GetNullsafeString(feld.Key);
			}
		}

		protected override void Neu()
		{
			if (!tsNeu.Enabled || !Speicherabfrage())
				return;
			lvÄmter.SelectedItems.Clear();
			aktID = 0;
			neu = true;
			MaskenLaden();
			Editiermodus(true);
			felder["BUFA_Nr"].Focus();
			UpdateButtons();
		}

		protected override void Bearbeiten()
		{
			if (aktID <= 0)
				return;
			Editiermodus(true);
			UpdateButtons();
		}

		protected override bool Speichern()
		{
			if ((aktID <= 0 && !neu) || !this.ValidateAllControls(this))
				return false;
			try
			{
				List<Parameter> werte = new List<Parameter>();
				foreach (KeyValuePair<string, ZephirTextBox> feld in felder)
					werte.Add(new Parameter(feld.Key, feld.Value.Text.Trim()));
				if (neu)
					aktID = dbConn.InsertValues_ID("finanzaemter", werte.ToArray());
				else
					dbConn.UpdateValues("finanzaemter", "FinanzamtID=" + aktID, werte.ToArray());
				neu = false;
				ListeLaden();
				ListViewItem item = lvÄmter.FindByTag(aktID);
				if (item != null)
					item.Selected = true;
				Editiermodus(false);
				UpdateButtons();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			return true;
		}

		protected override void Verwerfen()
		{
			neu = false;
			MaskenLaden();
			Editiermodus(false);
			UpdateButtons();
		}

		protected override void Löschen()
		{
			if (aktID <= 0)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie dieses Finanzamt wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			dbConn.nonquery("DELETE FROM finanzaemter WHERE FinanzamtID=@id", new Parameter("@id", aktID));
			aktID = 0;
			ListeLaden();
			MaskenLaden();
			UpdateButtons();
		}

		protected override void Kopieren()
		{
		}

		protected override void UpdateButtons()
		{
			bool satz = aktID > 0 || neu;
			tsNeu.Enabled = !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.New);
			tsBearbeiten.Enabled = satz && !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit);
			tsSpeichern.Enabled = satz && editiermodus;
			tsVerwerfen.Enabled = tsSpeichern.Enabled;
			tsLöschen.Enabled = aktID > 0 && !editiermodus && HatRecht(WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete);
			tsKopieren.Enabled = false;
		}

		private void lvÄmter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvÄmter.SelectedItems.Count == 0 || !Speicherabfrage())
				return;
			Editiermodus(false);
			neu = false;
			aktID = (int)lvÄmter.SelectedItems[0].Tag;
			MaskenLaden();
			UpdateButtons();
		}

		private void InitializeComponent()
		{
			this.lvÄmter = new ZephirListView();
			this.tcFormular = new ZephirTabControl();
			this.tabAmt = new TabPage();
			this.SuspendLayout();

			this.lvÄmter.View = View.Details;
			this.lvÄmter.FullRowSelect = true;
			this.lvÄmter.MultiSelect = false;
			this.lvÄmter.HideSelection = false;
			this.lvÄmter.Columns.Add(Sprachtools.Translate("BUFA-Nr."), 80);
			this.lvÄmter.Columns.Add(Sprachtools.Translate("Name"), 220);
			this.lvÄmter.Columns.Add(Sprachtools.Translate("Ort"), 130);
			this.lvÄmter.Dock = DockStyle.Left;
			this.lvÄmter.Width = 450;
			this.lvÄmter.Name = "lvÄmter";

			for (int i = 0; i < Spalten.GetLength(0); i++)
			{
				ZephirLabel label = new ZephirLabel { Text = Sprachtools.Translate(Spalten[i, 1]), Location = new Point(16, 19 + 28 * i), Size = new Size(100, 16) };
				ZephirTextBox tb = new ZephirTextBox { Name = "tb" + Spalten[i, 0], Location = new Point(124, 16 + 28 * i), Size = new Size(300, 21) };
				felder.Add(Spalten[i, 0], tb);
				this.tabAmt.Controls.Add(label);
				this.tabAmt.Controls.Add(tb);
			}
			this.tabAmt.Text = Sprachtools.Translate("Finanzamt");
			this.tcFormular.Controls.Add(this.tabAmt);
			this.tcFormular.Dock = DockStyle.Fill;
			this.tcFormular.Name = "tcFormular";

			this.ClientSize = new Size(920, 480);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.lvÄmter);
			this.Name = "FinanzamtFormular";
			this.Text = Sprachtools.Translate("Finanzämter");
			this.ResumeLayout(false);
		}
	}
}
