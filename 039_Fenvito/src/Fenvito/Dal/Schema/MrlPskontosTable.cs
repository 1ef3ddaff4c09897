/*
 * Builds the mrl_pskontos table: seventeen columns bound to this instance, with PIdx as
 * auto-incrementing primary key. The table string keeps the underscore that the class name drops,
 * and only that string names the table.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class MrlPskontosTable : Table
	{
		public readonly TableColumn PIdx;
        public readonly TableColumn Id1;
        public readonly TableColumn Id2;
        public readonly TableColumn Id3;
        public readonly TableColumn Id4;
        public readonly TableColumn Id5;
        public readonly TableColumn Id6;
        public readonly TableColumn Id7;
        public readonly TableColumn Id8;
        public readonly TableColumn Id9;
        public readonly TableColumn UserID;
        public readonly TableColumn ConnectionID;
        public readonly TableColumn State;
        public readonly TableColumn Counter;
        public readonly TableColumn TsCreated;
        public readonly TableColumn TsLocked;
        public readonly TableColumn LiveTime;

		/// <summary>
		/// The alias is forwarded unchanged and the table name is fixed, so every instance
		/// describes the same table under whatever alias the caller picks.
		/// </summary>
		public MrlPskontosTable(string alias) : base("mrl_pskontos", alias)
		{
			PIdx = new TableColumn(this, "PIdx"); primaryKey = PIdx; autoInc = true;
			// Fields Id1 to Id9 are given the upper-case strings ID1 to ID9, while the remaining
			// columns keep the field's spelling.
			Id1 = new TableColumn(this, "ID1");
			Id2 = new TableColumn(this, "ID2");
			Id3 = new TableColumn(this, "ID3");
			Id4 = new TableColumn(this, "ID4");
			Id5 = new TableColumn(this, "ID5");
			Id6 = new TableColumn(this, "ID6");
			Id7 = new TableColumn(this, "ID7");
			Id8 = new TableColumn(this, "ID8");
			Id9 = new TableColumn(this, "ID9");
			UserID = new TableColumn(this, "UserID");
			ConnectionID = new TableColumn(this, "ConnectionID");
			State = new TableColumn(this, "State");
			Counter = new TableColumn(this, "Counter");
			TsCreated = new TableColumn(this, "TsCreated");
			TsLocked = new TableColumn(this, "TsLocked");
			LiveTime = new TableColumn(this, "LiveTime");
		}
	}
}
