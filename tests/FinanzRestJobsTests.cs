using System;
using System.Windows.Forms;
using DatabaseLibrary;
using Xunit;
using B = Tests.BuchungTests;

namespace Tests
{
	/// <summary>The rest of issue 35 section D: set-up decimals, tasks, projects, payments.</summary>
	public class FinanzRestJobsTests
	{
		// D9 Job: Zephir Einrichtung: the mask saves the production, sales and time decimal places, and the set-up reads them back.
		[Fact]
		public void SetupMaskSavesProductionSalesAndTimeDecimals()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (var form = new WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular())
			{
				B.Feld<NumericUpDown>(form, "nudMengenPPS").Value = 4;
				B.Feld<NumericUpDown>(form, "nudEinzelpreiseVK").Value = 3;
				B.Feld<NumericUpDown>(form, "nudZeit").Value = 1;
				B.Aufrufen(form, "Speichern");
				var e = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung(m.User);
				Assert.Equal(new[] { 4, 3, 1 }, new[] { e.MengenAngabenNKS_PPS, e.EinzelpreiseNKS_VK, e.ZeitangabenNKS });
				Assert.Equal("4/3/1", Convert.ToString(m.Db.Conn.getScalar("SELECT CONCAT(MengenangabenNKS_PPS,'/',EinzelpreiseNKS_VK,'/',ZeitangabenNKS) FROM zephireinrichtung")));
			}
		}
	}
}
