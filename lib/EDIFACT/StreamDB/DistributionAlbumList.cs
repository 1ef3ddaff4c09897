using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// All rows of the albums table, keyed by their ID.
	/// </summary>
	public class DistributionAlbumList
	{
		private Dictionary<int, DistributionAlbum> albums = new Dictionary<int, DistributionAlbum>();
		private DB_Connection streamdbcon;

		public DistributionAlbumList(DB_Connection streamdbcon)
		{
			this.streamdbcon = streamdbcon;
		}

		public Dictionary<int, DistributionAlbum> Albums
		{
			get { return albums; }
		}

		public void Load()
		{
			if (streamdbcon == null)
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Albumliste: Keine gültige Datenbankverbindung übergeben."));
			foreach (int id in DistributionTitleList.IDs(streamdbcon, "SELECT ID FROM albums"))
			{
				DistributionAlbum a = new DistributionAlbum(streamdbcon);
				a.Load(id);
				albums.Add(a.ID, a);
			}
		}
	}
}
