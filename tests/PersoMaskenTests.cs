using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul.Ausstattung;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The staff masks the menu opens: Management > Unternehmensstruktur (the tree of company units) and
	/// Personal > Ausstattung (equipment and its loans), each created under Xvfb on a client database of its own.
	/// </summary>
	public class PersoMaskenTests : IClassFixture<PersonalMandant>
	{
		private readonly PersonalMandant mandant;

		public PersoMaskenTests(PersonalMandant Mandant)
		{
			mandant = Mandant;
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		// Job Management > Unternehmensstruktur: a unit added in the tree is stored as the last child of its parent
		// in the nested set (the parent widens around it) and comes back in the tree when the mask is opened again.
		[Fact]
		public void NewUnitIsStoredInsideItsParent()
		{
			DB_Connection c = mandant.Db.Conn;
			c.nonquery("DELETE FROM bereiche");
			int root = c.InsertValues_ID("bereiche", new Parameter("aBez", "Firma"), new Parameter("lft", 1), new Parameter("rgt", 2));
			c.nonquery("UPDATE bereiche SET BereicheID=0 WHERE BereicheID=?", new Parameter("id", root));

			using (UnternehmensstrukturFormular form = new UnternehmensstrukturFormular(true, false, false))
				form.suchPanel.treeBereiche.InsertNode("Vertrieb", 0);

			Assert.Equal(4, Convert.ToInt32(c.getScalar("SELECT rgt FROM bereiche WHERE BereicheID=0")));
			Assert.Equal(2, Convert.ToInt32(c.getScalar("SELECT lft FROM bereiche WHERE BereicheID<>0")));
			Assert.Equal(3, Convert.ToInt32(c.getScalar("SELECT rgt FROM bereiche WHERE BereicheID<>0")));
			using (UnternehmensstrukturFormular form = new UnternehmensstrukturFormular(false, false))
			{
				Assert.Single(form.suchPanel.treeBereiche.Nodes);
				Assert.Equal("Vertrieb", form.suchPanel.treeBereiche.Nodes[0].Text);
			}
		}

		private static bool AusstattungSpeichern(AusstattungsFormular form, string Inventarnummer, decimal Menge)
		{
			form.GetType().GetField("aktAusstattung", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(form, new Ausstattung(WindowsControlLibrary.Benutzerverwaltung.User.Current));
			Feld<TextBox>(form, "tbInventarNr").Text = Inventarnummer;
			Feld<TextBox>(form, "tbBezeichnung").Text = "Bohrmaschine";
			Feld<DecimalTextBox>(form, "tbGesamtmenge").Value = Menge;
			return (bool)Aufrufen(form, "Speichern");
		}

		// Job Personal > Ausstattung: an item entered in the mask is saved with its inventory number, name and
		// quantity.
		[Fact]
		public void EquipmentEnteredInTheMaskIsSaved()
		{
			string nummer = "INV-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (AusstattungsFormular form = new AusstattungsFormular(mandant.User))
				Assert.True(AusstattungSpeichern(form, nummer, 3));

			Assert.Equal("Bohrmaschine", mandant.Db.Conn.getScalar("SELECT aBezeichnung FROM ausstattung WHERE aInventarnummer=?", new Parameter("nr", nummer)));
			Assert.Equal(3m, Convert.ToDecimal(mandant.Db.Conn.getScalar("SELECT fpGesamtmenge FROM ausstattung WHERE aInventarnummer=?", new Parameter("nr", nummer))));
		}

		// The mask refuses an item without a quantity and a second item under an inventory number already given.
		[Fact]
		public void EquipmentWithoutQuantityOrWithAGivenInventoryNumberIsRefused()
		{
			string nummer = "INV-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (AusstattungsFormular form = new AusstattungsFormular(mandant.User))
			{
				Assert.False(AusstattungSpeichern(form, nummer, 0));
				Assert.True(AusstattungSpeichern(form, nummer, 1));
				Assert.False(AusstattungSpeichern(form, nummer, 1));
			}
			Assert.Equal(1, Convert.ToInt32(mandant.Db.Conn.getScalar("SELECT COUNT(*) FROM ausstattung WHERE aInventarnummer=?", new Parameter("nr", nummer))));
		}

		// Job Personal > Ausstattung: a loan saved without remarks is read back with its borrower.
		[Fact]
		public void LoanSavedWithoutRemarksIsReadBack()
		{
			Ausstattung ausstattung = new Ausstattung(mandant.User);
			ausstattung.Inventarnummer = "INV-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			ausstattung.Bezeichnung = "Leiter";
			ausstattung.Seriennummer = "S-1";
			ausstattung.Beschreibung = "Alu";
			Ausleihe ausleihe = new Ausleihe(ausstattung);
			ausleihe.Nachname = "Berger";
			ausleihe.Vorname = "Jan";
			ausleihe.Restmenge = 1;
			ausleihe.dateAusleihe = new ZephirDate(DateTime.Today);
			ausstattung.Save();

			Ausleihe gelesen = new Ausleihe(mandant.User, ausleihe.AusleiheID);
			Assert.Equal("Berger", gelesen.Nachname);
			Assert.Equal(1m, gelesen.Restmenge);
		}

		// Job Management > Unternehmensstruktur: a unit without an address of its own is saved with its new name
		// (Save called the address's Save on null and rolled the whole save back).
		[Fact]
		public void UnitWithoutAddressIsSavedWithItsNewName()
		{
			DB_Connection c = mandant.Db.Conn;
			int id = c.InsertValues_ID("bereiche", new Parameter("aBez", "Lager"), new Parameter("lft", 100), new Parameter("rgt", 101));
			Bereich bereich = new Bereich(id);
			bereich.Bezeichnung = "Versand";
			bereich.Save();
			Assert.Equal("Versand", new Bereich(id).Bezeichnung);
		}
	}
}
