using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The splitter of the program's masks; with BalkenZeichnen it draws a grip in its middle so the user
	/// sees it can be dragged.
	/// </summary>
	public class ZephirSplitter : Splitter
	{
		private bool balkenZeichnen = true;
		private int offset;

		public ZephirSplitter()
		{
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		[DefaultValue(true)]
		public bool BalkenZeichnen
		{
			get { return this.balkenZeichnen; }
			set
			{
				this.balkenZeichnen = value;
				this.Invalidate();
			}
		}

		/// <summary>How far (pixels) the grip is drawn beside the middle of the splitter (negative: left or up).</summary>
		[DefaultValue(0)]
		public int Offset
		{
			get { return this.offset; }
			set
			{
				this.offset = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!this.balkenZeichnen)
				return;
			bool waagerecht = this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom;
			int mitteX = this.Width / 2 + (waagerecht ? this.offset : 0), mitteY = this.Height / 2 + (waagerecht ? 0 : this.offset);
			for (int i = -2; i <= 2; i++)
			{
				Rectangle r = waagerecht
					? new Rectangle(mitteX + i * 4 - 1, mitteY - 1, 2, 2)
					: new Rectangle(mitteX - 1, mitteY + i * 4 - 1, 2, 2);
				e.Graphics.FillRectangle(SystemBrushes.ControlDark, r);
			}
		}
	}
}
