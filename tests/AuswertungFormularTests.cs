using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	public class AuswertungFormularTests
	{
		static T Feld<T>(object o, string name) =>
			(T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

		// Job: Rechnungswesen > Auswertungen > Summen- und Saldenlisten (the screen: its class totals after a search)

		[Fact]
		public void TrialBalanceScreenShowsTheClassTotalsOfABooking()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				typeof(AuswertungModul.AuswertungEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
				int jahrID = Convert.ToInt32(m.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
				m.Db.Conn.nonquery("UPDATE geschaeftsjahr SET eJahrTyp=?", new Parameter("eJahrTyp", JahrTyp.Aktuell.ID));
				int märz = m.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", 3),
					new Parameter("Jahr", 2026), new Parameter("Nummer", 3), new Parameter("Quartal", 1),
					new Parameter("aBezeichnung", "03/2026"), new Parameter("eStatus", BPStatus.Aktuell.ID), new Parameter("bGesperrt", false));
				int april = m.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", 4),
					new Parameter("Jahr", 2026), new Parameter("Nummer", 4), new Parameter("Quartal", 2),
					new Parameter("aBezeichnung", "04/2026"), new Parameter("eStatus", BPStatus.Folgeperiode.ID), new Parameter("bGesperrt", false));
				foreach (var (nummer, bezeichnung) in new[] { (1200, "Bank"), (8400, "Erlöse 19 % USt") })
					m.Db.Conn.InsertValues("sachkonto", new Parameter("Nummer", nummer), new Parameter("aBezeichnung", bezeichnung),
						new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID), new Parameter("KontoKlasse", nummer / 1000));
				int buchung = m.Db.Conn.InsertValues_ID("buchung", new Parameter("PeriodeID", märz),
					new Parameter("dateBelegDatum", new DateTime(2026, 3, 10)));
				m.Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", 1200),
					new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("GegenKonto", 8400), new Parameter("fpUmsatzSoll", 119m));
				m.Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", 8400),
					new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("GegenKonto", 1200), new Parameter("fpUmsatzHaben", 119m));

				using (AuswertungModul.SummenSaldenFormular form = new AuswertungModul.SummenSaldenFormular(m.User))
				{
					AuswertungModul.SummenSaldenSuchPanel panel = Feld<AuswertungModul.SummenSaldenSuchPanel>(form, "ucSuchPanel");
					panel.User = m.User;
					((RadioButton)panel.Controls.Find("raSachkonten", true)[0]).Checked = true;
					panel.PeriodeVon.BuchPeriode = new BuchungPeriode(m.User, märz);
					panel.PeriodeBis.BuchPeriode = new BuchungPeriode(m.User, april);
					panel.SucheBeginnen();

					Assert.Equal(119m, Feld<DecimalTextBox>(form, "tbFinanzuPrivatSoll").Value);
					Assert.Equal(119m, Feld<DecimalTextBox>(form, "tbErlöseHaben").Value);
				}
			}
		}
	}
}
