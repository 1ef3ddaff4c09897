using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	public partial class ZephirHyperGrid
	{
		/// <summary>
		/// Die Eingabefelder nach der Nummer ihrer Spalte (null: die Spalte hat keins).
		/// </summary>
		public Control[] ColumnControls
		{
			get
			{
				Control[] felder = new Control[Columns.Count];
				foreach (var paar in editoren)
					if (paar.Key.Index >= 0 && paar.Key.Index < felder.Length)
						felder[paar.Key.Index] = paar.Value;
				return felder;
			}
		}
	}
}
