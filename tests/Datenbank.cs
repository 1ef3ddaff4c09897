using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DatabaseLibrary;

// The program keeps the logged-in user, the current connection and the language in static state:
// test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
// xunit's own order hangs on the assembly's path, so a clone elsewhere ran the classes in another order:
// by name, every checkout runs them alike.
[assembly: Xunit.TestCollectionOrderer("Tests.NachNamen", "Tests")]
[assembly: Xunit.TestCaseOrderer("Tests.NachNamen", "Tests")]

namespace Tests
{
	public sealed class NachNamen : Xunit.ITestCollectionOrderer, Xunit.Sdk.ITestCaseOrderer
	{
		public IEnumerable<Xunit.Abstractions.ITestCollection> OrderTestCollections(IEnumerable<Xunit.Abstractions.ITestCollection> Sammlungen)
		{
			return Sammlungen.OrderBy(s => s.DisplayName, StringComparer.Ordinal);
		}

		public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> Tests) where T : Xunit.Abstractions.ITestCase
		{
			return Tests.OrderBy(t => t.DisplayName, StringComparer.Ordinal);
		}
	}

	/// <summary>
	/// A client database of its own on the test server (tests/run starts it), made from the shipped
	/// lib/Mainproject/schema.sql under a unique name, and dropped again on Dispose. Usable as an xunit
	/// class fixture or in a using block: Conn is open on it as the test account.
	/// </summary>
	public sealed class Datenbank : IDisposable
	{
		public const string Server = "127.0.0.1";
		public const int Port = 3306;
		public const string Benutzer = "zephir_test";
		public const string Passwort = "zephir_test";

		public readonly string Name;
		public readonly DB_Connection Conn;

		public Datenbank() : this("zephir_test")
		{
		}

		internal Datenbank(string Präfix)
		{
			Name = Präfix + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (DB_Connection root = new DB_Connection("", Server, Port, Benutzer, Passwort))
				root.nonquery("CREATE DATABASE " + Name + " CHARACTER SET utf8mb4");
			Conn = new DB_Connection(Name, Server, Port, Benutzer, Passwort);
			foreach (string sql in Anweisungen(SchemaDatei("schema.sql")))
				Conn.nonquery(sql);
		}

		/// <summary>
		/// A file of lib/Mainproject, found from the test assembly's folder upwards.
		/// </summary>
		public static string SchemaDatei(string Datei)
		{
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
			{
				string pfad = Path.Combine(d.FullName, "lib", "Mainproject", Datei);
				if (File.Exists(pfad))
					return pfad;
			}
			throw new FileNotFoundException("lib/Mainproject/" + Datei + " not found above " + AppDomain.CurrentDomain.BaseDirectory);
		}

		/// <summary>
		/// The statements of an SQL file (comment lines dropped, split at a ';' ending a line).
		/// </summary>
		public static string[] Anweisungen(string Datei)
		{
			string text = Regex.Replace(File.ReadAllText(Datei), @"^\s*--.*$", "", RegexOptions.Multiline);
			return Array.FindAll(Regex.Split(text, @";\s*$", RegexOptions.Multiline), s => s.Trim().Length > 0);
		}

		public void Dispose()
		{
			Conn.nonquery("DROP DATABASE " + Name);
			Conn.Dispose();
		}
	}
}
