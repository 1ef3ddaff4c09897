using System;
using System.Collections.Generic;
using System.Data;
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
			set { pfad = Systempfad(value ?? ""); }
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
		/// Der Pfad mit dem Trenner des Systems: die Aufrufer setzen Pfade mit "\" zusammen, den Mono (Linux)
		/// sonst als Teil des Dateinamens nimmt.
		/// </summary>
		private static string Systempfad(string pfad)
		{
			return pfad.Replace('\\', Path.DirectorySeparatorChar);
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
		/// Der Datensatz, den die Datei im Zielverzeichnis in der Dokumententabelle bekommt. Liegt dort schon eine andere
		/// Datei ihres Namens (aus einem anderen Ordner), bekommt sie einen eigenen Namen (Name_2.ext, …).
		/// </summary>
		public DataRecordEx SetDataTable(string zielPfad)
		{
			if (datei == null)
				SetFileInformations();
			string ziel = Systempfad(zielPfad ?? "");
			string name = datei.Name;
			for (int i = 2; File.Exists(Path.Combine(ziel, name)) && !string.Equals(Path.GetFullPath(Path.Combine(ziel, name)), datei.FullName, StringComparison.OrdinalIgnoreCase); i++)
				name = Path.GetFileNameWithoutExtension(datei.Name) + "_" + i + datei.Extension;
			object[] werte =
			{
				0, dokumentenID, Path.Combine(ziel, name), name, ziel, datei.Extension.TrimStart('.'),
				datei.CreationTime, datei.LastWriteTime, (decimal)datei.Length, false, datei.FullName, beschreibung,
				zielVerzeichnis, Environment.MachineName, Environment.UserName,
			};
			DataReaderEx satz = new DataReaderEx(spalten, typen, new object[][] { werte });
			satz.Read();
			return satz;
		}

		/// <summary>
		/// Kopiert die Datei in ihr Zielverzeichnis und trägt sie in die Dokumententabelle ein;
		/// liefert die ID der neuen Zeile.
		/// </summary>
		public int Add(DataRecordEx satz)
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
			for (int i = 1; i < spalten.Length; i++)
				parameter.Add(new Parameter(spalten[i], satz.GetValue(i)));
			return db.InsertValues_ID(tabelle, parameter.ToArray());
		}

		/// <summary>
		/// Entfernt die Dokumente des Datensatzes "dokumentenID" aus der Dokumententabelle "tabelle"
		/// und löscht ihre Dateien samt dem Ablageverzeichnis "verzeichnis" des Datensatzes;
		/// mit nurDatenbank bleiben die Dateien liegen.
		/// </summary>
		public static void KillDid(int dokumentenID, string tabelle, string verzeichnis, bool nurDatenbank)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			List<string> dateien = new List<string>();
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT APFAD FROM " + tabelle + " WHERE DOKUMENTENID=@id",
				new Parameter[] { new Parameter("@id", dokumentenID) }))
			{
				while (dr.Read())
					dateien.Add(dr.GetNullsafeString("APFAD"));
			}
			db.nonquery("DELETE FROM " + tabelle + " WHERE DOKUMENTENID=@id", new Parameter[] { new Parameter("@id", dokumentenID) });
			if (nurDatenbank)
				return;
			foreach (string datei in dateien)
				KillFile(datei);
			try
			{
				if (!string.IsNullOrEmpty(verzeichnis) && Directory.Exists(verzeichnis))
					Directory.Delete(verzeichnis, true);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		/// <summary>
		/// Löscht die Datei "pfad" (auch schreibgeschützt); eine fehlende Datei ist kein Fehler.
		/// </summary>
		public static void KillFile(string pfad)
		{
			if (string.IsNullOrEmpty(pfad) || !File.Exists(pfad))
				return;
			try
			{
				File.SetAttributes(pfad, FileAttributes.Normal);
				File.Delete(pfad);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		/// <summary>
		/// Gibt einem neuen Datensatz (zielID) die Dokumente eines Vorlagedatensatzes (quellID) der
		/// Dokumententabelle "tabelle" mit. Mit dateienKopieren werden die Dateien in die Ablage des
		/// neuen Datensatzes kopiert (das Ablageverzeichnis endet mit der ID des Datensatzes), sonst
		/// verweisen die neuen Zeilen auf die Dateien der Vorlage.
		/// </summary>
		public static void DokumenteKopieren(int quellID, int zielID, string tabelle, bool dateienKopieren)
		{
			if (string.IsNullOrEmpty(tabelle) || quellID == zielID)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			List<object[]> zeilen = new List<object[]>();
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT * FROM " + tabelle + " WHERE DOKUMENTENID=@id ORDER BY ID",
				new Parameter[] { new Parameter("@id", quellID) }))
			{
				while (dr.Read())
				{
					object[] werte = new object[spalten.Length];
					for (int i = 0; i < spalten.Length; i++)
					{
						int index = Spalte(dr, spalten[i]);
						werte[i] = index < 0 || dr.IsDBNull(index) ? null : dr.GetValue(index);
					}
					zeilen.Add(werte);
				}
			}

			string quelle = quellID.ToString(System.Globalization.CultureInfo.InvariantCulture);
			string ziel = zielID.ToString(System.Globalization.CultureInfo.InvariantCulture);
			foreach (object[] werte in zeilen)
			{
				werte[1] = zielID;
				if (dateienKopieren)
				{
					string pfad = Convert.ToString(werte[2]);
					string verzeichnis = Convert.ToString(werte[4]);
					string name = Convert.ToString(werte[3]);
					if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pfad))
						name = Path.GetFileName(pfad);
					string zielVerzeichnis = verzeichnis.TrimEnd('\\', '/');
					if (zielVerzeichnis.EndsWith(quelle, StringComparison.Ordinal))
						zielVerzeichnis = zielVerzeichnis.Substring(0, zielVerzeichnis.Length - quelle.Length) + ziel;
					else
						zielVerzeichnis = Path.Combine(zielVerzeichnis, ziel);
					string neuerPfad = Path.Combine(zielVerzeichnis, name);
					if (!string.IsNullOrEmpty(pfad) && File.Exists(pfad))
					{
						Directory.CreateDirectory(zielVerzeichnis);
						File.Copy(pfad, neuerPfad, true);
					}
					werte[2] = neuerPfad;
					werte[4] = zielVerzeichnis;
					werte[12] = ziel;
				}
				List<string> namen = new List<string>();
				List<string> platzhalter = new List<string>();
				List<Parameter> parameter = new List<Parameter>();
				for (int i = 1; i < spalten.Length; i++)
				{
					namen.Add(spalten[i]);
					platzhalter.Add("@p" + i);
					parameter.Add(new Parameter("@p" + i, werte[i] ?? DBNull.Value));
				}
				db.nonquery("INSERT INTO " + tabelle + " (" + string.Join(", ", namen.ToArray()) + ") VALUES (" + string.Join(", ", platzhalter.ToArray()) + ")", parameter.ToArray());
			}
		}

		private static int Spalte(IDataRecord dr, string name)
		{
			for (int i = 0; i < dr.FieldCount; i++)
				if (string.Equals(dr.GetName(i), name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}
	}
}
