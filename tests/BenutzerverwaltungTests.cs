using System;
using System.Security;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own on the test server, with the tables of the user management and one user
	/// (the test account) who may only read in role "41".
	/// </summary>
	public sealed class MandantFixture : IDisposable
	{
		public readonly string Name = "zephir_usertest_" + Guid.NewGuid().ToString("N").Substring(0, 8);

		public MandantFixture()
		{
			using (DB_Connection root = new DB_Connection("", "127.0.0.1", 3306, "zephir_test", "zephir_test"))
				root.nonquery("CREATE DATABASE " + Name + " CHARACTER SET utf8mb4");
			using (DB_Connection conn = new DB_Connection(Name, "127.0.0.1", 3306, "zephir_test", "zephir_test"))
			{
				BenutzerSchema.Anlegen(conn);
				byte[] rechte = new byte[0x42];
				rechte[0x41] = (byte)(RoleAccess.List | RoleAccess.Read);
				conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", rechte));
			}
		}

		public User Anmelden() => new User(Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");

		public void Dispose()
		{
			using (DB_Connection root = new DB_Connection("", "127.0.0.1", 3306, "zephir_test", "zephir_test"))
				root.nonquery("DROP DATABASE " + Name);
		}
	}

	public class BenutzerverwaltungTests : IClassFixture<MandantFixture>
	{
		private readonly MandantFixture mandant;

		public BenutzerverwaltungTests(MandantFixture Mandant)
		{
			mandant = Mandant;
		}

		[Fact]
		public void MissingRightMakesGuardedCallFail()
		{
			User user = mandant.Anmelden();

			user.RolePermissionEx("41", RoleAccess.Read);
			Assert.Throws<SecurityException>(() => user.RolePermissionEx("41", RoleAccess.Write));
			Assert.Throws<SecurityException>(() => user.RolePermissionEx("42", RoleAccess.Read));
			Assert.False(user.IsInRole_FullAccess("41"));
		}

		[Fact]
		public void StoredSettingComesBackAfterNewLogin()
		{
			User user = mandant.Anmelden();
			user.SetBoolValue(typeof(BenutzerverwaltungTests), "Spalten", true);
			user.SetIntValue(typeof(BenutzerverwaltungTests), "Breite", 120);
			user.SetIntValue(typeof(BenutzerverwaltungTests), "Breite", 240);
			user.Datenbankverbindung.Close();

			User wieder = mandant.Anmelden();

			Assert.True(wieder.GetBoolValue(typeof(BenutzerverwaltungTests), "Spalten", false));
			Assert.Equal(240, wieder.GetIntValue(typeof(BenutzerverwaltungTests), "Breite", 0));
			Assert.Equal(7, wieder.GetIntValue(typeof(BenutzerverwaltungTests), "Höhe", 7));
		}
	}
}
