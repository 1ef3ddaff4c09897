using System;
using System.Collections.Generic;
using DatabaseLibrary;

namespace WindowsControlLibrary.ZephirEinrichtung.ImportExport
{
	/// <summary>
	/// Ein in der Einrichtung hinterlegter Pfad für den Import oder Export (Tabelle
	/// "importexportpfad"): Typ des Pfads (ePfadTyp), das Verzeichnis (aPfad) und die
	/// Bezeichnung, unter der er in Auswahllisten steht.
	/// </summary>
	public class ImportExportPfad
	{
		private readonly int id;
		private readonly int pfadTyp;
		private readonly string pfad;
		private readonly string bezeichnung;

		public ImportExportPfad(int id, int pfadTyp, string pfad, string bezeichnung)
		{
			this.id = id;
			this.pfadTyp = pfadTyp;
			this.pfad = pfad ?? "";
			this.bezeichnung = bezeichnung ?? "";
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Die Art des Pfads (wofür er verwendet wird).
		/// </summary>
		public int PfadTyp
		{
			get { return pfadTyp; }
		}

		/// <summary>
		/// Das Verzeichnis.
		/// </summary>
		public string Pfad
		{
			get { return pfad; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
		}

		/// <summary>
		/// Die Pfade vom Typ "pfadTyp", nach Bezeichnung sortiert.
		/// </summary>
		public static List<ImportExportPfad> GetPfade(DB_Connection dbConn, int pfadTyp)
		{
			List<ImportExportPfad> pfade = new List<ImportExportPfad>();
			using (IDataReaderEx rd = dbConn.getResultReaderEx(
				"SELECT ImportExportPfadID, ePfadTyp, aPfad, aBezeichnung FROM importexportpfad WHERE ePfadTyp=? ORDER BY aBezeichnung",
				new Parameter("ePfadTyp", pfadTyp)))
			{
				while (rd.Read())
					pfade.Add(new ImportExportPfad(rd.GetInt32("ImportExportPfadID"), rd.GetInt32("ePfadTyp"),
						rd.IsDBNull("aPfad") ? "" : rd.GetString("aPfad"), rd.IsDBNull("aBezeichnung") ? "" : rd.GetString("aBezeichnung")));
			}
			return pfade;
		}

		/// <summary>
		/// Die Bezeichnung (so steht der Pfad in Auswahllisten); ohne Bezeichnung der Pfad.
		/// </summary>
		public override string ToString()
		{
			return bezeichnung.Length > 0 ? bezeichnung : pfad;
		}
	}
}
