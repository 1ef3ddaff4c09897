using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// dynsynapsecombobox schema.
	/// </summary>
	public sealed class DynsynapsecomboboxTable : Table
	{
		/// <summary>
		/// dynsynapsecombobox.ID representation object.
		/// </summary>
		public readonly TableColumn Id;

		/// <summary>
		/// dynsynapsecombobox.ComboBoxID representation object.
		/// </summary>
		public readonly TableColumn ComboBoxID;

		/// <summary>
		/// dynsynapsecombobox.aContent representation object.
		/// </summary>
		public readonly TableColumn aContent;

		/// <summary>
		/// DynsynapsecomboboxTable constructor.
		/// </summary>
		public DynsynapsecomboboxTable(string alias)
			: base("dynsynapsecombobox", alias)
		{
			// The field is Id while the column text is "ID". The key must exist before primaryKey
			// is set to it.
			this.Id = new TableColumn(this, "ID");
			this.primaryKey = this.Id;
			this.autoInc = true;
			this.ComboBoxID = new TableColumn(this, "ComboBoxID");
			this.aContent = new TableColumn(this, "aContent");
		} // constructor.
	} // class DynsynapsecomboboxTable.
} // namespace Fenvito.Dal.Schema.
