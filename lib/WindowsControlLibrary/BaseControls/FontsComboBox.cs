using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Combo box of the installed font families; each entry (FontComboFontFamily) is drawn in
	/// its own font where the family has a regular style.
	/// </summary>
	public class FontsComboBox : ComboBox
	{
		public FontsComboBox()
		{
			this.DrawMode = DrawMode.OwnerDrawVariable;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Fills the list with every font family installed on the computer, by name.
		/// </summary>
		public void FillWithAvailableFonts()
		{
			this.BeginUpdate();
			try
			{
				this.Items.Clear();
				using (InstalledFontCollection fonts = new InstalledFontCollection())
				{
					foreach (FontFamily family in fonts.Families)
						this.Items.Add(new FontComboFontFamily(family));
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			if (e.Index >= 0)
				e.ItemHeight = System.Math.Max(this.ItemHeight, this.Font.Height + 4);
			base.OnMeasureItem(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && e.Index < this.Items.Count)
			{
				object item = this.Items[e.Index];
				FontComboFontFamily entry = item as FontComboFontFamily;
				string text = this.GetItemText(item);
				Font font = null;
				try
				{
					if (entry != null && entry.ff != null && entry.ff.IsStyleAvailable(FontStyle.Regular))
						font = new Font(entry.ff, this.Font.Size, FontStyle.Regular);
				}
				catch (System.ArgumentException)
				{
					font = null;
				}
				using (Brush brush = new SolidBrush(e.ForeColor))
				{
					e.Graphics.DrawString(text, font ?? this.Font, brush, e.Bounds.X + 2, e.Bounds.Y + 1);
				}
				if (font != null)
					font.Dispose();
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
