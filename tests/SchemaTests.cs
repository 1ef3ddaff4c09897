using System;
using System.Collections.Generic;
using System.Reflection;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.ZephirEinrichtung;
using Xunit;

namespace Tests
{
	public class SchemaTests
	{
		[Fact]
		public void EveryDalTableStandsWithItsColumns()
		{
			using (Datenbank db = new Datenbank("zephir_schema"))
			{
				HashSet<string> spalten = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				using (IDataReaderEx rd = db.Conn.getResultReaderEx("SELECT TABLE_NAME,COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=?",
					new Parameter("TABLE_SCHEMA", db.Name)))
				{
					while (rd.Read())
						spalten.Add(rd.GetString(0) + "." + rd.GetString(1));
				}
				List<string> fehlt = new List<string>();
				int tabellen = 0;
				foreach (Type t in typeof(Fenvito.Dal.Schema.AnschriftTable).Assembly.GetTypes())
				{
					if (t.Namespace != "Fenvito.Dal.Schema" || t.IsAbstract || t.BaseType != typeof(Table) || t == typeof(Fenvito.Dal.Schema.TmpTable))
						continue;
					ConstructorInfo ctor = t.GetConstructor(new[] { typeof(string) });
					Table tab = ctor != null ? (Table)ctor.Invoke(new object[] { null }) : (Table)Activator.CreateInstance(t);
					tabellen++;
					foreach (TableColumn c in tab.Columns)
					{
						if (!spalten.Contains(tab.TableName + "." + c.ColumnName))
							fehlt.Add(tab.TableName + "." + c.ColumnName);
					}
				}
				Assert.True(tabellen > 500);
				Assert.Empty(fehlt);
			}
		}

		/// <summary>
		/// The README's first client: schema.sql, then erster_mandant.sql in the new database; its user
		/// "admin" logs in through the program's login (User) with all rights.
		/// </summary>
		[Fact]
		public void FirstClientsUserLogsInWithAllRights()
		{
			using (Datenbank db = new Datenbank("zephir_erster"))
			{
				foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("mandanten.sql")))
					db.Conn.nonquery(sql);
				try
				{
					foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")))
						db.Conn.nonquery(sql);

					User admin = new User(db.Name, Datenbank.Server, Datenbank.Port, "", "admin", "admin");
					try
					{
						Assert.Equal("admin", admin.Username);
						Assert.True(admin.DefaultAdminUser);
						foreach (string rolle in new[] { "00", "41", "43", "C6", "FF" })
							Assert.True(admin.IsInRole_FullAccess(rolle), rolle);
						Assert.True(admin.Rechte.Permission(Access.Users) && admin.Rechte.Permission(Access.Mandantenverwaltung));
						Assert.True(admin.Mandant.Einrichtungsstatus == Mandant.EinrichtungsstatusEnum.OK);
						Assert.Equal("Meine Firma", admin.Mandant.Firma1);
						Assert.Equal("ger", admin.Sprache.ISO639_2B);
						Assert.Equal(2, ZephirEinrichtung.GetEinrichtung(admin).MengenangabenNKS);
						Assert.Equal(db.Name, db.Conn.gettext("SELECT aDbName FROM mandanten.mandanten WHERE aName=?", new Parameter("aName", db.Name)));
					}
					finally
					{
						admin.LogoutEx();
					}
					Assert.ThrowsAny<Exception>(() => new User(db.Name, Datenbank.Server, Datenbank.Port, "", "admin", "falsch"));
				}
				finally
				{
					db.Conn.nonquery("DELETE FROM mandanten.mandanten WHERE aDbName=?", new Parameter("aDbName", db.Name));
					foreach (string recht in new[] { "ALL PRIVILEGES", "GRANT OPTION" })
						db.Conn.nonquery("REVOKE " + recht + " ON `" + db.Name + "`.* FROM 'admin'@'localhost', 'admin'@'127.0.0.1'");
				}
			}
		}
	}
}
