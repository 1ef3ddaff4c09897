using System;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using Xunit;
using B = Tests.BuchungTests;

namespace Tests
{
	/// <summary>Rechnungswesen and Management.</summary>
	public class RechnungswesenManagementTests : IClassFixture<UStAufbauFixture>
	{
		private readonly UStAufbauFixture m;

		public RechnungswesenManagementTests(UStAufbauFixture fixture)
		{
			m = fixture;
		}

		// Rechnungswesen > Einrichtung > Auswertungsaufbau > Umsatzsteuer > Umsatzsteuervoranmeldung: a position made by
		// hand keeps its typed Kennzahl, Zeile, Spalte and Position while its account is picked (Sachkonten, Neu, OK in the
		// account picker), and saves (as the tool bar does) under the chosen main position with that account.
		[Fact]
		public void HandMadePositionKeepsItsFieldsWhenItsAccountIsPicked()
		{
			m.Neu();
			m.Db.InsertValues("ustpositionen", new Parameter("aBezeichnung", "Umsätze"), new Parameter("UstPosition", "1"), new Parameter("UStZeile", 27),
				new Parameter("UStSpalte", 1), new Parameter("Kennzahl", 86), new Parameter("Jahr", 2026), new Parameter("eTyp", 0), new Parameter("eSKR", SachKontoRahmen.SKR03.ID));
			// the account picker shows the chosen account with its tax key (the null key)
			m.Db.InsertValues("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"),
				new Parameter("eSchluesselart", WindowsControlLibrary.Belege.SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			int konto = m.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 8400), new Parameter("aBezeichnung", "Erlöse 19 % USt"), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			using (var form = new FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStVAAufbauFormular(m.User, FiBuParameter.GetFibuParameter()))
			using (Timer auswahl = new Timer { Interval = 200 })
			{
				form.Show();
				B.Aufrufen(form, "Neu");
				var kennzahl = B.Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbKZ");
				var zeile = B.Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbZeile");
				var spalte = B.Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbSpalte");
				Control position = B.Feld<Control>(form, "tbBezeichnung");
				kennzahl.Value = 81;
				zeile.Value = 26;
				spalte.Value = 1;
				position.Text = "Umsätze 19 %";
				// the picker: the account chosen in its list, then OK
				auswahl.Tick += delegate
				{
					Form picker = Application.OpenForms.OfType<FiBuModul.Sachkonto.SachKontoFormular>().FirstOrDefault();
					if (picker == null)
						return;
					auswahl.Stop();
					ListView liste = B.Feld<FiBuModul.KontoSuchPanel>(picker, "ucSuchPanel").SachKontoListView;
					liste.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == konto).Selected = true;
					picker.DialogResult = DialogResult.OK;
				};
				auswahl.Start();
				B.Aufrufen(form, "KontoHinzufügen");
				Assert.Equal(new[] { 81, 26, 1 }, new[] { kennzahl.Value, zeile.Value, spalte.Value });
				Assert.Equal("Umsätze 19 %", position.Text);
				B.Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobPosition").SetSelectedValueDBKey(1);
				Assert.True((bool)B.Aufrufen(form, "SpeichernAusführen"));
			}
			Assert.Equal("1/26/1/Umsätze/8400", Convert.ToString(m.Db.getScalar("SELECT CONCAT(u.UstPosition,'/',u.UStZeile,'/',u.UStSpalte,'/',u.aBezeichnung,'/',s.Nummer) " +
				"FROM ustpositionen u JOIN ustvakontozuordnung z ON z.UStID=u.UStID JOIN sachkonto s ON s.SachKontoID=z.SkID WHERE u.Kennzahl=81")));
			Assert.Equal(2, Convert.ToInt32(m.Db.getScalar("SELECT COUNT(*) FROM ustpositionen")));
		}

		// Management > Projekte: a project number that is no number is refused with the program's message, the new
		// project stays in edit, and the corrected number saves.
		[Fact]
		public void ProjectNumberThatIsNoNumberIsRefusedAndTheCorrectedOneSaves()
		{
			using (FiBuMandant f = new FiBuMandant())
			using (var form = new ProjektModul.ProjektFormular())
			{
				form.Show();
				B.Feld<Button>(form, "btNeu").PerformClick();
				B.Feld<TextBox>(form, "tbNummer").Text = "P-1";
				B.Feld<TextBox>(form, "tbBezeichnung").Text = "Messestand";
				B.Feld<Button>(form, "btSpeichern").PerformClick();
				Assert.Equal(0, Convert.ToInt32(f.Db.Conn.getScalar("SELECT COUNT(*) FROM projekte")));
				B.Feld<TextBox>(form, "tbNummer").Text = "101";
				B.Feld<Button>(form, "btSpeichern").PerformClick();
				Assert.Equal("Messestand", Convert.ToString(f.Db.Conn.getScalar("SELECT aBezeichnung FROM projekte WHERE Nummer=101")));
			}
		}
	}
}
