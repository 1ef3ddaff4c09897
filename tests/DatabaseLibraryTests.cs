using System;
using System.Reflection;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using Fenvito.Dal.Schema;
using Xunit;

namespace Tests
{
	public class DatabaseLibraryTests : IClassFixture<Datenbank>
	{
		private readonly DB_Connection db;

		public DatabaseLibraryTests(Datenbank Fixture)
		{
			db = Fixture.Conn;
		}

		private int Anzahl(string Text) => Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM fahrtenbuch WHERE aBemerkungen=?", new Parameter("aBemerkungen", Text)));

		[Fact]
		public void RolledBackTransactionLeavesNothing()
		{
			db.BeginTransaction();
			db.InsertValues("fahrtenbuch", new Parameter("aBemerkungen", "rollback"));
			db.BeginTransaction();
			db.nonquery("INSERT INTO fahrtenbuch (aBemerkungen) VALUES ('rollback')");
			db.Commit();
			db.Rollback();

			TransactionSavepoint ts = new TransactionSavepoint(db);
			ts.BeginTransaction();
			db.InsertValues("fahrtenbuch", new Parameter("aBemerkungen", "rollback"));
			ts.Rollback();

			Assert.False(db.InTransaction);
			Assert.Equal(0, Anzahl("rollback"));
		}

		[Fact]
		public void EscapingKeepsQuoteInsideValue()
		{
			const string text = "O'Neil \\ \"Zoll\" ';--";
			db.nonquery("INSERT INTO fahrtenbuch (aBemerkungen) VALUES ('" + DbTools.Escape(text) + "')");
			db.nonquery("INSERT INTO fahrtenbuch (aBemerkungen) VALUES (" + DbTools.ValueToDBValue(text) + ")");

			Assert.Equal(2, Anzahl(text));
			Assert.Equal(text, db.gettext("SELECT aBemerkungen FROM fahrtenbuch WHERE aBemerkungen='" + DbTools.Escape(text) + "' LIMIT 1"));
		}

		[Fact]
		public void DateAndDecimalSurviveRoundTrip()
		{
			ZephirDate datum = new ZephirDate(2024, 2, 29);
			DateTime zeit = new DateTime(2023, 12, 31, 23, 59, 58);
			decimal betrag = -12345.6789m;
			int id = db.InsertValues_ID("fahrtenbuch", new Parameter("aBemerkungen", "rundreise"), new Parameter("datetimeAbfahrt", datum),
				new Parameter("datetimeAnkunft", zeit), new Parameter("fpEntfernung", betrag));

			using (IDataReaderEx r = db.getResultReaderEx("SELECT * FROM fahrtenbuch WHERE FahrtenbuchID=" + id))
			{
				Assert.True(r.Read());
				Assert.Equal(datum, r.GetZephirDate("datetimeAbfahrt"));
				Assert.Equal(zeit, r.GetDateTime("datetimeAnkunft"));
				Assert.Equal(betrag, r.GetDecimal("fpEntfernung"));
			}
			Assert.Equal(betrag, decimal.Parse(db.gettext("SELECT fpEntfernung FROM fahrtenbuch WHERE datetimeAbfahrt=" + DbTools.DateToDBValue(datum)
				+ " AND datetimeAnkunft='" + DB_Connection.DateTimeToDBString(zeit) + "' AND fpEntfernung=" + DB_Connection.DecimalToDBDecimal(betrag))));
		}

		// A ZephirDate made from a time (the Fehlzeit dialog's times, a document dated now) gives its time to a time
		// column and only its date to a date column, so a day compared in SQL finds it.
		[Fact]
		public void ZephirDateGivesItsTimeToATimeColumnAndItsDateToADateColumn()
		{
			ZephirDate jetzt = new ZephirDate(new DateTime(2026, 12, 15, 14, 30, 0));
			db.InsertValues("fehlzeit", new Parameter("FehlzeitID", 1), new Parameter("dateVon", jetzt), new Parameter("timeVon", jetzt));

			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM fehlzeit WHERE dateVon <= '2026-12-15' AND timeVon = '14:30:00'")));
		}

		[Fact]
		public void InsertReturnsItsNewID()
		{
			int id1 = db.InsertValues_ID("fahrtenbuch", new Parameter("aBemerkungen", "id"));
			int id2 = db.InsertValues_ID("fahrtenbuch", new Parameter("FahrtenbuchID", DBNull.Value), new Parameter("aBemerkungen", "id"));

			Assert.True(id1 > 0);
			Assert.Equal(id1 + 1, id2);
			Assert.Equal("id", db.gettext("SELECT aBemerkungen FROM fahrtenbuch WHERE FahrtenbuchID=?", new Parameter("FahrtenbuchID", id2)));

			// A record passed for an ID column (e.g. a Kostenstelle for KostenstelleID) goes in as its ID.
			db.InsertValues("fahrtenbuch", new Parameter("FahrtenbuchID", new Satz(id2 + 10)), new Parameter("aBemerkungen", "satz"));
			Assert.Equal("satz", db.gettext("SELECT aBemerkungen FROM fahrtenbuch WHERE FahrtenbuchID=?", new Parameter("FahrtenbuchID", id2 + 10)));
		}

		private sealed class Satz : IDatabaseRow
		{
			public Satz(int ID) { this.ID = ID; }
			public int ID { get; }
		}

		[Fact]
		public void DataTableSavesOnlyWhatChanged()
		{
			ZephirDataTable zdt = new ZephirDataTable(db, "fahrtenbuch", "SELECT * FROM fahrtenbuch WHERE aBemerkungen LIKE 'zdt%'", null, "FahrtenbuchID");
			zdt.AddRow();
			zdt["aBemerkungen"] = "zdt-neu";
			zdt["fpEntfernung"] = 1.5m;
			Assert.True(zdt.IsNew());
			Assert.True(zdt.Update());
			Assert.False(zdt.IsNew());
			Assert.True(zdt.GetInt32("FahrtenbuchID") > 0);
			Assert.False(zdt.Update());

			Assert.True(zdt.LocateEx("aBemerkungen", "ZDT-NEU"));
			zdt.DeleteRow();
			Assert.True(zdt.Update());
			Assert.Equal(0, Anzahl("zdt-neu"));
		}

		[Fact]
		public void ExceptionsSwitchOfOneStatement()
		{
			Assert.Null(db.getScalar("SELECT nichtda FROM fahrtenbuch", false));
			Assert.Empty(db.getSingleColumn("SELECT nichtda FROM fahrtenbuch", false));
			Assert.ThrowsAny<ZephirException>(() => db.getScalar("SELECT nichtda FROM fahrtenbuch", true));
			// the switch holds for one statement only; the connection's setting throws again
			Assert.ThrowsAny<ZephirException>(() => db.getScalar("SELECT nichtda FROM fahrtenbuch"));
			Assert.Equal(1L, Convert.ToInt64(db.getScalar("SELECT 1", false)));
		}

		[Fact]
		public void LogGoesIntoPerflogThroughSchemaTables()
		{
			DB_Connection vorher = ConnectionHelper.CurrentDBConnection;
			try
			{
				ConnectionHelper.CurrentDBConnection = db;
				DateTime zeit = new DateTime(2025, 3, 4, 5, 6, 7, 890);
				Assert.True(LogHelper.AddDatabaseLog("Test", zeit, "Eintrag", "eins", null));
				Assert.Equal("eins", db.gettext("SELECT aSpare1 FROM perflog WHERE aText='Eintrag' AND eGroup='Test' AND Milliseconds=890"));
			}
			finally
			{
				ConnectionHelper.CurrentDBConnection = vorher;
			}
			// the report generator finds a table by its name (underscores dropped, any case)
			FieldInfo f = typeof(Tables).GetField("PERFLOG", BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Public);
			Assert.Same(Tables.Perflog, f.GetValue(null));
			Assert.Equal("perflog", Tables.Perflog.TableName);
		}

		[Fact]
		public void ZJsonReadsStoredTextWithBlanksAndLineBreaks()
		{
			var ger = new WindowsControlLibrary.Globalization.ISOcode("ger");
			// as read from a text column: blank in front, line break at the end
			var gelesen = new DatabaseLibrary.JSON.ZJson(ger, " {\"ger\":\"Haus\",\"eng\":\"house\"}\r\n");
			Assert.Equal("Haus", gelesen.GetString("ger"));
			Assert.Equal("house", gelesen.GetString("eng"));
			// indented JSON given to the property
			var gesetzt = new DatabaseLibrary.JSON.ZJson(ger);
			gesetzt.JSON = "{\n\t\"ger\": \"Haus\",\n\t\"eng\": \"house\"\n}";
			Assert.Equal("Haus", gesetzt.GetString("ger"));
			Assert.Equal("house", gesetzt.GetString("eng"));
		}
	}
}
