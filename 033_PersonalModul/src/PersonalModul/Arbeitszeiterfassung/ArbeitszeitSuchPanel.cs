/*
 * Searches staff (the Personal table) and external staff (the Leiharbeiter table) by a search text
 * and a chosen field, and fills one shared list view with the matches from both. The public
 * SucheBeginnen reads the text box and the field combo, then runs one SQL query per ticked group.
 * For each group it rebuilds the query tail in a field and passes it through ErweiterteAbfragen,
 * which can add date-based exclusions. Rows from both queries are collected first and put into the
 * list in a single AddRange. Separately, the SpaltenAusblenden, SpaltenEinblenden and
 * SpaltenOhneRechtAusblenden methods hide, show and protect confidential columns, either directly
 * or by the current user's roles.
 */
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// SuchPanel supplies dbConn, user, isLoading and the OnErweitern and OnBenutzereingabe hooks
	/// used here; this class fills in the search and the column rules.
	/// </summary>
	public class ArbeitszeitSuchPanel : SuchPanel
	{
		/// <summary>
		/// Upper bound used only by DisplayResultStatus to pick its message; SucheBeginnen adds
		/// every row it reads regardless of this value.
		/// </summary>
		private int displayMax = 5000;
		/// <summary>
		/// Query tail for external staff, from "from" onward; SucheBeginnen reassigns it from
		/// scratch before each use, and ErweiterteAbfragen may append to it.
		/// </summary>
		private string queryStringLeih;

		/// <summary>
		/// Query tail for staff, from "from" onward; rebuilt by SucheBeginnen on each search and
		/// extended by ErweiterteAbfragen.
		/// </summary>
		private string queryStringPers;
		#region controls

		private System.ComponentModel.IContainer components = null;

		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;

		private ColumnHeader chFunktion;
		private ColumnHeader chPN;
		private ColumnHeader chName;
		private ColumnHeader chVorname;
		private ColumnHeader chAbteilung;

		/// <summary>
		/// Single result list for both groups; column Index values 0 to 12 follow the AddRange
		/// order in InitializeComponent and key every SubItems and SpaltenGeschützt access.
		/// </summary>
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPrimary;

		public WindowsControlLibrary.FocusableGroupBox PersonalGroupBox;
		private ColumnHeader chBeschäftigtSeit;
		private ColumnHeader chEmailPrivat;
		private ColumnHeader chTelefonPrivat;
		private ColumnHeader chWohnort;
		private ColumnHeader chStraße;
		private ColumnHeader chMobil;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public System.Windows.Forms.Button buErweitern;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private CheckBox cbMitarbeiter;
		private CheckBox cbLeiharbeiter;
		private ColumnHeader chArt;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucAuswahlDatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		public WindowsControlLibrary.BaseControls.ZephirCheckBox cbNurAusgeschiedeneAnzeigen;
		private ColumnHeader chAustritt;

		#endregion

		/// <summary>
		/// Builds the controls, fills the field combo and sets column types, with isLoading held
		/// true so no search runs while state is half set up.
		/// </summary>
		public ArbeitszeitSuchPanel()
		{
			// SucheBeginnen returns at once while isLoading is true, so events raised by
			// InitializeComponent or by the Checked assignments below cannot start a query.
			this.isLoading = true;
			this.InitializeComponent();

			// With no current user this returns with isLoading still true, so every later
			// SucheBeginnen call on this instance returns without searching.
			if (User.Current == null)
				return;

			// The item strings come from the translated fields declared further down; field
			// initializers run before this body, so they are already set. SucheBeginnen compares
			// the combo text with these same fields, so items and comparisons must stay in step.
			this.cobSuchFelder.Items.Clear();
			this.cobSuchFelder.Items.Add(AlleFelder);
			this.cobSuchFelder.Items.Add(Nummer);
			this.cobSuchFelder.Items.Add(Vorname);
			this.cobSuchFelder.Items.Add(Nachname);
			this.cobSuchFelder.Items.Add(Matchcode);
			this.cobSuchFelder.Items.Add(Abteilung);
			this.cobSuchFelder.Items.Add(Funktion);
			this.cobSuchFelder.Text = AlleFelder;

			// One entry per list column (13), indexed by each header's Index; chArt and chAustritt
			// are not assigned and keep the enum's default value.
			ZephirColumnTypes[] zephirColumnTypes =
				new ZephirColumnTypes[this.lvPrimary.Columns.Count];

			// chPN is typed as a number while the rest are text, so the list view can handle this
			// column as numeric rather than as plain strings.
			zephirColumnTypes[this.chPN.Index] = ZephirColumnTypes.Number;
			zephirColumnTypes[this.chName.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chVorname.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chAbteilung.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chFunktion.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chBeschäftigtSeit.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chStraße.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chWohnort.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chTelefonPrivat.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chMobil.Index] = ZephirColumnTypes.Text;
			zephirColumnTypes[this.chEmailPrivat.Index] = ZephirColumnTypes.Text;

			// Both groups start ticked, so the first search covers staff and external staff.
			this.cbLeiharbeiter.Checked = true;
			this.cbMitarbeiter.Checked = true;

			// Column types are handed over before SetListViewColumns is called on the same list.
			this.ArbeitszeitListView.SetColumnTypes(zephirColumnTypes);

			this.ArbeitszeitListView.SetListViewColumns();

			// From here on, SucheBeginnen can run as long as a connection has been set through
			// DataBase.
			this.isLoading = false;
		}

		/// <summary>
		/// Write-only; SucheBeginnen returns early while no connection has been set.
		/// </summary>
		public DB_Connection DataBase
		{
			set { this.dbConn = value; }
		}

		/// <summary>
		/// Same list view object as lvPrimary, which ActiveListView also returns.
		/// </summary>
		public ZephirListView ArbeitszeitListView
		{
			get { return this.lvPrimary; }
		}


		/// <summary>
		/// The base class gets the same single list as the active one; there is no second view.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get { return this.lvPrimary; }
		}

		/// <summary>
		/// Read by DisplayResultStatus only; the default is 5000.
		/// </summary>
		public int DisplayMax
		{
			get { return this.displayMax; }
			set { this.displayMax = value; }
		}

		/// <summary>
		/// Translated labels for the field combo; SucheBeginnen matches on these exact strings, so
		/// "Bereich" selects the a.aBez column.
		/// </summary>
		private string Abteilung = Sprachtools.Translate("Bereich");
		private string AlleFelder = Sprachtools.Translate("Alle Felder");
		private string Funktion = Sprachtools.Translate("Funktion");
		private string Matchcode = Sprachtools.Translate("Matchcode");
		private string Nachname = Sprachtools.Translate("Nachname");
		private string Nummer = Sprachtools.Translate("Nummer");
		private string Vorname = Sprachtools.Translate("Vorname");

		/// <summary>
		/// Picks one of three messages for the result label. Example: Count 6000 with DisplayMax
		/// 5000 gives the "too many" text with 6000 and 5000 filled in; Count 0 gives the empty
		/// message; Count 42 gives "Datensätze: 42".
		/// </summary>
		private void DisplayResultStatus(int Count)
		{
			// Checked before the zero case, so any count above the limit takes this branch.
			if (Count > this.DisplayMax)
			{
				this.tbSearchResult.Text = Sprachtools.Translate(
					"Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", Count, this.DisplayMax);
			}
			else
			{
				// Count exactly equal to DisplayMax falls through to here and shows the plain
				// count.
				if (Count == 0)
				{
					this.tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
				}
				else
				{
					this.tbSearchResult.Text = Sprachtools.Translate(
						"Datensätze: {0}", Count);
				}
			}
		}

		/// <summary>Erweiterte Abfragen konstruieren.</summary>
		private void ErweiterteAbfragen()
		{
			// The MinValue date is only a placeholder; nothing is appended unless the date picker
			// holds a value.
			ZephirDate abfrageDatum = new ZephirDate(DateTime.MinValue);
			// With no date chosen, both query tails stay as they are and no exclusion applies.
			// Both fields are appended on every call, whichever search branch made it.
			if (this.ucAuswahlDatum.ZephirValue != null)
			{
				abfrageDatum = new ZephirDate(this.ucAuswahlDatum.ZephirValue.Date);
				// For staff, no absence, leave or sickness entry of the person may have a
				// range that covers the date. On top of that, no Anwesenheit row may exist for
				// that day. The date is written into the SQL as a quoted string by
				// DateTimeToDBString.
				this.queryStringPers = this.queryStringPers +
				                       " and not exists (select 1 from fehlzeit fz where p.persid=fz.persid and '" +
				                       DB_Connection.DateTimeToDBString(abfrageDatum.Date) + "'>=fz.dateVon  and '" +
				                       DB_Connection.DateTimeToDBString(abfrageDatum.Date) + "'<= fz.dateBis) and " +
				                       "not exists (select 1 from urlaub ur where p.persid=ur.persid and '" +
				                       DB_Connection.DateTimeToDBString(abfrageDatum.Date) + "'>=ur.dateVon  and '" +
				                       DB_Connection.DateTimeToDBString(abfrageDatum.Date) + "'<= ur.dateBis) and " +
				                       "not exists (select 1 from krankmeldungen km where p.persid=km.persid and '" +
				                       DB_Connection.DateTimeToDBString(abfrageDatum.Date) + "'>=km.dateKrankVon  and '" +
				                       DB_Connection.DateTimeToDBString(abfrageDatum.Date) + "'<= km.dateKrankBis) and " +
				                       "not exists (select 1 from Anwesenheit anw where p.persid=anw.persid and anw.dateDatum='" +
				                       DB_Connection.DateTimeToDBString(abfrageDatum.Date) + "')";
				// External staff are only filtered by Anwesenheit for the chosen day; unlike
				// staff, their absence, leave and sickness tables are not checked.
				this.queryStringLeih = this.queryStringLeih + " and not exists (select 1 from Anwesenheit anw where l.leiharbid=anw.leiharbid and anw.dateDatum='" + DB_Connection.DateTimeToDBString(abfrageDatum.Date) + "')";
			}
		}

		/// <summary>
		/// Passes the Erweitern button itself to the base class hook; buErweitern_Click routes here
		/// as well.
		/// </summary>
		public override void Erweitern()
		{
			this.OnErweitern(this.buErweitern);
		}

		/// <summary>
		/// Vertrauliche Spalten ausblenden und schützen.
		/// </summary>
		public void SpaltenAusblenden()
		{
			// One flag per column index, read once before any column is hidden or shown.
			bool[] vis = this.lvPrimary.GetColumnVisibilities();

			// Each confidential column is hidden only where its flag at that index is false;
			// columns whose flag is true are left as they are.
			if (!vis[this.chAbteilung.Index])
				this.lvPrimary.HideColumn(this.chAbteilung);
			if (!vis[this.chFunktion.Index])
				this.lvPrimary.HideColumn(this.chFunktion);
			if (!vis[this.chBeschäftigtSeit.Index])
				this.lvPrimary.HideColumn(this.chBeschäftigtSeit);
			if (!vis[this.chStraße.Index])
				this.lvPrimary.HideColumn(this.chStraße);
			if (!vis[this.chWohnort.Index])
				this.lvPrimary.HideColumn(this.chWohnort);
			if (!vis[this.chTelefonPrivat.Index])
				this.lvPrimary.HideColumn(this.chTelefonPrivat);
			if (!vis[this.chMobil.Index])
				this.lvPrimary.HideColumn(this.chMobil);
			if (!vis[this.chAustritt.Index])
				this.lvPrimary.HideColumn(this.chAustritt);
			if (!vis[this.chEmailPrivat.Index])
				this.lvPrimary.HideColumn(this.chEmailPrivat);

			// All nine confidential columns are marked 1 in SpaltenGeschützt whatever the flags
			// said; SpaltenEinblenden sets the same nine back to 0.
			this.lvPrimary.SpaltenGeschützt[this.chAbteilung.Index] = 1;
			this.lvPrimary.SpaltenGeschützt[this.chFunktion.Index] = 1;
			this.lvPrimary.SpaltenGeschützt[this.chBeschäftigtSeit.Index] = 1;
			this.lvPrimary.SpaltenGeschützt[this.chStraße.Index] = 1;
			this.lvPrimary.SpaltenGeschützt[this.chWohnort.Index] = 1;
			this.lvPrimary.SpaltenGeschützt[this.chTelefonPrivat.Index] = 1;
			this.lvPrimary.SpaltenGeschützt[this.chMobil.Index] = 1;
			this.lvPrimary.SpaltenGeschützt[this.chAustritt.Index] = 1;
			this.lvPrimary.SpaltenGeschützt[this.chEmailPrivat.Index] = 1;
		}

		/// <summary>
		/// Vertrauliche Spalten wieder anzeigen und freigeben.
		/// </summary>
		public void SpaltenEinblenden()
		{
			// Mirror of SpaltenAusblenden over the same nine columns: ShowColumn is called where
			// the flag is true, and protection is cleared for all nine.
			bool[] vis = this.lvPrimary.GetColumnVisibilities();

			if (vis[this.chAbteilung.Index])
				this.lvPrimary.ShowColumn(this.chAbteilung);
			if (vis[this.chFunktion.Index])
				this.lvPrimary.ShowColumn(this.chFunktion);
			if (vis[this.chBeschäftigtSeit.Index])
				this.lvPrimary.ShowColumn(this.chBeschäftigtSeit);
			if (vis[this.chStraße.Index])
				this.lvPrimary.ShowColumn(this.chStraße);
			if (vis[this.chWohnort.Index])
				this.lvPrimary.ShowColumn(this.chWohnort);
			if (vis[this.chTelefonPrivat.Index])
				this.lvPrimary.ShowColumn(this.chTelefonPrivat);
			if (vis[this.chMobil.Index])
				this.lvPrimary.ShowColumn(this.chMobil);
			if (vis[this.chAustritt.Index])
				this.lvPrimary.ShowColumn(this.chAustritt);
			if (vis[this.chEmailPrivat.Index])
				this.lvPrimary.ShowColumn(this.chEmailPrivat);

			// Protection is cleared for every confidential column even if ShowColumn was skipped
			// for it above.
			this.lvPrimary.SpaltenGeschützt[this.chAbteilung.Index] = 0;
			this.lvPrimary.SpaltenGeschützt[this.chFunktion.Index] = 0;
			this.lvPrimary.SpaltenGeschützt[this.chBeschäftigtSeit.Index] = 0;
			this.lvPrimary.SpaltenGeschützt[this.chStraße.Index] = 0;
			this.lvPrimary.SpaltenGeschützt[this.chWohnort.Index] = 0;
			this.lvPrimary.SpaltenGeschützt[this.chTelefonPrivat.Index] = 0;
			this.lvPrimary.SpaltenGeschützt[this.chMobil.Index] = 0;
			this.lvPrimary.SpaltenGeschützt[this.chAustritt.Index] = 0;
			this.lvPrimary.SpaltenGeschützt[this.chEmailPrivat.Index] = 0;
		}

		/// <summary>
		/// Spalten die für diesen Benutzer verboten sind nicht anzeigen, erlaubte
		/// aber anzeigen
		/// </summary>
		public void SpaltenOhneRechtAusblenden()
		{
			// Applies the current user's rights in two groups: identity columns (Art, Nr., names,
			// Bereich, Funktion) and confidential columns (dates, address, phones, e-mail). Each
			// group has a restrict block followed by a release block. User.Current must not be
			// null here.
			bool[] vis = this.lvPrimary.GetColumnVisibilities();

			#region Spalte Personal

			// Restricts when either role has no access or is missing for the user, covering both
			// staff and external staff; being in only one of the two roles is enough to restrict.
			if (User.Current.RolePermission(Rolle.Personal_Mitarbeiter_Personal, RoleAccess.None) ||
			    User.Current.IsInRole(Rolle.Personal_Mitarbeiter_Personal) == false ||
			    User.Current.RolePermission(Rolle.Personal_Fremdpersonal_Fremdpersonal, RoleAccess.None) ||
			    User.Current.IsInRole(Rolle.Personal_Fremdpersonal_Fremdpersonal) == false)
			{
				if (!vis[this.chPN.Index])
					this.lvPrimary.HideColumn(this.chPN);
				if (!vis[this.chName.Index])
					this.lvPrimary.HideColumn(this.chName);
				if (!vis[this.chVorname.Index])
					this.lvPrimary.HideColumn(this.chVorname);
				if (!vis[this.chAbteilung.Index])
					this.lvPrimary.HideColumn(this.chAbteilung);
				if (!vis[this.chFunktion.Index])
					this.lvPrimary.HideColumn(this.chFunktion);
				if (!vis[this.chArt.Index])
					this.lvPrimary.HideColumn(this.chArt);

				// wenn die Spalte schon ausgezogen ist, makieren
				this.lvPrimary.SpaltenGeschützt[this.chPN.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chName.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chVorname.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chAbteilung.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chFunktion.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chArt.Index] = 1;
			}

			// Releases only when both roles are held with view access. Because it runs after the
			// restrict block, its 0 values win if both conditions hold.
			if (User.Current.RolePermission(Rolle.Personal_Mitarbeiter_Personal, RoleAccess.View) &&
			    User.Current.IsInRole(Rolle.Personal_Mitarbeiter_Personal) &&
			    User.Current.RolePermission(Rolle.Personal_Fremdpersonal_Fremdpersonal, RoleAccess.View) &&
			    User.Current.IsInRole(Rolle.Personal_Fremdpersonal_Fremdpersonal))
			{
				if (vis[this.chPN.Index])
					this.lvPrimary.ShowColumn(this.chPN);
				if (vis[this.chName.Index])
					this.lvPrimary.ShowColumn(this.chName);
				if (vis[this.chVorname.Index])
					this.lvPrimary.ShowColumn(this.chVorname);
				if (vis[this.chAbteilung.Index])
					this.lvPrimary.ShowColumn(this.chAbteilung);
				if (vis[this.chFunktion.Index])
					this.lvPrimary.ShowColumn(this.chFunktion);
				if (vis[this.chArt.Index])
					this.lvPrimary.ShowColumn(this.chArt);

				// wenn schon ausgezogen entmakieren
				this.lvPrimary.SpaltenGeschützt[this.chPN.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chName.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chVorname.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chAbteilung.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chFunktion.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chArt.Index] = 0;
			}

			#endregion

			#region Spalte Vertraulich

			// Same rule as the identity group, applied to the Vertrauliches roles for both staff
			// and external staff.
			if (User.Current.RolePermission(Rolle.Personal_Mitarbeiter_Vertrauliches, RoleAccess.None) ||
			    User.Current.IsInRole(Rolle.Personal_Mitarbeiter_Vertrauliches) == false ||
			    User.Current.RolePermission(Rolle.Personal_Fremdpersonal_Vertrauliches, RoleAccess.None) ||
			    User.Current.IsInRole(Rolle.Personal_Fremdpersonal_Vertrauliches) == false)
			{
				if (!vis[this.chBeschäftigtSeit.Index])
					this.lvPrimary.HideColumn(this.chBeschäftigtSeit);
				if (!vis[this.chAustritt.Index])
					this.lvPrimary.HideColumn(this.chAustritt);
				if (!vis[this.chStraße.Index])
					this.lvPrimary.HideColumn(this.chStraße);
				if (!vis[this.chWohnort.Index])
					this.lvPrimary.HideColumn(this.chWohnort);
				if (!vis[this.chTelefonPrivat.Index])
					this.lvPrimary.HideColumn(this.chTelefonPrivat);
				if (!vis[this.chMobil.Index])
					this.lvPrimary.HideColumn(this.chMobil);
				if (!vis[this.chEmailPrivat.Index])
					this.lvPrimary.HideColumn(this.chEmailPrivat);

				// wenn die Spalte schon ausgezogen ist, makieren
				this.lvPrimary.SpaltenGeschützt[this.chBeschäftigtSeit.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chAustritt.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chStraße.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chWohnort.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chTelefonPrivat.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chMobil.Index] = 1;
				this.lvPrimary.SpaltenGeschützt[this.chEmailPrivat.Index] = 1;
			}

			// Needs view access through both Vertrauliches roles; the release runs second, so it
			// overrides the restrict block above.
			if (User.Current.RolePermission(Rolle.Personal_Mitarbeiter_Vertrauliches, RoleAccess.View) &&
			    User.Current.IsInRole(Rolle.Personal_Mitarbeiter_Vertrauliches) &&
			    User.Current.RolePermission(Rolle.Personal_Fremdpersonal_Vertrauliches, RoleAccess.View) &&
			    User.Current.IsInRole(Rolle.Personal_Fremdpersonal_Vertrauliches))
			{
				if (vis[this.chBeschäftigtSeit.Index])
					this.lvPrimary.ShowColumn(this.chBeschäftigtSeit);
				if (vis[this.chAustritt.Index])
					this.lvPrimary.ShowColumn(this.chAustritt);
				if (vis[this.chStraße.Index])
					this.lvPrimary.ShowColumn(this.chStraße);
				if (vis[this.chWohnort.Index])
					this.lvPrimary.ShowColumn(this.chWohnort);
				if (vis[this.chTelefonPrivat.Index])
					this.lvPrimary.ShowColumn(this.chTelefonPrivat);
				if (vis[this.chMobil.Index])
					this.lvPrimary.ShowColumn(this.chMobil);
				if (vis[this.chEmailPrivat.Index])
					this.lvPrimary.ShowColumn(this.chEmailPrivat);

				// wenn schon ausgezogen entmakieren
				this.lvPrimary.SpaltenGeschützt[this.chBeschäftigtSeit.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chAustritt.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chStraße.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chWohnort.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chTelefonPrivat.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chMobil.Index] = 0;
				this.lvPrimary.SpaltenGeschützt[this.chEmailPrivat.Index] = 0;
			}

			#endregion
		}

		/// <summary>
		/// Entry point used by the base panel; hands over the current search text and the selected
		/// field label.
		/// </summary>
		public override void SucheBeginnen()
		{
			this.SucheBeginnen(this.tbSuchText.Text,this.cobSuchFelder.Text);
		}

		/// <summary>
		/// Runs the staff query and then the external staff query, each only if its box is ticked,
		/// then replaces the list contents with the combined rows.
		/// </summary>
		private void SucheBeginnen(string Search, string SearchLocation)
		{
			// Without a connection, or while loading, the list and result label stay unchanged.
			if (this.dbConn == null)
			{
				return;
			}

			if (this.isLoading)
			{
				return;
			}

			#region Suchen

			// Collected first so the list is cleared and refilled in one step after both readers
			// are closed.
			List<ListViewItem> addableItems = new List<ListViewItem>();

			// Suche Personal
			if (this.cbMitarbeiter.Checked)
			{
				
				// The one-to-many left joins on fehlzeit, urlaub and krankmeldungen can give
				// several rows per person; the DISTINCT in the select folds them, since none of
				// their columns are selected.
				this.queryStringPers = " from Personal p " +
				                       " left join Bereiche a on p.BereichID=a.BereicheID " +
				                       "left join Funktion f on p.FunkID=f.FunkID " +
				                       "left join fehlzeit fehl on p.persid=fehl.persid " +
				                       "left join urlaub url on p.persid=url.persid " +
				                       "left join krankmeldungen kr on p.persid=kr.persid " +
				                       "left join Anschrift an on p.AnschriftID=an.AnschriftID " +
				                       " where ";

				// Unticked shows only active staff (flag 1); ticked shows only departed staff
				// (flag 0). Both states never appear in one search.
				if (this.cbNurAusgeschiedeneAnzeigen.Checked)
				{
					this.queryStringPers += " bMitarbeiternochaktiv=0 and ";
				}
				else
				{
					this.queryStringPers += " bMitarbeiternochaktiv=1 and ";
				}

				// Every branch appends GetSuchString right after "and ", so its result must be a
				// complete SQL condition. "Alle Felder" passes six columns, and each other label
				// passes one.
				if (SearchLocation == this.AlleFelder)
				{
					this.queryStringPers += SucheToolkit.GetSuchString(
						new string []{ "p.aVName", "p.aName", "p.Matchcode", "f.aFunktion", "a.aBez", "p.Nummer" }, Search);
				}
				else if (SearchLocation == this.Vorname)
				{
					this.queryStringPers += SucheToolkit.GetSuchString(new string[] { "p.aVName" }, Search);
				}
				else if (SearchLocation == this.Nachname)
				{
					this.queryStringPers += SucheToolkit.GetSuchString(new string[] { "p.aName" }, Search);
				}
				else if (SearchLocation == this.Matchcode)
				{
					this.queryStringPers += SucheToolkit.GetSuchString(new string[] { "p.Matchcode" }, Search);
				}
				else if (SearchLocation == this.Nummer)
				{
					this.queryStringPers += SucheToolkit.GetSuchString(new string[] { "p.Nummer" }, Search);
				}
				else if (SearchLocation == this.Funktion)
				{
					this.queryStringPers += SucheToolkit.GetSuchString(new string[] { "f.aFunktion" }, Search);
				}
				else if (SearchLocation == this.Abteilung)
				{
					this.queryStringPers += SucheToolkit.GetSuchString(new string[] { "a.aBez" }, Search);
				}

				// Bewerber und den Eintrag mit PersID 1 ausschließen
				this.queryStringPers += " and p.PersID>1 and bBewerber = 0 ";

				// Called after the PersID and Bewerber filters, so the date exclusions join the
				// where clause with a leading " and".
				this.ErweiterteAbfragen();
				
				// The reader is disposed when the loop ends; no connection state carries over into
				// the external staff query.
				using (IDataReaderEx reader = this.dbConn.getResultReaderEx(
					
	@" select DISTINCT p.Nummer,p.aName,p.aVName,a.aBez,f.aFunktion,p.dateEintritt,p.dateAustritt,an.aStrasse,an.aOrt,p.aprivtelvorw,p.aprivtel,p.aprivHandyVorw,p.aprivHandy,p.aPrivEmail,p.PersID " +
					this.queryStringPers))
				{
					while (reader.Read())
					{
						// The array length is the column count (13), so every subitem exists
						// before it is addressed by a header Index.
						ListViewItem lvitem =
							new ListViewItem(new string[this.lvPrimary.Columns.Count]);

						lvitem.SubItems[this.chPN.Index].Text =
							reader.GetString("Nummer");
						lvitem.SubItems[this.chName.Index].Text =
							reader.GetString("aName");
						lvitem.SubItems[this.chVorname.Index].Text =
							reader.GetString("aVName");
						// Bereich and Funktion values go through ZJson with the user's ISO 639-2/B
						// language code, and the cell shows its GetString() result.
						lvitem.SubItems[this.chAbteilung.Index].Text =
							new ZJson(this.user.ISO639_2B, reader.GetString("aBez")).GetString();
						lvitem.SubItems[this.chFunktion.Index].Text =
							new ZJson(this.user.ISO639_2B, reader.GetString("aFunktion")).GetString();

						// A null entry or exit date gives an empty cell; otherwise the date is
						// shown in the current culture's short date format.
						lvitem.SubItems[this.chBeschäftigtSeit.Index].Text =
							reader.GetZephirDate("dateEintritt") == null
								? ""
								: reader.GetZephirDate("dateEintritt").Date.ToShortDateString();
						lvitem.SubItems[this.chAustritt.Index].Text =
							reader.GetZephirDate("dateAustritt") == null
								? ""
								: reader.GetZephirDate("dateAustritt").Date.ToShortDateString();
						// "P" marks the row as staff, so a consumer can tell that the Tag holds a
						// PersID and not a LeihArbID.
						lvitem.SubItems[this.chArt.Index].Text = Sprachtools.Translate("P");

						lvitem.SubItems[this.chEmailPrivat.Index].Text =
							reader.GetString("aPrivEmail");
						lvitem.SubItems[this.chMobil.Index].Text =
							Sprachtools.Translate("{0} {1}", reader.GetString("aprivHandyVorw"), reader.GetString("aprivHandy"));
						lvitem.SubItems[this.chStraße.Index].Text =
							reader.GetString("aStrasse");
						lvitem.SubItems[this.chTelefonPrivat.Index].Text =
							Sprachtools.Translate("{0} {1}", reader.GetString("aprivtelvorw"), reader.GetString("aprivtel"));
						lvitem.SubItems[this.chWohnort.Index].Text =
							reader.GetString("aOrt");
						// The record id is kept as a boxed int in Tag; the Nr. column shows the
						// Nummer field, not this id.
						lvitem.Tag =
							reader.GetInt32("PersID");

						addableItems.Add(lvitem);
					}
				}
			}

			// Suche Leiharbeiter
			if (this.cbLeiharbeiter.Checked)
			{
				// Replaces whatever the staff branch's ErweiterteAbfragen call appended, so only
				// filters built in this branch reach the external staff query.
				this.queryStringLeih =
					" from Leiharbeiter l " +
					" left join Bereiche a on l.BereichID=a.BereicheID " +
					"left join Funktion f on l.FunkID=f.FunkID " +
					"left join Kunden k on k.kundenID=l.LieferantID " +
					"left join Anschrift an on l.AnschriftID=an.AnschriftID " +
					" where ";

				
				if (this.cbNurAusgeschiedeneAnzeigen.Checked)
				{
					this.queryStringLeih += " bNochaktiv = 0 and ";
				}
				else
				{
					this.queryStringLeih += " bNochaktiv = 1 and ";
				}

				if (SearchLocation == this.AlleFelder)
				{
					this.queryStringLeih += SucheToolkit.GetSuchString(
						new string[] { "l.aVName", "l.aName", "l.Matchcode", "l.Nummer","f.aFunktion", "a.aBez" }, Search);
				}
				else if (SearchLocation == this.Vorname)
				{
					this.queryStringLeih += SucheToolkit.GetSuchString(new string[] { "l.aVName" }, Search);
				}
				else if (SearchLocation == this.Nachname)
				{
					this.queryStringLeih += SucheToolkit.GetSuchString(new string[] { "l.aName" }, Search);
				}
				else if (SearchLocation == this.Matchcode)
				{
					this.queryStringLeih += SucheToolkit.GetSuchString(new string[] { "l.Matchcode" }, Search);
				}
				else if (SearchLocation == this.Nummer)
				{
					this.queryStringLeih += SucheToolkit.GetSuchString(new string[] { "l.Nummer" }, Search);
				}
				else if (SearchLocation == this.Funktion)
				{
					this.queryStringLeih += SucheToolkit.GetSuchString(new string[] { "f.aFunktion" }, Search);
				}
				else if (SearchLocation == this.Abteilung)
				{
					this.queryStringLeih += SucheToolkit.GetSuchString(new string[] { "a.aBez" }, Search);
				}

				// Leiharbeiter rows with LeihArbID 1 or lower are left out, the same way as the
				// PersID>1 filter for staff.
				this.queryStringLeih += " and l.LeihArbID>1 ";

				// Adds only the Anwesenheit check for external staff, provided a date is picked.
				this.ErweiterteAbfragen();
				
				// No DISTINCT is used here; this query has no one-to-many joins like the staff
				// query's absence tables.
				using (IDataReaderEx reader = this.dbConn.getResultReaderEx(

					@" SELECT l.Nummer,l.aName,l.aVName,a.aBez,f.aFunktion,l.dateEintritt,l.dateAustritt,an.aStrasse,an.aOrt,l.aprivtelvorw,l.aprivtel,l.aprivHandyVorw,l.aprivHandy,l.aPrivEmail,l.LeihArbID " +
					this.queryStringLeih))
				{
					while (reader.Read())
					{
						ListViewItem lvitem = new ListViewItem(
							new string[this.lvPrimary.Columns.Count]);

						// "FP" marks external staff; for these rows Tag holds a LeihArbID.
						lvitem.SubItems[this.chArt.Index].Text = Sprachtools.Translate("FP");

						lvitem.SubItems[this.chPN.Index].Text = reader.GetString("Nummer");
						lvitem.SubItems[this.chName.Index].Text = reader.GetString("aName");
						lvitem.SubItems[this.chVorname.Index].Text = reader.GetString("aVName");
						lvitem.SubItems[this.chAbteilung.Index].Text =
							new ZJson(this.user.ISO639_2B, reader.GetString("aBez")).GetString();
						lvitem.SubItems[this.chFunktion.Index].Text =
							new ZJson(this.user.ISO639_2B, reader.GetString("aFunktion")).GetString();

						lvitem.SubItems[this.chBeschäftigtSeit.Index].Text =
							reader.GetZephirDate("dateEintritt") == null
								? ""
								: reader.GetZephirDate("dateEintritt").Date.ToShortDateString();
						lvitem.SubItems[this.chAustritt.Index].Text =
							reader.GetZephirDate("dateAustritt") == null
								? ""
								: reader.GetZephirDate("dateAustritt").Date.ToShortDateString();

						lvitem.SubItems[this.chEmailPrivat.Index].Text =
							reader.GetString("aPrivEmail");
						lvitem.SubItems[this.chMobil.Index].Text =
							Sprachtools.Translate("{0} {1}", reader.GetString("aprivHandyVorw"), reader.GetString("aprivHandy"));
						lvitem.SubItems[this.chStraße.Index].Text =
							reader.GetString("aStrasse");
						lvitem.SubItems[this.chTelefonPrivat.Index].Text =
							Sprachtools.Translate("{0} {1}", reader.GetString("aprivtelvorw"), reader.GetString("aprivtel"));
						lvitem.SubItems[this.chWohnort.Index].Text =
							reader.GetString("aOrt");
						// Ids from Personal and Leiharbeiter can coincide, so the Art column, not
						// Tag alone, tells which table a row refers to.
						lvitem.Tag =
							reader.GetInt32("LeihArbID");

						addableItems.Add(lvitem);
					}
				}
			}

			#endregion

			#region Anzeigen

			// Cleared even when both boxes are unticked, which leaves an empty list and a count of
			// 0.
			this.lvPrimary.Items.Clear();

			this.lvPrimary.BeginUpdate();

			// One AddRange inside BeginUpdate/EndUpdate redraws once; staff rows come first, then
			// external staff.
			this.lvPrimary.Items.AddRange(addableItems.ToArray());

			this.lvPrimary.EndUpdate();

			// Shows the combined count of both queries; DisplayMax plays no part here.
			this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", this.lvPrimary.Items.Count);

			if (this.lvPrimary.Items.Count > 0)
			{
				// Scrolls to the last row, which is the last external staff hit if that group
				// returned any rows.
				this.lvPrimary.EnsureVisible(this.lvPrimary.Items.Count - 1);
			}

			#endregion
		}

		/// <summary>
		/// Focus is set before the text, and the text assignment raises TextChanged, which goes to
		/// OnBenutzereingabe.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
			// The box is filled with the translated "*" and does not keep the previous search
			// text.
			this.tbSuchText.Text = Sprachtools.Translate("*");
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			this.Erweitern();
		}

		/// <summary>
		/// Each filter control forwards its change to the base class's OnBenutzereingabe and does
		/// not search directly.
		/// </summary>
		private void cbLeiharbeiter_CheckedChanged(object sender, System.EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		private void cbMitarbeiter_CheckedChanged(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		private void cbNurAusgeschiedeneAnzeigen_CheckedChanged(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Starts a search at once, bypassing OnBenutzereingabe.
		/// </summary>
		private void raAktDatum_CheckedChanged(object sender, EventArgs e)
		{
			this.SucheBeginnen();
		}

		/// <summary>
		/// Requires dbConn to be set, since GetDate is called on it before any null check.
		/// </summary>
		private void raAuswahlDatum_CheckedChanged(object sender, EventArgs e)
		{
			// The picker gets the date from the connection, so ErweiterteAbfragen filters on that
			// day in the search that follows.
			this.ucAuswahlDatum.ZephirValue = new ZephirDate(this.dbConn.GetDate());
			this.SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// A changed date searches right away; the new date reaches the SQL through
		/// ErweiterteAbfragen.
		/// </summary>
		private void ucAuswahlDatum_ContentChanged(object sender, EventArgs e)
		{
			this.SucheBeginnen();
		}

		#region vom Designer geschrieben
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes only the components container; the controls are disposed through the base
			// Dispose call.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Builds the layout: a top group box with the search inputs and a filled group box with
		/// the list. The 13 columns get indexes from their AddRange order, chArt 0 through
		/// chAustritt 12, and SpaltenGeschützt has one int per column to match. The date picker
		/// allows 1900 to 9999 without a time part, and the field combo is a DropDownList, so its
		/// text is always one of the items added in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.PersonalGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvPrimary = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chPN = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chVorname = new System.Windows.Forms.ColumnHeader();
			this.chAbteilung = new System.Windows.Forms.ColumnHeader();
			this.chFunktion = new System.Windows.Forms.ColumnHeader();
			this.chBeschäftigtSeit = new System.Windows.Forms.ColumnHeader();
			this.chStraße = new System.Windows.Forms.ColumnHeader();
			this.chWohnort = new System.Windows.Forms.ColumnHeader();
			this.chTelefonPrivat = new System.Windows.Forms.ColumnHeader();
			this.chMobil = new System.Windows.Forms.ColumnHeader();
			this.chEmailPrivat = new System.Windows.Forms.ColumnHeader();
			this.chAustritt = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbNurAusgeschiedeneAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucAuswahlDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbLeiharbeiter = new System.Windows.Forms.CheckBox();
			this.cbMitarbeiter = new System.Windows.Forms.CheckBox();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.panel1.SuspendLayout();
			this.PersonalGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.PersonalGroupBox);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1008, 504);
			this.panel1.TabIndex = 18;
			// 
			// PersonalGroupBox
			// 
			this.PersonalGroupBox.Controls.Add(this.lvPrimary);
			this.PersonalGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PersonalGroupBox.ForeColor = System.Drawing.Color.Black;
			this.PersonalGroupBox.Location = new System.Drawing.Point(0, 112);
			this.PersonalGroupBox.Name = "PersonalGroupBox";
			this.PersonalGroupBox.Size = new System.Drawing.Size(1008, 392);
			this.PersonalGroupBox.TabIndex = 1;
			this.PersonalGroupBox.TabStop = false;
			this.PersonalGroupBox.Text = "Personal/Fremdpersonal";
			// 
			// lvPrimary
			// 
			this.lvPrimary.AllowColumnReorder = true;
			this.lvPrimary.BackColor = System.Drawing.SystemColors.Window;
			this.lvPrimary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArt,
            this.chPN,
            this.chName,
            this.chVorname,
            this.chAbteilung,
            this.chFunktion,
            this.chBeschäftigtSeit,
            this.chStraße,
            this.chWohnort,
            this.chTelefonPrivat,
            this.chMobil,
            this.chEmailPrivat,
            this.chAustritt});
			this.lvPrimary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPrimary.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPrimary.FullRowSelect = true;
			this.lvPrimary.GridLines = true;
			this.lvPrimary.HideSelection = false;
			this.lvPrimary.Location = new System.Drawing.Point(3, 17);
			this.lvPrimary.Name = "lvPrimary";
			this.lvPrimary.Protected = false;
			this.lvPrimary.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvPrimary.RecoverConditions = new bool[5];
			this.lvPrimary.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvPrimary.RecoverText = "";
			this.lvPrimary.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lvPrimary.Size = new System.Drawing.Size(1002, 372);
			this.lvPrimary.SpalteAnpassen = true;
			this.lvPrimary.SpaltenGeschützt = new int[13];
			this.lvPrimary.TabIndex = 0;
			this.lvPrimary.UseCompatibleStateImageBehavior = false;
			this.lvPrimary.View = System.Windows.Forms.View.Details;
			// 
			// chArt
			// 
			this.chArt.Text = "Art";
			this.chArt.Width = 30;
			// 
			// chPN
			// 
			this.chPN.Text = "Nr.";
			// 
			// chName
			// 
			this.chName.Text = "Nachname";
			this.chName.Width = 80;
			// 
			// chVorname
			// 
			this.chVorname.Text = "Vorname";
			this.chVorname.Width = 80;
			// 
			// chAbteilung
			// 
			this.chAbteilung.Text = "Bereich";
			this.chAbteilung.Width = 90;
			// 
			// chFunktion
			// 
			this.chFunktion.Text = "Funktion";
			this.chFunktion.Width = 70;
			// 
			// chBeschäftigtSeit
			// 
			this.chBeschäftigtSeit.Text = "Eintritt";
			this.chBeschäftigtSeit.Width = 80;
			// 
			// chStraße
			// 
			this.chStraße.Text = "Straße";
			this.chStraße.Width = 80;
			// 
			// chWohnort
			// 
			this.chWohnort.Text = "Wohnort";
			this.chWohnort.Width = 80;
			// 
			// chTelefonPrivat
			// 
			this.chTelefonPrivat.Text = "Telefon privat";
			this.chTelefonPrivat.Width = 80;
			// 
			// chMobil
			// 
			this.chMobil.Text = "Mobiltelefon privat";
			this.chMobil.Width = 80;
			// 
			// chEmailPrivat
			// 
			this.chEmailPrivat.Text = "E-Mail privat";
			this.chEmailPrivat.Width = 80;
			// 
			// chAustritt
			// 
			this.chAustritt.Text = "Austritt";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbNurAusgeschiedeneAnzeigen);
			this.groupBox1.Controls.Add(this.ucAuswahlDatum);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cbLeiharbeiter);
			this.groupBox1.Controls.Add(this.cbMitarbeiter);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(1008, 112);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// cbNurAusgeschiedeneAnzeigen
			// 
			this.cbNurAusgeschiedeneAnzeigen.Location = new System.Drawing.Point(408, 56);
			this.cbNurAusgeschiedeneAnzeigen.Name = "cbNurAusgeschiedeneAnzeigen";
			this.cbNurAusgeschiedeneAnzeigen.Size = new System.Drawing.Size(296, 24);
			this.cbNurAusgeschiedeneAnzeigen.TabIndex = 28;
			this.cbNurAusgeschiedeneAnzeigen.Text = "nur ausgeschiedenes Personal anzeigen";
			this.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new System.EventHandler(this.cbNurAusgeschiedeneAnzeigen_CheckedChanged);
			// 
			// ucAuswahlDatum
			// 
			this.ucAuswahlDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucAuswahlDatum.Location = new System.Drawing.Point(664, 24);
			this.ucAuswahlDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucAuswahlDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucAuswahlDatum.Name = "ucAuswahlDatum";
			this.ucAuswahlDatum.Size = new System.Drawing.Size(88, 21);
			this.ucAuswahlDatum.TabIndex = 27;
			this.ucAuswahlDatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.ucAuswahlDatum.Uhrzeitmöglich = false;
			this.ucAuswahlDatum.ContentChanged += new System.EventHandler(this.ucAuswahlDatum_ContentChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(408, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(256, 16);
			this.label2.TabIndex = 24;
			this.label2.Text = "Alle Mitarbeiter, die keinen Eintrag haben für:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbLeiharbeiter
			// 
			this.cbLeiharbeiter.Location = new System.Drawing.Point(107, 56);
			this.cbLeiharbeiter.Name = "cbLeiharbeiter";
			this.cbLeiharbeiter.Size = new System.Drawing.Size(165, 24);
			this.cbLeiharbeiter.TabIndex = 23;
			this.cbLeiharbeiter.Text = "Fremdpersonal";
			this.cbLeiharbeiter.CheckedChanged += new System.EventHandler(this.cbLeiharbeiter_CheckedChanged);
			// 
			// cbMitarbeiter
			// 
			this.cbMitarbeiter.Location = new System.Drawing.Point(15, 56);
			this.cbMitarbeiter.Name = "cbMitarbeiter";
			this.cbMitarbeiter.Size = new System.Drawing.Size(83, 24);
			this.cbMitarbeiter.TabIndex = 22;
			this.cbMitarbeiter.Text = "Personal";
			this.cbMitarbeiter.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.SelectedID = 0;
			this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
			this.cobSuchFelder.TabIndex = 21;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(279, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(98, 24);
			this.buErweitern.TabIndex = 20;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 88);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(368, 16);
			this.tbSearchResult.TabIndex = 19;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(88, 24);
			this.tbSuchText.MaxLength = 32767;
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(184, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ArbeitszeitSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "ArbeitszeitSuchPanel";
			this.Size = new System.Drawing.Size(1008, 504);
			this.panel1.ResumeLayout(false);
			this.PersonalGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
