/*
 * Holds a stored net actual time in seconds for one operation (fapAgID), machine, processing type
 * and month, kept as a row of table lefistnettozeiten. The static loaders pass a query to Load,
 * which builds entries, clears their modified flag and sets their id. Internal setters raise the
 * flag only when a value really changes, and Save writes only flagged entries: it inserts when id
 * is 0, updates otherwise, then deletes other rows with the same key. AufMaschinenObjekteAufteilen
 * groups loaded entries by LEF machine id.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

public class LEFnettoIstZeit : IDatabaseRow
{
	/// <summary>
	/// Always the first day of a month at midnight, because the constructor and the setter drop day
	/// and time; a value on the 17th at 14:30 becomes the 1st at 00:00.
	/// </summary>
	private DateTime monat;

	private int id;

	private int fapAgID;

	private int maschID;

	private int lefMaschID;

	private uint istNettoZeitSekunden;

	private bool gelöscht;

	private Bearbeitungstyp bearbTyp;

	/// <summary>
	/// True for newly built entries and after Delete, false after Load or a successful Save.
	/// </summary>
	private bool modified;

	public int ID => id;

	public bool Gelöscht
	{
		get
		{
			return gelöscht;
		}
		internal set
		{
			// Once raised the flag stays raised; assigning the current value leaves an unmodified
			// entry unwritten.
			modified = modified || !(gelöscht == value);
			gelöscht = value;
		}
	}

	public DateTime Monat
	{
		get
		{
			return monat;
		}
		internal set
		{
			// Compares with the truncated value, so another day of the same month does not count
			// as a change.
			modified = modified || monat != new DateTime(value.Year, value.Month, 1);
			monat = new DateTime(value.Year, value.Month, 1);
		}
	}

	public Bearbeitungstyp Bearbeitungstyp => bearbTyp;

	public uint IstNettoZeitSekunden
	{
		get
		{
			return istNettoZeitSekunden;
		}
		internal set
		{
			modified = modified || !(istNettoZeitSekunden == value);
			istNettoZeitSekunden = value;
		}
	}

	/// <summary>
	/// Returns fapAgID widened to long.
	/// </summary>
	public long TechPosIndex => fapAgID;

	public int MaschID => maschID;

	public int LefMaschineID => lefMaschID;

	public int FapAgID
	{
		get
		{
			return fapAgID;
		}
		internal set
		{
			modified = modified || !(fapAgID == value);
			fapAgID = value;
		}
	}

	public LEFnettoIstZeit(DateTime monat, uint istNettoZeitSekunden, int fapAgID, int maschID, int lefMaschID, Bearbeitungstyp bearbeitungstyp)
	{
		this.monat = new DateTime(monat.Year, monat.Month, 1);
		this.istNettoZeitSekunden = istNettoZeitSekunden;
		this.fapAgID = fapAgID;
		this.maschID = maschID;
		this.lefMaschID = lefMaschID;
		// New entries start as modified so that their first Save inserts them.
		modified = true;
		bearbTyp = bearbeitungstyp;
	}

	/// <summary>
	/// Returns true when nothing needs writing or all writes succeeded; any exception returns false
	/// and leaves modified set, so a later call tries again, as an update if the insert already set
	/// id.
	/// </summary>
	internal bool Save()
	{
		if (modified)
		{
			try
			{
				int bearbTypWert = (int)bearbTyp;
				Parameter[] prams = new Parameter[5]
				{
					new Parameter("FAPagID", fapAgID),
					new Parameter("MaschineID", maschID),
					new Parameter("bBearbTyp", bearbTypWert),
					new Parameter("dateMonat", monat),
					new Parameter("istzeitSekunden", istNettoZeitSekunden)
				};
				// Zero means not yet stored; the key returned by the insert is kept so later saves
				// update this row.
				if (id == 0)
				{
					id = User.Current.Datenbankverbindung.InsertValues_ID("lefistnettozeiten", prams);
				}
				else
				{
					User.Current.Datenbankverbindung.UpdateValues("lefistnettozeiten", "lefistnettozeitenID=" + id, prams);
				}
				// After writing, every other row with the same type, operation, machine and month is
				// removed, so only this row is kept for that combination.
				User.Current.Datenbankverbindung.nonquery("DELETE FROM lefistnettozeiten WHERE bbearbtyp=" + bearbTypWert + " AND fapAgID=" + fapAgID + " AND maschineid=" + maschID + " AND dateMonat=@monat AND NOT lefistnettozeitenID=" + id, new Parameter("monat", monat));
				modified = false;
			}
			catch
			{
				return false;
			}
		}
		return true;
	}

	public void Delete()
	{
		// After the row is removed, id is reset and the entry marked modified, so a following Save
		// inserts it as a new row.
		User.Current.Datenbankverbindung.nonquery("DELETE FROM lefistnettozeiten WHERE lefistnettozeitenID=" + id);
		id = 0;
		modified = true;
	}

	public static void Delete(int agFapID, int maschineID)
	{
		// Removes every row of the operation and machine, whatever month or processing type.
		User.Current.Datenbankverbindung.nonquery("DELETE FROM lefistnettozeiten WHERE fapAgID=" + agFapID + " AND maschineid=" + maschineID);
	}

	public static List<LEFnettoIstZeit> LadeEinträgeLefMaschinenMonat(DateTime monatLokal, int lefMaschid)
	{
		// The month is normalised to its first day because stored months are always first days.
		return Load("SELECT z.*, m.lefmaschineid FROM lefistnettozeiten z  JOIN lefmaschine m ON m.maschineid = z.maschineid AND m.lefmaschineid=" + lefMaschid + " WHERE z.dateMonat= " + DbTools.DateToDBValue(new DateTime(monatLokal.Year, monatLokal.Month, 1)));
	}

	public static List<LEFnettoIstZeit> LadeEinträgeSortiert(int agFapID, int lefMaschID)
	{
		return Load("SELECT z.*, m.lefmaschineid FROM lefistnettozeiten z  JOIN lefmaschine m ON m.maschineid = z.maschineid AND z.maschineid=" + lefMaschID + " WHERE z.fapAgID=" + agFapID + " ORDER BY z.dateMonat");
	}

	public static List<LEFnettoIstZeit> LadeEinträgeSortiertNachFapID(DateTime monat, int lefMaschID)
	{
		// AddDays(1 - Day) also yields the first of the month: on day 17 it subtracts 16 days.
		return Load("SELECT z.*, m.lefmaschineid FROM lefistnettozeiten z  JOIN lefmaschine m ON m.maschineid = z.maschineid AND z.maschineid=" + lefMaschID + " AND dateMonat= " + DbTools.DateToDBValue(monat.Date.AddDays(1 - monat.Date.Day)) + " ORDER BY z.fapAgID");
	}

	private static List<LEFnettoIstZeit> Load(string query)
	{
		List<LEFnettoIstZeit> list = new List<LEFnettoIstZeit>();
		using IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query);
		while (reader.Read())
		{
			// The constructor marks the entry modified, so the next line clears that;
			// istzeitSekunden is read as Int32 and cast to uint, bbearbtyp as Int16.
			LEFnettoIstZeit eintrag = new LEFnettoIstZeit(reader.GetDateTime("dateMonat"), (uint)reader.GetInt32("istzeitSekunden"), reader.GetInt32("fapAgID"), reader.GetInt32("maschineID"), reader.GetInt32("lefmaschineid"), (Bearbeitungstyp)reader.GetInt16("bbearbtyp"));
			eintrag.modified = false;
			eintrag.id = reader.GetInt32("lefistnettozeitenID");
			list.Add(eintrag);
		}
		return list;
	}

	/// <summary>
	/// Keys come out in ascending LEF machine id order, and each list keeps the input order; an
	/// empty input gives an empty result.
	/// </summary>
	public static SortedList<int, List<LEFnettoIstZeit>> AufMaschinenObjekteAufteilen(IList<LEFnettoIstZeit> inputList)
	{
		SortedList<int, List<LEFnettoIstZeit>> sortedList = new SortedList<int, List<LEFnettoIstZeit>>();
		foreach (LEFnettoIstZeit input in inputList)
		{
			if (!sortedList.TryGetValue(input.lefMaschID, out var maschinenListe))
			{
				maschinenListe = new List<LEFnettoIstZeit>();
				sortedList.Add(input.lefMaschID, maschinenListe);
			}
			maschinenListe.Add(input);
		}
		return sortedList;
	}
}
