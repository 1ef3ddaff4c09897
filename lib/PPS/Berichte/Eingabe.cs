using System.Drawing;
using DatabaseLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Berichte
{
	/// <summary>
	/// Abgabe- und Rückgabetermin eines Fertigungsauftrags der Auftragsübersicht (Doppelklick auf die Zeile),
	/// vorbelegt mit den Terminen der Zeile; die Liste schreibt sie in fertigungsauftragberichtliste.
	/// </summary>
	public class Eingabe : ZephirDialog
	{
		private ZephirLabel lbAbgabe;
		private ZephirDatePicker dateAbgabe;
		private ZephirLabel lbRückgabe;
		private ZephirDatePicker dateRückgabe;

		public Eingabe(LightWeightFertigungsauftragÜbersicht lwfa)
		{
			InitializeComponent();
			dateAbgabe.ZephirValue = lwfa.abgabetermin;
			dateRückgabe.ZephirValue = lwfa.rückgabetermin;
		}

		public ZephirDate abgabe
		{
			get { return dateAbgabe.ZephirValue; }
		}

		public ZephirDate rückgabe
		{
			get { return dateRückgabe.ZephirValue; }
		}

		private void InitializeComponent()
		{
			this.lbAbgabe = new ZephirLabel();
			this.dateAbgabe = new ZephirDatePicker();
			this.lbRückgabe = new ZephirLabel();
			this.dateRückgabe = new ZephirDatePicker();
			this.SuspendLayout();
			this.lbAbgabe.Location = new Point(6, 9);
			this.lbAbgabe.Size = new Size(100, 17);
			this.lbAbgabe.Text = Sprachtools.Translate("Abgabe");
			this.dateAbgabe.Location = new Point(112, 6);
			this.dateAbgabe.Size = new Size(120, 21);
			this.lbRückgabe.Location = new Point(6, 36);
			this.lbRückgabe.Size = new Size(100, 17);
			this.lbRückgabe.Text = Sprachtools.Translate("Rückgabe");
			this.dateRückgabe.Location = new Point(112, 33);
			this.dateRückgabe.Size = new Size(120, 21);
			this.ClientSize = new Size(250, 100);
			this.Controls.Add(this.lbAbgabe);
			this.Controls.Add(this.dateAbgabe);
			this.Controls.Add(this.lbRückgabe);
			this.Controls.Add(this.dateRückgabe);
			this.Name = "Eingabe";
			this.Text = Sprachtools.Translate("Abgabe- und Rückgabetermin");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
