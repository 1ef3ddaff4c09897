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

		// Produktion > Berichte > Spezialberichte, opened in the main window (whose font, Arial 12 px, its windows take): the
		// list panel on the left and the report panel on the right do not cover each other.
		[Fact]
		public void ListAndReportPanelsDoNotOverlap()
		{
			using (Form haupt = new Form { IsMdiContainer = true, Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel) })
			using (var form = new WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichteFormular(CallaTia.LizenzTyp.FeaturePlus, "55"))
			{
				haupt.Show();
				form.MdiParent = haupt;
				form.Show();
				Application.DoEvents();
				Control links = (Control)form.GetType().GetField("ppsBerichteSuchPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Control rechts = (Control)form.GetType().GetField("bgPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Assert.False(links.Bounds.IntersectsWith(rechts.Bounds), links.Bounds + " / " + rechts.Bounds);
			}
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
