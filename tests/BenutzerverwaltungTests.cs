using System;
using System.Security;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own made from schema.sql (Datenbank), with one user
	/// (the test account) who may only read in role "41".
	/// </summary>
	public sealed class MandantFixture : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_usertest");
		public string Name => db.Name;

		public MandantFixture()
		{
			byte[] rechte = new byte[0x42];
			rechte[0x41] = (byte)(RoleAccess.List | RoleAccess.Read);
			db.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", rechte));
		}

		public User Anmelden() => new User(Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");

		public void Dispose() => db.Dispose();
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
