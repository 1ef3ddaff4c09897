using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	/// <summary>
	/// Kopfdaten einer Verladung bearbeiten (Beschreibung, Frachtführer- und Sendungsnummer, geliefert); OK speichert
	/// sie. Bearbeiten = false zeigt sie nur an.
	/// </summary>
	public class VerladungEditForm : ZephirDialog
	{
		private readonly Verladung verladung;
		private readonly bool bearbeiten;

		private ZephirLabel laNummer;
		private ZephirLabel laBeschreibung;
		private ZephirLabel laFrachtführer;
		private ZephirLabel laSendung;
		private ZephirTextBox tbNummer;
		private ZephirTextBox tbBeschreibung;
		private ZephirTextBox tbFrachtführer;
		private ZephirTextBox tbSendung;
		private ZephirCheckBox cbGeliefert;

		public VerladungEditForm(Verladung Verladung, bool Bearbeiten)
		{
			InitializeComponent();
			verladung = Verladung;
			bearbeiten = Bearbeiten;
			Text = Sprachtools.Translate("Verladung") + " " + verladung.ToString();
			tbNummer.Text = verladung.Nummer + "/" + verladung.Jahr;
			tbBeschreibung.Text = verladung.Beschreibung;
			tbFrachtführer.Text = verladung.Frachtführernummer;
			tbSendung.Text = verladung.Sendungsnummer;
			cbGeliefert.Checked = verladung.Geliefert;
			tbBeschreibung.ReadOnly = tbFrachtführer.ReadOnly = tbSendung.ReadOnly = !bearbeiten;
			cbGeliefert.Enabled = bearbeiten;
		}

		public Verladung Verladung { get { return verladung; } }

		/// <summary>Übernimmt die Eingaben in die Verladung und speichert sie.</summary>
		public void Speichern()
		{
			verladung.Beschreibung = tbBeschreibung.Text;
			verladung.Frachtführernummer = tbFrachtführer.Text;
			verladung.Sendungsnummer = tbSendung.Text;
			verladung.Geliefert = cbGeliefert.Checked;
			verladung.Speichern();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (DialogResult == DialogResult.OK && bearbeiten && verladung.Editiermodus)
				Speichern();
		}

		private void InitializeComponent()
		{
			laNummer = new ZephirLabel();
			laBeschreibung = new ZephirLabel();
			laFrachtführer = new ZephirLabel();
			laSendung = new ZephirLabel();
			tbNummer = new ZephirTextBox();
			tbBeschreibung = new ZephirTextBox();
			tbFrachtführer = new ZephirTextBox();
			tbSendung = new ZephirTextBox();
			cbGeliefert = new ZephirCheckBox();
			SuspendLayout();
			int y = 14;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { laNummer, tbNummer }, new Control[] { laBeschreibung, tbBeschreibung },
				new Control[] { laFrachtführer, tbFrachtführer }, new Control[] { laSendung, tbSendung } })
			{
				zeile[0].SetBounds(16, y, 120, 22);
				zeile[1].SetBounds(140, y, 220, 22);
				Controls.Add(zeile[0]);
				Controls.Add(zeile[1]);
				y += 30;
			}
			laNummer.Text = "Nummer";
			laBeschreibung.Text = "Beschreibung";
			laFrachtführer.Text = "Frachtführer-Nr.";
			laSendung.Text = "Sendungsnummer";
			tbNummer.ReadOnly = true;
			tbNummer.Name = "tbNummer";
			tbBeschreibung.Name = "tbBeschreibung";
			tbFrachtführer.Name = "tbFrachtführer";
			tbSendung.Name = "tbSendung";
			cbGeliefert.Name = "cbGeliefert";
			cbGeliefert.Text = "geliefert";
			cbGeliefert.SetBounds(140, y, 220, 22);
			Controls.Add(cbGeliefert);
			ClientSize = new System.Drawing.Size(380, y + 32 + 40);
			Name = "VerladungEditForm";
			ResumeLayout(false);
		}
	}
}
