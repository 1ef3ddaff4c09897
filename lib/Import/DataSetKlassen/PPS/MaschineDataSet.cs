using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// The machines read from a project export, which Import.ImportFactorys.PPS.MaschineImport writes to the machine master data.
	/// </summary>
	public class MaschineDataSet : DataSet
	{
		private readonly MaschineDataTable tMaschine = new MaschineDataTable();

		public MaschineDataSet()
			: base("MaschineDataSet")
		{
			Tables.Add(tMaschine);
		}

		public MaschineDataTable Maschine
		{
			get { return tMaschine; }
		}

		public class MaschineDataTable : ImportTabelle<MaschineRow>
		{
			public MaschineDataTable()
				: base("Maschine", b => new MaschineRow(b), "Nummer", typeof(string), "Bezeichnung", typeof(string), "_Kosten_Bearbeiten__TMP_", typeof(decimal), "_Kosten_Rüsten__TS__", typeof(decimal), "Fixe_Kosten", typeof(decimal), "Seriennummer", typeof(string), "Matchcode", typeof(string))
			{
			}

			public MaschineRow NewMaschineRow()
			{
				return NeueZeile();
			}
		}

		public class MaschineRow : ImportZeile
		{
			internal MaschineRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Nummer { get { return Wert<string>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public decimal _Kosten_Bearbeiten__TMP_ { get { return Wert<decimal>("_Kosten_Bearbeiten__TMP_"); } set { this["_Kosten_Bearbeiten__TMP_"] = value; } }
			public decimal _Kosten_Rüsten__TS__ { get { return Wert<decimal>("_Kosten_Rüsten__TS__"); } set { this["_Kosten_Rüsten__TS__"] = value; } }
			public decimal Fixe_Kosten { get { return Wert<decimal>("Fixe_Kosten"); } set { this["Fixe_Kosten"] = value; } }
			public string Seriennummer { get { return Wert<string>("Seriennummer"); } set { this["Seriennummer"] = (object)value ?? DBNull.Value; } }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
		}
	}
}
