using System;
using System.Windows.Forms;
using EDIFACT;
using WindowsControlLibrary.Belege;
using Xunit;
using static Tests.LizenzMaskenTests;

namespace Tests
{
	/// <summary>
	/// Issue 153 BX4, EDIFACT Mapping Editor, a segment's Neu > Funktion: "VorgängerBelegNummer" lists every document type,
	/// also those whose names differ only in case, and takes the one chosen as the function's parameter.
	/// </summary>
	public class EdifactFunktionDialogTests
	{
		[Fact]
		public void PriorDocumentNumberListsTheDocumentTypesAndTakesTheOneChosen()
		{
			using (FunktionDialog dlg = new FunktionDialog("D96A", "1"))
			{
				dlg.Show();
				Feld<ComboBox>(dlg, "cbFuntionenAuswahl").SelectedItem = EdifactEnums.Funktionen.VorgängerBelegNummer.ToString();
				ComboBox typen = Feld<ComboBox>(dlg, "cbQualifierAuswahl");
				Assert.Equal(Enum.GetNames(typeof(BelegTyp)).Length, typen.Items.Count);
				foreach (string typ in new[] { "Gutschrift", "GUTSCHRIFT", "Lieferantengutschrift", "LieferantenGutschrift" })
				{
					typen.SelectedItem = typ;
					Assert.Equal(typ, dlg.GewählterQualifierCode);
				}
			}
		}
	}
}
