/*
 * Search panel that looks up cost centres and cost objects in the Kostenstelle table and shows
 * them in one list per tab. The search text, the field choice in cobSuche and the selected tab
 * together decide the query; a tab change or SucheBeginnen runs it for the visible tab only. Both
 * searches need a user set through User, which also supplies the database connection unless one is
 * set via DataBase.
 */
namespace AuswertungModul
{
using WindowsControlLibrary.BaseControls.ListViewControl;
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;
	using FiBuModul;
	using WindowsControlLibrary;
	using FiBuModul.Buchungsperiode;
	using FiBuModul.Kostenstelle;
	using static WindowsControlLibrary.SucheToolkit;

	public partial class KstKontenSuchPanel : SuchPanel
	{
		private const string AlleFelder = "Alle Felder";

		private const string KontoNr = "Kontonummer";

		private const string Bezeichnung = "Bezeichnung";

		/// <summary>
		/// Upper bound for the rows loaded into a list; the record count label is not capped by it.
		/// </summary>
		private int displayMax = 5000;

		public KstKontenSuchPanel()
		{
			InitializeComponent();

			cobSuche.Items.Add(AlleFelder);
			cobSuche.Items.Add(KontoNr);
			cobSuche.Items.Add(Bezeichnung);
			cobSuche.Text = AlleFelder;

			lviKostenstelle.SetColumnTypes(
				ZephirColumnTypes.INT,
				ZephirColumnTypes.VCHAR,
				ZephirColumnTypes.VCHAR
			);

			lviKostenträger.SetColumnTypes(
				ZephirColumnTypes.INT,
				ZephirColumnTypes.VCHAR,
				ZephirColumnTypes.VCHAR
			);

			// Text edits are passed to the base class, so any re-run of the search on typing is
			// handled there.
			tbSuchText.TextChanged += base.OnBenutzereingabe;
			SucheBeginnen();
		}

		public BuchPeriodePicker PeriodeVon => ucZeitraumVon;

		public BuchPeriodePicker PeriodeBis => ucZeitraumBis;

		/// <summary>
		/// Any tab other than the cost centre tab counts as the cost object tab, and Typ follows
		/// the same rule.
		/// </summary>
		public TabPage ActiveTabPage => tabControl1.SelectedTab == tpKostenstellen
													? tpKostenstellen
													: tpKostenträger;

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public DB_Connection DataBase { set { dbConn = value; } }

		public ZephirListView KostenstelleListView => lviKostenstelle;

		public ZephirListView KostenträgerListView => lviKostenträger;

		public override void SuchfeldFokussieren() => ActiveControl = tbSuchText;

		public override void Listenwechsel()
		{
			// When focus is in the search box, the first list gets selected; otherwise the tab
			// checks below decide where focus goes next.
			if(gbSuche.ContainsFocus)
				EnsureListViewSelected(lviKostenstelle);

			else if(tpKostenstellen.ContainsFocus)
				EnsureListViewSelected(lviKostenträger);

			else if(tpKostenträger.ContainsFocus)
				SuchfeldFokussieren();
		}

		/// <summary>
		/// The cost object list is returned whenever the cost centre list lacks focus, including
		/// while the search box has focus.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				if(lviKostenstelle.Focused)
					return lviKostenstelle;

				return lviKostenträger;
			}
		}

		/// <summary>
		/// The connection is taken from the user only when the user is not null; setting null keeps
		/// the previous dbConn.
		/// </summary>
		public override User User
		{
			set
			{
				user = value;
				ucZeitraumBis.User = user;
				ucZeitraumVon.User = user;

				if(value != null)
					dbConn = user.Datenbankverbindung;
			}
		}

		public KstKtrTyp Typ
		{
			get
			{
				if(tabControl1.SelectedTab == tpKostenstellen)
					return KstKtrTyp.Kostenstelle;

				return KstKtrTyp.Kostenträger;
			}
		}

		/// <summary>
		/// Reuses the tab handler, which ignores its sender and event arguments, so passing nulls
		/// is fine.
		/// </summary>
		public override void SucheBeginnen() =>
			tabControl1_SelectedIndexChanged(null, null);

		private void SucheBeginnen_Kostenträger()
		{
			if(dbConn == null) return;

			lviKostenträger.Items.Clear();

			// The cost object query applies the search text to the fields chosen in cobSuche for
			// both the count and the list.
			var felder = cobSuche.Text == KontoNr
							? new[] { "Ktr.Nummer" }
							: cobSuche.Text == Bezeichnung
								? new[] { "Ktr.aName" }
								: new[] { "Ktr.Nummer", "Ktr.aName", "Ktr.aBeschreibung" };
			// Both record types share one table and are told apart by eTyp, so the type filter is
			// appended after the search condition.
			var strSqlCount = " from Kostenstelle Ktr where "
								+ GetSuchString(felder, tbSuchText.Text.Trim(), true)
								+ " and eTyp = " + KstKtrTyp.Kostenträger.ID;

			// The count covers all matches, so with DisplayMax 5000 and 7000 matching numbers the
			// label reports 7000 while the list holds 5000.
			DisplayResultStatus(
				lbDatensätze,
				int.Parse(dbConn.gettext("select count(distinct Ktr.Nummer) " + strSqlCount))
			);

			IList Resultset = null;
			// Grouping by Nummer yields one row per number, matching the distinct count above.
			Resultset = dbConn.getmore(
				"select Ktr.Nummer, Ktr.aName, Ktr.aBeschreibung,  Ktr.KostenstelleID"
					+ $"{strSqlCount} group by Ktr.Nummer limit {DisplayMax}"
			);

			lviKostenträger.Items.Clear();

			foreach(IList IL in Resultset)
			{
				var LV = new ListViewItem(IL[0].ToString());
				LV.SubItems.Add(IL[1] + "");
				LV.SubItems.Add(IL[2] + "");
				// The Tag keeps the record's KostenstelleID as an int, so callers can identify the
				// row without parsing the displayed number.
				LV.Tag = int.Parse(IL[3].ToString());
				lviKostenträger.Items.Add(LV);
			}
		}

		private void SucheBeginnen_Kostenstelle()
		{
			if(dbConn == null) return;

			lviKostenstelle.Items.Clear();

			var strSuchtext = tbSuchText.Text.Trim();

			var strSqlSuche = " from Kostenstelle kst where ";

			// Same field mapping as the cost object search, written as a switch over the three
			// combo box entries.
			switch(cobSuche.Text)
			{
				case AlleFelder:
					strSqlSuche += GetSuchString(
						new[]
						{ "kst.Nummer", "kst.aName", "kst.aBeschreibung" },
						strSuchtext,
						true
					);
					break;
				case KontoNr:
					strSqlSuche += GetSuchString(
						new[] { "kst.Nummer" },
						strSuchtext,
						true
					);
					break;
				case Bezeichnung:
					strSqlSuche += GetSuchString(
						new[] { "kst.aName" },
						strSuchtext,
						true
					);
					break;
			}

			strSqlSuche += " and eTyp = " + KstKtrTyp.Kostenstelle.ID;

			DisplayResultStatus(
				lbDatensätze,
				int.Parse(dbConn.gettext(
					"select count(distinct kst.Nummer) "
						+ strSqlSuche
				))
			);

			IList Resultset = null;
			Resultset = dbConn.getmore(
				" select kst.Nummer, kst.aName, kst.aBeschreibung,  kst.KostenstelleID"
					+ $"{strSqlSuche} group by kst.Nummer limit {DisplayMax}"
			);

			lviKostenstelle.Items.Clear();

			foreach(IList IL in Resultset)
			{
				var LV = new ListViewItem(IL[0].ToString());
				LV.SubItems.Add(IL[1] + "");
				LV.SubItems.Add(IL[2] + "");
				LV.Tag = int.Parse(IL[3].ToString());
				lviKostenstelle.Items.Add(LV);
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Without a user no query runs, so the constructor's call to SucheBeginnen leaves both
			// lists untouched until a user is set.
			if(user == null) return;

			if(tabControl1.SelectedTab == tpKostenstellen)
				SucheBeginnen_Kostenstelle();
			else
				SucheBeginnen_Kostenträger();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components!=null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
	}
}
