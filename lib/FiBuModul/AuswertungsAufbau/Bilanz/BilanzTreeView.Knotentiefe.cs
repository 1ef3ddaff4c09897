using System.Windows.Forms;

namespace FiBuModul.AuswertungsAufbau.Bilanz
{
	public partial class BilanzTreeView
	{
		/// <summary>Ebene des Knotens im Baum: 0 für einen Knoten der ersten Ebene.</summary>
		private int ErmittleKnotentiefe(TreeNode Knoten)
		{
			return Knoten.Level;
		}
	}
}
