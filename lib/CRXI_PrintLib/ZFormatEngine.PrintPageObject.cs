using System.Collections;
using CrystalDecisions.CrystalReports.ViewerObjectModel;
using CrystalDecisions.Shared;

namespace CRXI_PrintLib
{
	/// <summary>
	/// Das Zerlegen einer Berichtsseite in die Zeilen des Nadeldrucks (der Teil von ZFormatEngine, den
	/// PrintPageHandler aufruft): jedes Objekt jedes Bereichs kommt mit seinem Text und seiner Schrift an seine
	/// Stelle in slLines (InsertToken rechnet die Lage in Druckerpunkte um).
	/// </summary>
	public sealed partial class ZFormatEngine
	{
		private void PrintPageObject(PageObject Seite, TwipPoint Versatz, SortedList Sequenzer, int Ebene)
		{
			foreach (SectionInstance bereich in Seite.SectionInstances)
			{
				foreach (ReportObjectInstance objekt in bereich.ReportObjectInstances)
				{
					ZFormatEngine.Cont c = new ZFormatEngine.Cont();
					c.text = objekt.Text ?? "";
					this.Formatter(ref c, objekt.FontColor);
					this.InsertToken(Versatz, bereich, objekt, c);
				}
			}
		}
	}
}
