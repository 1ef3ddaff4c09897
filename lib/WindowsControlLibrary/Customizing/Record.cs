using DatabaseLibrary.Dal;
using WindowsControlLibrary.Interfaces;

namespace WindowsControlLibrary.Customizing
{
	/// <summary>
	/// Die Zusatzfelder eines Datensatzes "Owner" der Tabelle "Tabelle".
	/// </summary>
	public class Record : IData
	{
		private readonly ICustomizedRecord owner;
		private readonly Table tabelle;

		public Record(ICustomizedRecord owner, Table tabelle)
		{
			this.owner = owner;
			this.tabelle = tabelle;
		}

		/// <summary>
		/// Der Datensatz, zu dem die Zusatzfelder gehören.
		/// </summary>
		public ICustomizedRecord Owner
		{
			get { return owner; }
		}

		/// <summary>
		/// Die Tabelle des Datensatzes.
		/// </summary>
		public Table Tabelle
		{
			get { return tabelle; }
		}
	}
}
