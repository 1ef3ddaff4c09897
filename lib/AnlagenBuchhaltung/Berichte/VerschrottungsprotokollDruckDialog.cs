using System;
using System.Drawing;
using System.Windows.Forms;
using AnlagenBuchhaltung.AnlagenGüter;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.Berichte
{
	/// <summary>
	/// Dialog zur Druckausgabe des Verschrottungsprotokolls (Rechnungswesen > Anlagenbuchhaltung): die Auswahl
	/// zeigt die Bezeichnungen der verschrotteten Anlagegüter (Ab-/Zuschreibung der Art Verschrottung); OK druckt
	/// das Protokoll der gewählten über <see cref="VerschrottungsprotokollDruck"/>, wie die Anlagegütermaske es tut.
	/// </summary>
	public class VerschrottungsprotokollDruckDialog : ZephirBaseDialog
	{
		private ZephirLabel laHinweis;
		private ComboBox cobBezeichnung;
		private ZephirButton buOK;
		private ZephirButton buAbbrechen;

		public VerschrottungsprotokollDruckDialog()
		{
			InitializeComponent();
			if (User.Current != null)
			{
				Sprachtools.ControlÜbersetzen(this);
				foreach (System.Collections.IList z in User.Current.Datenbankverbindung.getmore(
					"SELECT DISTINCT a.aBezeichnung FROM anlagegut a JOIN abzuschreibung z ON z.anlagegutID = a.anlagegutID WHERE z.AbZuschrArtID = @art ORDER BY a.aBezeichnung",
					new Parameter("art", AbZuschreibungsArt.Verschrottung.ID)))
					cobBezeichnung.Items.Add("" + z[0]);
				if (cobBezeichnung.Items.Count > 0)
					cobBezeichnung.SelectedIndex = 0;
			}
		}

		/// <summary>Die gewählte Bezeichnung (null: keine).</summary>
		public string Bezeichnung
		{
			get { return cobBezeichnung.SelectedItem as string; }
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			// Without a scrapped asset nothing is printed.
			if (Bezeichnung != null)
			{
				VerschrottungsprotokollDruck.Verschrottungsprotokoll(Bezeichnung);
				Close();
			}
		}

		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			laHinweis = new ZephirLabel();
			cobBezeichnung = new ComboBox();
			buOK = new ZephirButton();
			buAbbrechen = new ZephirButton();
			SuspendLayout();
			laHinweis.Location = new Point(10, 9);
			laHinweis.Size = new Size(282, 45);
			laHinweis.Text = "Das Verschrottungsprotokoll enthält die verschrotteten \r\nAnlagegüter der gewählten Bezeichnung.";
			laHinweis.TextAlign = ContentAlignment.TopCenter;
			cobBezeichnung.DropDownStyle = ComboBoxStyle.DropDownList;
			cobBezeichnung.Location = new Point(17, 62);
			cobBezeichnung.Size = new Size(266, 21);
			cobBezeichnung.TabIndex = 1;
			buOK.Location = new Point(61, 100);
			buOK.Size = new Size(86, 25);
			buOK.TabIndex = 2;
			buOK.Text = "OK";
			buOK.Click += buOK_Click;
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Location = new Point(158, 100);
			buAbbrechen.Size = new Size(86, 25);
			buAbbrechen.TabIndex = 3;
			buAbbrechen.Text = "Abbrechen";
			buAbbrechen.Click += buAbbrechen_Click;
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new Size(301, 138);
			Controls.Add(buAbbrechen);
			Controls.Add(buOK);
			Controls.Add(cobBezeichnung);
			Controls.Add(laHinweis);
			Name = "VerschrottungsprotokollDruckDialog";
			Text = "Verschrottungsprotokoll drucken";
			ResumeLayout(false);
		}
	}
}
