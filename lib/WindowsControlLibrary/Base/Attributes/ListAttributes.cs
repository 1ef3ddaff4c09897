using System;

namespace WindowsControlLibrary.Base.Attributes
{
	/// <summary>
	/// Wie ein Eintrag einer automatisch erzeugten Liste in der Auswahlliste (ComboBox) gefunden wird:
	/// über seine Nummer oder seine ID.
	/// </summary>
	public enum AsComboBoxCriterion
	{
		Nummer,
		ID
	}

	/// <summary>
	/// Markiert ein Feld oder eine Eigenschaft als Spalte einer automatisch erzeugten Liste. Die Aufrufer
	/// geben den Typ des Objekts, dessen Namen (Anzeige, Schlüssel, ...) und weitere Angaben in fester
	/// Reihenfolge an; die Bedeutung der übrigen Stellen nennen sie nicht, daher stehen alle Angaben in
	/// <see cref="Argumente"/> in der Reihenfolge des Aufrufs.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class List_AutoAttribute : Attribute
	{
		/// <summary>
		/// Die Prüfung, die ein Wert der Spalte bestehen muss (<see cref="List_AutoErrorAttribute"/>).
		/// </summary>
		public enum AutoErrorType
		{
			/// <summary>Der Wert darf nicht leer sein.</summary>
			NotNull
		}

		private readonly Type typ;
		private readonly AsComboBoxCriterion kriterium;
		private readonly object[] argumente;

		public List_AutoAttribute(Type typ, string name1, string name2, string name3, AsComboBoxCriterion kriterium, int zahl, bool schalter1, string text1, string text2, bool schalter2)
		{
			this.typ = typ;
			this.kriterium = kriterium;
			argumente = new object[] { typ, name1, name2, name3, kriterium, zahl, schalter1, text1, text2, schalter2 };
		}

		public List_AutoAttribute(Type typ, string name1, string name2, AsComboBoxCriterion kriterium, int zahl, bool schalter1, string text1, string text2, bool schalter2)
		{
			this.typ = typ;
			this.kriterium = kriterium;
			argumente = new object[] { typ, name1, name2, kriterium, zahl, schalter1, text1, text2, schalter2 };
		}

		public List_AutoAttribute(bool schalter1, string text1, string text2, bool schalter2, int zahl, bool schalter3, string text3, string text4, bool schalter4)
		{
			argumente = new object[] { schalter1, text1, text2, schalter2, zahl, schalter3, text3, text4, schalter4 };
		}

		/// <summary>Der Typ des Objekts, das die Spalte zeigt (null, wenn keiner angegeben ist).</summary>
		public Type Typ
		{
			get { return typ; }
		}

		/// <summary>Wie der Eintrag in der Auswahlliste gefunden wird.</summary>
		public AsComboBoxCriterion Kriterium
		{
			get { return kriterium; }
		}

		/// <summary>Alle Angaben in der Reihenfolge des Aufrufs.</summary>
		public object[] Argumente
		{
			get { return argumente; }
		}
	}

	/// <summary>
	/// Die Prüfung eines Werts einer automatisch erzeugten Liste (z.B. NotNull); die weiteren Angaben
	/// stehen in der Reihenfolge des Aufrufs in <see cref="Argumente"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
	public class List_AutoErrorAttribute : Attribute
	{
		private readonly List_AutoAttribute.AutoErrorType fehlerTyp;
		private readonly object[] argumente;

		public List_AutoErrorAttribute(List_AutoAttribute.AutoErrorType fehlerTyp, string text, int zahl, bool schalter)
		{
			this.fehlerTyp = fehlerTyp;
			argumente = new object[] { fehlerTyp, text, zahl, schalter };
		}

		public List_AutoAttribute.AutoErrorType FehlerTyp
		{
			get { return fehlerTyp; }
		}

		public object[] Argumente
		{
			get { return argumente; }
		}
	}

	/// <summary>
	/// Ob die Spalte in der Listenansicht sichtbar ist.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ListView_VisibleAttribute : Attribute
	{
		private readonly bool visible;

		public ListView_VisibleAttribute(bool visible)
		{
			this.visible = visible;
		}

		public bool Visible
		{
			get { return visible; }
		}
	}

	/// <summary>
	/// Das Feld, nach dem die automatisch erzeugte Liste ihre Einträge ordnet und erkennt.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class List_AutoSortIDAttribute : Attribute
	{
	}

	/// <summary>
	/// Das Feld gehört zum Primärschlüssel des Listeneintrags.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class List_InPrimaryKeyAttribute : Attribute
	{
	}

	/// <summary>
	/// Das Feld wird in der automatisch erzeugten Liste nicht als Spalte gezeigt.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class List_AutoHiddenAttribute : Attribute
	{
	}
}
