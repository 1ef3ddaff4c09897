using System;
using System.Collections;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Logistik.Reisen
{
	/// <summary>
	/// Die Reisen des Fahrtenbuchs (Tabelle fahrtenbuchreise): links alle Reisen, rechts Nummer und Name der gewählten
	/// und die Fahrten, die zu ihr gehören (fahrtenbuch.ReiseID).
	/// </summary>
	public class ReiseFormular : ZephirBaseForm2
	{
		private ListView lvReisen;
		private TabControl tabControl;
		private TabPage tpReise;
		private ZephirTextBox tbNummer, tbName;
		private ListView lvFahrten;
		private Reise aktReise;

		public ReiseFormular() : base(LizenzTyp.WaWi_Logistik, "A1")
		{
			InitializeComponent();
			InitZephirBaseClass(null, tabControl, false);
			Editiermodus(false);
			ReisenLaden();
		}

		protected override IDatensatz Datensatz => aktReise;

		private void InitializeComponent()
		{
			lvReisen = new ListView();
			lvReisen.View = View.Details;
			lvReisen.FullRowSelect = true;
			lvReisen.HideSelection = false;
			lvReisen.MultiSelect = false;
			lvReisen.Columns.Add(Sprachtools.Translate("Nummer"), 100);
			lvReisen.Columns.Add(Sprachtools.Translate("Reise"), 200);
			lvReisen.Dock = DockStyle.Left;
			lvReisen.Width = 320;
			lvReisen.SelectedIndexChanged += lvReisen_SelectedIndexChanged;
			tabControl = new TabControl();
			tpReise = new TabPage(Sprachtools.Translate("Reise"));
			tabControl.TabPages.Add(tpReise);
			tabControl.Dock = DockStyle.Fill;
			Label laNummer = new Label();
			laNummer.Text = Sprachtools.Translate("Nummer");
			laNummer.SetBounds(8, 12, 96, 20);
			tbNummer = new ZephirTextBox();
			tbNummer.SetBounds(108, 10, 120, 20);
			Label laName = new Label();
			laName.Text = Sprachtools.Translate("Name");
			laName.SetBounds(8, 38, 96, 20);
			tbName = new ZephirTextBox();
			tbName.SetBounds(108, 36, 300, 20);
			lvFahrten = new ListView();
			lvFahrten.View = View.Details;
			lvFahrten.FullRowSelect = true;
			foreach (string spalte in new[] { "Abfahrt", "Ankunft", "Von", "Nach", "Entfernung" })
				lvFahrten.Columns.Add(Sprachtools.Translate(spalte), 100);
			lvFahrten.SetBounds(8, 66, 520, 300);
			lvFahrten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tpReise.Controls.AddRange(new Control[] { laNummer, tbNummer, laName, tbName, lvFahrten });
			Controls.Add(tabControl);
			Controls.Add(lvReisen);
			Text = Sprachtools.Translate("Reisen");
			ClientSize = new System.Drawing.Size(880, 460);
		}

		private void ReisenLaden()
		{
			lvReisen.Items.Clear();
			if (User.Current == null)
				return;
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore("SELECT ReiseID, aNummer, aReiseName FROM fahrtenbuchreise ORDER BY aNummer"))
				lvReisen.Items.Add(new ListViewItem(new[] { zeile[1].ToString(), zeile[2].ToString() }) { Tag = Convert.ToInt32(zeile[0]) });
		}

		private void lvReisen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus || lvReisen.SelectedItems.Count == 0)
				return;
			aktReise = new Reise(User.Current, (int)lvReisen.SelectedItems[0].Tag);
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			lvFahrten.Items.Clear();
			if (aktReise == null)
				return;
			tbNummer.Text = aktReise.Nummer;
			tbName.Text = aktReise.ReiseName;
			if (aktReise.IsNew)
				return;
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore("SELECT datetimeAbfahrt, datetimeAnkunft, aVonOrt, aNachOrt, fpEntfernung" +
				" FROM fahrtenbuch WHERE ReiseID=@reise AND bStorniert=0 ORDER BY datetimeAbfahrt", new Parameter("reise", aktReise.ID)))
				lvFahrten.Items.Add(new ListViewItem(new[] { zeile[0].ToString(), zeile[1].ToString(), zeile[2].ToString(), zeile[3].ToString(), zeile[4].ToString() }));
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			aktReise = new Reise(User.Current);
			LeereMaskeLaden(tabControl);
			base.Neu();
			tbNummer.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktReise == null)
				return;
			try
			{
				if (aktReise.QueryEditmode())
					MaskenLaden();
				base.Bearbeiten();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override bool Speichern()
		{
			try
			{
				aktReise.Nummer = tbNummer.Text;
				aktReise.ReiseName = tbName.Text;
				aktReise.Save();
			}
			catch (ArgumentException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			ReisenLaden();
			return true;
		}

		protected override void Verwerfen()
		{
			aktReise = aktReise == null || aktReise.IsNew ? null : new Reise(User.Current, aktReise.ID);
			if (aktReise == null)
				LeereMaskeLaden(tabControl);
			base.Verwerfen();
		}

		protected override void Löschen()
		{
			if (aktReise == null || MessageBox.Show(this, Sprachtools.Translate("Diese Reise wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			aktReise.Delete();
			aktReise = null;
			LeereMaskeLaden(tabControl);
			ReisenLaden();
			UpdateButtons();
		}
	}
}
