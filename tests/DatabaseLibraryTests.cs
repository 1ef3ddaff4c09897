using System;
using System.Reflection;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using Fenvito.Dal.Schema;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Makes a database of its own on the test server (tests/run starts it) and drops it afterwards.
	/// </summary>
	public sealed class DatenbankFixture : IDisposable
	{
		public readonly string Name = "zephir_dbtest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		public readonly DB_Connection Conn;

		public DatenbankFixture()
		{
			using (DB_Connection root = new DB_Connection("", "127.0.0.1", 3306, "zephir_test", "zephir_test"))
				root.nonquery("CREATE DATABASE " + Name + " CHARACTER SET utf8mb4");
			Conn = new DB_Connection(Name, "127.0.0.1", 3306, "zephir_test", "zephir_test");
			Conn.nonquery("CREATE TABLE beleg (BelegID INT AUTO_INCREMENT PRIMARY KEY, aText VARCHAR(100), dateDatum DATE, "
				+ "datetimeZeit DATETIME, fpBetrag DECIMAL(18,4)) ENGINE=InnoDB");
			Conn.nonquery("CREATE TABLE perflog (PIdx INT AUTO_INCREMENT PRIMARY KEY, UserID INT, eGroup VARCHAR(50), "
				+ "dateZeitstempel DATETIME, Milliseconds INT, aText VARCHAR(255), aSpare1 VARCHAR(255), aSpare2 VARCHAR(255)) ENGINE=InnoDB");
		}

		public void Dispose()
		{
			Conn.nonquery("DROP DATABASE " + Name);
			Conn.Dispose();
		}
	}

	public class DatabaseLibraryTests : IClassFixture<DatenbankFixture>
	{
		private readonly DB_Connection db;

		public DatabaseLibraryTests(DatenbankFixture Fixture)
		{
			db = Fixture.Conn;
		}

		private int Anzahl(string Text) => Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM beleg WHERE aText=?", new Parameter("aText", Text)));

		[Fact]
		public void RolledBackTransactionLeavesNothing()
		{
			db.BeginTransaction();
			db.InsertValues("beleg", new Parameter("aText", "rollback"));
			db.BeginTransaction();
			db.nonquery("INSERT INTO beleg (aText) VALUES ('rollback')");
			db.Commit();
			db.Rollback();

			TransactionSavepoint ts = new TransactionSavepoint(db);
			ts.BeginTransaction();
			db.InsertValues("beleg", new Parameter("aText", "rollback"));
			ts.Rollback();

			Assert.False(db.InTransaction);
			Assert.Equal(0, Anzahl("rollback"));
		}

		[Fact]
		public void EscapingKeepsQuoteInsideValue()
		{
			const string text = "O'Neil \\ \"Zoll\" ';--";
			db.nonquery("INSERT INTO beleg (aText) VALUES ('" + DbTools.Escape(text) + "')");
			db.nonquery("INSERT INTO beleg (aText) VALUES (" + DbTools.ValueToDBValue(text) + ")");

			Assert.Equal(2, Anzahl(text));
			Assert.Equal(text, db.gettext("SELECT aText FROM beleg WHERE aText='" + DbTools.Escape(text) + "' LIMIT 1"));
		}

		[Fact]
		public void DateAndDecimalSurviveRoundTrip()
		{
			ZephirDate datum = new ZephirDate(2024, 2, 29);
			DateTime zeit = new DateTime(2023, 12, 31, 23, 59, 58);
			decimal betrag = -12345.6789m;
			int id = db.InsertValues_ID("beleg", new Parameter("aText", "rundreise"), new Parameter("dateDatum", datum),
				new Parameter("datetimeZeit", zeit), new Parameter("fpBetrag", betrag));

			using (IDataReaderEx r = db.getResultReaderEx("SELECT * FROM beleg WHERE BelegID=" + id))
			{
				Assert.True(r.Read());
				Assert.Equal(datum, r.GetZephirDate("dateDatum"));
				Assert.Equal(zeit, r.GetDateTime("datetimeZeit"));
				Assert.Equal(betrag, r.GetDecimal("fpBetrag"));
			}
			Assert.Equal(betrag, DbTools.ToDecimal(db.gettext("SELECT fpBetrag FROM beleg WHERE dateDatum=" + DbTools.DateToDBValue(datum)
				+ " AND datetimeZeit='" + DB_Connection.DateTimeToDBString(zeit) + "' AND fpBetrag=" + DB_Connection.DecimalToDBDecimal(betrag))));
		}

		[Fact]
		public void InsertReturnsItsNewID()
		{
			int id1 = db.InsertValues_ID("beleg", new Parameter("aText", "id"));
			int id2 = db.InsertValues_ID("beleg", new Parameter("BelegID", DBNull.Value), new Parameter("aText", "id"));

			Assert.True(id1 > 0);
			Assert.Equal(id1 + 1, id2);
			Assert.Equal("id", db.gettext("SELECT aText FROM beleg WHERE BelegID=?", new Parameter("BelegID", id2)));

			// A record passed for an ID column (e.g. a Kostenstelle for KostenstelleID) goes in as its ID.
			db.InsertValues("beleg", new Parameter("BelegID", new Satz(id2 + 10)), new Parameter("aText", "satz"));
			Assert.Equal("satz", db.gettext("SELECT aText FROM beleg WHERE BelegID=?", new Parameter("BelegID", id2 + 10)));
		}

		private sealed class Satz : IDatabaseRow
		{
			public Satz(int ID) { this.ID = ID; }
			public int ID { get; }
		}

		[Fact]
		public void DataTableSavesOnlyWhatChanged()
		{
			ZephirDataTable zdt = new ZephirDataTable(db, "beleg", "SELECT * FROM beleg WHERE aText LIKE 'zdt%'", null, "BelegID");
			zdt.AddRow();
			zdt["aText"] = "zdt-neu";
			zdt["fpBetrag"] = 1.5m;
			Assert.True(zdt.IsNew());
			Assert.True(zdt.Update());
			Assert.False(zdt.IsNew());
			Assert.True(zdt.GetInt32("BelegID") > 0);
			Assert.False(zdt.Update());

			Assert.True(zdt.LocateEx("aText", "ZDT-NEU"));
			zdt.DeleteRow();
			Assert.True(zdt.Update());
			Assert.Equal(0, Anzahl("zdt-neu"));
		}

		[Fact]
		public void ExceptionsSwitchOfOneStatement()
		{
			Assert.Null(db.getScalar("SELECT nichtda FROM beleg", false));
			Assert.Empty(db.getSingleColumn("SELECT nichtda FROM beleg", false));
			Assert.ThrowsAny<ZephirException>(() => db.getScalar("SELECT nichtda FROM beleg", true));
			// the switch holds for one statement only; the connection's setting throws again
			Assert.ThrowsAny<ZephirException>(() => db.getScalar("SELECT nichtda FROM beleg"));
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
	}
}
