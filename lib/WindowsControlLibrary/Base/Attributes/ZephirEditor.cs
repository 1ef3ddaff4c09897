using System;

namespace WindowsControlLibrary.Base.Attributes
{
	/// <summary>
	/// Legt an einem Feld oder einer Eigenschaft fest, wie ein Textfeld den Wert bearbeitet: die Art der
	/// Eingabe (EditorMode), ein Format (null: das übliche) und was ein leeres Textfeld bedeutet.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	public class ZephirEditor : Attribute
	{
		/// <summary>
		/// Die Art der Eingabe im Textfeld.
		/// </summary>
		public enum ETextboxEditorMode
		{
			/// <summary>
			/// Nur Zahlen.
			/// </summary>
			NUMERICOR
		}

		/// <summary>
		/// Was ein leeres Textfeld als Wert bedeutet.
		/// </summary>
		public enum EmptyStringBehaviour
		{
			/// <summary>
			/// Leer ist 0.
			/// </summary>
			Zero
		}

		public ZephirEditor(ETextboxEditorMode EditorMode, string Format, EmptyStringBehaviour LeerVerhalten)
		{
			this.EditorMode = EditorMode;
			this.Format = Format;
			this.LeerVerhalten = LeerVerhalten;
		}

		public ETextboxEditorMode EditorMode { get; private set; }

		public string Format { get; private set; }

		public EmptyStringBehaviour LeerVerhalten { get; private set; }
	}
}
