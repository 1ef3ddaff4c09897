using System;
using System.Windows.Forms;

namespace XMLExport.Komponenten
{
	/// <summary>
	/// Art eines Knotens der Exportstruktur: ohne Art (Wurzel eines Bereichs), elementarer Wert,
	/// zusammengesetzter Typ oder ein zugeordnetes Element einer fremden Struktur (Import).
	/// </summary>
	public enum Datentypart
	{
		keine,
		Simple,
		Complex,
		Extern,
		/// <summary>Nur angezeigt, nicht zuzuordnen (Wurzel eines Objekts im Schnittstelleneditor).</summary>
		ShowOnly,
		/// <summary>Der Name des Schnittstelleneditors für einen elementaren Wert.</summary>
		Feld = Simple,
		/// <summary>Der Name des Schnittstelleneditors für einen zusammengesetzten Typ.</summary>
		Struct = Complex
	}

	/// <summary>
	/// Knoten der Export- und Importbäume: ein Member einer Klasse (Tag: seine Kennung) mit dem
	/// .NET-Typ seines Wertes, seiner Art und ob er sich wiederholen darf (multiline: maxOccurs
	/// unbounded im Schema).
	/// </summary>
	public class ExportTreeNode : TreeNode
	{
		public Type dataType;
		public Datentypart type = Datentypart.keine;
		public bool multiline;

		public ExportTreeNode()
		{
		}

		public ExportTreeNode(string text, Type dataType, Datentypart type, bool multiline) : base(text)
		{
			this.dataType = dataType;
			this.type = type;
			this.multiline = multiline;
		}

		/// <summary>
		/// Kopie des Knotens ohne seine Kinder (Text, Tag, Typ, Art, multiline und Farbe).
		/// </summary>
		public ExportTreeNode(ExportTreeNode quelle) : base(quelle.Text)
		{
			Tag = quelle.Tag;
			dataType = quelle.dataType;
			type = quelle.type;
			multiline = quelle.multiline;
			BackColor = quelle.BackColor;
		}

		public override object Clone()
		{
			ExportTreeNode kopie = new ExportTreeNode(this);
			foreach (TreeNode kind in Nodes)
				kopie.Nodes.Add((TreeNode)kind.Clone());
			return kopie;
		}
	}
}
