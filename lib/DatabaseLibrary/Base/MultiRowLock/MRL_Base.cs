using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace DatabaseLibrary.Base.MultiRowLock
{
	/// <summary>
	/// Sperrt mehrere Datensätze aus einer oder mehreren Tabellen in einem Zug. Die Sperre ist
	/// dieselbe wie die des DataRowLocker: die oberen 32 Bit der Spalte "VersionHash" jedes
	/// Datensatzes tragen die ID des Benutzers, der ihn bearbeitet (0 = frei), die unteren 32 Bit
	/// die Version. Wer eine Zeile schon selbst gesperrt hatte, behält ihre Sperre auch nach
	/// LeaveEditMode(). Die gesperrten Datenobjekte bekommen für die Dauer der Sperre den
	/// temporären Bearbeitungsmodus (SetTempEditiermodus), damit sie speichern dürfen.
	/// </summary>
	public abstract class MRL_Base : IMultiRowLocker
	{
		private const int UserShift = 32;

		/// <summary>
		/// true, wenn Buchungen ihre Konten mit einem Multi-Row-Locker sperren (statt jedes Konto
		/// einzeln mit seinem DataRowLocker); der Schalter der allgemeinen Einstellungen. Solange
		/// ihn niemand setzt, gilt die Einzelsperre.
		/// </summary>
		public static bool MRLVerwenden { get; set; }

		/// <summary>
		/// Eine Tabelle mit den zu sperrenden Datensätzen.
		/// </summary>
		private class Sperrgruppe
		{
			public string Tabelle;
			public string IdSpalte;
			public Dictionary<int, ILockableDatensatz3> Datensätze;
		}

		/// <summary>
		/// Eine von diesem Locker gesetzte Sperre.
		/// </summary>
		private struct Zeile
		{
			public string Tabelle;
			public string IdSpalte;
			public int ID;
		}

		protected readonly User user;
		private readonly List<Sperrgruppe> gruppen = new List<Sperrgruppe>();
		private readonly List<Zeile> gesperrt = new List<Zeile>();
		private readonly List<ILockableDatensatz3> tempObjekte = new List<ILockableDatensatz3>();
		private bool editiermodus;

		protected MRL_Base(User user)
		{
			this.user = user;
		}

		/// <summary>
		/// true, solange die Sperre aller Datensätze gehalten wird.
		/// </summary>
		public bool Editiermodus
		{
			get { return editiermodus; }
		}

		protected DB_Connection Datenbank
		{
			get { return user.Datenbankverbindung; }
		}

		/// <summary>
		/// Legt die Datensätze der Tabelle fest, die gesperrt werden (Schlüssel = ID); ersetzt die
		/// vorher für diese Tabelle gesetzten.
		/// </summary>
		protected void SetDatensätze(string tabelle, string idSpalte, Dictionary<int, ILockableDatensatz3> datensätze)
		{
			if (editiermodus)
				throw new InvalidOperationException("Die Datensätze eines gesperrten Multi-Row-Lockers können nicht geändert werden.");
			gruppen.RemoveAll(g => g.Tabelle == tabelle);
			if (datensätze != null && datensätze.Count > 0)
				gruppen.Add(new Sperrgruppe { Tabelle = tabelle, IdSpalte = idSpalte, Datensätze = datensätze });
		}

		public virtual void QueryEditMode()
		{
			if (editiermodus)
				return;
			ulong eigen = ((ulong)(uint)user.ID) << UserShift;
			try
			{
				foreach (Sperrgruppe g in gruppen)
				{
					foreach (int id in g.Datensätze.Keys)
					{
						if (id <= 0)
							continue;
						ulong? vorher = LeseVersionHash(g, id);
						if (vorher == null)
							throw new ZephirRecordNotFoundException("Der Datensatz " + g.Tabelle + "." + id + " wurde nicht gefunden.");
						int besitzer = (int)(vorher.Value >> UserShift);
						if (besitzer == user.ID)
							continue;	// schon vom Benutzer selbst gesperrt: bleibt nach LeaveEditMode()
						if (besitzer != 0)
							throw new EditmodeFailedException(new User(user, besitzer));

						int n = Datenbank.nonquery("UPDATE " + g.Tabelle + " SET VersionHash = ((VersionHash & " + DataRowLocker.VersionMask + ") | ?) WHERE " + g.IdSpalte + " = ? AND (VersionHash >> " + UserShift + ") = 0",
							new Parameter("sperre", eigen), new Parameter("id", id));
						if (n <= 0)
						{
							// In der Zwischenzeit hat ein anderer Benutzer die Zeile gesperrt.
							ulong? jetzt = LeseVersionHash(g, id);
							int neu = jetzt == null ? 0 : (int)(jetzt.Value >> UserShift);
							if (neu != user.ID)
								throw new EditmodeFailedException(new User(user, neu));
						}
						gesperrt.Add(new Zeile { Tabelle = g.Tabelle, IdSpalte = g.IdSpalte, ID = id });
					}
				}
			}
			catch
			{
				Freigeben();
				throw;
			}

			editiermodus = true;
			foreach (Sperrgruppe g in gruppen)
			{
				foreach (ILockableDatensatz3 ds in g.Datensätze.Values)
				{
					if (ds == null || tempObjekte.Contains(ds))
						continue;
					ds.SetTempEditiermodus(true);
					tempObjekte.Add(ds);
				}
			}
		}

		public virtual void LeaveEditMode()
		{
			if (!editiermodus)
				return;
			editiermodus = false;
			foreach (ILockableDatensatz3 ds in tempObjekte)
				ds.SetTempEditiermodus(false);
			tempObjekte.Clear();
			Freigeben();
		}

		/// <summary>
		/// Gibt die von diesem Locker gesetzten Sperren frei (nur die, die noch dem Benutzer gehören).
		/// </summary>
		private void Freigeben()
		{
			foreach (Zeile z in gesperrt)
			{
				Datenbank.nonquery("UPDATE " + z.Tabelle + " SET VersionHash = (VersionHash & " + DataRowLocker.VersionMask + ") WHERE " + z.IdSpalte + " = ? AND (VersionHash >> " + UserShift + ") = ?",
					new Parameter("id", z.ID), new Parameter("user", user.ID));
			}
			gesperrt.Clear();
		}

		private ulong? LeseVersionHash(Sperrgruppe g, int id)
		{
			object wert = Datenbank.getScalar("SELECT VersionHash FROM " + g.Tabelle + " WHERE " + g.IdSpalte + " = ?", new Parameter("id", id));
			if (wert == null || wert is DBNull)
				return null;
			return Convert.ToUInt64(wert);
		}
	}
}
