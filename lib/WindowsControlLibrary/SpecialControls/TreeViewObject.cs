using WindowsControlLibrary.Strukturen;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Ein Datensatz im <see cref="StrukturenAnzeigeTreeView"/>: er hängt unter dem Strukturknoten
	/// UnterTypID (lft/rgt/root seines Knotens in strukturtyp) und steht als Tag an seinem TreeNode.
	/// </summary>
	public class TreeViewObject
	{
		private int datensatzID;
		private string bezeichnung = "";
		private int leftValue;
		private int rightValue;
		private int rootValue;
		private int unterTypID;
		private StrukturTyp strukturTyp;

		/// <summary>Die ID des Datensatzes.</summary>
		public int DatensatzID
		{
			get { return datensatzID; }
			set { datensatzID = value; }
		}

		/// <summary>Der Text des Knotens.</summary>
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value ?? ""; }
		}

		/// <summary>lft des Strukturknotens, unter dem der Datensatz steht.</summary>
		public int LeftValue
		{
			get { return leftValue; }
			set { leftValue = value; }
		}

		/// <summary>rgt des Strukturknotens, unter dem der Datensatz steht.</summary>
		public int RightValue
		{
			get { return rightValue; }
			set { rightValue = value; }
		}

		/// <summary>Die Wurzel (root) des Strukturbaums.</summary>
		public int RootValue
		{
			get { return rootValue; }
			set { rootValue = value; }
		}

		/// <summary>Der Strukturknoten (StrukturTypID), unter dem der Datensatz steht; 0: direkt unter der Wurzel.</summary>
		public int UnterTypID
		{
			get { return unterTypID; }
			set { unterTypID = value; }
		}

		/// <summary>Der Strukturbaum, zu dem der Datensatz gehört.</summary>
		public StrukturTyp StrukturTyp
		{
			get { return strukturTyp; }
			set { strukturTyp = value; }
		}

		public override string ToString()
		{
			return bezeichnung;
		}
	}
}
