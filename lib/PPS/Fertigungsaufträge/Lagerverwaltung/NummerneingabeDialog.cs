using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Eingabe von Serien-, Chargen-, Zeichnungsnummer, Version und Menge einer Einlagerung aus dem
	/// Fertigungsauftrag (NummernvergabeDialog prüft die Eingabe nach OK). Die Menge geht bis MaxMenge;
	/// Felder, die die Position nicht verlangt, bleiben frei.
	/// </summary>
	public class NummerneingabeDialog : ZephirDialog
	{
		private ZephirLabel laSeriennummer;
		private ZephirLabel laChargennummer;
		private ZephirLabel laZeichnungsnummer;
		private ZephirLabel laVersion;
		private ZephirLabel laMenge;
		private ZephirTextBox tbSeriennummer;
		private ZephirTextBox tbChargennummer;
		private ZephirTextBox tbZeichnungsnummer;
		private ZephirTextBox tbVersion;
		private ZephirNumericUpDown nudMenge;

		public string Seriennummer { get { return tbSeriennummer.Text.Trim(); } }
		public string Chargennummer { get { return tbChargennummer.Text.Trim(); } }
		public string Zeichnungsnummer { get { return tbZeichnungsnummer.Text.Trim(); } }
		public string Version { get { return tbVersion.Text.Trim(); } }
		public decimal Menge { get { return nudMenge.Value; } }

		public NummerneingabeDialog(string SN, string CN, string ZN, string Ver, decimal Menge, decimal MaxMenge, FertigungsauftragPosition fap, bool Bearbeiten)
		{
			InitializeComponent();
			Text = Sprachtools.Translate(Bearbeiten ? "Nummern bearbeiten" : "Nummern vergeben");
			tbSeriennummer.Text = SN ?? "";
			tbChargennummer.Text = CN ?? "";
			tbZeichnungsnummer.Text = ZN ?? "";
			tbVersion.Text = Ver ?? "";
			nudMenge.DecimalPlaces = 4;
			nudMenge.Maximum = Math.Max(MaxMenge, 0);
			nudMenge.Value = Math.Min(Math.Max(Menge, 0), nudMenge.Maximum);
			if (fap != null)
			{
				laSeriennummer.Text += fap.IstSeriennummerpflichtig ? " *" : "";
				laChargennummer.Text += fap.IstChargennummerpflichtig ? " *" : "";
				laZeichnungsnummer.Text += fap.IstZeichnungsnummerpflichtig ? " *" : "";
			}
		}

		private void InitializeComponent()
		{
			laSeriennummer = new ZephirLabel();
			laChargennummer = new ZephirLabel();
			laZeichnungsnummer = new ZephirLabel();
			laVersion = new ZephirLabel();
			laMenge = new ZephirLabel();
			tbSeriennummer = new ZephirTextBox();
			tbChargennummer = new ZephirTextBox();
			tbZeichnungsnummer = new ZephirTextBox();
			tbVersion = new ZephirTextBox();
			nudMenge = new ZephirNumericUpDown();
			SuspendLayout();
			int y = 8;
			foreach (var zeile in new Tuple<ZephirLabel, Control, string>[] {
				Tuple.Create(laSeriennummer, (Control)tbSeriennummer, "Seriennummer"),
				Tuple.Create(laChargennummer, (Control)tbChargennummer, "Chargennummer"),
				Tuple.Create(laZeichnungsnummer, (Control)tbZeichnungsnummer, "Zeichnungsnummer"),
				Tuple.Create(laVersion, (Control)tbVersion, "Version"),
				Tuple.Create(laMenge, (Control)nudMenge, "Menge") })
			{
				zeile.Item1.Text = Sprachtools.Translate(zeile.Item3);
				zeile.Item1.Location = new System.Drawing.Point(8, y + 3);
				zeile.Item1.Size = new System.Drawing.Size(120, 20);
				zeile.Item2.Location = new System.Drawing.Point(132, y);
				zeile.Item2.Size = new System.Drawing.Size(180, 21);
				Controls.Add(zeile.Item1);
				Controls.Add(zeile.Item2);
				y += 28;
			}
			ClientSize = new System.Drawing.Size(324, y + 48);
			Name = "NummerneingabeDialog";
			ResumeLayout(false);
		}
	}
}
