using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Dialog zum Melden von Ausschuss eines Fertigungsauftrags: die eingegebene Menge wird mit OK über
	/// Fertigungsauftrag.AusschussMelden zum Ausschuss des Auftrags addiert (gespeichert wird mit dem Auftrag).
	/// </summary>
	public class AusschussMelden : ZephirDialog
	{
		private ZephirLabel laAusschuss;
		private DecimalTextBox dtAusschuss;
		private ZephirLabel laEinheit;
		private Fertigungsauftrag auftrag;
		private Einheit einheit;

		public AusschussMelden(Fertigungsauftrag auftrag)
		{
			this.auftrag = auftrag;
			InitializeComponent();
			einheit = auftrag.Ausschuss != null ? auftrag.Ausschuss.AktEinheit : auftrag.Sollmenge.AktEinheit;
			laEinheit.Text = einheit.ToString();
			this.Text = Sprachtools.Translate("Ausschuss melden") + " " + auftrag.VolleNummer;
			this.OkButton.Click += new EventHandler(OkButton_Click);
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			if (dtAusschuss.Value != 0)
				auftrag.AusschussMelden(new WertEinheit(dtAusschuss.Value, einheit));
		}

		private void InitializeComponent()
		{
			this.laAusschuss = new ZephirLabel();
			this.dtAusschuss = new DecimalTextBox();
			this.laEinheit = new ZephirLabel();
			this.SuspendLayout();
			this.laAusschuss.Location = new System.Drawing.Point(8, 12);
			this.laAusschuss.Size = new System.Drawing.Size(110, 21);
			this.laAusschuss.Text = Sprachtools.Translate("Ausschussmenge:");
			this.dtAusschuss.Location = new System.Drawing.Point(120, 12);
			this.dtAusschuss.Size = new System.Drawing.Size(100, 21);
			this.dtAusschuss.TabIndex = 1;
			this.laEinheit.Location = new System.Drawing.Point(226, 12);
			this.laEinheit.Size = new System.Drawing.Size(60, 21);
			this.ClientSize = new System.Drawing.Size(300, 90);
			this.Controls.Add(this.laAusschuss);
			this.Controls.Add(this.dtAusschuss);
			this.Controls.Add(this.laEinheit);
			this.Name = "AusschussMelden";
			this.ResumeLayout(false);
		}
	}
}
