using System;
using System.Collections.Generic;
using System.IO;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>
	/// Die Dokumente eines Datensatzes in einer Dokumententabelle (artikeldokumente,
	/// postbuchdokumente, …: DOKUMENTENID = ID des Datensatzes, eine Zeile je Datei). Zum Ablegen
	/// einer Datei: Pfad (Quelle) und ZielVerzeichnis setzen, SetFileInformations, SetDataTable
	/// mit dem Zielverzeichnis, Add mit dem gelieferten Datensatz.
	/// </summary>
	public class Dokumente
	{
		private static readonly string[] spalten = { "ID", "DOKUMENTENID", "APFAD", "ADATEINAME", "AVERZEICHNIS", "ATYP", "DATEERSTELLT", "DATEGEAENDERT", "FPGROESSE", "BMOVE", "AQUELLE", "ABESCHREIBUNG", "aZielVerzeichnis", "aPcName", "aUser" };
		private static readonly Type[] typen = { typeof(int), typeof(int), typeof(string), typeof(string), typeof(string), typeof(string), typeof(DateTime), typeof(DateTime), typeof(decimal), typeof(bool), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) };

		private readonly string tabelle;
		private readonly int dokumentenID;
		private string pfad = "";
		private string zielVerzeichnis = "";
		private string beschreibung = "";
		private FileInfo datei;

		public Dokumente(string tabelle, int dokumentenID)
		{
			this.tabelle = tabelle;
			this.dokumentenID = dokumentenID;
		}

		public string Tabelle
		{
			get { return tabelle; }
		}

		public int DokumentenID
		{
			get { return dokumentenID; }
		}

		/// <summary>
		/// Die Datei, die abgelegt wird.
		/// </summary>
		public string Pfad
		{
			get { return pfad; }
			set { pfad = value ?? ""; }
		}

		/// <summary>
		/// Der Unterordner der Ablage (meist die ID des Datensatzes).
		/// </summary>
		public string ZielVerzeichnis
		{
			get { return zielVerzeichnis; }
			set { zielVerzeichnis = value ?? ""; }
		}

		public string Beschreibung
		{
			get { return beschreibung; }
			set { beschreibung = value ?? ""; }
		}

		/// <summary>
		/// Liest Name, Größe und Datum der Datei (Pfad).
		/// </summary>
		public void SetFileInformations()
		{
			datei = new FileInfo(pfad);
			if (!datei.Exists)
				throw new FileNotFoundException(pfad);
		}

		/// <summary>
		/// Der Datensatz, den die Datei im Zielverzeichnis in der Dokumententabelle bekommt.
		/// </summary>
		public DataRecordEx SetDataTable(string zielPfad)
		{
			if (datei == null)
				SetFileInformations();
			string ziel = zielPfad ?? "";
			object[] werte =
			{
				0, dokumentenID, Path.Combine(ziel, datei.Name), datei.Name, ziel, datei.Extension.TrimStart('.'),
				datei.CreationTime, datei.LastWriteTime, (decimal)datei.Length, false, datei.FullName, beschreibung,
				zielVerzeichnis, Environment.MachineName, Environment.UserName,
			};
			DataReaderEx satz = new DataReaderEx(spalten, typen, new object[][] { werte });
			satz.Read();
			return satz;
		}

		/// <summary>
		/// Kopiert die Datei in ihr Zielverzeichnis und trägt sie in die Dokumententabelle ein.
		/// </summary>
		public void Add(DataRecordEx satz)
		{
			string quelle = satz.GetString("AQUELLE");
			string ziel = satz.GetString("APFAD");
			if (!string.IsNullOrEmpty(ziel) && !string.Equals(Path.GetFullPath(quelle), Path.GetFullPath(ziel), StringComparison.OrdinalIgnoreCase))
			{
				string verzeichnis = Path.GetDirectoryName(ziel);
				if (!string.IsNullOrEmpty(verzeichnis))
					Directory.CreateDirectory(verzeichnis);
				File.Copy(quelle, ziel, true);
			}
			DB_Connection db = User.Current.Datenbankverbindung;
			List<Parameter> parameter = new List<Parameter>();
			List<string> namen = new List<string>();
			for (int i = 1; i < spalten.Length; i++)
			{
				namen.Add(spalten[i]);
				parameter.Add(new Parameter("@p" + i, satz.GetValue(i)));
			}
			List<string> platzhalter = new List<string>();
			for (int i = 1; i < spalten.Length; i++)
				platzhalter.Add("@p" + i);
			db.nonquery("INSERT INTO " + tabelle + " (" + string.Join(", ", namen.ToArray()) + ") VALUES (" + string.Join(", ", platzhalter.ToArray()) + ")", parameter.ToArray());
		}
	}
}
