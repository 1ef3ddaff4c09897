using System;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Wie eine Einheit in der Warenwirtschaft erscheint (Spalten eEinheitModus,
	/// eEkEinheitModus, eVkEinheitModus).
	/// </summary>
	public enum WaWiEinheitModus
	{
		/// <summary>Mit ihrer Bezeichnung (z.B. "Stück").</summary>
		Bezeichnung = 0,
		/// <summary>Mit ihrem Einheitenzeichen (z.B. "Stk").</summary>
		Einheitenzeichen = 1,
		/// <summary>Als freier Text, wie er eingegeben wurde.</summary>
		Textdarstellung = 2,
		/// <summary>Die Einheit, in der gerade erfasst wird.</summary>
		Momentaneinheit = 3,
		/// <summary>Die Einheit der Fakturierung.</summary>
		Fakturierung = 4,
		/// <summary>Die Einheit, wie sie am Artikel steht.</summary>
		ArtikelModus = 5,
		/// <summary>Die Einheit des Rechnungswesens.</summary>
		einheitRW = 6,
	}

	/// <summary>
	/// Einheit eines Artikels oder einer Position der Warenwirtschaft: eine Einheit der
	/// Einheitentabelle (umrechenbar) oder, wenn es keine passende gibt, ein freier Text; dazu die
	/// Art, wie sie angezeigt wird.
	/// </summary>
	[Serializable]
	public class WaWiEinheit
	{
		private const int StückID = 32;

		private readonly Einheit einheit;
		private readonly string text;
		private WaWiEinheitModus modus;

		/// <summary>
		/// Die Einheit zum Text (Einheitenzeichen oder Bezeichnung); gibt es keine, bleibt der Text.
		/// </summary>
		public WaWiEinheit(string text)
			: this(text, WaWiEinheitModus.Einheitenzeichen)
		{
		}

		public WaWiEinheit(string text, WaWiEinheitModus modus)
		{
			this.text = (text ?? "").Trim();
			this.modus = modus;
			if (this.text.Length > 0)
				einheit = EinheitenTabelle.GetEinheitByMatchCode(this.text);
		}

		public WaWiEinheit(Einheit einheit)
			: this(einheit, WaWiEinheitModus.Einheitenzeichen)
		{
		}

		public WaWiEinheit(Einheit einheit, WaWiEinheitModus modus)
		{
			this.einheit = einheit;
			this.modus = modus;
			text = einheit != null ? einheit.MatchCode : "";
		}

		/// <summary>
		/// Stück (die Einheit mit der ID 32).
		/// </summary>
		public static WaWiEinheit StückEinheit
		{
			get { return new WaWiEinheit(EinheitenTabelle.GetEinheitByID(StückID)); }
		}

		/// <summary>
		/// Die Standardeinheit der Mengen.
		/// </summary>
		public static WaWiEinheit StandardEinheit
		{
			get { return new WaWiEinheit(EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge)); }
		}

		/// <summary>
		/// Keine Einheit (leerer Text).
		/// </summary>
		public static WaWiEinheit LeereEinheit
		{
			get { return new WaWiEinheit(""); }
		}

		/// <summary>
		/// Die Einheit der Einheitentabelle (null bei freiem Text).
		/// </summary>
		public Einheit Einheit
		{
			get { return einheit; }
		}

		/// <summary>
		/// Die ID der Einheit (0 bei freiem Text).
		/// </summary>
		public int ID
		{
			get { return einheit != null ? einheit.ID : 0; }
		}

		public WaWiEinheitModus Modus
		{
			get { return modus; }
			set { modus = value; }
		}

		/// <summary>
		/// Der angezeigte Text nach dem Modus.
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				if (einheit == null)
					return text;
				switch (modus)
				{
					case WaWiEinheitModus.Bezeichnung:
						return einheit.Bezeichnung;
					case WaWiEinheitModus.Textdarstellung:
						return text.Length > 0 ? text : einheit.MatchCode;
					default:
						return einheit.MatchCode;
				}
			}
		}

		/// <summary>
		/// Das Einheitenzeichen der Einheit (bei freiem Text der Text).
		/// </summary>
		public string Einheitenzeichen
		{
			get { return einheit != null ? einheit.MatchCode : text; }
		}

		public bool IstLeer
		{
			get { return einheit == null && text.Length == 0; }
		}

		public override string ToString()
		{
			return Bezeichnung;
		}

		public override bool Equals(object obj)
		{
			WaWiEinheit andere = obj as WaWiEinheit;
			if (andere == null)
				return false;
			if (einheit != null || andere.einheit != null)
				return Equals(einheit, andere.einheit);
			return string.Equals(text, andere.text, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return einheit != null ? einheit.ID : text.ToLowerInvariant().GetHashCode();
		}
	}
}
