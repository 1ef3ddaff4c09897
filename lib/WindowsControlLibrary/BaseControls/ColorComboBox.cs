using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Combo box of colours: the entries are Color values, each drawn as a swatch with its name.
	/// </summary>
	public class ColorComboBox : ComboBox
	{
		/// <summary>
		/// The colours FillWithDefaultColors offers, the usual text colours first.
		/// </summary>
		private static readonly Color[] standardFarben = new Color[]
		{
			Color.Black, Color.DimGray, Color.Gray, Color.Silver, Color.White,
			Color.Maroon, Color.Red, Color.OrangeRed, Color.Orange, Color.Gold, Color.Yellow,
			Color.Olive, Color.Green, Color.Lime, Color.Teal, Color.Cyan,
			Color.Navy, Color.Blue, Color.RoyalBlue, Color.Purple, Color.Magenta, Color.Brown
		};

		public ColorComboBox()
		{
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Fills the list with the standard colours.
		/// </summary>
		public void FillWithDefaultColors()
		{
			this.BeginUpdate();
			try
			{
				this.Items.Clear();
				foreach (Color farbe in standardFarben)
					this.Items.Add(farbe);
			}
			finally
			{
				this.EndUpdate();
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && e.Index < this.Items.Count)
			{
				object item = this.Items[e.Index];
				Rectangle feld = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
				string text = this.GetItemText(item);
				if (item is Color)
				{
					Color farbe = (Color)item;
					using (Brush b = new SolidBrush(farbe))
						e.Graphics.FillRectangle(b, feld);
					e.Graphics.DrawRectangle(Pens.Black, feld);
					text = farbe.IsNamedColor ? farbe.Name : ColorTranslator.ToHtml(farbe);
				}
				using (Brush brush = new SolidBrush(e.ForeColor))
					e.Graphics.DrawString(text, this.Font, brush, feld.Right + 4, e.Bounds.Y + 1);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
