/*
 * Lets the user search ledger accounts, customer or supplier accounts, or open items, and shows
 * the results in one of three list views that share one group box. Only one of these views is
 * visible at a time. Typing in tbSuche arms a timer whose tick calls SucheBeginnen. SucheBeginnen
 * reads cobSuchFelder.Text and passes cobSuche.Text (or, for open items, its own label) to one of
 * three query builders. The ledger search loads every row at once into a plain list, while the
 * customer and open-item searches give their SQL to virtual lists that fill each row through the
 * QueryItem handlers. The inherited dbConn must be set through User or DataBase before any search
 * returns data.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul
{
	/// <summary>
	/// ActiveListView and Listenwechsel look only at the Visible flags of the three lists, so the
	/// search builders must keep exactly one of them visible.
	/// </summary>
	public class KontoSuchPanel : SuchPanel
	{
		/// <summary>
		/// These labels are combo items and also the values compared in SucheBeginnen and the event
		/// handler, so each must match its combo entry exactly; BelegNr ends with a dot.
		/// </summary>
		const string LieferKontoNr = "Lieferanten";
		const string KundenKontoNr = "Kunden";
		const string SachKontoNr   = "Sachkonto";
		const string Betrag        = "Betrag";
		const string BelegNr       = "BelegNr.";
		const string AlleFelder    = "Alle Felder";

		#region KontoSpalten
		/// <summary>
		/// KontoNr and Bezeichnung are entries of cobSuche and choose the columns the search text
		/// is matched against; the other constants are function filters shown in cobSuchFelder in
		/// ledger-only mode.
		/// </summary>
		public const string KontoNr          = "Kontonummer";
		public const string Bezeichnung      = "Bezeichnung";
		public const string Mehrwertst       = "MwSt-abzugsfähig";
		public const string Vorsteuer        = "VSt-abzugsfähig";
		public const string Geldkonto        = "Geldkonto";
		public const string KeineUmsatzbuchung = "k.Umsatzbuchung";
		public const string Sammelkonto      = "Sammelkonto";
		#endregion

		#region private Fields

		/// <summary>
		/// Backing field of KontoArt; SucheBeginnen_Kunden overwrites it with Kunde or Lieferant on
		/// every customer or supplier search.
		/// </summary>
		private KontoArt _kontoArt;
		public bool nurPersonKonto = false;

		#endregion

		#region Controls

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox3;
		public System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private IContainer components;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		/// <summary>
		/// Delays the search after typing; its Tick is wired to suchVerzögerungsTimer_Tick in
		/// InitializeComponent.
		/// </summary>
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.Windows.Forms.ColumnHeader chKontoNr;
		private System.Windows.Forms.ColumnHeader chBilanz1;
		private System.Windows.Forms.ColumnHeader chBilanz2;
		private System.Windows.Forms.ColumnHeader chBWA;
		private System.Windows.Forms.ColumnHeader chStSchl;
		private System.Windows.Forms.ColumnHeader chFkt;
		private System.Windows.Forms.ColumnHeader chKK;
		private System.Windows.Forms.ColumnHeader chOP;
		private System.Windows.Forms.ColumnHeader chKST;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvSachKontoListView;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvKundenkontoListView;
		private System.Windows.Forms.ColumnHeader chKundeKontoNr;
		private System.Windows.Forms.ColumnHeader chKundeName;
		private System.Windows.Forms.ColumnHeader chKundeOrt;
		private System.Windows.Forms.ColumnHeader chKundePLZ;
		private System.Windows.Forms.ColumnHeader chKontoBez;
		private System.Windows.Forms.ColumnHeader chUmsatzSoll;
		private System.Windows.Forms.ColumnHeader chUmsatzHaben;
		private System.Windows.Forms.ColumnHeader chUmsatzSollKunde;
		private System.Windows.Forms.ColumnHeader chUmsatzHabenKunde;
		private System.Windows.Forms.ColumnHeader chBelegNR;
		private System.Windows.Forms.ColumnHeader chBelDatum;
		private System.Windows.Forms.ColumnHeader chKtoNr;
		private System.Windows.Forms.ColumnHeader chSoll;
		private System.Windows.Forms.ColumnHeader chHaben;
		private System.Windows.Forms.ColumnHeader chBuchText;
		private System.Windows.Forms.ColumnHeader chFällig;
		private System.Windows.Forms.ColumnHeader chRGNr2;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvOPListView;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chOPBetrag;
		private ColumnHeader chGuV;
		private ZephirCheckBox cbGesperrteSachkonten;
		private ZephirComboBox cobSuche;

		#endregion

		#region Konstruktoren
        /// <summary>
        /// Chains with ledger-only settings, then clears the function selection and hides that
        /// combo, so the dispatch falls to the ledger search with a function text that matches none
        /// of the filter cases and adds no eFunktion condition.
        /// </summary>
        public KontoSuchPanel()
            : this(KontoArt.Sachkonto, "*", false, true)
        {
            cobSuchFelder.SelectedIndex = -1;
            cobSuchFelder.Visible       = false;
            SachKontoListView.Visible   = true;
            KundenKontoListView.Visible = false;
            OPListView.Visible          = false;
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="KontoArt">Vorgegebene Art des Konto. Enum Kontoart</param>
        public KontoSuchPanel(KontoArt KontoArt, string suchtext, bool nurPersonKonto, bool nurSachKonto)
        {
            // isLoading stays true until the end of setup so that SucheBeginnen and the ledger
            // search ignore events raised while the combos are being filled.
            this.KontoArt = KontoArt;
            isLoading = true;

            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();

            // cobSuche decides which columns the search text is matched against, and it starts at
            // all fields.
            cobSuche.Items.Add(AlleFelder);
            cobSuche.Items.Add(KontoNr);
            cobSuche.Items.Add(Bezeichnung);

            cobSuche.Text = AlleFelder;


            // Three variants: person-only offers no ledger entry, mixed offers every kind, and
            // ledger-only offers the account-function filters instead of search kinds.
            if (nurPersonKonto)
            {
                cobSuchFelder.Items.Add(LieferKontoNr);
                cobSuchFelder.Items.Add(KundenKontoNr);
                cobSuchFelder.Items.Add(Betrag);
                cobSuchFelder.Items.Add(BelegNr);
            }
            else
                if(!nurSachKonto)
                {
                    cobSuchFelder.Items.Add(LieferKontoNr);
                    cobSuchFelder.Items.Add(KundenKontoNr);
                    cobSuchFelder.Items.Add(SachKontoNr);
                    cobSuchFelder.Items.Add(Betrag);
                    cobSuchFelder.Items.Add(BelegNr);
                }
                else
                {
                    cobSuchFelder.Items.Add(KeineUmsatzbuchung);
                    cobSuchFelder.Items.Add(Mehrwertst);
                    cobSuchFelder.Items.Add(Vorsteuer);
                    cobSuchFelder.Items.Add(Geldkonto);
                    cobSuchFelder.Items.Add(Sammelkonto);
                }

                    // Preselects the search kind: Kunde selects customers, Lieferant selects
                    // suppliers, Sachkonto in mixed mode selects ledger accounts, and every other
                    // combination assigns the BelegNr label.
                    if (KontoArt == KontoArt.Kunde)
                    {
                        cobSuchFelder.Text = KundenKontoNr;
                    }
                    else if (KontoArt == KontoArt.Lieferant)
                    {
                        cobSuchFelder.Text = LieferKontoNr;
                    }
                    else if ((KontoArt == KontoArt.Sachkonto) && (!nurPersonKonto) && (!nurSachKonto))
                    {
                        cobSuchFelder.Text = SachKontoNr;
                    }
                    else
                    {
                        cobSuchFelder.Text = BelegNr;
                    }

            // One type per column, in the order the columns are added in InitializeComponent; the
            // 13 entries here match the 13 ledger headers, and a change to the columns needs the
            // same change here.
            SachKontoListView.SetColumnTypes(new ZephirColumnTypes[] {
								 ZephirColumnTypes.Int, //nr
								 ZephirColumnTypes.Text, //bez
								 ZephirColumnTypes.Decimal, //soll
								 ZephirColumnTypes.Decimal, //haben
								 ZephirColumnTypes.Int, //b1
								 ZephirColumnTypes.Int, //b2
								 ZephirColumnTypes.Int, //bwa
                                 ZephirColumnTypes.Int, //guv
								 ZephirColumnTypes.Int, //st
								 ZephirColumnTypes.Text, //fkt
								 ZephirColumnTypes.Text, //kk
								 ZephirColumnTypes.Text, //op
								 ZephirColumnTypes.Text //kst
											 });

            // Six types for number, name, debit, credit, town and postcode, in header order.
            KundenKontoListView.SetColumnTypes(new ZephirColumnTypes[] {
									ZephirColumnTypes.Int, //nr
									ZephirColumnTypes.Text,
									ZephirColumnTypes.Decimal,
									ZephirColumnTypes.Decimal,
									ZephirColumnTypes.Text,
									ZephirColumnTypes.Text
										});

            // Ten types matching the open-item headers from number through second document number.
            OPListView.SetColumnTypes(new ZephirColumnTypes[] {
								 ZephirColumnTypes.Text, //nr
								 ZephirColumnTypes.Text,
								 ZephirColumnTypes.Text,
								 ZephirColumnTypes.DateTime,
								 ZephirColumnTypes.Decimal,
								 ZephirColumnTypes.Decimal,
								 ZephirColumnTypes.Decimal,
								 ZephirColumnTypes.Text,
								 ZephirColumnTypes.DateTime,
								 ZephirColumnTypes.Text
										 });

            AutoScroll = true;

            // From this point on, SucheBeginnen and the ledger search run instead of returning
            // early.
            isLoading = false;
        }

        /// <summary>
        /// A null or empty number becomes the translated "*", which the ledger search also uses to
        /// mean all records; the search column is always reset to all fields. If the text changes,
        /// TextChanged arms the delay timer, so a search follows later anyway.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if ((nummer != null) && (nummer != ""))
            {
                this.tbSuche.Text = nummer;
                this.cobSuche.Text = AlleFelder;
            }
            else
            {
                this.tbSuche.Text = "*".Translate();
                this.cobSuche.Text = AlleFelder;
            }
        }

        /// <summary>
        /// Wie oben; mit suchen = true wird die Suche gleich begonnen.
        /// </summary>
        public void VorauswahlSetzen(string nummer, bool suchen)
        {
            // The optional flag adds an immediate search on top of the delayed one the text change
            // may trigger.
            VorauswahlSetzen(nummer);
            if (suchen)
                SucheBeginnen();
        }
		#endregion

		#region Properties
		public KontoArt KontoArt
		{
			get
			{
				return _kontoArt;
			}
			set
			{
					_kontoArt = value;
			}
		}
		/// <summary>
		/// setzt die zu suchende Kontofunktion voraus. Funktion wird vorausgewählt und kann
		/// ( da nicht disabled ) auch gewechselt werden.
		/// </summary>
		public KontoFunktion Funktion
		{
			// Each value is checked on its own and selects the matching filter label. A change of
			// selection raises SelectedIndexChanged, which searches right away when tbSuche is not
			// empty.
			set
			{
				if( value == KontoFunktion.Mehrwertst)
				{
					((ComboBox)cobSuchFelder).SelectedItem = Mehrwertst;
				}
				if( value == KontoFunktion.Geldkonto)
				{
					((ComboBox)cobSuchFelder).SelectedItem = Geldkonto;
				}
				if( value == KontoFunktion.Sammelkonto)
				{
					((ComboBox)cobSuchFelder).SelectedItem = Sammelkonto;
				}
				if( value == KontoFunktion.Vorst)
				{
					((ComboBox)cobSuchFelder).SelectedItem = Vorsteuer;
				}
				if( value == KontoFunktion.KeineUmsatzbuchung)
				{
					((ComboBox)cobSuchFelder).SelectedItem = KeineUmsatzbuchung;
				}
			}
		}


		/// <summary>
		/// setzt die Datenbank, falls sie nicht über die Konstruktoren gesetzt worden ist.
		/// </summary>
		public DB_Connection DataBase
		{
			// Alternative to the User setter; searches return early while dbConn is null.
			set
			{
				dbConn = value;
			}
		}

		public ZephirListView SachKontoListView
		{
			get
			{
				return lvSachKontoListView;
			}
		}
		public ZephirVirtualListView OPListView
		{
			get
			{
				return lvOPListView;
			}
		}
		public ZephirVirtualListView KundenKontoListView
		{
			get
			{
				return lvKundenkontoListView;
			}
		}

		/// <summary>
		/// Focus moves the input focus to the box, and Select is called on the box after it.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		/// <summary>
		/// Moves the focus from the search box into the visible list and selects its first row; the
		/// virtual lists keep their rows in Items2 and not in Items.
		/// </summary>
		public override void Listenwechsel()
		{
			if (SachKontoListView.Visible)
			{
				SachKontoListView.Focus();
				if (SachKontoListView.Items.Count > 0)
				{
					SachKontoListView.Items[0].Selected = true;
				}
			}
			else if (KundenKontoListView.Visible)
			{
				KundenKontoListView.Focus();
				if (KundenKontoListView.Items2.Count > 0)
				{
					KundenKontoListView.Items2[0].Selected = true;
				}
			}
			else if (lvOPListView.Visible)
			{
				lvOPListView.Focus();
				if (lvOPListView.Items2.Count > 0)
				{
					lvOPListView.Items2[0].Selected = true;
				}
			}
		}

		/// <summary>
		/// Checks the ledger list first, then the customer list, and returns the open-item list
		/// when neither is visible, whatever its own Visible flag is.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				if (lvSachKontoListView.Visible)
					return lvSachKontoListView;
				if (lvKundenkontoListView.Visible)
					return lvKundenkontoListView;

				return lvOPListView;
			}
		}

		/// <summary>
		/// Setzt den User für die Suche und stellt die Datenbankverbindung her.
		/// </summary>
		public override Benutzerverwaltung.User User
		{
			// Takes the database connection from the user; a null user leaves dbConn unchanged.
			set
			{
				user = value;
				if (value != null)
				{
					dbConn = user.Datenbankverbindung;
				}
			}
		}
		#endregion

		#region Suche

		/// <summary>
		/// Customer, supplier and ledger searches use cobSuche as the search column, while the
		/// open-item search uses the chosen kind (Betrag or BelegNr) to pick its columns.
		/// </summary>
		public override void SucheBeginnen()
		{

			// Falls noch alle Felder initialisiert werden, den Event ignorieren.
			if (isLoading || (dbConn == null))
				return;


			if (cobSuchFelder.Text == LieferKontoNr)
			{
				SucheBeginnen_Kunden(tbSuche.Text, cobSuche.Text, GeschäftspartnerTyp.Lieferant);
			}
			else if (cobSuchFelder.Text == KundenKontoNr)
			{
				SucheBeginnen_Kunden(tbSuche.Text, cobSuche.Text, GeschäftspartnerTyp.Kunde);
			}
			else if ((cobSuchFelder.Text == BelegNr) || (cobSuchFelder.Text == Betrag))
			{
				SucheBeginnen_OP(tbSuche.Text, cobSuchFelder.Text);
			}
			else
			{
				SucheBeginnen_SachKonto(tbSuche.Text, cobSuche.Text, cobSuchFelder.Text);
			}


		}

		/// <summary>
		/// Builds one shared from/where clause so that the count query and the row query cover the
		/// same records.
		/// </summary>
		private void SucheBeginnen_SachKonto(string search, string searchLocation, string searchFunction)
		{
			// Falls noch alle Felder initialisiert werden, den Event ignorieren.
			if (isLoading || (dbConn == null))
				return;

			SachKontoListView.Visible = true;
			KundenKontoListView.Visible = false;
			OPListView.Visible = false;

			string qry = 
			" select SachKontoID, aBezeichnung,Bilanz1,Bilanz2,BWA,GuV, StSchl,eFunktion,bKassekonto, "+
			" bOPKonto,bKST,fpUmsatzSollJahr,fpUmsatzHabenJahr,fpVortrag,Nummer";

			// Limits the accounts to the chart of accounts (SKR) set in FiBuParameter and excludes
			// number 0. With the checkbox set, only locked accounts (bSperre = 1) appear; without
			// it, only unlocked ones.
			string qryWhere =
			" from Sachkonto s where Nummer <>0 and SKRNummer =" + FiBuParameter.GetFibuParameter().SKR.ID +" and " +
			(cbGesperrteSachkonten.Checked ? "s.bSperre = 1 and " : "s.bSperre = 0 and ");

			// Falls kein Suchwert angegeben ist, ist Suche nach "Alle" angesagt ( == *)
			if (search == "")
				search = "*";

			// Nach Suchbegriffen filtern
			switch (searchLocation)
			{
				case AlleFelder:
					qryWhere += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"Nummer", "aBezeichnung"}, search);
					break;

				case KontoNr:
					qryWhere += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"Nummer"}, search);
					break;

				case Bezeichnung:
					qryWhere += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[]{"aBezeichnung"}, search);
					break;
			}

			// Nach Funktion filtern
			if (searchFunction != SachKontoNr)
			{
				// Adds one eFunktion condition for a known filter label; any other text, including
				// the empty one, adds no function condition.
				switch (searchFunction)
				{
					case KeineUmsatzbuchung:
						qryWhere += " and s.eFunktion = " + KontoFunktion.KeineUmsatzbuchung.ID;
						break;

					case Geldkonto:
						qryWhere += " and s.eFunktion = " + KontoFunktion.Geldkonto.ID;
						break;

					case Mehrwertst:
						qryWhere += " and s.eFunktion = " + KontoFunktion.Mehrwertst.ID;
						break;

					case Sammelkonto:
						qryWhere += " and s.eFunktion = " + KontoFunktion.Sammelkonto.ID;
						break;

					case Vorsteuer:
						qryWhere += " and s.eFunktion = " + KontoFunktion.Vorst.ID;
						break;
				}
			}


			// Counts with the same clause as the row query; gettext returns text, so the count is
			// parsed into an int.
			int sumRows = int.Parse(dbConn.gettext("select count( s.SachKontoID) " + qryWhere, new Parameter[0]));
			// Above 1000 the label shows a warning with the count; otherwise it shows the
			// translated record count.
			if (sumRows > 1000)
				tbSearchResult.Text = "Zu viele Datensätze gefunden(" + sumRows + "). Es werden nur 1000 angezeigt.";
			else
				tbSearchResult.Text = "Datensätze: {0}".Translate(sumRows.ToString());

			// Rows are collected first and added to the list in a single call afterwards.
			ArrayList lvis = new ArrayList(1000);

			using (IDataReaderEx rdr = dbConn.getResultReaderEx(qry + qryWhere + " order by nummer", new Parameter[0]))
			{
				while (rdr.Read())
				{
					// Creates one empty sub-item per column and fills them through each header's
					// Index, so the layout follows the designer columns and not fixed positions.
					ListViewItem lvi = new ListViewItem(new string[SachKontoListView.Columns.Count]);
					lvi.SubItems[chKontoNr.Index].Text = rdr.GetInt32("Nummer").ToString();
					lvi.SubItems[chKontoBez.Index].Text = rdr.GetString("aBezeichnung");

					// The balance is the carry-forward plus credit minus debit for the year. For
					// example, 100 + (50 − 200) = −50 shows 50.00 under debit; a positive result
					// goes under credit, and zero leaves both cells blank.
					decimal umsatz = rdr.GetDecimal("fpVortrag") + (rdr.GetDecimal("fpUmsatzHabenJahr") - rdr.GetDecimal("fpUmsatzSollJahr"));
					if (umsatz > 0)
					{
						lvi.SubItems[chUmsatzSoll.Index].Text = "";
						lvi.SubItems[chUmsatzHaben.Index].Text = System.Math.Abs(umsatz).ToString("n2");
					}
					else if (umsatz < 0)
					{
						lvi.SubItems[chUmsatzSoll.Index].Text = System.Math.Abs(umsatz).ToString("n2");
						lvi.SubItems[chUmsatzHaben.Index].Text = "";
					}
					else
					{
						lvi.SubItems[chUmsatzSoll.Index].Text = "";
						lvi.SubItems[chUmsatzHaben.Index].Text = "";
					}

					// GetNullsafeInt is used for the four report-position columns, and each value
					// is shown as text.
					lvi.SubItems[chBilanz1.Index].Text = rdr.GetNullsafeInt("Bilanz1").ToString();
					lvi.SubItems[chBilanz2.Index].Text = rdr.GetNullsafeInt("Bilanz2").ToString();
					lvi.SubItems[chBWA.Index].Text = rdr.GetNullsafeInt("BWA").ToString();
					lvi.SubItems[chGuV.Index].Text = rdr.GetNullsafeInt("GuV").ToString();
					lvi.SubItems[chStSchl.Index].Text = rdr.GetString("StSchl");
					// eFunktion is stored as an ID and shown as the function's Bezeichnung.
					lvi.SubItems[chFkt.Index].Text = KontoFunktion.GetByID(rdr.GetInt32("eFunktion")).Bezeichnung;
					lvi.SubItems[chKK.Index].Text = rdr.GetBoolean( "bKassekonto") ? "ja" : "";
					lvi.SubItems[chOP.Index].Text = rdr.GetBoolean( "bOPKonto") ? "ja" : "";
					lvi.SubItems[chKST.Index].Text = rdr.GetBoolean( "bKST") ? "ja" : "";
					// The row's Tag holds the SachKontoID, so callers can identify the selected
					// account without parsing its number.
					lvi.Tag = rdr.GetInt32( "SachKontoID");

					lvis.Add(lvi);
				}
			}


			// Replaces the old rows in one AddRange inside BeginUpdate/EndUpdate, so the list
			// redraws once.
			lvSachKontoListView.Items.Clear();
			SachKontoListView.BeginUpdate();
			lvSachKontoListView.Items.AddRange((ListViewItem[])lvis.ToArray(typeof(ListViewItem)));
			SachKontoListView.EndUpdate();
			
		}

		/// <summary>
		/// Switches the visible list before checking dbConn, so the customer view appears even when
		/// there is no connection.
		/// </summary>
		private void SucheBeginnen_Kunden(string search, string searchLocation, GeschäftspartnerTyp typ)
		{
			SachKontoListView.Visible = false;
			KundenKontoListView.Visible = true;
			OPListView.Visible = false;

			if (dbConn == null)
				return;

			if (typ == GeschäftspartnerTyp.Kunde)
				KontoArt = FiBuModul.Base.KontoArt.Kunde;
			else
				KontoArt = FiBuModul.Base.KontoArt.Lieferant;

			// The field list and the from/where clause are kept apart and joined only when they
			// are passed to Init.
			string Felder = " select Nummer, aFirm1, aFirm2, aOrt, aPLZ, fpUmsatzSollJahr, fpUmsatzHabenJahr, KundenID ";
			// The eTyp condition separates customers from suppliers in the kunden table, and the
			// joins add the personal account balances and the address.
			string qry =
				" from  kunden k " +
				" left join  PersonenKonto kk on k.KontoID=kk.PersonenKontoID " +
				" left join Anschrift a on k.anschriftID=a.AnschriftID " +
				" where eTyp = " + typ.ID + " and ";

			switch (searchLocation)
			{
				case AlleFelder:
					qry += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "k.Nummer", "k.aFirm1", "k.aFirm2" }, search);
					break;

				case KontoNr:
					qry += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "k.Nummer" }, search);
					break;

				case Bezeichnung:
					qry += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "k.aFirm1", "k.aFirm2" }, search);
					break;
			}

			// The virtual list runs the query itself with "Nummer" as the key and renders each row
			// through lvKunden_QueryItem.
			KundenKontoListView.Init(dbConn, Felder + qry, "Nummer", 500);
		}

		private void SucheBeginnen_OP(string search, string searchLocation)
		{
			SachKontoListView.Visible = false;
			KundenKontoListView.Visible = false;
			OPListView.Visible = true;

			if (dbConn == null)
				return;

			string Felder =
				" select OPID, k.Nummer as Nummer,eKontoArt, aFirm1, aFirm2, "+
				" op.dateBelegDatum as BelDatum,op.aBelegNr1 as BelegNR, fpRestbetragSoll, "+
				" fpRestbetragHaben, fpSkontoBetrag1, fpSkontoBetrag2, datefaelligmitsk1, datefaelligmitsk2,"+
				" op.datefaelligohneSk, op.eZahlungsart as Zahlungsart, "+
				" op.Mahnstufe as Mahnstufe, b.aBuchungText as BuchungText, b.aBelegnr2 as Belegnr2, "+
				" op.bMahnstatus as Mahnstatus, op.fpUmsatzHaben-op.fpUmsatzSoll as op";

			// Only open items with estatus not equal to 0 are listed; the joins add the partner's
			// number and name and the booking's text and document numbers.
			string qry =
				" from   offene_Posten op "+
				" left join Kunden k on k.KundenID = op.KundenID "+
				" left join Buchung b on op.BuchungID=b.BuchungID " +
				" where  op.estatus <> 0 and ";

			switch (searchLocation)
			{
				// An amount that parses as a decimal is converted to database format with
				// DecimalToDBDecimal. If parsing fails, the exception is caught and the raw text
				// is used. The value is matched against the four amount columns.
				case Betrag:
					try
					{
						search = DB_Connection.DecimalToDBDecimal(decimal.Parse(search));
					}
					catch (Exception)
					{

					}
					qry += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {	"op.fpUmsatzSoll", "op.fpUmsatzHaben",
																							"op.fpRestbetragHaben", "op.fpRestbetragSoll"}, search);
					break;

				// Document numbers are matched in the booking table's aBelegNr1 and aBelegNr2.
				case BelegNr:
					qry += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "b.aBelegNr1", "b.aBelegNr2" }, search);
					break;
			}

			int sumRows = int.Parse(dbConn.gettext("select count(distinct op.OPID) " + qry, new Parameter[0]));

			lvOPListView.Init(dbConn, Felder + qry, "Nummer", 500);
		}

		/// <summary>
		/// Fills one open-item row. The account column joins the account type's text and the
		/// partner number, the two name parts are joined with a space, the amounts use two
		/// decimals, and the dates use the short date format.
		/// </summary>
		private void lvOP_QueryItem(ListViewItem lvi, DataRecordEx rd)
		{
			lvi.SubItems[chBelegNR.Index].Text = rd.GetString("BelegNR");
			lvi.SubItems[chBelDatum.Index].Text = rd.GetDateTime("BelDatum").ToShortDateString();
			lvi.SubItems[chKtoNr.Index].Text = "{0}{1}".Translate(KontoArt.GetByID(rd.GetInt32("eKontoArt")), rd.GetString("Nummer"));
			lvi.SubItems[chFällig.Index].Text = rd.GetDateTime("datefaelligohneSk").ToShortDateString();
			lvi.SubItems[chHaben.Index].Text = rd.GetDecimal("fpRestbetragHaben").ToString("n2");
			lvi.SubItems[chSoll.Index].Text = rd.GetDecimal("fpRestbetragSoll").ToString("n2");
			lvi.SubItems[chBuchText.Index].Text = rd.GetString("BuchungText");
			lvi.SubItems[chOPBetrag.Index].Text = rd.GetDecimal("op").ToString("n2");
			lvi.SubItems[chRGNr2.Index].Text = rd.GetString("Belegnr2");
			lvi.SubItems[chName.Index].Text = "{0} {1}".Translate(rd.GetString("aFirm1"), rd.GetString("aFirm2"));
		}

		/// <summary>
		/// Fills one customer or supplier row; the debit and credit values are read as strings and
		/// are not given number formatting.
		/// </summary>
		private void lvKunden_QueryItem(ListViewItem lvi, DataRecordEx rd)
		{
			lvi.SubItems[chKundeKontoNr.Index].Text = rd.GetString("Nummer");
			lvi.SubItems[chKundeName.Index].Text = "{0} {1}".Translate(rd.GetString("aFirm1"), rd.GetString("aFirm2"));
			lvi.SubItems[chUmsatzHabenKunde.Index].Text = rd.GetString("fpUmsatzHabenJahr");
			lvi.SubItems[chUmsatzSollKunde.Index].Text = rd.GetString("fpUmsatzSollJahr");
			lvi.SubItems[chKundeOrt.Index].Text = rd.GetString("aOrt");
			lvi.SubItems[chKundePLZ.Index].Text = rd.GetString("aPLZ");
		}
		#endregion

		#region EventHandler


		/// <summary>
		/// Runs only when tbSuche is not empty. It docks the chosen list to fill the box and hides
		/// cobSuche for open-item searches, whose columns come from the selected kind. It calls the
		/// builders directly, so only the ledger builder checks isLoading.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (tbSuche.Text != "")
			{
				tbSearchResult.Text = "Bitte warten, Suche läuft...".Translate();

				if (cobSuchFelder.Text == LieferKontoNr)
				{
					lvKundenkontoListView.Dock = DockStyle.Fill;
					cobSuche.Visible = true;
					SucheBeginnen_Kunden(tbSuche.Text, cobSuche.Text, GeschäftspartnerTyp.Lieferant);
				}
				else if (cobSuchFelder.Text == KundenKontoNr)
				{
					lvKundenkontoListView.Dock = DockStyle.Fill;
					cobSuche.Visible = true;
					SucheBeginnen_Kunden(tbSuche.Text, cobSuche.Text, GeschäftspartnerTyp.Kunde);
				}
				else if ((cobSuchFelder.Text == Betrag) || (cobSuchFelder.Text == BelegNr))
				{
					lvOPListView.Dock = DockStyle.Fill;
					cobSuche.Visible = false;
					SucheBeginnen_OP(tbSuche.Text, cobSuchFelder.Text);
				}
				else
				{
					lvSachKontoListView.Dock = DockStyle.Fill;
					cobSuche.Visible = true;
					SucheBeginnen_SachKonto(tbSuche.Text, cobSuche.Text, cobSuchFelder.Text);
				}
			}
		}

		#endregion
		#region Suche Dispatcher

		/// <summary>
		/// The timer is armed only when it is not already running, so the search starts 500 ms
		/// after the first keystroke of a burst and not after the last one.
		/// </summary>
		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			tbSearchResult.Text = "";

			if (!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each arming fire once; the next keystroke arms the timer again.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}
		#endregion

		/// <summary>
		/// Die Bestimmung, ob gesperrte Sachkonten anzuzeigen sind oder nicht wurde geändert.
		/// Die Sachkontenliste muss aktualisiert werden.
		/// </summary>
		private void checkedchanged_cbGesperrteSachkonten(object sender, System.EventArgs e)
		{
			// Reruns whichever search kind is currently selected, not only the ledger search.
			SucheBeginnen();
		}

		#region Vom Windows.Forms Designer generierter Code
        /// <summary>
        /// components owns the delay timer, so disposing it also releases the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. All three lists are docked to fill groupBox3, and the timer Tick, both
        /// QueryItem handlers, CheckedChanged, TextChanged and SelectedIndexChanged are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lvOPListView = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chKtoNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chBelegNR = new System.Windows.Forms.ColumnHeader();
            this.chBelDatum = new System.Windows.Forms.ColumnHeader();
            this.chSoll = new System.Windows.Forms.ColumnHeader();
            this.chHaben = new System.Windows.Forms.ColumnHeader();
            this.chOPBetrag = new System.Windows.Forms.ColumnHeader();
            this.chBuchText = new System.Windows.Forms.ColumnHeader();
            this.chFällig = new System.Windows.Forms.ColumnHeader();
            this.chRGNr2 = new System.Windows.Forms.ColumnHeader();
            this.lvKundenkontoListView = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chKundeKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chKundeName = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzSollKunde = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzHabenKunde = new System.Windows.Forms.ColumnHeader();
            this.chKundeOrt = new System.Windows.Forms.ColumnHeader();
            this.chKundePLZ = new System.Windows.Forms.ColumnHeader();
            this.lvSachKontoListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chKontoBez = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzSoll = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzHaben = new System.Windows.Forms.ColumnHeader();
            this.chBilanz1 = new System.Windows.Forms.ColumnHeader();
            this.chBilanz2 = new System.Windows.Forms.ColumnHeader();
            this.chBWA = new System.Windows.Forms.ColumnHeader();
            this.chGuV = new System.Windows.Forms.ColumnHeader();
            this.chStSchl = new System.Windows.Forms.ColumnHeader();
            this.chFkt = new System.Windows.Forms.ColumnHeader();
            this.chKK = new System.Windows.Forms.ColumnHeader();
            this.chOP = new System.Windows.Forms.ColumnHeader();
            this.chKST = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbGesperrteSachkonten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cobSuche = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(688, 504);
            this.panel1.TabIndex = 18;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lvOPListView);
            this.groupBox3.Controls.Add(this.lvKundenkontoListView);
            this.groupBox3.Controls.Add(this.lvSachKontoListView);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 80);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(688, 424);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Konten";
            // 
            // lvOPListView
            // 
            this.lvOPListView.AllowColumnReorder = true;
            this.lvOPListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKtoNr,
            this.chName,
            this.chBelegNR,
            this.chBelDatum,
            this.chSoll,
            this.chHaben,
            this.chOPBetrag,
            this.chBuchText,
            this.chFällig,
            this.chRGNr2});
            this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvOPListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvOPListView.FullRowSelect = true;
            this.lvOPListView.GridLines = true;
            this.lvOPListView.HideSelection = false;
            this.lvOPListView.Location = new System.Drawing.Point(3, 17);
            this.lvOPListView.Name = "lvOPListView";
            this.lvOPListView.Protected = false;
            this.lvOPListView.Size = new System.Drawing.Size(682, 404);
            this.lvOPListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvOPListView.TabIndex = 16;
            this.lvOPListView.UseCompatibleStateImageBehavior = false;
            this.lvOPListView.View = System.Windows.Forms.View.Details;
            this.lvOPListView.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvOP_QueryItem);
            // 
            // chKtoNr
            // 
            this.chKtoNr.Text = "Nr.";
            this.chKtoNr.Width = 55;
            // 
            // chName
            // 
            this.chName.Text = " Vorname, Name (Firma)";
            this.chName.Width = 150;
            // 
            // chBelegNR
            // 
            this.chBelegNR.Text = "Belegnummer";
            this.chBelegNR.Width = 75;
            // 
            // chBelDatum
            // 
            this.chBelDatum.Text = "Bel.Datum";
            this.chBelDatum.Width = 70;
            // 
            // chSoll
            // 
            this.chSoll.Text = "Soll";
            this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSoll.Width = 75;
            // 
            // chHaben
            // 
            this.chHaben.Text = "Haben";
            this.chHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chHaben.Width = 75;
            // 
            // chOPBetrag
            // 
            this.chOPBetrag.Text = "OP-Betrag";
            this.chOPBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chOPBetrag.Width = 84;
            // 
            // chBuchText
            // 
            this.chBuchText.Text = "Buchungstext";
            this.chBuchText.Width = 100;
            // 
            // chFällig
            // 
            this.chFällig.Text = "Fällig";
            this.chFällig.Width = 80;
            // 
            // chRGNr2
            // 
            this.chRGNr2.Text = "Belegnummer 2";
            this.chRGNr2.Width = 67;
            // 
            // lvKundenkontoListView
            // 
            this.lvKundenkontoListView.AllowColumnReorder = true;
            this.lvKundenkontoListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvKundenkontoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKundeKontoNr,
            this.chKundeName,
            this.chUmsatzSollKunde,
            this.chUmsatzHabenKunde,
            this.chKundeOrt,
            this.chKundePLZ});
            this.lvKundenkontoListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKundenkontoListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKundenkontoListView.FullRowSelect = true;
            this.lvKundenkontoListView.GridLines = true;
            this.lvKundenkontoListView.HideSelection = false;
            this.lvKundenkontoListView.Location = new System.Drawing.Point(3, 17);
            this.lvKundenkontoListView.Name = "lvKundenkontoListView";
            this.lvKundenkontoListView.Protected = false;
            this.lvKundenkontoListView.Size = new System.Drawing.Size(682, 404);
            this.lvKundenkontoListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvKundenkontoListView.TabIndex = 14;
            this.lvKundenkontoListView.UseCompatibleStateImageBehavior = false;
            this.lvKundenkontoListView.View = System.Windows.Forms.View.Details;
            this.lvKundenkontoListView.Visible = false;
            this.lvKundenkontoListView.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKunden_QueryItem);
            // 
            // chKundeKontoNr
            // 
            this.chKundeKontoNr.Text = "Nr.";
            this.chKundeKontoNr.Width = 50;
            // 
            // chKundeName
            // 
            this.chKundeName.Text = "Name, Vorname (Firma)";
            this.chKundeName.Width = 230;
            // 
            // chUmsatzSollKunde
            // 
            this.chUmsatzSollKunde.Text = "Soll";
            this.chUmsatzSollKunde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzSollKunde.Width = 75;
            // 
            // chUmsatzHabenKunde
            // 
            this.chUmsatzHabenKunde.Text = "Haben";
            this.chUmsatzHabenKunde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzHabenKunde.Width = 75;
            // 
            // chKundeOrt
            // 
            this.chKundeOrt.Text = "Ort";
            this.chKundeOrt.Width = 100;
            // 
            // chKundePLZ
            // 
            this.chKundePLZ.Text = "PLZ";
            this.chKundePLZ.Width = 80;
            // 
            // lvSachKontoListView
            // 
            this.lvSachKontoListView.AllowColumnReorder = true;
            this.lvSachKontoListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvSachKontoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKontoNr,
            this.chKontoBez,
            this.chUmsatzSoll,
            this.chUmsatzHaben,
            this.chBilanz1,
            this.chBilanz2,
            this.chBWA,
            this.chGuV,
            this.chStSchl,
            this.chFkt,
            this.chKK,
            this.chOP,
            this.chKST});
            this.lvSachKontoListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSachKontoListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSachKontoListView.FullRowSelect = true;
            this.lvSachKontoListView.GridLines = true;
            this.lvSachKontoListView.HideSelection = false;
            this.lvSachKontoListView.Location = new System.Drawing.Point(3, 17);
            this.lvSachKontoListView.Name = "lvSachKontoListView";
            this.lvSachKontoListView.Protected = false;
            this.lvSachKontoListView.Size = new System.Drawing.Size(682, 404);
            this.lvSachKontoListView.TabIndex = 0;
            this.lvSachKontoListView.UseCompatibleStateImageBehavior = false;
            this.lvSachKontoListView.View = System.Windows.Forms.View.Details;
            // 
            // chKontoNr
            // 
            this.chKontoNr.Text = "Nr.";
            this.chKontoNr.Width = 40;
            // 
            // chKontoBez
            // 
            this.chKontoBez.Text = "Bezeichnung";
            this.chKontoBez.Width = 190;
            // 
            // chUmsatzSoll
            // 
            this.chUmsatzSoll.Text = "Soll";
            this.chUmsatzSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chUmsatzHaben
            // 
            this.chUmsatzHaben.Text = "Haben";
            this.chUmsatzHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBilanz1
            // 
            this.chBilanz1.Text = "Bilanz Aktiva";
            this.chBilanz1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBilanz1.Width = 50;
            // 
            // chBilanz2
            // 
            this.chBilanz2.Text = "Bilanz Passiva";
            this.chBilanz2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBilanz2.Width = 50;
            // 
            // chBWA
            // 
            this.chBWA.Text = "BWA";
            this.chBWA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBWA.Width = 45;
            // 
            // chGuV
            // 
            this.chGuV.Text = "GuV";
            this.chGuV.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chStSchl
            // 
            this.chStSchl.Text = "ST";
            this.chStSchl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chStSchl.Width = 30;
            // 
            // chFkt
            // 
            this.chFkt.Text = "Fkt.";
            this.chFkt.Width = 30;
            // 
            // chKK
            // 
            this.chKK.Text = "KasseK";
            this.chKK.Width = 28;
            // 
            // chOP
            // 
            this.chOP.Text = "OP";
            this.chOP.Width = 28;
            // 
            // chKST
            // 
            this.chKST.Text = "KST";
            this.chKST.Width = 35;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbGesperrteSachkonten);
            this.groupBox1.Controls.Add(this.cobSuche);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuche);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(688, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // cbGesperrteSachkonten
            // 
            this.cbGesperrteSachkonten.AutoSize = true;
            this.cbGesperrteSachkonten.Location = new System.Drawing.Point(245, 56);
            this.cbGesperrteSachkonten.Name = "cbGesperrteSachkonten";
            this.cbGesperrteSachkonten.Size = new System.Drawing.Size(147, 19);
            this.cbGesperrteSachkonten.TabIndex = 18;
            this.cbGesperrteSachkonten.Text = "gesperrte Sachkonten";
            this.cbGesperrteSachkonten.UseVisualStyleBackColor = true;
            this.cbGesperrteSachkonten.CheckedChanged += new System.EventHandler(this.checkedchanged_cbGesperrteSachkonten);
            // 
            // cobSuche
            // 
            this.cobSuche.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuche.Location = new System.Drawing.Point(288, 24);
            this.cobSuche.Name = "cobSuche";
            this.cobSuche.Size = new System.Drawing.Size(104, 23);
            this.cobSuche.TabIndex = 1;
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(218, 18);
            this.tbSearchResult.TabIndex = 3;
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.MaxLength = 100;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(192, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 21);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(398, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 2;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // KontoSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "KontoSuchPanel";
            this.Size = new System.Drawing.Size(688, 504);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

    }
		#endregion

	}
}
