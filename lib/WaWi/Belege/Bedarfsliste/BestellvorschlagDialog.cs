using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Belege.Bedarfsliste
{
	/// <summary>
	/// Ein Bestellvorschlag der Bedarfsliste bearbeiten oder von Hand anlegen: Artikelnummer, Bezeichnungen,
	/// Lieferant, Bestellmenge und Einkaufspreis. OK übernimmt die Eingaben in den Einkaufsvorschlag; speichern
	/// (Tabelle einkaufsvorschlag) tut die Bedarfsliste.
	/// </summary>
	public class BestellvorschlagDialog : ZephirBaseDialog
	{
		private readonly Einkaufsvorschlag vorschlag;
		private ZephirLabel laArtikelnummer;
		private ZephirTextBox tbArtikelnummer;
		private ZephirLabel laBez1;
		private ZephirTextBox tbBez1;
		private ZephirLabel laBez2;
		private ZephirTextBox tbBez2;
		private ZephirLabel laLieferant;
		private ZephirComboBox cobLieferant;
		private ZephirLabel laMenge;
		private DecimalTextBox tbMenge;
		private ZephirLabel laEKP;
		private DecimalTextBox tbEKP;

		private class LieferantEintrag
		{
			public int ID;
			public string Name;
			public override string ToString() { return Name; }
		}

		public BestellvorschlagDialog(Einkaufsvorschlag Vorschlag)
		{
			this.vorschlag = Vorschlag;
			InitializeComponent();
			if (User.Current == null)
				return;
			cobLieferant.Items.Add(new LieferantEintrag { ID = 0, Name = "" });
			// Lieferanten sind die Geschäftspartner mit eTyp 2 (Kunden 1)
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore("SELECT KundenID, aFirm1 FROM kunden WHERE eTyp=@Typ ORDER BY aFirm1", new Parameter("Typ", 2)))
			{
				LieferantEintrag eintrag = new LieferantEintrag { ID = Convert.ToInt32(zeile[0]), Name = Convert.ToString(zeile[1]) };
				cobLieferant.Items.Add(eintrag);
				if (eintrag.ID == vorschlag.LieferantID)
					cobLieferant.SelectedItem = eintrag;
			}
			if (cobLieferant.SelectedIndex < 0)
				cobLieferant.SelectedIndex = 0;
			tbArtikelnummer.Text = vorschlag.Artikelnummer;
			tbBez1.Text = vorschlag.Bez1;
			tbBez2.Text = vorschlag.Bez2;
			tbMenge.Value = vorschlag.MengeVK;
			tbEKP.Value = vorschlag.EKP;
			// ein Vorschlag zu einem Stammartikel behält dessen Nummer und Bezeichnungen
			tbArtikelnummer.Enabled = tbBez1.Enabled = tbBez2.Enabled = vorschlag.ArtikelID <= 0;
		}

		/// <summary>Schreibt die Eingaben in den Einkaufsvorschlag.</summary>
		public void Übernehmen()
		{
			vorschlag.Artikelnummer = tbArtikelnummer.Text;
			vorschlag.Bez1 = tbBez1.Text;
			vorschlag.Bez2 = tbBez2.Text;
			LieferantEintrag lieferant = cobLieferant.SelectedItem as LieferantEintrag;
			// über Lieferant, damit die Liste auch den Namen zeigt
			vorschlag.Lieferant = lieferant == null || lieferant.ID == 0 ? null : new WaWi.Geschäftspartner.Lieferant(lieferant.ID);
			vorschlag.MengeVK = tbMenge.Value;
			vorschlag.EKP = tbEKP.Value;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				Übernehmen();
			base.OnClosing(e);
		}

		private void InitializeComponent()
		{
			this.laArtikelnummer = new ZephirLabel();
			this.tbArtikelnummer = new ZephirTextBox();
			this.laBez1 = new ZephirLabel();
			this.tbBez1 = new ZephirTextBox();
			this.laBez2 = new ZephirLabel();
			this.tbBez2 = new ZephirTextBox();
			this.laLieferant = new ZephirLabel();
			this.cobLieferant = new ZephirComboBox();
			this.laMenge = new ZephirLabel();
			this.tbMenge = new DecimalTextBox();
			this.laEKP = new ZephirLabel();
			this.tbEKP = new DecimalTextBox();
			this.SuspendLayout();
			Control[][] zeilen = new Control[][]
			{
				new Control[] { laArtikelnummer, tbArtikelnummer },
				new Control[] { laBez1, tbBez1 },
				new Control[] { laBez2, tbBez2 },
				new Control[] { laLieferant, cobLieferant },
				new Control[] { laMenge, tbMenge },
				new Control[] { laEKP, tbEKP },
			};
			string[] texte = { "Artikelnummer", "Bezeichnung 1", "Bezeichnung 2", "Lieferant", "Bestellmenge", "Einkaufspreis" };
			for (int i = 0; i < zeilen.Length; i++)
			{
				zeilen[i][0].Text = Sprachtools.Translate(texte[i]);
				zeilen[i][0].Location = new Point(10, 12 + i * 30);
				zeilen[i][0].Size = new Size(120, 21);
				zeilen[i][1].Location = new Point(135, 10 + i * 30);
				zeilen[i][1].Size = new Size(280, 23);
				this.Controls.Add(zeilen[i][0]);
				this.Controls.Add(zeilen[i][1]);
			}
			this.tbArtikelnummer.Name = "tbArtikelnummer";
			this.tbBez1.Name = "tbBez1";
			this.tbBez2.Name = "tbBez2";
			this.cobLieferant.Name = "cobLieferant";
			this.cobLieferant.DropDownStyle = ComboBoxStyle.DropDownList;
			this.tbMenge.Name = "tbMenge";
			this.tbEKP.Name = "tbEKP";
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.AbbrechenButton;
			this.ClientSize = new Size(430, 240);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "BestellvorschlagDialog";
			this.Text = Sprachtools.Translate("Bestellvorschlag");
			this.ResumeLayout(false);
		}
	}
}
