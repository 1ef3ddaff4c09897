using System;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Der Text eines MehrsprachenText in einer Sprache (Zeile der Tabelle sprachtext). Der Text
	/// steht als RTF oder als einfacher Text; Text liefert ihn immer ohne Formatierung.
	/// </summary>
	public class SprachText
	{
		private readonly MehrsprachenText besitzer;
		private int sprachID;
		private string sprache = "";
		private string rtf = "";

		/// <summary>
		/// Ein leerer Text in der Sprache; er wird in die Texte des MehrsprachenText aufgenommen.
		/// </summary>
		public SprachText(MehrsprachenText besitzer, int sprachID, string sprache)
		{
			this.besitzer = besitzer;
			this.sprachID = sprachID;
			this.sprache = sprache ?? "";
			if (besitzer != null)
				besitzer.Aufnehmen(this);
		}

		/// <summary>
		/// Ein leerer Text in der Sprache (ohne Namen der Sprache).
		/// </summary>
		public SprachText(MehrsprachenText besitzer, int sprachID)
			: this(besitzer, sprachID, "")
		{
		}

		/// <summary>
		/// Kopie eines Texts (Sprache und Inhalt) für einen anderen MehrsprachenText.
		/// </summary>
		public SprachText(MehrsprachenText besitzer, SprachText vorlage)
			: this(besitzer, vorlage.sprachID, vorlage.sprache)
		{
			rtf = vorlage.rtf;
		}

		internal SprachText(MehrsprachenText besitzer, int sprachID, string sprache, string inhalt, bool aufnehmen)
		{
			this.besitzer = besitzer;
			this.sprachID = sprachID;
			this.sprache = sprache ?? "";
			rtf = inhalt ?? "";
			if (aufnehmen && besitzer != null)
				besitzer.Aufnehmen(this);
		}

		public MehrsprachenText MehrsprachenText
		{
			get { return besitzer; }
		}

		/// <summary>
		/// Die Sprache (glSprachID der Tabelle sprache).
		/// </summary>
		public int SprachID
		{
			get { return sprachID; }
			set { sprachID = value; }
		}

		/// <summary>
		/// Die ID des Texts (TexteID, die des MehrsprachenText).
		/// </summary>
		public int ID
		{
			get { return besitzer != null ? besitzer.ID : 0; }
		}

		/// <summary>
		/// Die ID des Texts, zu dem die Zeile gehört (Spalte TexteID); 0: der Text ist noch nicht gespeichert.
		/// </summary>
		public int TexteID
		{
			get { return ID; }
		}

		/// <summary>
		/// Der Name der Sprache.
		/// </summary>
		public string Sprache
		{
			get { return sprache; }
			set { sprache = value ?? ""; }
		}

		/// <summary>
		/// Der Text mit Formatierung (RTF), wie er gespeichert wird.
		/// </summary>
		public string Rtf
		{
			get { return rtf; }
			set { rtf = value ?? ""; }
		}

		/// <summary>
		/// Der Text ohne Formatierung; Setzen ersetzt ihn durch einfachen Text.
		/// </summary>
		public string Text
		{
			get { return OhneFormat(rtf); }
			set { rtf = value ?? ""; }
		}

		/// <summary>
		/// Speichert den Text: die Zeilen des MehrsprachenText in sprachtext, diesen Text eingeschlossen.
		/// </summary>
		public void Save()
		{
			if (besitzer != null)
				besitzer.Save();
		}

		/// <summary>
		/// Ob kein Text eingegeben ist.
		/// </summary>
		public bool IstLeer
		{
			get { return Text.Trim().Length == 0; }
		}

		internal static string OhneFormat(string inhalt)
		{
			if (string.IsNullOrEmpty(inhalt) || !inhalt.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
				return inhalt ?? "";
			try
			{
				using (RichTextBox rtb = new RichTextBox())
				{
					rtb.Rtf = inhalt;
					return rtb.Text;
				}
			}
			catch (ArgumentException)
			{
				return inhalt;
			}
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
