using System;
using WindowsControlLibrary.Base;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Ein Eintrag einer Auswahlliste (DataSource einer ComboBox mit DisplayMember "DisplayMember"
	/// und ValueMember "ValueMember"): angezeigter Text und zugehöriger Wert.
	/// </summary>
	public class EnumWrapper4DataSource
	{
		private string displayMember;
		private object valueMember;

		public EnumWrapper4DataSource(string display, object wert)
		{
			this.displayMember = display;
			this.valueMember = wert;
		}

		/// <summary>
		/// Der Wert mit der ID "id" des Aufzählungstyps "typ" (ein EnumWrapper oder ein enum).
		/// </summary>
		public EnumWrapper4DataSource(string display, Type typ, int id)
		{
			this.displayMember = display;
			if (typeof(EnumWrapper).IsAssignableFrom(typ))
				this.valueMember = EnumWrapper.GetByID(typ, id);
			else
				this.valueMember = Enum.ToObject(typ, id);
		}

		public string DisplayMember
		{
			get { return displayMember; }
		}

		public object ValueMember
		{
			get { return valueMember; }
		}

		public override string ToString()
		{
			return displayMember;
		}
	}
}
