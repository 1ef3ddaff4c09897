using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Zeichnet Menüs (z. B. das Überführungsmenü der Belege) im Professional-Stil; gesperrte Einträge grau,
	/// der markierte Eintrag in der Markierungsfarbe des Systems.
	/// </summary>
	public class ColorRenderer : ToolStripProfessionalRenderer
	{
		protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
		{
			if (e.Item.Selected && e.Item.Enabled)
			{
				using (SolidBrush pinsel = new SolidBrush(SystemColors.Highlight))
					e.Graphics.FillRectangle(pinsel, new Rectangle(Point.Empty, e.Item.Size));
			}
			else
				base.OnRenderMenuItemBackground(e);
		}

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			if (!e.Item.Enabled)
				e.TextColor = SystemColors.GrayText;
			else if (e.Item.Selected && e.Item is ToolStripMenuItem)
				e.TextColor = SystemColors.HighlightText;
			base.OnRenderItemText(e);
		}
	}
}
