using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// One row of the titles table: ID, Isrc, Title, Artist. Two titles are equal when their ISRC is.
	/// </summary>
	public class DistributionTitle : IDatensatz, IDatabaseRow
	{
		private int id;
		private string isrc;
		private string title;
		private string artist;

		private bool isnew;
		private bool modified;

		private DB_Connection streamdbcon;

		public DistributionTitle(DB_Connection streamdbcon)
		{
			isnew = true;
			id = 0;
			isrc = "";
			title = "";
			artist = "";
			this.streamdbcon = streamdbcon;
		}

		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		public string Isrc
		{
			get { return isrc; }
			set { isrc = value; }
		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public string Artist
		{
			get { return artist; }
			set { artist = value; }
		}

		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public void SetModified()
		{
			modified = true;
		}

		public void Reject()
		{
		}

		public void Save()
		{
			if (streamdbcon == null)
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Titels: Keine gültige Datenbankverbindung übergeben."));
			streamdbcon.BeginTransaction();
			try
			{
				Parameter[] pa = { new Parameter("Isrc", Isrc), new Parameter("Title", Title), new Parameter("Artist", Artist) };
				if (IsNew)
					ID = streamdbcon.InsertValues_ID("titles", pa);
				else
					streamdbcon.UpdateValues("titles", "ID=" + ID.ToString(), pa);
				isnew = false;
				modified = false;
				streamdbcon.Commit();
			}
			catch (Exception e)
			{
				streamdbcon.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Titels: {0}", e.Message));
			}
		}

		public void Load(int id)
		{
			if (streamdbcon == null)
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Titels: Keine gültige Datenbankverbindung übergeben."));
			using (IDataReaderEx rdr = streamdbcon.getResultReaderEx("SELECT * FROM titles WHERE ID=@ID", new Parameter("ID", id)))
			{
				if (rdr.Read())
				{
					ID = rdr.GetInt32("ID");
					Isrc = rdr.GetString("Isrc");
					Title = rdr.GetString("Title");
					Artist = rdr.GetString("Artist");
					isnew = false;
					modified = false;
				}
			}
		}

		/// <summary>
		/// Deletes the title with its album and role assignments and its rows of the distribution list.
		/// </summary>
		public void Delete()
		{
			streamdbcon.BeginTransaction();
			try
			{
				streamdbcon.DeleteRow("titles", "ID=" + ID.ToString());
				streamdbcon.DeleteMultipleRows("albumtitlezuordnungen", "TitleID=" + ID.ToString());
				streamdbcon.DeleteMultipleRows("distributionlist", "TitleID=" + ID.ToString());
				ArtistRoleZuordnung.Delete(ID, 0, 0, 0);
				streamdbcon.Commit();
			}
			catch (Exception e)
			{
				streamdbcon.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Titels: {0}", e.Message));
			}
		}

		/// <summary>
		/// Loads the title with this ISRC over the shared connection; throws when none stands.
		/// </summary>
		public static DistributionTitle Load(string isrc)
		{
			int id;
			if (Int32.TryParse(StreamDBStatic.StreamDbCon.gettext("SELECT ID FROM titles WHERE Isrc=@Isrc", new Parameter("Isrc", isrc)), out id))
			{
				DistributionTitle t = new DistributionTitle(StreamDBStatic.StreamDbCon);
				t.Load(id);
				return t;
			}
			throw new ZephirRecordNotFoundException();
		}

		public override bool Equals(object Obj)
		{
			if (Obj == null || !(Obj is DistributionTitle))
				return false;
			return Isrc == ((DistributionTitle)Obj).Isrc;
		}

		public override int GetHashCode()
		{
			return (Isrc ?? "").GetHashCode();
		}

		public static bool operator ==(DistributionTitle t1, DistributionTitle t2)
		{
			if ((object)t1 == null)
				return (object)t2 == null;
			return t1.Equals(t2);
		}

		public static bool operator !=(DistributionTitle t1, DistributionTitle t2)
		{
			return !(t1 == t2);
		}
	}
}
