using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Produktion > Terminal: the worker search, the resource picker and the time booking of the terminal, on the
	/// production tests' client.
	/// </summary>
	[Collection("Produktion")]
	public class TerminalTests
	{
		private readonly ProduktionFixture mandant;

		public TerminalTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>The production order position a terminal booking belongs to (only its ID is read).</summary>
		private sealed class Position : IDatensatz
		{
			public Position(int id) { ID = id; }
			public int ID { get; }
			public bool IsNew => false;
			public bool Modified => false;
			public void Save() { }
			public void Delete() { }
			public void Reject() { }
			public void SetModified() { }
		}

		/// <summary>The terminal's worker search, with its list open to the test.</summary>
		private sealed class MitarbeiterSuche : Terminal.Steuerelemente.MitarbeiterSuchDlg
		{
			public MitarbeiterSuche(string suchtext) : base(suchtext) { }
			public int Treffer => vlv.VirtualListSize;
		}

		/// <summary>A worker with the number, for the employee given (0: none).</summary>
		private int Arbeitskraft(string nummer, int persID)
		{
			int header = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", nummer),
				new Parameter("aMatchCode", nummer), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			return mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", header), new Parameter("PersID", persID),
				new Parameter("DetailID", mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("KOSTENSTELLEID", 0))));
		}

		// Produktion > Terminal: the worker search leaves out the worker of an employee who is no longer active.
		[Fact]
		public void TerminalWorkerSearchLeavesOutTheWorkerOfAnInactiveEmployee()
		{
			int pers = mandant.Db.InsertValues_ID("personal", new Parameter("aName", "Alt"), new Parameter("aVName", "Otto"),
				new Parameter("bMitarbeiternochaktiv", 0));
			Arbeitskraft("TERM-ALT", pers);

			using (MitarbeiterSuche suche = new MitarbeiterSuche("TERM-ALT"))
				Assert.Equal(0, suche.Treffer);
		}

		// Produktion > Terminal: a worker number set in the resource picker is the picker's number afterwards.
		[Fact]
		public void WorkerNumberSetInTheResourcePickerIsItsNumber()
		{
			int arbeitskraft = Arbeitskraft("TERM-17", 0);
			using (Terminal.Steuerelemente.TerminalRessourcenPicker picker = new Terminal.Steuerelemente.TerminalRessourcenPicker())
			{
				picker.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft;
				picker.RessourcenNummer = "TERM-17";
				Assert.Equal(arbeitskraft, picker.Ressource.ID);
				Assert.Equal("TERM-17", picker.RessourcenNummer);
			}
		}

		// Produktion > Terminal: an unknown worker number in a picker without an error handler selects no worker.
		[Fact]
		public void UnknownWorkerNumberInTheResourcePickerSelectsNoWorker()
		{
			using (Terminal.Steuerelemente.TerminalRessourcenPicker picker = new Terminal.Steuerelemente.TerminalRessourcenPicker())
			{
				picker.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft;
				picker.RessourcenNummer = "TERM-UNBEKANNT";
				Assert.Null(picker.Ressource);
			}
		}

		// Rule: one measurement per order position and worker; the refused second one leaves no transaction open.
		[Fact]
		public void RefusedSecondBookingLeavesNoTransactionOpen()
		{
			new Terminal.Zeiterfassung(mandant.User, new Position(601), 21).StarteTSLohn();

			Terminal.Zeiterfassung zweite = new Terminal.Zeiterfassung(mandant.User, new Position(601), 21);
			Assert.Throws<InvalidOperationException>(() => zweite.StarteTSLohn());
			Assert.False(mandant.Db.InTransaction);
		}
	}
}
