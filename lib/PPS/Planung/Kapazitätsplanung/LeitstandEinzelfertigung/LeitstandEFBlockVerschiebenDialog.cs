using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Block verschieben auf einer Maschine oder Ablage: was ab "von" liegt (und ihm folgt), beginnt frühestens "bis"
	/// (LEFzuordnung.BlockVerschieben). Zuordnungen ist der verschobene Block, den der Aufrufer speichert.
	/// </summary>
	public class LeitstandEFBlockVerschiebenDialog : ZephirDialog
	{
		private DateTimePicker dtpVon;
		private DateTimePicker dtpBis;
		private CheckBox cbTrennen;
		private CheckBox cbKeineAngebote;
		private readonly IFertigungsauftragGetter getter;
		private readonly int id;
		private readonly bool istMaschine;

		public SchnellspeicherListeLEFzuordnung Zuordnungen;

		public LeitstandEFBlockVerschiebenDialog(IFertigungsauftragGetter getter, int id, bool istMaschine, DateTime abLokal)
		{
			this.getter = getter;
			this.id = id;
			this.istMaschine = istMaschine;
			Text = Sprachtools.Translate("Block verschieben");
			FlowLayoutPanel felder = new FlowLayoutPanel();
			felder.Dock = DockStyle.Fill;
			felder.FlowDirection = FlowDirection.TopDown;
			dtpVon = Zeitfeld(abLokal);
			dtpBis = Zeitfeld(abLokal.AddDays(1));
			cbTrennen = new CheckBox();
			cbTrennen.Text = Sprachtools.Translate("Laufende Zuordnungen trennen");
			cbTrennen.AutoSize = true;
			cbKeineAngebote = new CheckBox();
			cbKeineAngebote.Text = Sprachtools.Translate("Angebote nicht verschieben");
			cbKeineAngebote.AutoSize = true;
			felder.Controls.AddRange(new Control[] { Beschriftung("von"), dtpVon, Beschriftung("verschieben nach"), dtpBis, cbTrennen, cbKeineAngebote });
			Controls.Add(felder);
			felder.BringToFront();
			ClientSize = new System.Drawing.Size(300, 220);
			AcceptButton = OkButton;
			CancelButton = AbbrechenButton;
		}

		private static Label Beschriftung(string text)
		{
			Label la = new Label();
			la.Text = Sprachtools.Translate(text);
			la.AutoSize = true;
			return la;
		}

		private static DateTimePicker Zeitfeld(DateTime wert)
		{
			WinFormsDateTimePicker dtp = new WinFormsDateTimePicker();
			dtp.Format = DateTimePickerFormat.Custom;
			dtp.CustomFormat = "dd.MM.yyyy HH:mm";
			dtp.Width = 160;
			dtp.Value = wert;
			return dtp;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				List<int> maschinen = new List<int>();
				List<int> ablagen = new List<int>();
				(istMaschine ? maschinen : ablagen).Add(id);
				Zuordnungen = LEFzuordnung.BlockVerschieben(dtpVon.Value, dtpBis.Value, maschinen, ablagen, getter, cbTrennen.Checked, cbKeineAngebote.Checked);
			}
			base.OnClosing(e);
		}
	}
}
