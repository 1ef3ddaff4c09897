using System;
using System.Windows.Forms;
using EDIFACT;
using WindowsControlLibrary.Belege;
using Xunit;
using static Tests.LizenzMaskenTests;

namespace Tests
{
	/// <summary>
	/// EDIFACT Mapping Editor, a segment's Neu > Funktion: "VorgängerBelegNummer" lists every document type,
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

		// Neu > Funktion, "Konstante" chosen and then "InterchangeReferenzNummer": the function is no more taken as computed,
		// so the editor wraps it in #FS#…#FE# instead of writing its name as a constant.
		[Fact]
		public void FunctionChosenAfterConstantIsNotComputed()
		{
			using (FunktionDialog dlg = new FunktionDialog("D96A"))
			{
				dlg.Show();
				ComboBox funktionen = Feld<ComboBox>(dlg, "cbFuntionenAuswahl");
				funktionen.SelectedItem = EdifactEnums.Funktionen.Konstante.ToString();
				Assert.True(dlg.Berechnet);
				funktionen.SelectedItem = EdifactEnums.Funktionen.InterchangeReferenzNummer.ToString();
				Assert.False(dlg.Berechnet);
			}
		}
	}
}
