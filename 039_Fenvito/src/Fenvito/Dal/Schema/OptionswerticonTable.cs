/*
 * Maps the optionswerticon table to an auto-incrementing key and one more column, whose string is
 * lower-case blobIcon although the field is BlobIcon.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class OptionswerticonTable : Table
	{
		public readonly TableColumn OptionswertIconID;
        public readonly TableColumn BlobIcon;

		public OptionswerticonTable(string alias) : base("optionswerticon", alias)
		{
			OptionswertIconID = new TableColumn(this, "OptionswertIconID"); primaryKey = OptionswertIconID; autoInc = true;
			BlobIcon = new TableColumn(this, "blobIcon");
		}
	}
}
