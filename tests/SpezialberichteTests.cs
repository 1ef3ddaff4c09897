using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	public class SpezialberichteTests : IClassFixture<BerichtsgeneratorFixture>
	{
		public SpezialberichteTests(BerichtsgeneratorFixture Mandant)
		{
			Mandant.Anmelden();
		}

		// Produktion > Berichte > Spezialberichte: the description box shows the first report type's RTF as formatted
		// text (green heading), not the raw "{\rtf1..." source, also when it was set before the form was shown.
		[Fact]
		public void DescriptionShowsTheReportTypesFormattedText()
		{
			using (var form = new WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichteFormular(CallaTia.LizenzTyp.FeaturePlus, "55"))
			{
				form.Show();
				Application.DoEvents();
				var box = (RichTextBox)form.GetType().GetField("zephirTextBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Assert.StartsWith("Bericht - Arbeitsgang", box.Text);
				box.Select(0, 7);
				Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), box.SelectionColor.ToArgb());
				Assert.True(box.SelectionFont.Bold);
			}
		}
	}
}
