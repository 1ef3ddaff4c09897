using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using DatabaseLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Enumerator über die Baugruppenpositionen.
	/// </summary>
	public class TechBaugruppeEnumerator: ZDT_Enumerator
	{
		/// <summary>
		/// Every read of Current builds a new BaugruppenPosition over the row.
		/// </summary>
		public override object Current
		{
			get
			{
				FenvitoDataRow row = (FenvitoDataRow)base.Current;
				return new BaugruppenPosition(row);
			}
		}

		/// <summary>
		/// Enumerator.
		/// </summary>
		/// <param name="zdt"></param>
		public TechBaugruppeEnumerator(FenvitoDataTable zdt) : base(zdt){}
	}
}
