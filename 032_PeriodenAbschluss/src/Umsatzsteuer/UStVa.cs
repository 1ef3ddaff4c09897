/*
 * Builds a German VAT advance return as a one-row DataSet that holds string form fields and
 * parameter columns, either from amounts already stored for a return or by summing ledger postings
 * of a month or a quarter. Each constructor first finds the newest year, not after the return's
 * year, that has position definitions. It then sets query and calls initialize. initialize walks
 * the result in line and column order, adds amounts per line and column into rows, writes whole
 * euros and cents into columns named after the line, keeps a running total and, for corrections
 * from 2021 on, rebuilds Kennzahl 37 and 50. The flag setters write into the DataSet that
 * initialize built. Save writes the accumulated rows to ustvapositionen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

using FiBuModul.FiBuEinrichtung;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;

using DatabaseLibrary;
using WaWi.MehrwertsteuerUmstellung;

namespace PeriodenAbschluss.Umsatzsteuer
{
	public class UStVa
	{
        /// <summary>
        /// Appended to each year lookup so that only position definitions with etyp 0 decide which
        /// year's layout is used.
        /// </summary>
        private const string elsterHack = " AND etyp = 0";

        //Variablen für die Parameter bzw. Spaltennamen der Parameter
        DataColumn dcParamsYear, dcParamsType, dcParamsPeriod, dcParamsCorrection, dcParamsDocumentsAttached, dcParamsCharging,
                    dcParamsRevocation, dcParamsTaxNumber, dcParamsAdrFinanzamtName, dcParamsAdrFinanzamtStreet, dcParamsAdrFinanzamtCity,
                    dcParamsAdrCompanyName1, dcParamsAdrCompanyName2, dcParamsAdrCompanyStreet, dcParamsAdrCompanyCity, dcParamsAdrCompanyPhone,
                    dcParamsAdrCompanyEMail, dcParamsDateTime, dcParamsCharges;

        /// <summary>
        /// Accumulated amount per (UStZeile, UStSpalte) pair. initialize adds to an existing entry
        /// before creating one, so each pair appears at most once. The list is cleared on every
        /// initialize run, and Save persists it.
        /// </summary>
        List<UStVaRow> rows = new List<UStVaRow>();
        /// <summary>
        /// True only in the stored-return constructor. Amounts are then taken as stored, with no
        /// sign flip for options -1, and total rows read their value from the query instead of
        /// summing subtotals.
        /// </summary>
        private bool isReport;
        DataSet dataSet;
        /// <summary>
        /// Read only by initialize for corrections from 2021 on, where its Kennzahl groups seed the
        /// projected sums. It may be null.
        /// </summary>
        private UStVoranmeldung vorgängermeldung;
        /// <summary>
        /// Stays -1 until a constructor has read the position year, and UStVaVariante throws while
        /// it is -1.
        /// </summary>
        int ustposYear = -1;

        BuchungPeriode buchungsperiode;
        /// <summary>
        /// laden is set only by the stored-return constructor and skips the 2021 correction
        /// recomputation. zeilentausch is set by the calculation constructors and allows tax-rate
        /// line remapping.
        /// </summary>
        bool correction, documentsAttached, laden, charging, revocation, zeilentausch;
        int period, year;
        ZephirDate date;
        UStVoranmeldungArt type;
        /// <summary>
        /// SQL that initialize executes. The calculation constructors leave it null before
        /// Abfragebauen appends to it, and C# concatenates null as an empty string.
        /// </summary>
        string query;
        /// <summary>
        /// Set at the end of each successful initialize run. TotalAmount refuses to answer before
        /// that.
        /// </summary>
        bool totalValueCalculated;
        decimal totalValue, charges;
        /// <summary>
        /// Kennzahl numbers 37 and 50 are dropped from the normal pass unless a correction from
        /// 2021 on recomputes them afterwards.
        /// </summary>
        int kz37 = 37;
        int zeileKZ37;
        int kz50 = 50;
        int zeileKZ50;

        /// <summary>
        /// Initialisiert für die Anzeige einer bereits versendeten UStVa.
        /// </summary>
        public UStVa(ZephirDate date, UStVoranmeldung ustva, UStVoranmeldung Vorgängermeldung)
        {
            this.vorgängermeldung = Vorgängermeldung;
            this.isReport = true;
            this.date = date;
            this.correction = ustva.Berichtigt;
            this.documentsAttached = ustva.BelegeEingereicht;
            this.charging = ustva.Verrechnung;
            this.charges = ustva.Anrechnung;
            this.revocation = ustva.Widerruf;
            this.period = ustva.Periode;
            this.year = ustva.Jahr;
            this.type = ustva.Typ;

            // Takes the newest definition year not after the return's year. For example, a return
            // for 2024 with definitions for 2021 and 2023 uses the 2023 layout.
            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM ustpositionen WHERE Jahr<=" + year + UStVa.elsterHack + " ORDER BY Jahr DESC LIMIT 1"))
            {
                if (reader.Rows == 0)
                    throw new ZephirException(Sprachtools.Translate("Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", year));

                reader.Read();
                this.ustposYear = reader.GetInt32(0);
                // A year value of 0 is treated the same as having no definitions.
                if (ustposYear == 0)
                    throw new ZephirException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", year));
            }

            // letztes Jahr, in dem Ust-Positionen vorliegen
            this.query = " SELECT ustpos.Kennzahl,ustvapos.fpBetrag AS Summe,ustpos.UStZeile,ustpos.UStSpalte,ustpos.aDetailliert AS Text,ustpos.aBezeichnung AS Caption,ustpos.Options" +
						 " FROM ustpositionen ustpos" +
						 " LEFT JOIN ustvapositionen ustvapos ON ustpos.UStZeile=ustvapos.UStZeile AND ustpos.UStSpalte=ustvapos.UStSpalte AND ustpos.Kennzahl=ustvapos.Kennzahl" +
						 " LEFT JOIN ustva ON ustvapos.UStVAID=ustva.UStVAID" +
						 " WHERE (ustva.UStVAID=" + ustva.ID + " OR ustpos.UStSpalte=0) AND ustpos.eTyp=0 AND ustpos.Jahr=" + ustposYear +
						 " GROUP BY ustpos.UstZeile,ustpos.UstSpalte ORDER BY ustpos.UstZeile,ustpos.UstSpalte";

            // The stored positions already carry the line numbers that Save wrote after remapping,
            // so no remapping is applied again here.
            this.zeilentausch = false;
            this.laden = true;
            this.initialize();
        }

        /// <summary>
        /// Initialisiert für die Berechnung einer UStVa im Monatsabschluss
        /// </summary>
        public UStVa(ZephirDate date, BuchungPeriode period, bool correction, bool documentsAttached, bool charging, bool revocation, UStVoranmeldung Vorgängermeldung)
        {
            this.vorgängermeldung = Vorgängermeldung;
            this.date = date;
            this.correction = correction;
            this.documentsAttached = documentsAttached;
            this.charging = charging;
            this.revocation = revocation;

            // period holds the month number. buchungsperiode supplies the PeriodeID that the
            // posting queries filter on in the monthly case.
            this.period = period.Monat;
            this.buchungsperiode = period;

            this.year = period.Jahr;
            this.type = UStVoranmeldungArt.Monatliche;

            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM ustpositionen WHERE Jahr<=" + year + UStVa.elsterHack + " ORDER BY Jahr DESC LIMIT 1"))
            {
                if (reader.Rows == 0)
                    throw new ZephirException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", year));

                reader.Read();
                this.ustposYear = reader.GetInt32(0);
                if (ustposYear == 0)
                    throw new ZephirException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", year));
            }

            // Must run after the year lookup, because the query embeds ustposYear, type and the
            // period filter.
            Abfragebauen();
            this.zeilentausch = true;
            this.initialize();
        }

        /// <summary>
        /// Initialisiert für die Berechnung einer UStVa im Quartalsabschluss
        /// </summary>
        public UStVa(ZephirDate date, int year, int quarter, bool correction, bool documentsAttached, bool charging, bool revocation, UStVoranmeldung Vorgängermeldung)
        {
            this.vorgängermeldung = Vorgängermeldung;
            this.date = date;
            this.correction = correction;
            this.documentsAttached = documentsAttached;
            this.charging = charging;
            this.revocation = revocation;

            // period holds the quarter number and buchungsperiode stays null. Only the quarterly
            // branches of Abfragebauen and initialize may therefore be reached.
            this.period = quarter;
            this.year = year;
            this.type = UStVoranmeldungArt.Vierteljährliche;

            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM ustpositionen WHERE Jahr<=" + this.year + UStVa.elsterHack + " ORDER BY Jahr DESC LIMIT 1"))
            {
                if (reader.Rows == 0)
                    throw new ZephirException(Sprachtools.Translate("Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", this.year));

                reader.Read();
                this.ustposYear = reader.GetInt32(0);
                if (ustposYear == 0)
                    throw new ZephirException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", this.year));
            }

            Abfragebauen();
            this.zeilentausch = true;
            this.initialize();
        }

        /// <summary>
        /// Gibt die Variante der UStVa für das Datensatz-XML an.
        /// </summary>
        public int UStVaVariante
        {
            get
            {
                if (ustposYear == -1)
                    throw new ArgumentOutOfRangeException(Sprachtools.Translate("Die Variante ist nicht initialisiert."));

                // The base value is the definition year minus 2000, and 0 becomes 1. For example,
                // 2010 gives 10. The ranges below override it from 2012 on.
                int UstVaVariante = ustposYear - 2000;

                if (UstVaVariante == 0)
                    UstVaVariante = 1;

                if (ustposYear >= 2012 && ustposYear <= 2013)
                {
                    UstVaVariante = 11;
                }
                else if (ustposYear == 2014)
                {
                    UstVaVariante = 12;
                }
                else if (ustposYear >= 2015 && ustposYear < 2017)
                {
                    // Here the return's year decides, not the definition year. Definitions from
                    // 2015 give 13 for a 2016 return and 12 for a 2015 return.
                    if (year == 2016)
                        UstVaVariante = 13;
                    else
                        UstVaVariante = 12;
                }
                else if (ustposYear == 2017)
                {
                    UstVaVariante = 14;
                }
                else if (ustposYear == 2018)
                {
                    UstVaVariante = 15;
                }
                else if (ustposYear >= 2019 && ustposYear <= 2020)
                {
                    UstVaVariante = 16;
                }
                else if (ustposYear >= 2021 && ustposYear <= 2022)
                {
                    UstVaVariante = 17;

                }
                else if (ustposYear >= 2023)
                {
                    UstVaVariante = 18;

                }

                return UstVaVariante;
            }
        }

 
        /// <summary>
        /// Gibt den Betrag der UStVa zurück.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                if (!totalValueCalculated)
                    throw new ZephirException(Sprachtools.Translate("Der Gesamtbetrag wurde noch nicht errechnet."));

                // This is the value last assigned at a total row, meaning a column-2 row with
                // options below -1. It is 0 when the result had no such row.
                return totalValue;
            }
        }

        /// <summary>
        /// Gibt die Anzahl der Umsatzsteuerpositionen zurück.
        /// </summary>
        public int Count
        {
            get
            {
                return this.rows.Count;
            }
        }

        public bool Correction
        {
            get { return this.correction; }
            set
            {
                this.correction = value;
                // Only the flag and the parameter cell change. Amounts are not recomputed,
                // although initialize reads Correction for the Kennzahl 37/50 handling.
                this.dataSet.Tables[0].Rows[0][this.dcParamsCorrection] = value ? 1 : 0;
            }
        }

        public bool DocumentsAttached
        {
            get { return this.documentsAttached; }
            set
            {
                this.documentsAttached = value;
                this.dataSet.Tables[0].Rows[0][this.dcParamsDocumentsAttached] = value ? 1 : 0;
            }
        }

        public bool Charging
        {
            get { return this.charging; }
            set
            {
                this.charging = value;
                this.dataSet.Tables[0].Rows[0][this.dcParamsCharging] = value ? 1 : 0;
            }
        }

        public decimal Charges
        {
            get { return this.charges; }
            set
            {
                this.charges = value;
                this.dataSet.Tables[0].Rows[0][this.dcParamsCharges] = value;
                // Reruns the whole build because Kennzahl 39 amounts are replaced by charges
                // inside initialize. That creates a new DataSet, which also receives the new value
                // at its parameter column. Callers must fetch GetDataSet again afterwards.
                this.initialize();
            }
        }

        public bool Revocation
        {
            get { return this.revocation; }
            set
            {
                this.revocation = value;
                this.dataSet.Tables[0].Rows[0][this.dcParamsRevocation] = value ? 1 : 0;
            }
        }

        private void Abfragebauen()
        {
            // The derived table a sums Haben minus Soll per account and tax rate over the period's
            // postings on bUSTVA accounts of the current chart. Accounts posted at rate 0 whose
            // name matches the 16/19 or 5/7 patterns get rate 16 or 5. The outer query attaches
            // these sums to definitions through ustvakontozuordnung, one row per line, column and
            // rate. initialize then merges the rows per line.
            this.query = this.query + "SELECT ustpos.Kennzahl,SUM(a.Summ) AS Summe,ustpos.UStZeile,ustpos.UstSpalte,ustpos.aDetailliert AS Text,ustpos.aBezeichnung AS Caption,ustpos.Options,  a.Steuersatz FROM ustpositionen ustpos" +
                " LEFT JOIN ustvakontozuordnung uvk ON uvk.UStID=ustpos.UStID LEFT JOIN (" +
                " SELECT sk.SachkontoID AS SachkontoID,SUM(fpUmsatzHaben-fpUmsatzSoll) AS Summ," +
                " IF((sk.aBezeichnung LIKE '%16/19%' OR sk.aBezeichnung LIKE '%16%/19%') AND bv.fpsteuersatz = 0,16.0," +
                "IF((sk.aBezeichnung LIKE '%5/7%' OR sk.aBezeichnung LIKE '%5%/7%') AND bv.fpsteuersatz = 0, 5.0, bv.fpsteuersatz))  AS Steuersatz " +
                " FROM buchungsvorgang bv JOIN sachkonto sk ON bv.KontoID=sk.SachkontoID AND bv.eKontoArtKonto="
                + KontoArt.Sachkonto.ID + " JOIN buchung b ON bv.BuchungID=b.BuchungID ";
            // Wenn vierteljährlich, dann wird das Quartal aus der globalen Periode genommen.
            if (type == UStVoranmeldungArt.Vierteljährliche)
            {
                this.query = this.query + " LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID";
            }

            // Postings whose eHerkunft is 4 are excluded in both period variants.
            this.query = this.query + " WHERE b.eHerkunft<>" + 4;

            if (type == UStVoranmeldungArt.Vierteljährliche)
            {
                // The quarterly filter goes through the joined buchungsperiode row. The monthly
                // branch below dereferences buchungsperiode, which only the monthly constructor
                // sets.
                this.query = this.query + " AND bp.Quartal=" + period + " AND bp.jahr=" + year;
            }
            else
            {
                this.query = this.query + " AND b.PeriodeID=" + buchungsperiode.ID;
            }

            this.query = this.query + " AND sk.bUSTVA=1 AND sk.SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID + " GROUP BY bv.konto, Steuersatz) a ON uvk.SkID=a.SachkontoID" +
                                         " WHERE ustpos.Jahr=" + ustposYear +
                                         " GROUP BY ustpos.UstZeile,ustpos.UstSpalte, a.Steuersatz " +
                                         " ORDER BY ustpos.UstZeile,ustpos.UstSpalte";
        }

        /// <summary>
        /// Setzt DataTable entsprechend den in der Datenbank zugewiesenen Konten zusammen.
        /// </summary>
        private void initialize()
        {
            DB_Connection connection = User.Current.Datenbankverbindung;


            ZephirDataTable data = new ZephirDataTable(connection, this.query);
			// The raw result is handed to UStVoranmeldung.UStVerprobung before it is read here.
			UStVoranmeldung.UStVerprobung(data);

			// Clearing matters when the Charges setter reruns the build, otherwise amounts would
			// be added twice.
			this.rows.Clear();

			dataSet = new DataSet("UStVA");
			DataTable table = new DataTable("UStVA");
			DataRow dataRow = table.NewRow();

			// This local shadows the field and is copied into it at each total row.
			decimal totalValue = 0;
			// betragsumme sums every column-2 value row for the carry fields. zwischensumme sums
			// them only since the last total row.
			decimal betragsumme = 0;
			decimal zwischensumme = 0;
			bool carryPrinted = false;
			// bool hack für zeilentausch
			bool zeilentauschHack = false;

			decimal cardinalValue = 0;

			decimal projectedKZ66 = 0;
			decimal projectedKZ81 = 0;

			// For example, a 2022 correction with a previous return whose entries 66 and 63 are
			// 100 and 20 starts projectedKZ66 at 120.
			bool berichtigungMitVorgänger = year >= 2021 && Correction && vorgängermeldung != null;

			if (berichtigungMitVorgänger)
			{
				foreach (UStVoranmeldungpositionen pos in vorgängermeldung.UstVAListPos)
				{
					if (pos.Kennzahl == 66 || pos.Kennzahl == 63 || pos.Kennzahl == 59)
					{
						projectedKZ66 += pos.Betrag;
					}
					if (pos.Kennzahl == 81 || pos.Kennzahl == 86 || pos.Kennzahl == 35 || pos.Kennzahl == 77 || pos.Kennzahl == 76)
					{
						projectedKZ81 += pos.Betrag;
					}
				}
			}

			new Gesamtmehrwertumstellung();



			if (this.zeilentausch && year == 2020)
			{
				// && binds tighter than ||, so this means months 7 to 12 of a monthly return, or
				// quarters 3 and 4 of a quarterly one.
				if (period > 6 && period <= 12 && type.ID == UStVoranmeldungArt.Monatliche.ID || (period > 2 && period <= 4 && type.ID == UStVoranmeldungArt.Vierteljährliche.ID))
				{
					zeilentauschHack = true;
				}
			}


			if (zeilentausch)
			{
				// Combined with the block above, remapping is on for every calculated return from
				// 2021 on and for the second half of 2020.
				if (year == 2020 && (period > 6 && period <= 12 && type.ID == UStVoranmeldungArt.Monatliche.ID || (period > 2 && period <= 4 && type.ID == UStVoranmeldungArt.Vierteljährliche.ID)) || year >= 2021)
				{
					zeilentauschHack = true;
				}
			}



			data.First();


			while (!data.EOF)
			{
				int UStZeile = data.GetInt32("ustzeile");
				int UStSpalte = data.GetInt32("ustspalte");
				int Kennzahl = data.GetInt32("kennzahl");
				decimal Steuersatz = 0;

				// Outside corrections from 2021 on, Kennzahl 37 and 50 rows are skipped entirely,
				// so they never reach rows or the form.
				if (year < 2021 || !Correction)
				{
					if (kz50 == Kennzahl || kz37 == Kennzahl)
					{
						data.Next();
						continue;
					}
				}

				// For corrections, the first line of each is remembered and its columns are
				// created. The row then continues through normal processing, so its amount is
				// present when the correction pass reads it.
				if (year >= 2021 && Correction)
				{
					if (kz50 == Kennzahl || kz37 == Kennzahl)
					{
						if (kz37 == Kennzahl)
						{
							if (zeileKZ37 == 0)
							{
								zeileKZ37 = UStZeile;
							}

							if (!table.Columns.Contains("v" + UStZeile + "y1"))
								table.Columns.Add("v" + UStZeile + "y1", typeof(string));

							if (!table.Columns.Contains("v" + UStZeile + "y2"))
								table.Columns.Add("v" + UStZeile + "y2", typeof(string));
						}
						else if (kz50 == Kennzahl)
						{
							if (zeileKZ50 == 0)
							{
								zeileKZ50 = UStZeile;
							}

							if (!table.Columns.Contains("v" + UStZeile + "x"))
								table.Columns.Add("v" + UStZeile + "x", typeof(string));
						}
					}
				}


				if (zeilentauschHack)
				{
					// The rate is read only when remapping is on. Otherwise it stays 0 and no line
					// is moved.
					Steuersatz = data.GetNullsafeInt("Steuersatz");
				}

				if (zeilentauschHack)
				{
					if (Steuersatz == FiBuParameter.Steuersatz16 || Steuersatz == FiBuParameter.SteuersatzErmäßigt5)
					{
						if (year == 2020)
						{
							if (UStZeile == 26 || UStZeile == 27)
							{
								UStZeile = 28;
								if (UStSpalte == 1)
								{
									Kennzahl = 35;
								}
								else
								{
									Kennzahl = 36;
								}
							}

							if (UStZeile == 33 || UStZeile == 34)
							{
								UStZeile = 35;
								if (UStSpalte == 1)
								{
									Kennzahl = 95;
								}
								else
								{
									Kennzahl = 98;
								}
							}
						}
						else if (year >= 2021)
						{
							if (UStZeile == 20 || UStZeile == 21)
							{
								UStZeile = 22;
								if (UStSpalte == 1)
								{
									Kennzahl = 35;
								}
								else
								{
									Kennzahl = 36;
								}
							}

							if (UStZeile == 34 || UStZeile == 35)
							{
								UStZeile = 36;
								if (UStSpalte == 1)
								{
									Kennzahl = 95;
								}
								else
								{
									Kennzahl = 98;
								}
							}
						}
					}
				}


				// Column 1 holds whole-euro fields named v{line}x. The displayed value is the
				// running total for that line, truncated and blank when 0. For example, 1234.56
				// plus a merged 100.70 shows "1335". Merged entries keep the Kennzahl of the first
				// one.
				if (UStSpalte == 1)
				{
					decimal betrag = !data.IsDBNull("summe") ? data.GetDecimal("summe") : 0;

					// options -1 flips the sign only when calculating, so stored report amounts
					// are shown as saved.
					if (!this.isReport && data.GetInt32("options") == -1)
						betrag = -betrag;
					DataColumn column = null;
					if (!table.Columns.Contains("v" + UStZeile + "x"))
						column = table.Columns.Add("v" + UStZeile + "x", typeof(string));
					else
						column = table.Columns["v" + UStZeile + "x"];

					bool found = false;
					foreach (UStVaRow r in rows)
					{
						if (r.UStZeile == UStZeile && r.UStSpalte == UStSpalte)
						{
							r.Betrag += betrag;
							cardinalValue = r.Betrag;
							found = true;
							break;
						}
					}

					if (!found)
					{
						cardinalValue = betrag;
						rows.Add(new UStVaRow(UStZeile, UStSpalte, cardinalValue, Kennzahl));
					}

					dataRow[column] = cardinalValue == 0 ? "" : Math.Truncate(cardinalValue).ToString();

				}
				else if (UStSpalte == 2)
				{

					// Column-2 rows with options -1 or higher are value rows. Lower options mark
					// total rows, handled in the else branch.
					if (data.GetInt32("options") >= -1)
					{
						decimal betrag = !data.IsDBNull("summe") ? data.GetDecimal("summe") : 0;

						// The charge amount replaces the queried sum before the sign flip, so an
						// options -1 definition would negate it.
						if (Kennzahl == 39)
							betrag = charges;

						// Minuswert positiv anzeigen
						if (!this.isReport && data.GetInt32("options") == -1)
							betrag = -betrag;




						DataColumn column1 = null;

						if (!table.Columns.Contains("v" + UStZeile + "y1"))
							column1 = table.Columns.Add("v" + UStZeile + "y1", typeof(string));
						else
							column1 = table.Columns["v" + UStZeile + "y1"];

						DataColumn column2 = null;

						if (!table.Columns.Contains("v" + UStZeile + "y2"))
							column2 = table.Columns.Add("v" + UStZeile + "y2", typeof(string));
						else
							column2 = table.Columns["v" + UStZeile + "y2"];


						if (UStZeile >= 43 && !carryPrinted)
						{
							DataColumn column3 = null;

							if (!table.Columns.Contains("carry1"))
								column3 = table.Columns.Add("carry1", typeof(string));
							else
								column3 = table.Columns["carry1"];

							DataColumn column4 = null;

							if (!table.Columns.Contains("carry2"))
								column4 = table.Columns.Add("carry2", typeof(string));
							else
								column4 = table.Columns["carry2"];

							decimal betragRound = Decimal.Truncate(betragsumme);
							decimal betragCents = (betragsumme - betragRound) * 100;

							if (betragCents < 0)
								betragCents = betragCents * (-1);

							betragCents = Decimal.Truncate(betragCents);


							dataRow[column3] = betragRound == 0 ? "" : betragRound.ToString();
							dataRow[column4] = (betragRound == 0 && betragCents == 0) ? "" : betragCents.ToString("00");
							carryPrinted = true;
						}


						zwischensumme += betrag;

						betragsumme += betrag;

						bool found = false;
						foreach (UStVaRow r in rows)
						{
							if (r.UStZeile == UStZeile && r.UStSpalte == UStSpalte)
							{
								r.Betrag += betrag;
								cardinalValue = r.Betrag;
								found = true;
								break;
							}
						}

						if (!found)
						{
							rows.Add(new UStVaRow(UStZeile, UStSpalte, betrag, Kennzahl));
							cardinalValue = betrag;
						}

						// Splits the line total into euros and two cent digits, both truncated.
						// For example, 12.345 gives "12" and "34". Only the euro part shows a
						// sign, so -0.50 appears as blank euros and "50".
						decimal cardinalValue1 = Decimal.Truncate(cardinalValue);
						decimal cardinalValue2 = (cardinalValue - cardinalValue1) * 100;
						if (cardinalValue2 < 0)
							cardinalValue2 = cardinalValue2 * (-1);

						cardinalValue2 = Decimal.Truncate(cardinalValue2);

						dataRow[column1] = cardinalValue1 == 0 ? "" : cardinalValue1.ToString();
						dataRow[column2] = (cardinalValue1 == 0 && cardinalValue2 == 0) ? "" : cardinalValue2.ToString("00");

					}
					else
					{
						// In a calculation, options -2 adds and -3 subtracts the subtotal since
						// the last total row, and other values leave the total unchanged. For
						// example, a subtotal of 300 at a -2 row makes 300, and a further 120 at a
						// -3 row makes 180.
						if (this.isReport)
							totalValue = data.GetDecimal("summe");
						else if (data.GetInt32("options") == -2)
							totalValue += zwischensumme;
						else if (data.GetInt32("options") == -3)
							totalValue -= zwischensumme;

						// Each total row starts a fresh subtotal.
						zwischensumme = 0;

						DataColumn column1 = null;

						if (!table.Columns.Contains("v" + UStZeile + "y1"))
							column1 = table.Columns.Add("v" + UStZeile + "y1", typeof(string));
						else
							column1 = table.Columns["v" + UStZeile + "y1"];

						DataColumn column2 = null;

						if (!table.Columns.Contains("v" + UStZeile + "y2"))
							column2 = table.Columns.Add("v" + UStZeile + "y2", typeof(string));
						else
							column2 = table.Columns["v" + UStZeile + "y2"];


						bool found = false;
						foreach (UStVaRow r in rows)
						{
							if (r.UStZeile == UStZeile && r.UStSpalte == UStSpalte)
							{
								r.Betrag += totalValue;
								cardinalValue = r.Betrag;
								found = true;
								break;
							}
						}

						if (!found)
						{
							rows.Add(new UStVaRow(UStZeile, UStSpalte, totalValue, Kennzahl));
							cardinalValue = totalValue;
						}

						decimal cardinalValue1 = Decimal.Truncate(cardinalValue);
						decimal cardinalValue2 = (cardinalValue - cardinalValue1) * 100;

						if (cardinalValue2 < 0)
							cardinalValue2 = decimal.Negate(cardinalValue2);

						cardinalValue2 = Decimal.Truncate(cardinalValue2);

						dataRow[column1] = cardinalValue1 == 0 ? "" : cardinalValue1.ToString();
						dataRow[column2] = (cardinalValue1 == 0 && cardinalValue2 == 0) ? "" : cardinalValue2.ToString("00");

						// The field follows every total row, so TotalAmount reports the last one.
						this.totalValue = totalValue;
					}
				}

				data.Next();
			}

			// Kennzahl 37 becomes the previous 66-group total minus the current one, plus the
			// Kennzahl 50 base sum queried below and the current 37 amount, floored at 0. For
			// example, 500 minus 300 plus 40 plus 10 gives 250. Kennzahl 50 is built the same way
			// from the 81 group, and laden skips all of this.
			if (year >= 2021 && Correction && !laden)
			{
				decimal tmp81 = 0;
				decimal tmp66 = 0;

				foreach (UStVaRow r in rows)
				{
					if (r.Kennzahl == 66 || r.Kennzahl == 63 || r.Kennzahl == 59)
					{
						tmp66 += r.Betrag;
					}
					if (r.Kennzahl == 81 || r.Kennzahl == 86 || r.Kennzahl == 35 || r.Kennzahl == 77 || r.Kennzahl == 76)
					{
						tmp81 += r.Betrag;
					}
				}

				projectedKZ66 -= tmp66;
				projectedKZ81 -= tmp81;

				List<int> listKZ37 = new List<int>();
				int skr = FiBuParameter.GetFibuParameter().SKR.ID;

				// Selects bUSTVA accounts of the current chart mapped to the given Kennzahl in the
				// definition year. The Kennzahl number is appended at each use.
				string subQueryKz = "SELECT sachkontoid FROM sachkonto sk LEFT JOIN ustvakontozuordnung uvk ON uvk.SkID = sk.sachkontoID" +
										 " LEFT JOIN ustpositionen ustpos ON ustpos.UStID = uvk.UStID WHERE sk.bUSTVA = 1 AND sk.SKRNummer = " + skr + " AND ustpos.Jahr = " + ustposYear + " AND ustpos.eTyp = 0" +
										 " AND ustpos.kennzahl = ";

				using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(subQueryKz + kz37))
				{
					while (reader.Read())
					{
						int saldoskID = reader.GetInt32("sachkontoid");
						listKZ37.Add(saldoskID);
					}
				}

				List<int> listKZ50 = new List<int>();
				using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(subQueryKz + kz50))
				{
					while (reader.Read())
					{
						int saldoskID = reader.GetInt32("sachkontoid");
						listKZ50.Add(saldoskID);
					}
				}

				// Only done when accounts are mapped to 50. It sums Haben minus Soll of the
				// entries on KeineUmsatzbuchung accounts within bookings whose Soll or Haben
				// account is one of them, first per booking and then overall. Accounts mapped to
				// 37 are excluded when any exist.
				if (listKZ50.Count > 0)
				{
					string skislIn = "";

					foreach (int id in listKZ50)
					{
						skislIn = skislIn + id + ",";
					}

					// The Count check guarantees at least one id, so cutting the last character
					// removes only the trailing comma.
					skislIn = skislIn.Substring(0, skislIn.Length - 1);

					string query = "";

					query = "SELECT SUM(Summ) as Betrag FROM (SELECT SUM(bvfolge.fpUmsatzHaben - bvfolge.fpUmsatzSoll) AS Summ FROM buchung b";

					if (type == UStVoranmeldungArt.Vierteljährliche)
					{
						query = query + " LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID";
					}

					query = query + " JOIN sachkonto skBemessung ON(b.KontoSollID = skBemessung.SachkontoID AND b.eKontoArtSoll = " + KontoArt.Sachkonto.ID +
						                ") OR(b.KontoHabenID = skBemessung.SachkontoID AND b.eKontoArtHaben = " + KontoArt.Sachkonto.ID + ") " +
						                "JOIN buchungsvorgang bvfolge ON bvfolge.BuchungID = b.BuchungID " +
						                "JOIN sachkonto sksteuer ON bvfolge.KontoID = sksteuer.SachkontoID AND bvfolge.eKontoArtKonto = " + KontoArt.Sachkonto.ID + " AND sksteuer.eFunktion = " +
						                KontoFunktion.KeineUmsatzbuchung.ID + " WHERE b.eHerkunft <> " + 4;

					if (type == UStVoranmeldungArt.Vierteljährliche)
					{
						query = query + " AND bp.jahr=" + this.year + " AND bp.Quartal=" + this.period;

					}
					else if (type == UStVoranmeldungArt.Monatliche)
					{
						query = query + " AND b.PeriodeID=" + this.buchungsperiode.ID;
					}
					query = query + " AND skBemessung.bUSTVA = 1 AND skBemessung.SKRNummer = " + skr + " AND skBemessung.sachkontoid IN (" + skislIn + ")";

					if (listKZ37.Count > 0)
					{
						string skisl37in = "";
						foreach (int id in listKZ37)
						{
							skisl37in = skisl37in + id + ",";
						}

						skisl37in = skisl37in.Substring(0, skisl37in.Length - 1);

						query = query + " AND sksteuer.sachkontoid NOT IN (" + skisl37in + ") AND sksteuer.bUSTVA = 1 AND sksteuer.SKRNummer = " + skr;
					}

					query = query + " GROUP BY bvfolge.buchungid) summe";

					System.Collections.IList objects = User.Current.Datenbankverbindung.getSingleColumn(query);

					decimal betrag = 0;

					// When no booking matches, SUM yields NULL and the amount stays 0.
					if (objects != null && objects.Count == 1 && objects[0] != null)
					{
						betrag = Convert.ToDecimal(objects[0]);
					}

					projectedKZ66 += betrag;
				}

				foreach (UStVaRow r in rows)
				{
					if (r.Kennzahl == kz37)
					{
						projectedKZ66 += r.Betrag;
						// The floor applies only when a Kennzahl 37 row exists. Otherwise the
						// unfloored projection is still written to the form below.
						if (projectedKZ66 < 0) projectedKZ66 = 0;
						r.Betrag = projectedKZ66;
						break;
					}
				}

				DataColumn column3 = null;

				if (!table.Columns.Contains("v" + zeileKZ37 + "y1"))
					column3 = table.Columns.Add("v" + zeileKZ37 + "y1", typeof(string));
				else
					column3 = table.Columns["v" + zeileKZ37 + "y1"];

				DataColumn column4 = null;

				if (!table.Columns.Contains("v" + zeileKZ37 + "y2"))
					column4 = table.Columns.Add("v" + zeileKZ37 + "y2", typeof(string));
				else
					column4 = table.Columns["v" + zeileKZ37 + "y2"];


				decimal cardinalValue1 = Decimal.Truncate(projectedKZ66);
				decimal cardinalValue2 = (projectedKZ66 - cardinalValue1) * 100;

				if (cardinalValue2 < 0)
					cardinalValue2 = decimal.Negate(cardinalValue2);

				cardinalValue2 = Decimal.Truncate(cardinalValue2);

				dataRow[column3] = cardinalValue1 == 0 ? "" : cardinalValue1.ToString();
				dataRow[column4] = (cardinalValue1 == 0 && cardinalValue2 == 0) ? "" : cardinalValue2.ToString("00");

				foreach (UStVaRow r in rows)
				{
					if (r.Kennzahl == kz50)
					{
						projectedKZ81 += r.Betrag;
						if (projectedKZ81 < 0) projectedKZ81 = 0;
						// Unlike Kennzahl 37, the stored and displayed Kennzahl 50 value is
						// truncated to whole euros.
						r.Betrag = Math.Truncate(projectedKZ81);
						break;
					}
				}

				DataColumn column5 = null;

				if (!table.Columns.Contains("v" + zeileKZ50 + "x"))
					column5 = table.Columns.Add("v" + zeileKZ50 + "x", typeof(string));
				else
					column5 = table.Columns["v" + zeileKZ50 + "x"];

				dataRow[column5] = projectedKZ81 == 0 ? "" : Math.Truncate(projectedKZ81).ToString();
			}

			// Parameter columns are added after all amount columns. The table holds exactly this
			// one row, which the flag setters address as Rows[0].
			dcParamsYear = table.Columns.Add("Year", typeof(int));
			dcParamsType = table.Columns.Add("Type", typeof(int));
			dcParamsPeriod = table.Columns.Add("Period", typeof(int));
			dcParamsCorrection = table.Columns.Add("Correction", typeof(int));
			dcParamsDocumentsAttached = table.Columns.Add("DocumentsAttached", typeof(int));
			dcParamsCharging = table.Columns.Add("Charging", typeof(int));
			dcParamsCharges = table.Columns.Add("Charges", typeof(decimal));
			dcParamsRevocation = table.Columns.Add("Revocation", typeof(int));
			dcParamsTaxNumber = table.Columns.Add("TaxNumber", typeof(string));
			dcParamsAdrFinanzamtName = table.Columns.Add("AdrFinanzamtName", typeof(string));
			dcParamsAdrFinanzamtStreet = table.Columns.Add("AdrFinanzamtStreet", typeof(string));
			dcParamsAdrFinanzamtCity = table.Columns.Add("AdrFinanzamtCity", typeof(string));
			dcParamsAdrCompanyName1 = table.Columns.Add("AdrCompanyName1", typeof(string));
			dcParamsAdrCompanyName2 = table.Columns.Add("AdrCompanyName2", typeof(string));
			dcParamsAdrCompanyStreet = table.Columns.Add("AdrCompanyStreet", typeof(string));
			dcParamsAdrCompanyCity = table.Columns.Add("AdrCompanyCity", typeof(string));
			dcParamsAdrCompanyPhone = table.Columns.Add("AdrCompanyPhone", typeof(string));
			dcParamsAdrCompanyEMail = table.Columns.Add("AdrCompanyEMail", typeof(string));
			dcParamsDateTime = table.Columns.Add("DateTime", typeof(string));

			dataRow[dcParamsYear] = this.year;
			dataRow[dcParamsType] = (int)type;
			dataRow[dcParamsPeriod] = this.period;
			dataRow[dcParamsCharges] = this.charges;
			dataRow[dcParamsCharging] = this.charging ? 1 : 0;
			dataRow[dcParamsRevocation] = this.revocation ? 1 : 0;
			dataRow[dcParamsCorrection] = this.correction ? 1 : 0;
			dataRow[dcParamsTaxNumber] = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.SteuerNr;
			dataRow[dcParamsDocumentsAttached] = this.documentsAttached ? 1 : 0;
			dataRow[dcParamsAdrFinanzamtName] = "Finanzamt " + PeriodenAbschluss.Elster.ElsterEinrichtung.Finanzamt();
			dataRow[dcParamsAdrFinanzamtStreet] = PeriodenAbschluss.Elster.ElsterEinrichtung.FinanzamtAdresse1();
			dataRow[dcParamsAdrFinanzamtCity] = PeriodenAbschluss.Elster.ElsterEinrichtung.FinanzamtAdresse2();
			dataRow[dcParamsAdrCompanyName1] = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Firma1;
			dataRow[dcParamsAdrCompanyName2] = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Firma2;
			dataRow[dcParamsAdrCompanyStreet] = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Anschrift.Straße;
			dataRow[dcParamsAdrCompanyCity] = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Anschrift.Plz + " " + WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Anschrift.Ort;
			dataRow[dcParamsAdrCompanyPhone] = "Tel.: " + WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Telefon;
			dataRow[dcParamsAdrCompanyEMail] = "eMail: " + WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Email;
			// ToShortDateString formats with the current culture.
			dataRow[dcParamsDateTime] = this.date.Date.ToShortDateString();

			table.Rows.Add(dataRow);

			dataSet.Tables.Add(table);

			// Set only here, after the DataSet is complete, so an exception earlier leaves
			// TotalAmount unavailable.
			this.totalValueCalculated = true;
		}
    
        /// <summary>
        /// Gibt die UStVa als DataSet zurück.
        /// </summary>
		public DataSet GetDataSet()
		{
			// Returns the DataSet of the latest initialize run. Setting Charges replaces it.
			return dataSet;
		}

        /// <summary>
        /// Speichern der Umsatzsteuerpositionen.
        /// </summary>
        /// <param name="UStVAID">Fremdschlüssel der Umsatzsteuervoranmeldung.</param>
		public void Save(int UStVAID)
		{
			// Inserts one record per accumulated row, including total rows, remapped lines and the
			// adjusted Kennzahl 37/50 values. The form's display strings are not saved.
			foreach (UStVaRow row in rows)
			{
				User.Current.Datenbankverbindung.InsertValues_ID(
					"ustvapositionen",
					new Parameter("UStVAID", UStVAID),
					new Parameter("fpBetrag", row.Betrag),
					new Parameter("Kennzahl", row.Kennzahl),
					new Parameter("UStZeile", row.UStZeile),
					new Parameter("UStSpalte", row.UStSpalte));
			}
		}
	}
}
