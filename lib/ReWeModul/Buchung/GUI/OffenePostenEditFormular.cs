using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using OffenePosten = BuchungModul.OffenePosten;

namespace ReWeModul.Buchung.GUI
{
	/// <summary>
	/// Bearbeitet die Termine und Sperren eines offenen Postens: Fälligkeit mit Skonto 1/2 und
	/// ohne Skonto, Mahnen, Mahnstufe, Zahlung gesperrt. Der Aufrufer hat den Posten gesperrt
	/// (QueryEditmode); OK speichert, beide Wege geben die Sperre frei.
	/// </summary>
	public class OffenePostenEditFormular : ZephirBaseDialog
	{
		private User user;
		private OffenePosten aktOP;

		private Label laSkonto1;
		private Label laSkonto2;
		private Label laOhneSkonto;
		private Label laMahnStufe;
		private ZephirDatePicker dateMitSkonto1;
		private ZephirDatePicker dateMitSkonto2;
		private ZephirDatePicker dateOhneSkonto;
		private NumericUpDown nudMahnStufe;
		private CheckBox cbMahnen;
		private CheckBox cbZahlungGesperrt;
		private Button buOK;
		private Button buAbbrechen;

		public OffenePostenEditFormular(User User, OffenePosten OP)
		{
			this.InitializeComponent();
			this.user = User;
			this.aktOP = OP;
			this.Text = Sprachtools.Translate("Offener Posten {0}", OP.KontoNr);
			this.dateMitSkonto1.ZephirValue = OP.DatumMitSkonto1;
			this.dateMitSkonto2.ZephirValue = OP.DatumMitSkonto2;
			this.dateOhneSkonto.ZephirValue = OP.DatumOhneSkonto;
			this.nudMahnStufe.Value = Math.Max(0, Math.Min(OP.MahnStufe, (int)this.nudMahnStufe.Maximum));
			this.cbMahnen.Checked = OP.Mahnen;
			this.cbZahlungGesperrt.Checked = OP.ZahlungGesperrt;
		}

		protected override void OnClosed(EventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				this.aktOP.DatumMitSkonto1 = this.dateMitSkonto1.ZephirValue;
				this.aktOP.DatumMitSkonto2 = this.dateMitSkonto2.ZephirValue;
				this.aktOP.DatumOhneSkonto = this.dateOhneSkonto.ZephirValue;
				this.aktOP.MahnStufe = (int)this.nudMahnStufe.Value;
				this.aktOP.Mahnen = this.cbMahnen.Checked;
				this.aktOP.ZahlungGesperrt = this.cbZahlungGesperrt.Checked;
				try
				{
					this.aktOP.Save();
				}
				finally
				{
					this.aktOP.LeaveEditmode();
				}
			}
			else
				this.aktOP.LeaveEditmode();
			base.OnClosed(e);
		}

		private Label Beschriftung(string Text, int Y)
		{
			return new Label { Text = Sprachtools.Translate(Text), Location = new System.Drawing.Point(10, Y + 3), Size = new System.Drawing.Size(130, 20) };
		}

		private ZephirDatePicker Datum(string Name, int Y)
		{
			return new ZephirDatePicker { Name = Name, Location = new System.Drawing.Point(150, Y), Size = new System.Drawing.Size(120, 22) };
		}

		private void InitializeComponent()
		{
			this.laSkonto1 = this.Beschriftung("Fällig mit Skonto 1", 10);
			this.laSkonto2 = this.Beschriftung("Fällig mit Skonto 2", 40);
			this.laOhneSkonto = this.Beschriftung("Fällig ohne Skonto", 70);
			this.laMahnStufe = this.Beschriftung("Mahnstufe", 100);
			this.dateMitSkonto1 = this.Datum("dateMitSkonto1", 10);
			this.dateMitSkonto2 = this.Datum("dateMitSkonto2", 40);
			this.dateOhneSkonto = this.Datum("dateOhneSkonto", 70);
			this.nudMahnStufe = new NumericUpDown { Name = "nudMahnStufe", Location = new System.Drawing.Point(150, 100), Size = new System.Drawing.Size(60, 22), Maximum = 9 };
			this.cbMahnen = new CheckBox { Name = "cbMahnen", Text = Sprachtools.Translate("Mahnen"), Location = new System.Drawing.Point(10, 130), Size = new System.Drawing.Size(130, 22) };
			this.cbZahlungGesperrt = new CheckBox { Name = "cbZahlungGesperrt", Text = Sprachtools.Translate("Zahlung gesperrt"), Location = new System.Drawing.Point(150, 130), Size = new System.Drawing.Size(140, 22) };
			this.buOK = new Button { Name = "buOK", Text = Sprachtools.Translate("OK"), Location = new System.Drawing.Point(130, 165), DialogResult = DialogResult.OK };
			this.buAbbrechen = new Button { Name = "buAbbrechen", Text = Sprachtools.Translate("Abbrechen"), Location = new System.Drawing.Point(215, 165), DialogResult = DialogResult.Cancel };
			this.SuspendLayout();
			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(300, 200);
			this.Controls.AddRange(new Control[] { this.laSkonto1, this.laSkonto2, this.laOhneSkonto, this.laMahnStufe, this.dateMitSkonto1, this.dateMitSkonto2,
				this.dateOhneSkonto, this.nudMahnStufe, this.cbMahnen, this.cbZahlungGesperrt, this.buOK, this.buAbbrechen });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "OffenePostenEditFormular";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
