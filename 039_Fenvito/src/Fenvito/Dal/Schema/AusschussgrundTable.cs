/*
 * Describes the ausschussgrund table under a given alias as six column objects, with
 * AusschussgrundID as primaryKey and autoInc set.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AusschussgrundTable : Table
	{
		public readonly TableColumn AusschussgrundID;
		public readonly TableColumn aCode;
		public readonly TableColumn aBez;
		public readonly TableColumn SpAGTexteID;
		public readonly TableColumn TexteID;
		public readonly TableColumn aText;

		public AusschussgrundTable(string alias) : base("ausschussgrund", alias)
		{
			AusschussgrundID = new TableColumn(this, "AusschussgrundID");
			this.primaryKey = AusschussgrundID;
			this.autoInc = true;

			aCode = new TableColumn(this, "aCode");

			aBez = new TableColumn(this, "aBez");

			// The column string starts with a lower-case s while the field is SpAGTexteID. Only
			// the string is passed to TableColumn, and renaming the field leaves it unchanged.
			SpAGTexteID = new TableColumn(this, "spAGTexteID");

			TexteID = new TableColumn(this, "TexteID");

			aText = new TableColumn(this, "aText");
		}
	}
}
