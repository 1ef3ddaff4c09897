/*
 * Describes the artikeloption table under a given alias as five column objects, with
 * ArtikelOptionID set as primaryKey and autoInc switched on.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class ArtikeloptionTable : Table
	{
		public readonly TableColumn ArtikelOptionID;
		public readonly TableColumn BasisartikelID;
		public readonly TableColumn OptionenID;
		public readonly TableColumn Position;
		public readonly TableColumn aBezeichnung;

		/// <summary>
		/// Each instance builds its own column objects bound to itself, so two instances with
		/// different aliases share no TableColumn.
		/// </summary>
		public ArtikeloptionTable(string alias) : base("artikeloption", alias)
		{
			ArtikelOptionID = new TableColumn(this, "ArtikelOptionID");
			this.primaryKey = ArtikelOptionID;
			this.autoInc = true;

			BasisartikelID = new TableColumn(this, "BasisartikelID");

			OptionenID = new TableColumn(this, "OptionenID");

			Position = new TableColumn(this, "Position");

			aBezeichnung = new TableColumn(this, "aBezeichnung");
		}
	}
}
