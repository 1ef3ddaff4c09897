using DatabaseLibrary.Base;

namespace WindowsControlLibrary
{
	public partial class ZephirBaseForm
	{
		/// <summary>
		/// The record the mask shows and edits (null: none loaded).
		/// </summary>
		protected virtual IDatensatz Datensatz
		{
			get { return null; }
		}

		partial void PrüfeDatensatz(ref bool Vorhanden)
		{
			Vorhanden = this.Datensatz != null;
		}
	}
}
