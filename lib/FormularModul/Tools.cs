using System;
using System.IO;

namespace FormularModul
{
	/// <summary>
	/// Die Formular-ID (Spalte FormularID in formulare, formular_pref, druckerparam) setzt sich aus
	/// Modul, Maske, Untermaske und Variante zusammen:
	///   Bit 23..30 Modul (0..255), Bit 16..22 Maske (0..127), Bit 10..15 Untermaske (0..63),
	///   Bit 0..9 Variante (0..1023).
	/// Die Variante steht so in den unteren zehn Bits, die der Schnelldruck (FormularID &amp; 0x7FFFFC00)
	/// ausblendet: alle Varianten eines Formulars teilen dessen Druckereinstellungen. Variante 0 steht
	/// für "alle Varianten" (GetMinMaxVariante).
	/// </summary>
	public static class Tools
	{
		private const int VarianteBits = 10;
		private const int SubMaskeBits = 6;
		private const int MaskeBits = 7;
		private const int ModulBits = 8;

		private const int VarianteShift = 0;
		private const int SubMaskeShift = VarianteShift + VarianteBits;
		private const int MaskeShift = SubMaskeShift + SubMaskeBits;
		private const int ModulShift = MaskeShift + MaskeBits;

		/// <summary>Ob die Vorschau die Daten jedes Formulars als XML nach <see cref="DSExportPath"/> schreibt (Formulargestaltung).</summary>
		public static bool bExportDataSets = false;

		private static string dsExportPath;

		/// <summary>Der Ordner für den XML-Export der Formulardaten (Standard: "FormularDaten" im Temp-Ordner).</summary>
		public static string DSExportPath
		{
			get
			{
				if (string.IsNullOrEmpty(dsExportPath))
					dsExportPath = Path.Combine(Path.GetTempPath(), "FormularDaten");
				if (!Directory.Exists(dsExportPath))
					Directory.CreateDirectory(dsExportPath);
				return dsExportPath;
			}
			set { dsExportPath = value; }
		}

		private static int Teil(int wert, int bits, string name)
		{
			if (wert < 0 || wert >= (1 << bits))
				throw new ArgumentOutOfRangeException(name, wert, "Wert passt nicht in die Formular-ID (0.." + ((1 << bits) - 1) + ")");
			return wert;
		}

		public static int EncodeID(int ModulID, int MaskeID, int SubMaskeID, int Variante)
		{
			return (Teil(ModulID, ModulBits, "ModulID") << ModulShift)
				| (Teil(MaskeID, MaskeBits, "MaskeID") << MaskeShift)
				| (Teil(SubMaskeID, SubMaskeBits, "SubMaskeID") << SubMaskeShift)
				| (Teil(Variante, VarianteBits, "Variante") << VarianteShift);
		}

		/// <summary>Die ID des Formulars ohne Variante (Variante 0).</summary>
		public static int EncodeID(int ModulID, int MaskeID, int SubMaskeID)
		{
			return EncodeID(ModulID, MaskeID, SubMaskeID, 0);
		}

		public static int EncodeID(ModulNummer ModulID, int MaskeID, int SubMaskeID, int Variante)
		{
			return EncodeID((int)ModulID, MaskeID, SubMaskeID, Variante);
		}

		public static int EncodeID(ModulNummer ModulID, int MaskeID, int SubMaskeID)
		{
			return EncodeID((int)ModulID, MaskeID, SubMaskeID, 0);
		}

		public static int EncodeID(ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante)
		{
			return EncodeID((int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante);
		}

		public static int EncodeID(ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID)
		{
			return EncodeID((int)ModulID, (int)MaskeID, (int)SubMaskeID, 0);
		}

		public static void DecodeID(int FormularID, out int ModulID, out int MaskeID, out int SubMaskeID, out int Variante)
		{
			ModulID = (FormularID >> ModulShift) & ((1 << ModulBits) - 1);
			MaskeID = (FormularID >> MaskeShift) & ((1 << MaskeBits) - 1);
			SubMaskeID = (FormularID >> SubMaskeShift) & ((1 << SubMaskeBits) - 1);
			Variante = (FormularID >> VarianteShift) & ((1 << VarianteBits) - 1);
		}

		public static void DecodeID(int FormularID, out ModulNummer ModulID, out Formular.Maske MaskeID, out Formular.SubMaske SubMaskeID, out int Variante)
		{
			int modul, maske, subMaske;
			DecodeID(FormularID, out modul, out maske, out subMaske, out Variante);
			ModulID = ModulNummer.GetByID(modul);
			MaskeID = (Formular.Maske)maske;
			SubMaskeID = (Formular.SubMaske)subMaske;
		}

		/// <summary>
		/// Das bevorzugte Formular (Zeile in formular_pref) unter den Varianten von "FormularID" zum
		/// Parameternamen: das des angemeldeten Benutzers vor dem für alle (UserID 0); ohne Zeile "FormularID".
		/// </summary>
		public static int GetPrefForm(DatabaseLibrary.DB_Connection dbConn, int FormularID, string ParamName)
		{
			int min, max;
			GetMinMaxVariante(FormularID, out min, out max);
			WindowsControlLibrary.Benutzerverwaltung.User benutzer = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			object id = dbConn.getScalar("SELECT FormularID FROM formular_pref WHERE FormularID BETWEEN @min AND @max AND (aParamName=@param OR (@param='' AND aParamName IS NULL))"
				+ " AND (UserID=@user OR UserID=0) ORDER BY UserID DESC LIMIT 1",
				new DatabaseLibrary.Parameter("min", min), new DatabaseLibrary.Parameter("max", max),
				new DatabaseLibrary.Parameter("param", ParamName ?? ""), new DatabaseLibrary.Parameter("user", benutzer != null ? benutzer.ID : 0));
			return id == null ? FormularID : Convert.ToInt32(id);
		}

		/// <summary>
		/// Der ID-Bereich aller Varianten des Formulars von "FormularID" (Variante 1 bis 1023), für
		/// "FormularID BETWEEN min AND max".
		/// </summary>
		public static void GetMinMaxVariante(int FormularID, out int MinID, out int MaxID)
		{
			int basis = FormularID & ~((1 << VarianteBits) - 1);
			MinID = basis + 1;
			MaxID = basis + (1 << VarianteBits) - 1;
		}
	}

	/// <summary>Was die Drucktaste (F9) in der Vorschau tut (Benutzerwert "def_F9_Druckaktion").</summary>
	public enum DefDruckAksn
	{
		Drucken = 0,
		Fax2 = 1,
		Email = 2
	}
}
