using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	/// <summary>The masks' labels stand beside their fields; a dialog opened modeless closes on Abbrechen.</summary>
	public class MaskenBeschriftungTests : IClassFixture<LieferantenFixture>
	{
		public MaskenBeschriftungTests(LieferantenFixture Mandant)
		{
			Mandant.Anmelden();
		}

		// Einkauf > Lieferanten: the company name's label says "Firma" and stands left of the company box, in its row.
		[Fact]
		public void SupplierMaskLabelStandsBesideItsField()
		{
			using (Form form = new WaWi.Geschäftspartner.LieferantenFormular(FiBuModul.Base.LieferantenTyp.Lieferant, "Lieferanten.AnprechpartnerListView"))
			{
				form.Show();
				Application.DoEvents();
				Control la = Feld(form, "laKuFirma"), tb = Feld(form, "tbKuFirm1");
				Assert.Equal("Firma", la.Text);
				Assert.Same(la.Parent, tb.Parent);
				Assert.True(la.Right <= tb.Left && la.Top < tb.Bottom && tb.Top < la.Bottom, la.Bounds + " / " + tb.Bounds);
			}
		}

		// Einkauf > Lieferanten: the search panel shows all its fields (search-field choice, supplier/manufacturer,
		// category, carer, group) once the splitter beside it has moved its border.
		[Fact]
		public void PartnerSuchfelderSindErreichbar()
		{
			using (Form form = new WaWi.Geschäftspartner.LieferantenFormular(FiBuModul.Base.LieferantenTyp.Lieferant, "Lieferanten.AnprechpartnerListView"))
			{
				form.Size = new System.Drawing.Size(1400, 900);
				form.Show();
				Application.DoEvents();
				Control suche = ((WaWi.Geschäftspartner.GeschäftspartnerFormular)form).ucSuchPanel.Controls["gbSuche"];
				form.Controls.OfType<Splitter>().Single(c => c.Dock == DockStyle.Left).SplitPosition = 840;
				Application.DoEvents();
				foreach (Control feld in suche.Controls)
					Assert.True(!feld.Visible || feld.Right <= suche.ClientSize.Width, feld.Name + " " + feld.Bounds + " / " + suche.ClientSize);
			}
		}

		// Lager > Artikel opens its selection dialog as MDI child: Abbrechen must close a dialog shown modeless.
		[Fact]
		public void ModelessDialogClosesOnAbbrechen()
		{
			WindowsControlLibrary.Base.ZephirDialog dialog = new WindowsControlLibrary.Base.ZephirDialog { FensterwerteMerken = false };
			dialog.Show();
			Application.DoEvents();
			((Button)dialog.CancelButton).PerformClick();
			Application.DoEvents();
			Assert.True(dialog.IsDisposed);
		}

		private static Control Feld(Form Maske, string Name)
		{
			return (Control)typeof(WaWi.Geschäftspartner.GeschäftspartnerFormular).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Maske);
		}
	}
}
