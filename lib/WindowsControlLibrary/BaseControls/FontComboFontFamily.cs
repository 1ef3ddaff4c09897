using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Entry of the FontsComboBox: one font family. Two entries are equal when they name the
	/// same family, so a new entry finds the one already in the list.
	/// </summary>
	public class FontComboFontFamily
	{
		public FontFamily ff;

		public FontComboFontFamily(FontFamily ff)
		{
			this.ff = ff;
		}

		public override bool Equals(object obj)
		{
			FontComboFontFamily other = obj as FontComboFontFamily;
			if (other == null || other.ff == null || this.ff == null)
				return false;
			return string.Equals(this.ff.Name, other.ff.Name, System.StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return this.ff == null ? 0 : this.ff.Name.ToLowerInvariant().GetHashCode();
		}

		/// <summary>
		/// The family's name: the text the combo box shows and matches.
		/// </summary>
		public override string ToString()
		{
			return this.ff == null ? string.Empty : this.ff.Name;
		}
	}
}
