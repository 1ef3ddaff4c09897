using System;
using System.IO;
using DatabaseLibrary;
using EDIFACT.StreamDB;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A streamdb database of its own (lib/EDIFACT/StreamDB/streamdb.sql), set as the connection the
	/// StreamDB classes share, dropped afterwards.
	/// </summary>
	public sealed class StreamDbFixture : IDisposable
	{
		public readonly string Name = "zephir_streamdb_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		public readonly DB_Connection Conn;

		public StreamDbFixture()
		{
			using (DB_Connection root = new DB_Connection("", "127.0.0.1", 3306, "zephir_test", "zephir_test"))
				root.nonquery("CREATE DATABASE " + Name + " CHARACTER SET utf8mb4");
			Conn = new DB_Connection(Name, "127.0.0.1", 3306, "zephir_test", "zephir_test");
			foreach (string statement in File.ReadAllText(Quelle("lib/EDIFACT/StreamDB/streamdb.sql")).Split(';'))
				if (statement.Contains("CREATE"))
					Conn.nonquery(statement.Substring(statement.IndexOf("CREATE")));
			StreamDBStatic.StreamDbCon = Conn;
		}

		/// <summary>A file of the checkout, found from the test assembly's folder upwards.</summary>
		public static string Quelle(string pfad)
		{
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, pfad)))
					return Path.Combine(d.FullName, pfad);
			throw new FileNotFoundException(pfad);
		}

		public void Dispose()
		{
			StreamDBStatic.StreamDbCon = null;
			Conn.nonquery("DROP DATABASE " + Name);
			Conn.Dispose();
		}
	}

	public class StreamDbImportTests : IClassFixture<StreamDbFixture>
	{
		private readonly DB_Connection db;

		public StreamDbImportTests(StreamDbFixture fixture)
		{
			db = fixture.Conn;
		}

		private int Anzahl(string tabelle) => Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM " + tabelle));

		// Datei > Import > StreamDB (the import of TitleFormular/DistributionAlbumFormular): a distribution
		// list file is read and saved; each title and album is stored once and the titles are
		// assigned to the album of their barcode.
		[Fact]
		public void DistributionListImportStoresTitlesAlbumAndAssignments()
		{
			string datei = StreamDbFixture.Quelle("tests/Data/Import/distributionsliste.csv");
			DistributionItemList liste = DistributionListImportFormular.Einlesen(datei, db);
			DistributionListImportFormular.Importieren(liste, db);

			Assert.Equal(3, Anzahl("distributionlist"));
			Assert.Equal(2, Anzahl("titles"));
			Assert.Equal(1, Anzahl("albums"));
			Assert.Equal(5.94M, Convert.ToDecimal(db.getScalar("SELECT SUM(Subtotal) FROM distributionlist")));
			DistributionAlbum album = DistributionAlbum.Load("4012345000011");
			Assert.Equal("Nachtfahrt", album.AlbumName);
			Assert.Equal(2, album.AlbumTitel.Count);
			DistributionTitle kehre = DistributionTitle.Load("DEX120000002");
			Assert.Equal("Kehre", kehre.Title);
			Assert.Contains(album.AlbumTitel.Values, z => z.TitleID == kehre.ID);

			// Imported again: the titles and the album are found in the central lists, not stored twice.
			DistributionListImportFormular.Importieren(DistributionListImportFormular.Einlesen(datei, db), db);
			Assert.Equal(2, Anzahl("titles"));
			Assert.Equal(1, Anzahl("albums"));
			Assert.Equal(2, Anzahl("albumtitlezuordnungen"));
		}
	}
}
