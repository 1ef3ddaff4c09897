using System;
using System.Windows.Forms;
using FiBuModul.Kostenstelle;
using ReWeModul.Buchung.Data;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.GUI
{
	/// <summary>
	/// Kostenstellen und Kostenträger einer Buchung (Soll- und Habenseite) wählen, dann buchen,
	/// aufteilen oder valutieren. Eine Seite ist wählbar, wenn ihr Konto Kostenrechnung führt
	/// und die Kostenstellen- bzw. Kostenträgerrechnung eingerichtet ist.
	/// </summary>
	public class KSTbuchen : ZephirBaseDialog
	{
		private User user;
		private Standardbuchung aktBuchung;
		private ResultSetTyp resultSet = ResultSetTyp.Buchen;

		private GroupBox gbSoll;
		private GroupBox gbHaben;
		private KostenstellePicker ucKstSoll;
		private KostenstellePicker ucKtrSoll;
		private KostenstellePicker ucKstHaben;
		private KostenstellePicker ucKtrHaben;
		public Button buBuchen;
		public Button buAufteilen;
		public Button buValuta;
		private Button buAbbrechen;

		public KSTbuchen(User User, bool KSTRechnung, bool KTRRechnung, Standardbuchung AktBuchung)
		{
			this.InitializeComponent();
			if (User.Current == null)
				return;
			this.user = User;
			this.aktBuchung = AktBuchung;
			foreach (var picker in new[] { this.ucKstSoll, this.ucKtrSoll, this.ucKstHaben, this.ucKtrHaben })
				picker.user = User;
			this.ucKstSoll.Typ = KstKtrTyp.Kostenstelle;
			this.ucKstHaben.Typ = KstKtrTyp.Kostenstelle;
			this.ucKtrSoll.Typ = KstKtrTyp.Kostenträger;
			this.ucKtrHaben.Typ = KstKtrTyp.Kostenträger;

			bool soll = AktBuchung.KontoSoll != null && AktBuchung.KontoSoll.KSTRechnung;
			bool haben = AktBuchung.KontoHaben != null && AktBuchung.KontoHaben.KSTRechnung;
			this.ucKstSoll.Enabled = KSTRechnung && soll;
			this.ucKtrSoll.Enabled = KTRRechnung && soll;
			this.ucKstHaben.Enabled = KSTRechnung && haben;
			this.ucKtrHaben.Enabled = KTRRechnung && haben;

			this.ucKstSoll.Kostenstelle = AktBuchung.KSTSoll;
			this.ucKtrSoll.Kostenstelle = AktBuchung.KTRSoll;
			this.ucKstHaben.Kostenstelle = AktBuchung.KSTHaben;
			this.ucKtrHaben.Kostenstelle = AktBuchung.KTRHaben;
		}

		/// <summary>Was nach der Wahl geschehen soll (Buchen, Aufteilen, Valuta).</summary>
		public ResultSetTyp ResultSet => this.resultSet;

		private void Übernehmen(ResultSetTyp ResultSet)
		{
			this.aktBuchung.KSTSoll = this.ucKstSoll.Enabled ? this.ucKstSoll.Kostenstelle : null;
			this.aktBuchung.KTRSoll = this.ucKtrSoll.Enabled ? this.ucKtrSoll.Kostenstelle : null;
			this.aktBuchung.KSTHaben = this.ucKstHaben.Enabled ? this.ucKstHaben.Kostenstelle : null;
			this.aktBuchung.KTRHaben = this.ucKtrHaben.Enabled ? this.ucKtrHaben.Kostenstelle : null;
			this.resultSet = ResultSet;
			this.DialogResult = DialogResult.OK;
		}

		private void buBuchen_Click(object sender, EventArgs e) { this.Übernehmen(ResultSetTyp.Buchen); }
		private void buAufteilen_Click(object sender, EventArgs e) { this.Übernehmen(ResultSetTyp.Aufteilen); }
		private void buValuta_Click(object sender, EventArgs e) { this.Übernehmen(ResultSetTyp.Valuta); }

		private KostenstellePicker Picker(string Name, int Y)
		{
			var picker = new KostenstellePicker();
			picker.Name = Name;
			picker.Location = new System.Drawing.Point(10, Y);
			picker.Size = new System.Drawing.Size(330, 24);
			return picker;
		}

		private void InitializeComponent()
		{
			this.gbSoll = new GroupBox();
			this.gbHaben = new GroupBox();
			this.ucKstSoll = this.Picker("ucKstSoll", 20);
			this.ucKtrSoll = this.Picker("ucKtrSoll", 50);
			this.ucKstHaben = this.Picker("ucKstHaben", 20);
			this.ucKtrHaben = this.Picker("ucKtrHaben", 50);
			this.buBuchen = new Button();
			this.buAufteilen = new Button();
			this.buValuta = new Button();
			this.buAbbrechen = new Button();
			this.gbSoll.SuspendLayout();
			this.gbHaben.SuspendLayout();
			this.SuspendLayout();
			this.gbSoll.Text = Sprachtools.Translate("Soll: Kostenstelle / Kostenträger");
			this.gbSoll.Location = new System.Drawing.Point(8, 8);
			this.gbSoll.Size = new System.Drawing.Size(350, 84);
			this.gbSoll.Controls.Add(this.ucKstSoll);
			this.gbSoll.Controls.Add(this.ucKtrSoll);
			this.gbHaben.Text = Sprachtools.Translate("Haben: Kostenstelle / Kostenträger");
			this.gbHaben.Location = new System.Drawing.Point(8, 98);
			this.gbHaben.Size = new System.Drawing.Size(350, 84);
			this.gbHaben.Controls.Add(this.ucKstHaben);
			this.gbHaben.Controls.Add(this.ucKtrHaben);
			this.buBuchen.Text = Sprachtools.Translate("Buchen");
			this.buBuchen.Location = new System.Drawing.Point(8, 192);
			this.buBuchen.Click += this.buBuchen_Click;
			this.buAufteilen.Text = Sprachtools.Translate("Aufteilen");
			this.buAufteilen.Location = new System.Drawing.Point(96, 192);
			this.buAufteilen.Click += this.buAufteilen_Click;
			this.buValuta.Text = Sprachtools.Translate("Valuta");
			this.buValuta.Location = new System.Drawing.Point(184, 192);
			this.buValuta.Click += this.buValuta_Click;
			this.buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			this.buAbbrechen.Location = new System.Drawing.Point(272, 192);
			this.buAbbrechen.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.buBuchen;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(366, 224);
			this.Controls.AddRange(new Control[] { this.gbSoll, this.gbHaben, this.buBuchen, this.buAufteilen, this.buValuta, this.buAbbrechen });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "KSTbuchen";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Sprachtools.Translate("Kostenrechnung");
			this.gbSoll.ResumeLayout(false);
			this.gbHaben.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
