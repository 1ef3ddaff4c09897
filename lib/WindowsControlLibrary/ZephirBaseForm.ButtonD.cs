using System.Windows.Forms;

namespace WindowsControlLibrary
{
	public partial class ZephirBaseForm
	{
		/// <summary>
		/// Die Schaltfläche unter dem Detailbereich; die Designer der Masken setzen nur ihre Lage.
		/// </summary>
		protected Button buttonD = new Button();
	}
}
