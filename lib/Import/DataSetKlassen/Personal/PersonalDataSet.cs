using System;
using System.Data;

namespace Import.DataSetKlassen.Personal
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class PersonalDataSet : DataSet
	{
		private readonly PersonalDataTable tPersonal = new PersonalDataTable();

		public PersonalDataSet()
			: base("PersonalDataSet")
		{
			Tables.Add(tPersonal);
		}

		public PersonalDataTable Personal
		{
			get { return tPersonal; }
		}

		public class PersonalDataTable : ImportTabelle<PersonalRow>
		{
			public PersonalDataTable()
				: base("Personal", b => new PersonalRow(b))
			{
			}

			public PersonalRow NewPersonalRow()
			{
				return NeueZeile();
			}
		}

		public class PersonalRow : ImportZeile
		{
			internal PersonalRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}
	}
}
