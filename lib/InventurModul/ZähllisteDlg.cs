using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

using Inventur = WaWi.Artikel.Inventur.Inventur;
namespace InventurModul
{
	/// <summary>
	/// Eine Zählliste erfassen (Lager &gt; Inventur, Doppelklick auf eine Zählliste): Nummer, Zähler, Zähldatum und die
	/// Positionen der Liste mit ihrer gezählten Menge (Ist), die in der Spalte "Ist-Menge" eingetragen wird. OK speichert
	/// die geänderten Ist-Mengen über die Inventurvarianten der Liste; Nummer, Zähler und Datum übernimmt das Inventurformular.
	/// </summary>
	public class ZähllisteDlg : Form
	{
		public Zählliste zählliste;
		private readonly Inventur inventur;
		private readonly bool editierbar;

		private ZephirLabel lbNummer;
		private ZephirTextBox tbNummer;
		private ZephirLabel lbZähler;
		private PersonalPicker ucZähler;
		private ZephirLabel lbDatum;
		private WinFormsDateTimePicker dtZähldatum;
		private DataGridView dgPositionen;
		private ZephirButton buOK;
		private ZephirButton buAbbrechen;

		private const int SpalteIst = 4;

		public ZähllisteDlg(Zählliste Zählliste, bool Editierbar, Inventur AktInventur)
		{
			zählliste = Zählliste;
			editierbar = Editierbar;
			inventur = AktInventur;
			InitializeComponent();
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
				Sprachtools.ControlÜbersetzen(this);
			Laden();
		}

		public string Nummer => tbNummer.Text;

		public Personal Zähler => ucZähler.Mitarbeiter;

		public FenvitoDate Zähldatum => new FenvitoDate(dtZähldatum.Value.Date);

		/// <summary>Die Positionen der Zählliste (mit ihren Inventurvarianten) in die Tabelle; nur die Ist-Menge ist änderbar.</summary>
		private void Laden()
		{
			tbNummer.Text = zählliste.Nummer;
			if (zählliste.ZählerID > 0)
				ucZähler.DatensatzID = zählliste.ZählerID;
			if (zählliste.Zähldatum != null && zählliste.Zähldatum.Date > DateTime.MinValue)
				dtZähldatum.Value = zählliste.Zähldatum.Date;
			dgPositionen.Rows.Clear();
			foreach (InventurVariante iv in InventurVariante.Auflisten(inventur.user, zählliste))
			{
				int zeile = dgPositionen.Rows.Add(iv.VariantenNummer, iv.VarBezeichnung, iv.LOBezeichnung + " " + iv.Lagerbereich,
					iv.SollMenge, iv.IstMenge);
				dgPositionen.Rows[zeile].Tag = iv;
			}
			dgPositionen.ReadOnly = !editierbar;
			tbNummer.ReadOnly = !editierbar;
		}

		/// <summary>
		/// Übernimmt die eingetragenen Ist-Mengen: jede geänderte Position wird über ihre Inventurvariante gespeichert.
		/// </summary>
		public void Speichern()
		{
			dgPositionen.EndEdit();
			foreach (DataGridViewRow zeile in dgPositionen.Rows)
			{
				InventurVariante iv = zeile.Tag as InventurVariante;
				if (iv == null)
					continue;
				decimal ist = Convert.ToDecimal(zeile.Cells[SpalteIst].Value ?? 0m);
				if (ist != iv.IstMenge)
				{
					iv.IstMenge = ist;
					iv.Save(true);
					zählliste.modified = true;
				}
			}
		}

		/// <summary>Setzt die gezählte Menge der Position in Zeile <paramref name="Zeile"/> (wie eine Eingabe in der Spalte Ist-Menge).</summary>
		public void SetIstMenge(int Zeile, decimal Menge)
		{
			dgPositionen.Rows[Zeile].Cells[SpalteIst].Value = Menge;
		}

		public int AnzahlPositionen => dgPositionen.Rows.Count;

		private void buOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (editierbar)
					Speichern();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		private void dgPositionen_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// A quantity that is no number stays in the cell being edited.
			e.Cancel = true;
		}

		private void InitializeComponent()
		{
			lbNummer = new ZephirLabel();
			tbNummer = new ZephirTextBox();
			lbZähler = new ZephirLabel();
			ucZähler = new PersonalPicker();
			lbDatum = new ZephirLabel();
			dtZähldatum = new WinFormsDateTimePicker();
			dgPositionen = new DataGridView();
			buOK = new ZephirButton();
			buAbbrechen = new ZephirButton();
			((System.ComponentModel.ISupportInitialize)dgPositionen).BeginInit();
			SuspendLayout();

			lbNummer.Location = new Point(8, 11);
			lbNummer.Size = new Size(70, 16);
			lbNummer.Text = "Nummer";
			tbNummer.Location = new Point(80, 8);
			tbNummer.Size = new Size(100, 20);
			lbZähler.Location = new Point(200, 11);
			lbZähler.Size = new Size(50, 16);
			lbZähler.Text = "Zähler";
			ucZähler.Location = new Point(252, 8);
			ucZähler.Size = new Size(200, 21);
			lbDatum.Location = new Point(470, 11);
			lbDatum.Size = new Size(70, 16);
			lbDatum.Text = "Zähldatum";
			dtZähldatum.Format = DateTimePickerFormat.Short;
			dtZähldatum.Location = new Point(542, 8);
			dtZähldatum.Size = new Size(100, 20);

			dgPositionen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgPositionen.Location = new Point(8, 40);
			dgPositionen.Size = new Size(640, 300);
			dgPositionen.AllowUserToAddRows = false;
			dgPositionen.AllowUserToDeleteRows = false;
			dgPositionen.RowHeadersVisible = false;
			dgPositionen.Columns.Add("chArtikelnummer", "Artikelnummer");
			dgPositionen.Columns.Add("chBezeichnung", "Bezeichnung");
			dgPositionen.Columns.Add("chLager", "Lager");
			dgPositionen.Columns.Add("chSoll", "Soll-Menge");
			dgPositionen.Columns.Add("chIst", "Ist-Menge");
			for (int i = 0; i < SpalteIst; i++)
				dgPositionen.Columns[i].ReadOnly = true;
			dgPositionen.Columns[SpalteIst].ValueType = typeof(decimal);
			dgPositionen.DataError += new DataGridViewDataErrorEventHandler(dgPositionen_DataError);

			buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buOK.Location = new Point(492, 350);
			buOK.Size = new Size(75, 23);
			buOK.Text = "OK";
			buOK.Click += new EventHandler(buOK_Click);
			buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Location = new Point(573, 350);
			buAbbrechen.Size = new Size(75, 23);
			buAbbrechen.Text = "Abbrechen";

			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new Size(656, 381);
			Controls.AddRange(new Control[] { lbNummer, tbNummer, lbZähler, ucZähler, lbDatum, dtZähldatum, dgPositionen, buOK, buAbbrechen });
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			Name = "ZähllisteDlg";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Zählliste";
			((System.ComponentModel.ISupportInitialize)dgPositionen).EndInit();
			ResumeLayout(false);
		}
	}
}
