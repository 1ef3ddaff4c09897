using DatabaseLibrary;

namespace Webshop.Shopware
{
	/// <summary>
	/// Eine Datei der Medienverwaltung des Shops (Tabelle s_media) in ihrem Album.
	/// </summary>
	public class s_media : sw_base
	{
		/// <summary>
		/// Das Album des Shops für Dateien ohne eigenes Album.
		/// </summary>
		public const string ALBUM_SONSTIGES = "Unsortiert";
		public const int ALBUM_SONSTIGES_ID = -10;

		private static int _id_;
		public int albumID = ALBUM_SONSTIGES_ID;
		public string name = string.Empty;
		public string description = string.Empty;
		public string path = string.Empty;
		public string type = string.Empty;
		public string extension = string.Empty;
		public int file_size;
		public int userID;

		public s_media(DB_Connection dbConn, int ID)
		{
			if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);
			using (DataReaderEx drx = dbConn.getResultReaderEx("SELECT * FROM s_media WHERE id=@id", new Parameter("id", ID)))
			{
				if (drx.Read())
				{
					id = drx.GetInt32("id");
					albumID = drx.GetInt32("albumID");
					name = drx.GetNullsafeString("name");
					description = drx.GetNullsafeString("description");
					path = drx.GetNullsafeString("path");
					type = drx.GetNullsafeString("type");
					extension = drx.GetNullsafeString("extension");
					file_size = drx.GetNullsafeInt("file_size");
					userID = drx.GetNullsafeInt("userID");
					_status_ = swStatus.Loaded;
					return;
				}
			}
			id = _id_ = _id_ + 1;
		}

		public override void Save(SqlGenerator SqlGen)
		{
			switch (ExportGenerator.Modus)
			{
				case swModus.alle:
				case swModus.Medium:
					Save(SqlGen, null);
					break;
			}
			_status_ = swStatus.Saved;
		}
	}

	/// <summary>
	/// Die Attributzeile eines Artikelbildes (Tabelle s_articles_img_attributes).
	/// </summary>
	public class s_articles_img_attributes : sw_base
	{
		private static int _id_;
		public int imageID;

		public s_articles_img_attributes(DB_Connection dbConn, int ImageID)
		{
			if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);
			using (DataReaderEx drx = dbConn.getResultReaderEx("SELECT * FROM s_articles_img_attributes WHERE imageID=@imageID", new Parameter("imageID", ImageID)))
			{
				if (drx.Read())
				{
					id = drx.GetInt32("id");
					imageID = drx.GetInt32("imageID");
					_status_ = swStatus.Loaded;
					return;
				}
			}
			imageID = ImageID;
			id = _id_ = _id_ + 1;
		}

		public override void Save(SqlGenerator SqlGen)
		{
			switch (ExportGenerator.Modus)
			{
				case swModus.alle:
				case swModus.Medium:
					Save(SqlGen, null);
					break;
			}
			_status_ = swStatus.Saved;
		}
	}

	/// <summary>
	/// Ein Artikel des Shops mit seiner Variante (Bestellnummer), wie die Liste der Shop-Artikel
	/// ihn zeigt.
	/// </summary>
	public class Artikelz
	{
		public string Name;
		public string OrderNumber;
		public bool Aktiv_A;
		public bool Aktiv_D;
		public int ID_A;
		public int ID_D;
	}
}
