/*
 * Models one general ledger account stored as a row of the sachkonto table: it creates, copies,
 * loads, saves and deletes that row, and keeps the per-period summary table monatsabschluss in
 * step with every posting. Changes follow a fixed order: QueryEditmode takes the row lock through
 * a DataRowLocker and reloads the row, the properties are changed, and Save_and_LeaveEditmode
 * writes the row in a transaction and releases the lock. Plan figures and prior-year carry-forward
 * are held as a loaded base plus a pending difference, and Save adds that difference to the stored
 * column instead of overwriting it. Static methods shift the turnover buckets of every account at
 * period and preliminary year end, rebuild monatsabschluss from the booking lines, and list booked
 * accounts that lack report assignments.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.LaufendeNummern;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
	/// <summary>
	/// UmsatzSollJahr, UmsatzSollAktPeriode and the other turnover buckets used in the posting
	/// methods are not declared here, so they are inherited from KontoBase1, which also reads and
	/// writes its own columns through base.Load and base.PreSave.
	/// </summary>
	public class SachKonto: KontoBase1, IKontoInterface
	{
		private DatabaseLibrary.DB_Connection dbConn;
		private Benutzerverwaltung.User user;
		/// <summary>
		/// Filled only as a side effect of reading LtzUmsatz, together with buchungsText.
		/// </summary>
		private FenvitoDate datumLtzUmsatz=new FenvitoDate(new DateTime());
		/// <summary>
		/// Lock and version tracker for this row; every constructor path creates it, and
		/// QueryEditmode, LeaveEditmode, Delete and Editiermodus all go through it, so it must
		/// exist before any of them is called.
		/// </summary>
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;

		#region Variablen
		
		// Kontowerte des Geschäftsjahres
		static private decimal soll;
		static private decimal haben;

        private bool automatikkonto;
        private bool saldoübernahme;
        private int uStEID;
        private int skrNummer;
        private int kontoID;
		private LaufendeNummer kontoNr;
        private KontoArt kontoKennzeichen;
        private Zahlungsbedingung zahlungsbedingung;
        private string bezeichnung;
        private bool kSTRechnung;
        private decimal umsatzSollGesamt;
        private decimal umsatzHabenGesamt;
        private decimal umsatzSoll2VorJahr;
        private decimal umsatzHaben2VorJahr;
        private decimal ltzUmsatz;
        /// <summary>
        /// Each Base/Diff pair forms one value as base plus diff: Load sets the base, the property
        /// setter stores value minus base in the diff, and ResetDiff zeroes the diff. For example,
        /// a base of 100 set to 150 gives a diff of 50, and Save then emits
        /// fpPlanMonat=fpPlanMonat+50.
        /// </summary>
        private decimal planMonatBase;
        private decimal planMonatDiff;
        private decimal planJahrBase;
        private decimal planJahrDiff;
        private decimal vortragBase;
        private decimal vortragDiff;
        private decimal vortragVorJahrBase;
        private decimal vortragVorJahrDiff;
        private decimal vortrag2VorJahr;

        private bool opKonto;
        private bool kassekonto;
        private bool sperre;
        private bool uStVA;

        private int kontoKlasse;
        private int bwa;
        private int bilanz1;
        private int bilanz2;
        private int uStZeile;
        private int uStSpalte;
        private int anlageUR;
        private int anlageUN;
        private int guv;
        private int kategorieID;

        private string buchungsText;
		private KontoSeite kontoSeite;
		private KontoFunktion funktion;
		private Steuerschlüssel steuerschlüssel;
        private int steuerschlüsselID;
        public int SchlüsselVorgabe;

		/// <summary>
		/// modified is set by the constructors, InsertNew and SetModified and cleared by Save and
		/// Reject; isnew marks a row inserted by this instance and stays true until Save succeeds;
		/// deleted becomes true only after Delete commits.
		/// </summary>
		private bool modified=false;
		private bool deleted=false;
		private bool isnew=false;

		#endregion Variablen

		#region Konstruktoren

		/// <summary>
		/// Inserts a new, nearly empty row immediately through InsertNew, so the account exists in
		/// the table before it is ever saved; Reject removes it again.
		/// </summary>
		public SachKonto()
		{
			user=Benutzerverwaltung.User.Current;
			dbConn=user.Datenbankverbindung;

			InsertNew();
		}

		/// <summary>
		/// Loads an existing row; Load throws ApplicationException when no row has this ID.
		/// </summary>
		public SachKonto(int kontoID)
		{
			user=Benutzerverwaltung.User.Current;
			dbConn=user.Datenbankverbindung;

			this.kontoID=kontoID;
			this.kontoKennzeichen=KontoArt.Sachkonto;

			Load();
		}

		/// <summary>
		/// Creates a new row as a copy of aktSachKonto: a fresh ID, a number drawn from the
		/// sequence under a condition that limits it to numbers of the current chart not below the
		/// source's, the source's UStVA assignments, and its flags and report positions copied
		/// through the properties.
		/// </summary>
		public SachKonto(SachKonto aktSachKonto)
		{
			user=aktSachKonto.user;
			dbConn=aktSachKonto.dbConn;
			try
			{
				modified=true;
				this.kontoID=dbConn.NextAvailableID("Sachkonto","SachkontoId");
				kontoNr=new LaufendeNummer(dbConn,false,"Sachkonto","Nummer","SKRNummer = "+FiBuParameter.GetFibuParameter().SKR.ID+" AND (Nummer >"+aktSachKonto.kontoNr+" OR Nummer ="+aktSachKonto.kontoNr+")");
				dbConn.InsertValues("Sachkonto",
									new Parameter("SachkontoId", kontoID),
									new Parameter("Nummer", kontoNr.Nummer),
									new Parameter("SKRNummer", FiBuParameter.GetFibuParameter().SKR.ID)
								  );
				// Copies each UStVA assignment of the source account to the new ID, one INSERT per
				// row read.
				using(DataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT UStID FROM ustvakontozuordnung WHERE SkID = "+aktSachKonto.ID))
				{
					while(reader.Read())
					{
						dbConn.nonquery("INSERT INTO ustvakontozuordnung (UStID, SkID) VALUES ("+reader.GetInt32("UStID")+", "+kontoID+")");
					}
				}
				isnew=true;

				this.kontoKennzeichen=KontoArt.Sachkonto;
				this.Bezeichnung=aktSachKonto.Bezeichnung;
				this.funktion=aktSachKonto.funktion;
				this.Kassekonto=aktSachKonto.Kassekonto;
				this.OPKonto=aktSachKonto.OPKonto;
				this.Saldoübernahme=aktSachKonto.Saldoübernahme;
				this.Automatikkonto=aktSachKonto.Automatikkonto;
				this.kSTRechnung=aktSachKonto.kSTRechnung;
				this.Sperre=aktSachKonto.Sperre;
				this.UStZeile=aktSachKonto.UStZeile;
				this.UStSpalte=aktSachKonto.UStSpalte;
				this.GuV=aktSachKonto.GuV;

				this.UStVA=aktSachKonto.UStVA;
				this.steuerschlüsselID=aktSachKonto.steuerschlüsselID;
				this.Bilanz1=aktSachKonto.Bilanz1;
				this.Bilanz2=aktSachKonto.Bilanz2;
				this.BWA=aktSachKonto.BWA;
				this.KategorieID=aktSachKonto.KategorieID;
				this.KontoKlasse=aktSachKonto.KontoKlasse;
				this.PlanMonat=aktSachKonto.PlanMonat;
				this.PlanJahr=aktSachKonto.PlanJahr;
				// Built without a version hash because the row was just inserted and not read
				// back.
				rowVersionInfo=this.CreateRowVersionInfo();
				ResetDiff();
			}
			catch(FenvitoDuplicateEntryException)
			{
				// A duplicate number during insert surfaces as a translated ApplicationException
				// instead of the database-layer exception.
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
			}
		}

		#endregion Konstruktoren

		#region private Methods

		/// <summary>
		/// Reads every column into the fields, hands the same reader row to base.Load for the
		/// inherited values, and finally zeroes all diffs so each property again equals the stored
		/// value. QueryEditmode calls this as well, so any unsaved in-memory change is discarded
		/// when edit mode is granted.
		/// </summary>
		private void Load()
		{
			using(IDataReaderEx reader=dbConn.getResultReaderEx("SELECT * FROM sachkonto WHERE SachKontoID="+kontoID))
			{
				if(!reader.Read())
				{
					throw new System.ApplicationException(Sprachtools.Translate("Das Konto wurde nicht gefunden"));
				}
				this.kontoNr=new LaufendeNummer(reader.GetString("Nummer"));
				this.bezeichnung=reader.GetString("aBezeichnung");
				this.funktion=KontoFunktion.GetByID(reader.GetInt32("eFunktion"));
				this.kassekonto=reader.GetBoolean("bKassekonto");
				this.automatikkonto=reader.GetBoolean("bDatevAutomatikkonto");
				this.saldoübernahme=reader.GetBoolean("bSaldouebernahme");
				this.opKonto=reader.GetBoolean("bOPKonto");
				this.kSTRechnung=reader.GetBoolean("bKST");
				this.sperre=reader.GetBoolean("bSperre");
				this.uStVA=reader.GetBoolean("bUstVA");
				this.uStZeile=reader.GetInt32("UStZeile");
				this.uStSpalte=reader.GetInt32("UstSpalte");
				this.uStEID=reader.GetInt32("UStEID");
				this.anlageUN=reader.GetInt32("AnlageUN");
				this.anlageUR=reader.GetInt32("AnlageUR");
				this.guv=reader.GetInt32("GuV");
				this.steuerschlüsselID=reader.GetInt32("StSchl");
				this.bilanz1=reader.GetInt32("Bilanz1");
				this.bilanz2=reader.GetInt32("Bilanz2");
				this.bwa=reader.GetInt32("BWA");
				this.kategorieID=reader.GetInt32("KategorieID");
				this.kontoKlasse=reader.GetInt32("KontoKlasse");
				this.skrNummer=reader.GetInt32("SKRNummer");
				
				base.Load(reader);

				umsatzSoll2VorJahr=reader.GetDecimal("fpUmsatzSoll2VorJahr");
				umsatzHaben2VorJahr=reader.GetDecimal("fpUmsatzHaben2VorJahr");
				vortragBase=reader.GetDecimal("fpVortrag");
				vortrag2VorJahr=reader.GetDecimal("fpVortrag2Vorjahr");
				vortragVorJahrBase=reader.GetDecimal("fpVortragVorjahr");
				planMonatBase=reader.GetDecimal("fpPlanMonat");
				planJahrBase=reader.GetDecimal("fpPlanJahr");
				// The stored VersionHash lets the locker detect whether another session changed
				// the row since this read.
				this.rowVersionInfo=this.CreateRowVersionInfo((UInt64)reader.GetInt64("VersionHash"));
				ResetDiff();
			}
		}

		// setzt die Diffs zurück, die durch das Laden (Neu/Nachladen) angefallen sind
		private void ResetDiff()
		{
			planMonatDiff=0;
			planJahrDiff=0;
			vortragDiff=0;
			vortragVorJahrDiff=0;
		}
		#endregion

		/// <summary>
		/// Reports the locker's view of whether the stored row version differs from the one this
		/// instance loaded.
		/// </summary>
		public bool RowLockerVersionChanged
		{
			get
			{
				return this.rowVersionInfo.VersionChanged;
			}
		}

		// ermittelt die Kontenklasse
		private void KontenklasseErmitteln()
		{
			// anzahlStellen is the configured digit count of account numbers; a number below
			// 10^(anzahlStellen-1) has fewer digits and gets class 0, otherwise the first digit is
			// the class. With 4 digits, 850 is below 1000 and gives 0, while 4400 gives 4.
			try
			{
				int anzahlStellen=FiBuParameter.GetFibuParameter().Kontonummern.ID;
				if(int.Parse(kontoNr.Nummer)<Math.Pow(10,(double)(anzahlStellen-1)))
				{
					this.KontoKlasse=0;
				}
				else
				{
					this.KontoKlasse=int.Parse(kontoNr.Nummer.Substring(0,1));
				}
			}
			catch(System.ArgumentOutOfRangeException)
			{
				// wenn nummer leer oder falsch, dann sorgt woanders schon ne Prüfroutine dafür
			}
		}

		/// <summary>
		/// Posts an amount to one side of the account. The account buckets are changed and saved
		/// first, then monatsabschluss is updated directly. Throws before touching anything when
		/// the period is locked, and QueryEditmode may reload the row so the addition starts from
		/// stored values.
		/// </summary>
		public void UmsatzBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if(buchPeriode.Gesperrt)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			}
			QueryEditmode();
			// Current, following and previous periods add to their own bucket and to the year
			// total; the last month of the prior year adds to its own bucket and to the prior-year
			// total; in any other period a preliminary year-end sends the amount only to the prior
			// year, and otherwise it goes only to the year total.
			if(kontoSeite==KontoSeite.Soll)
			{
				if(buchPeriode.PeriodeStatus==BPStatus.Aktuell)
				{
					this.UmsatzSollAktPeriode+=betrag;
					this.UmsatzSollJahr+=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.Folgeperiode)
				{
					this.UmsatzSollFolgePeriode+=betrag;
					this.UmsatzSollJahr+=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.Vorperiode)
				{
					this.UmsatzSollVorPeriode+=betrag;
					this.UmsatzSollJahr+=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.LtzMonVorjahr)
				{
					this.UmsatzSollLMVorJahr+=betrag;
					this.UmsatzSollVorJahr+=betrag;
				}
				else if(buchPeriode.Jahresabschluss==Jahresabschluss.Vorläufig) 
				{
					// die Buchung indirekt dem Jahr zurechnen, da die letzen Monate als Cutoff-Periode bebucht werden
					this.UmsatzSollVorJahr+=betrag;
				}
				else
				{
					this.UmsatzSollJahr+=betrag;
				}
			}
			else
			{
				if(buchPeriode.PeriodeStatus==BPStatus.Aktuell)
				{
					this.UmsatzHabenAktPeriode+=betrag;
					this.UmsatzHabenJahr+=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.Folgeperiode)
				{
					this.UmsatzHabenFolgePeriode+=betrag;
					this.UmsatzHabenJahr+=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.Vorperiode)
				{
					this.UmsatzHabenVorPeriode+=betrag;
					this.UmsatzHabenJahr+=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.LtzMonVorjahr)
				{
					this.UmsatzHabenLMVorJahr+=betrag;
					this.UmsatzHabenVorJahr+=betrag;
				}
				else if(buchPeriode.Jahresabschluss==Jahresabschluss.Vorläufig)
				{
					// die Buchung indirekt dem Jahr zurechnen, da die letzen Monate als Cutoff-Periode bebucht werden
					this.UmsatzHabenVorJahr+=betrag;
				}
				else
				{
					this.UmsatzHabenJahr+=betrag;
				}
			}
			Save_and_LeaveEditmode();

			// monatsabschluss updaten
			// wenn Satz nicht vorhanden muss dieser angelegt werden
			string satz=dbConn.gettext("SELECT COUNT(*) FROM monatsabschluss WHERE PeriodeID="+buchPeriode.ID+" AND SachkontoID="+kontoID);
			if(int.Parse(satz)==0)
			{
				decimal sollJahrBisher=0;
				decimal habenJahrBisher=0;
				using(IDataReaderEx reader=dbConn.getResultReaderEx("SELECT COALESCE(SUM(ma.fpUmsatzSollFakt),0) AS Soll, COALESCE(SUM(ma.fpUmsatzHabenFakt),0) AS Haben FROM monatsabschluss ma"
										+" WHERE ma.PeriodeID<"+buchPeriode.ID+" AND ma.SachkontoID="+this.ID
										+" AND "+buchPeriode.JahrID+"=(SELECT JahrID FROM buchungsperiode bp WHERE bp.PeriodeID=ma.PeriodeID)"))
				{
					if(reader.Read())
					{
						sollJahrBisher=reader.GetDecimal("Soll");
						habenJahrBisher=reader.GetDecimal("Haben");
					}
				}
				// The new row gets the amount in the posted side's period column and the earlier
				// sum in the year column; the UPDATE below then adds the amount to the year column
				// as well. For example, an earlier Soll sum of 300 and a posting of 50 end with
				// fpUmsatzSollFakt 50 and fpUmsatzSollJahr 350.
				dbConn.InsertValues_ID("Monatsabschluss",
										new DatabaseLibrary.Parameter("PeriodeID",buchPeriode.ID),
										new DatabaseLibrary.Parameter("sachkontoid", this.ID),
										new Parameter("fpUmsatzSollFakt", (kontoSeite==KontoSeite.Soll)?betrag:0),
										new Parameter("fpUmsatzHabenFakt", (kontoSeite==KontoSeite.Haben)?betrag:0),
										new Parameter("fpUmsatzSollJahr", sollJahrBisher),
										new Parameter("fpUmsatzHabenJahr", habenJahrBisher));
			}
			else
			{
				if(kontoSeite==KontoSeite.Soll)
				{
					dbConn.nonquery("UPDATE Monatsabschluss SET fpUmsatzSollFakt="
												+"fpUmsatzSollFakt+"+DbTools.ValueToDBValue(betrag)
												+" WHERE PeriodeID="+buchPeriode.ID+" AND SachkontoID="+this.ID);
				}
				else
				{
					dbConn.nonquery("UPDATE Monatsabschluss SET fpUmsatzHabenFakt="
											  +"fpUmsatzHabenFakt+"+DbTools.ValueToDBValue(betrag)
											  +" WHERE PeriodeID="+buchPeriode.ID+ " AND SachkontoID="+this.ID);
				}					

			}

			// Running year totals are cumulative, so the amount is added to this period and to
			// every higher PeriodeID of the same year.
			if(kontoSeite==KontoSeite.Soll)
			{
				dbConn.nonquery("UPDATE Monatsabschluss ma SET fpUmsatzSollJahr=fpUmsatzSollJahr+"+DbTools.ValueToDBValue(betrag)
												+" WHERE ma.PeriodeID>="+buchPeriode.ID+ " AND SachkontoID="+this.ID
												+" AND "+buchPeriode.JahrID+"=(SELECT JahrID FROM buchungsperiode bp WHERE bp.PeriodeID=ma.PeriodeID)");
			}
			else
			{
				dbConn.nonquery("UPDATE Monatsabschluss ma SET fpUmsatzHabenJahr=fpUmsatzHabenJahr+"+DbTools.ValueToDBValue(betrag)
												  +" WHERE ma.PeriodeID>="+buchPeriode.ID+ " AND SachkontoID="+this.ID
												  +" AND "+buchPeriode.JahrID+"=(SELECT JahrID FROM buchungsperiode bp WHERE bp.PeriodeID=ma.PeriodeID)");
			}
		}

		/// <summary>
		/// Soll lowers and Haben raises the carry-forward, matching SaldoAktuell, which counts
		/// Haben minus Soll. Save writes fpVortrag as an absolute value.
		/// </summary>
		public void SaldenvortragBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if(buchPeriode.Gesperrt)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			}
			QueryEditmode();
			if(kontoSeite==KontoSeite.Soll)
			{
				this.Vortrag-=betrag;
			}
			else
			{
				this.Vortrag+=betrag;
			}
			Save_and_LeaveEditmode();
		}

		/// <summary>
		/// Same sign rule as SaldenvortragBuchen, but for the prior-year carry-forward, which Save
		/// writes as an increment of its diff.
		/// </summary>
		public void SaldenvortragVorjahrBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if(buchPeriode.Gesperrt)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			}
			QueryEditmode();
			if(kontoSeite==KontoSeite.Soll)
			{
				this.VortragVorJahr-=betrag;
			}
			else
			{
				this.VortragVorJahr+=betrag;
			}
			Save_and_LeaveEditmode();
		}

		/// <summary>
		/// Reverses UmsatzBuchen with the same period branches. In monatsabschluss it only
		/// subtracts from existing rows and never inserts one.
		/// </summary>
		public void UmsatzLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if(buchPeriode.Gesperrt)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			}
			QueryEditmode();
			// zuerst den Saldenvortrag löschen, da die folgenden Prüfungen auf die Perioden anschlagen werden.
			if(this.Saldoübernahme||this.Funktion==KontoFunktion.Sammelkonto)
			{
				// SaldenvortragLöschen saves and leaves edit mode itself, so edit mode has to be
				// requested again before the turnover buckets are changed.
				if(buchPeriode.PeriodeStatus==BPStatus.LtzMonVorjahr||buchPeriode.Jahresabschluss==Jahresabschluss.Vorläufig)
				{
					this.SaldenvortragLöschen(betrag, kontoSeite, buchPeriode);
					QueryEditmode();
				}
			}
			if(kontoSeite==KontoSeite.Soll)
			{
				if(buchPeriode.PeriodeStatus==BPStatus.Aktuell)
				{
					this.UmsatzSollAktPeriode-=betrag;
					this.UmsatzSollJahr-=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.Folgeperiode)
				{
					this.UmsatzSollFolgePeriode-=betrag;
					this.UmsatzSollJahr-=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.Vorperiode)
				{
					this.UmsatzSollVorPeriode-=betrag;
					this.UmsatzSollJahr-=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.LtzMonVorjahr)
				{
					this.UmsatzSollLMVorJahr-=betrag;
					this.UmsatzSollVorJahr-=betrag;
				}
				else if(buchPeriode.Jahresabschluss==Jahresabschluss.Vorläufig)
				{
					// die Buchung indirekt dem Jahr zurechnen, da die letzen Monate als Cutoff-Periode bebucht werden
					this.UmsatzSollVorJahr-=betrag;
				}
				else
				{
					this.UmsatzSollJahr-=betrag;
				}
			}
			else
			{
				if(buchPeriode.PeriodeStatus==BPStatus.Aktuell)
				{
					this.UmsatzHabenAktPeriode-=betrag;
					this.UmsatzHabenJahr-=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.Folgeperiode)
				{
					this.UmsatzHabenFolgePeriode-=betrag;
					this.UmsatzHabenJahr-=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.Vorperiode)
				{
					this.UmsatzHabenVorPeriode-=betrag;
					this.UmsatzHabenJahr-=betrag;
				}
				else if(buchPeriode.PeriodeStatus==BPStatus.LtzMonVorjahr)
				{
					this.UmsatzHabenLMVorJahr-=betrag;
					this.UmsatzHabenVorJahr-=betrag;
				}
				else if(buchPeriode.Jahresabschluss==Jahresabschluss.Vorläufig)
				{
					// die Buchung indirekt dem Jahr zurechnen, da die letzen Monate als Cutoff-Periode bebucht werden
					this.UmsatzHabenVorJahr-=betrag;
				}
				else
				{
					this.UmsatzHabenJahr-=betrag;
				}
			}
			Save_and_LeaveEditmode();
			if(kontoSeite==KontoSeite.Soll)
			{
				// Subtracts the amount from the period column of this period only, and from the
				// year column of this and all later periods of the same year, mirroring the
				// additions in UmsatzBuchen.
				dbConn.nonquery(@"UPDATE Monatsabschluss
							SET fpUmsatzSollFakt = fpUmsatzSollFakt-"+DB_Connection.DecimalToDBDecimal(betrag)+@" where PeriodeID= "+buchPeriode.ID+" and sachkontoid ="+this.ID);
			}
			else
			{
				dbConn.nonquery(@"UPDATE Monatsabschluss
							SET fpUmsatzHabenFakt = fpUmsatzHabenFakt-"+DB_Connection.DecimalToDBDecimal(betrag)+@" where PeriodeID= "+buchPeriode.ID+" and sachkontoid ="+this.ID);
			}
			if(kontoSeite==KontoSeite.Soll)
			{
				dbConn.nonquery(@"UPDATE Monatsabschluss ma
						SET fpUmsatzSollJahr = fpUmsatzSollJahr- "+DB_Connection.DecimalToDBDecimal(betrag)+@" where ma.PeriodeID >= "+buchPeriode.ID+" and sachkontoid ="+this.ID+@"
						 and "+buchPeriode.JahrID+@" = (select jahrID from buchungsperiode bp where bp.periodeID = ma.PeriodeID)");

			}
			else
			{
				dbConn.nonquery(@"UPDATE Monatsabschluss ma
						SET fpUmsatzHabenJahr = fpUmsatzHabenJahr- "+DB_Connection.DecimalToDBDecimal(betrag)+@" where ma.PeriodeID >= "+buchPeriode.ID+" and sachkontoid ="+this.ID+@"
						 and "+buchPeriode.JahrID+@" = (select jahrID from buchungsperiode bp where bp.periodeID = ma.PeriodeID)");
			}

		}

		/// <summary>
		/// Exact inverse of SaldenvortragBuchen: Soll raises and Haben lowers the carry-forward.
		/// </summary>
		public void SaldenvortragLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if(buchPeriode.Gesperrt)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			}
			QueryEditmode();
			if(kontoSeite==KontoSeite.Soll)
			{
				this.Vortrag+=betrag;
			}
			else
			{
				this.Vortrag-=betrag;
			}
			Save_and_LeaveEditmode();
		}

		/// <summary>
		/// Exact inverse of SaldenvortragVorjahrBuchen.
		/// </summary>
		public void SaldenvortragVorjahrLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if(buchPeriode.Gesperrt)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			}
			QueryEditmode();
			if(kontoSeite==KontoSeite.Soll)
			{
				this.VortragVorJahr+=betrag;
			}
			else
			{
				this.VortragVorJahr-=betrag;
			}
			Save_and_LeaveEditmode();
		}


		/// <summary>
		/// Goes through the integer KontoNr, so leading zeros are dropped: a stored number 0420
		/// prints as 420.
		/// </summary>
		public override string ToString()
		{
			return this.KontoNr.ToString();
		}

		#region Eigenschaften

		public int ID
		{
			get { return kontoID; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		public bool IsNew
		{
			get { return isnew; }
		}

		public int SKRNummer
		{
			get { return skrNummer; }
		}

		public bool KSTRechnung
		{
			get { return kSTRechnung; }
			set { kSTRechnung = value; }
		}

		public bool Automatikkonto
		{
			get { return automatikkonto; }
			set { automatikkonto = value; }
		}

		/// <summary>
		/// True when this account's ID equals one of the three carry-forward accounts configured in
		/// the accounting parameters.
		/// </summary>
		public bool Saldenvortragkonto
		{
			get
			{
				FiBuParameter parameter=FiBuParameter.GetFibuParameter();
				return (this.ID==parameter.SaldenvortragKukonto.ID)
					||(this.ID==parameter.SaldenvortragLikonto.ID)
					||(this.ID==parameter.SaldenvortragSKkonto.ID);
			}
		}
					
		/// <summary>
		/// The number is held as a sequence-number string; the getter parses it with int.Parse,
		/// which throws FormatException for non-numeric text, and the setter replaces it with a new
		/// LaufendeNummer built from the digits.
		/// </summary>
		public int KontoNr
		{
			get { return int.Parse(kontoNr.Nummer); }
			set 
			{
				kontoNr=new LaufendeNummer(value.ToString());
			}
		}

		/// <summary>
		/// Taken from the current user's client on every read; it is not stored per account.
		/// </summary>
		public int WährungID
		{
			get { return Benutzerverwaltung.User.Current.Mandant.WährungID; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}
				
		public int KundenID
		{
			get { return (int)0; }
		}

		/// <summary>
		/// Queries the newest booking line whose Konto is this number, ordered by document date and
		/// then line ID. As a side effect it sets BuchungsText and DatumLtzUmsatz, and it returns
		/// Haben minus Soll of that line, or 0 without touching those fields when no line exists.
		/// </summary>
		public decimal LtzUmsatz
		{
			get
			{
				ltzUmsatz=0;
                using (DataReaderEx result = dbConn.getResultReaderEx("SELECT bv.fpUmsatzsoll,bv.fpUmsatzhaben,bu.dateBelegDatum,bu.aBuchungtext FROM buchungsvorgang bv JOIN buchung bu ON bu.BuchungID=bv.BuchungID WHERE bv.Konto=" + kontoNr + " ORDER BY bu.dateBelegDatum DESC,bv.BuchungVorgangID DESC LIMIT 1"))
                {
                    if (result.Read())
                    {
                        this.buchungsText = result.GetString("aBuchungtext");
                        this.datumLtzUmsatz = result.GetFenvitoDate("dateBelegDatum");
                        ltzUmsatz = result.GetDecimal("fpUmsatzHaben") - result.GetDecimal("fpUmsatzSoll");
                    }
                }
                return ltzUmsatz;
			}
		}

		public int UStEID
		{
			get { return uStEID; }
			set { uStEID = value; }
		}

		/// <summary>
		/// Returns null when uStEID is not a valid ID and otherwise builds a new UStPosition on
		/// each read; assigning null stores 0.
		/// </summary>
		public UStPosition UStEPosition
		{
			get
			{
				if(!DatensatzToolkit.IsValidID(this.uStEID))
				{
					return null;
				}
				return new FiBuModul.UStPosition(user, this.uStEID);
			}
			set
			{
				if(value!=null)
				{
					this.uStEID=value.ID;
				}
				else
				{
					this.uStEID=0;
				}
			}
		}

		public decimal UmsatzSollGesamt
		{
			get { return umsatzSollGesamt; }
			set { umsatzSollGesamt = value; }
		}

		public decimal UmsatzHabenGesamt
		{
			get { return umsatzHabenGesamt; }
			set { umsatzHabenGesamt = value; }
		}
		
		public decimal UmsatzHaben2VorJahr
		{
			get { return umsatzHaben2VorJahr; }
		}

		public decimal UmsatzSoll2VorJahr
		{
			get { return umsatzSoll2VorJahr; }
		}

		/// <summary>
		/// Removes the following period's net from the current balance. With Vortrag 1000, year
		/// Haben 500 and Soll 200, SaldoAktuell is 1300; a following period of Haben 100 and Soll
		/// 30 gives SaldoAktPeriode 1230.
		/// </summary>
		public decimal SaldoAktPeriode
		{
			get
			{
				return SaldoAktuell-(UmsatzHabenFolgePeriode-UmsatzSollFolgePeriode);
			}
		}

		public decimal SaldoAktuell
		{
			get { return Vortrag+(UmsatzHabenJahr-UmsatzSollJahr); }
		}

		public decimal SaldoVorJahr
		{
			get { return VortragVorJahr+(UmsatzHabenVorJahr-UmsatzSollVorJahr); }
		}

		public decimal Vortrag
		{
			get { return vortragBase+vortragDiff; }
			private set { vortragDiff=value-vortragBase; }
		}

		public decimal VortragVorJahr
		{
			get { return vortragVorJahrBase+vortragVorJahrDiff; }
			private set { vortragVorJahrDiff=value-vortragVorJahrBase; }
		}

		public decimal Vortrag2VorJahr
		{
			get { return vortrag2VorJahr; }
		}
                
        public KontoArt KontoArt
		{
			get { return kontoKennzeichen; }
			set { kontoKennzeichen = value; }
		}

		/// <summary>
		/// Created lazily on first read when the ID is valid or 0, then cached; the setter stores
		/// the ID through GetNullSafeID together with the object.
		/// </summary>
		public Steuerschlüssel Steuerschlüssel
		{
			get
			{
				if(steuerschlüssel==null)
				{
					if(DatensatzToolkit.IsValidID(steuerschlüsselID) || steuerschlüsselID==0)
					{
						this.steuerschlüssel=new FiBuModul.Steuerschlüssel(Benutzerverwaltung.User.Current, this.steuerschlüsselID);
					}
				}
				return steuerschlüssel;
			}
			set
			{
				steuerschlüsselID=DatensatzToolkit.GetNullSafeID(value);
				steuerschlüssel=value;
			}
		}
		/// <summary>
		/// Changes only the ID; an object already cached by the Steuerschlüssel getter is kept.
		/// </summary>
		public int SteuerschlüsselID
		{
			get { return steuerschlüsselID; }
			set { steuerschlüsselID = value; }
		}

		public KontoFunktion Funktion
		{
			get { return funktion; }
			set { funktion = value; }
		}

		public Zahlungsbedingung Zahlungsbedingung
		{
			get { return zahlungsbedingung; }
			set { zahlungsbedingung = value; }
		}

		public KontoSeite KontoSeite
		{
			get { return kontoSeite; }
			set { kontoSeite = value; }
		}

		/// <summary>
		/// True when any booking line carries this number as Konto or Gegenkonto; gettext returning
		/// null means no line matched.
		/// </summary>
		public bool KontoBebucht
		{
			get 
			{
				string query="SELECT BuchungVorgangID FROM buchungsvorgang WHERE "+kontoNr+" IN (Konto,Gegenkonto) LIMIT 1";
				string t=dbConn.gettext(query);
				if(t==null)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}


        public bool Saldoübernahme
		{
			get { return saldoübernahme; }
			set { saldoübernahme = value; }
		}

        public bool OPKonto
		{
			get { return opKonto; }
			set { opKonto = value; }
		}

        public bool Kassekonto
		{
			get { return kassekonto; }
			set { kassekonto = value; }
		}

        public bool Sperre
		{
			get { return sperre; }
			set { sperre = value; }
		}

        public bool UStVA
		{
			get { return uStVA; }
			set { uStVA = value; }
		}

		public int KontoKlasse
		{
			get { return kontoKlasse; }
			set { kontoKlasse = value; }
		}

        public int BWA
		{
			get { return bwa; }
			set { bwa = value; }
		}

        public int Bilanz1
		{
			get { return bilanz1; }
			set { bilanz1 = value; }
		}

        public int Bilanz2
		{
			get { return bilanz2; }
			set { bilanz2 = value; }
		}

        public int UStZeile
		{
			get { return uStZeile; }
			set { uStZeile = value; }
		}

        public int UStSpalte
		{
			get { return uStSpalte; }
			set { uStSpalte = value; }
		}

        public int AnlageUR
		{
			get { return anlageUR; }
			set { anlageUR = value; }
		}

        public int AnlageUN
		{
			get { return anlageUN; }
			set { anlageUN = value; }
		}

        public int GuV
		{
			get { return guv; }
			set { guv = value; }
		}

		public int KategorieID
		{
			get { return kategorieID; }
			set { kategorieID = value; }
		}

		public string BuchungsText
		{
			get{return buchungsText;}
			set{buchungsText=value;}
		}
		
		public FenvitoDate DatumLtzUmsatz
		{
			get { return datumLtzUmsatz; }
			set { datumLtzUmsatz = value; }
		}
		public decimal PlanMonat
		{
			get { return this.planMonatBase+this.planMonatDiff; }
			set { this.planMonatDiff=value-this.planMonatBase; }
		}

		public decimal PlanJahr
		{
			get { return this.planJahrBase+this.planJahrDiff; }
			set { this.planJahrDiff=value-this.planJahrBase; }
		}

		#endregion

		#region Interfaces

		#region ILockableDatensatz

		public void SetModified()
		{
			modified=true;
		}
		
		/// <summary>
		/// A new row already exists in the table from InsertNew or the copy constructor, so
		/// rejecting it deletes that row.
		/// </summary>
		public void Reject()
		{
			if(isnew)
			{
				Delete();
			}
			modified=false;
		}

		/// <summary>
		/// Takes the next free ID, the current chart of accounts and the next free number within
		/// that chart, and inserts the row at once; the locker is created without a version hash.
		/// </summary>
		public void InsertNew()
		{
			modified=true;
			this.kontoID=dbConn.NextAvailableID("Sachkonto","SachkontoId");
			skrNummer = FiBuParameter.GetFibuParameter().SKR.ID;
			kontoNr=new LaufendeNummer(dbConn,false,"sachkonto","Nummer","SKRNummer="+skrNummer);
			dbConn.InsertValues("Sachkonto",
								new Parameter("SachkontoId", kontoID),
								new Parameter("Nummer", kontoNr.Nummer),
								new Parameter("SKRNummer", skrNummer)
								  );
			isnew=true;
			this.rowVersionInfo=this.CreateRowVersionInfo();
		}

		/// <summary>
		/// Runs in one transaction. KontenklasseErmitteln runs first so the stored class matches
		/// the current number, then all plain fields are written as absolute values.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				KontenklasseErmitteln();
				dbConn.UpdateValues("sachkonto", "SachKontoID="+kontoID
									, new Parameter("Nummer", kontoNr)
									, new Parameter("aBezeichnung", Bezeichnung)
					  				, new Parameter("eFunktion", Funktion)
					  				, new Parameter("bSperre", Sperre)
					  				, new Parameter("bKassekonto", Kassekonto)
					  				, new Parameter("bOPKonto", OPKonto)
					  				, new Parameter("bSaldouebernahme", Saldoübernahme)
					  				, new Parameter("bKST", KSTRechnung)
					  				, new Parameter("BWA", DB_Connection.NullsafeInt(BWA))
					  				, new Parameter("Bilanz1", DB_Connection.NullsafeInt(Bilanz1))
					  				, new Parameter("Bilanz2", DB_Connection.NullsafeInt(Bilanz2))
					  				, new Parameter("StSchl", this.Steuerschlüssel)
					  				, new Parameter("UStZeile", DB_Connection.NullsafeInt(UStZeile))
					  				, new Parameter("UStSpalte", DB_Connection.NullsafeInt(UStSpalte))
					  				, new Parameter("UStEID", DB_Connection.NullsafeInt(UStEID)) 
					  				, new Parameter("AnlageUR", DB_Connection.NullsafeInt(AnlageUR))
					  				, new Parameter("AnlageUN", DB_Connection.NullsafeInt(AnlageUN))
					  				, new Parameter("GuV", DB_Connection.NullsafeInt(GuV))
					  				, new Parameter("KategorieID", DB_Connection.NullsafeInt(KategorieID))
					  				, new Parameter("bUStVA", UStVA)
					  				, new Parameter("bDatevAutomatikkonto", Automatikkonto)
					  				, new Parameter("KontoKlasse", KontoKlasse)
	  								, new Parameter("fpUmsatzSoll2VorJahr", UmsatzSoll2VorJahr)
	  								, new Parameter("fpUmsatzHaben2VorJahr", UmsatzHaben2VorJahr)
	  								, new Parameter("fpVortrag", Vortrag)
	  								, new Parameter("fpVortrag2VorJahr", Vortrag2VorJahr)
									);

				// diffs buchen
				System.Text.StringBuilder sb=new System.Text.StringBuilder();
				// Each diff becomes one line such as fpPlanMonat=fpPlanMonat+50 followed by a
				// comma; the comma after the last line is removed before the WHERE clause is
				// added. For example, only planMonatDiff 50 gives UPDATE sachkonto SET
				// fpPlanMonat=fpPlanMonat+50 WHERE SachkontoID set to this ID.
				string format="\r\n {0}={0}+{1},";

				if(vortragVorJahrDiff!=0)
				{
					sb.AppendFormat(format, "fpVortragVorJahr", (DbTools.ValueToDBValue(this.vortragVorJahrDiff)));
				}
				if(planMonatDiff!=0)
				{
					sb.AppendFormat(format, "fpPlanMonat", DbTools.ValueToDBValue(this.planMonatDiff));
				}
				if(planJahrDiff!=0)
				{
					sb.AppendFormat(format, "fpPlanJahr", DbTools.ValueToDBValue(this.planJahrDiff));
				}
				
				//falls von derived-classes was einzufügen...
				base.PreSave(ref sb);

				if(sb.Length>0)
				{
					sb.Insert(0, "UPDATE sachkonto SET");
					sb.Length-=1;
					dbConn.nonquery(sb.Append("\r\n WHERE SachkontoID="+this.kontoID).ToString());
				}
				// The diffs are not reset here; ResetDiff runs only in Load and the copy
				// constructor.
				dbConn.Commit();

				//... und danach von Derivedclasses noch zu wissen, daß gespeichert worden ist
				base.PostSave();
					
				isnew=false;
				modified=false;
			}
			catch(FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Refuses to delete an account that already has booking lines unless this instance created
		/// it. Any ApplicationException, including that refusal, is rolled back and not rethrown,
		/// so callers must read Deleted. The lock is released in every case.
		/// </summary>
		public void Delete()
		{
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				if(this.KontoBebucht&& isnew==false)
				{
					throw new System.ApplicationException(Sprachtools.Translate("Das Konto kann nicht gelöscht werden, da es bereits bebucht ist."));
				}
				dbConn.nonquery("DELETE FROM ustvakontozuordnung WHERE SKID="+kontoID);
				dbConn.nonquery("DELETE FROM sachkonto WHERE SachKontoID="+kontoID);
				dbConn.Commit();
				deleted=true;
			}
			catch(System.ApplicationException)
			{
				dbConn.Rollback();
				deleted = false;
			}
			finally
			{
				rowVersionInfo.LeaveEditmode();
			}
		}

		/// <summary>
		/// When the locker grants edit mode, the row is reloaded so the following changes start
		/// from stored values. A lock held by another user becomes an ApplicationException naming
		/// the account number and that user's full name.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(rowVersionInfo.QueryEditmode())
				{
					this.Load();
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate(
					"Das Sachkonto Nr.{0} kann nicht bearbeitet werden, da es bereits von {1} bearbeitet wird.", this.kontoNr, e.User.VollName));
			}
		}
		
		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}
		
		/// <summary>
		/// The lock is released only when Save succeeds; if Save throws, edit mode stays active.
		/// </summary>
		public void Save_and_LeaveEditmode()
		{
			this.Save();
			rowVersionInfo.Modify_and_LeaveEditmode();
		}

		public bool Editiermodus
		{
			get { return this.rowVersionInfo.Editiermodus; }
		}

		#region IDatabaseRow

		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			return new WindowsControlLibrary.DataRowLocker(user, "Sachkonto", "SachkontoID", this.ID);
		}

		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo(UInt64 VersionHash)
		{
			return new WindowsControlLibrary.DataRowLocker(user, "Sachkonto", "SachkontoID", this.ID, VersionHash);
		}

		#endregion IDatabaseRow
		#endregion
		#endregion

		#region statische Methoden
		/// <summary>
		/// Shifts the period buckets of every row of sachkonto, across all charts of accounts:
		/// previous takes current, current takes following, and following becomes zero. Each bucket
		/// is listed as a source before the assignment that overwrites it.
		/// </summary>
		public static void PeriodenAbschluss(Benutzerverwaltung.User user, BuchungPeriode periode)
		{
			try
			{
				DB_Connection dbConn=user.Datenbankverbindung;
				dbConn.nonquery("UPDATE sachkonto SET fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode, fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode"
							+", fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode"
							+", fpUmsatzSollFolgePeriode=0, fpUmsatzHabenFolgePeriode=0");
			}
			catch(System.ApplicationException e)
			{
				throw e;
			}
		}

		// _vor_ dem Update der Periode wird die neue Periode übergeben
		public static void PeriodenUpdate(Benutzerverwaltung.User user, BuchungPeriode periode)
		{
		}

		/// <summary>
		/// Runs the preliminary year-end in one transaction. For each account of the current chart
		/// it sums the booking lines of the fiscal year, records nonzero sums in jahresabschluss
		/// and checks them against the account's year totals. It then shifts the year columns of
		/// all accounts. Any mismatch aborts and rolls back everything.
		/// </summary>
		public static void VorlJahresAbschluss(Benutzerverwaltung.User user)
		{
			DB_Connection dbConn=user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				FiBuParameter params1=FiBuParameter.GetFibuParameter(user);
				System.Collections.IList list=dbConn.getSingleColumn("SELECT SachkontoID FROM sachkonto WHERE SKRNummer="
					+FiBuParameter.GetFibuParameter().SKR.ID);
				foreach(string nr in list)
				{
					SachKonto konto=new SachKonto(int.Parse(nr));
					// Months are compared as Jahr*12+Monat, so a fiscal year running from month 7
					// of year Y to month 6 of year Y+1 covers Y*12+7 through Y*12+18. Bookings
					// that originate from a year-end are excluded.
					using(IDataReaderEx reader=dbConn.getResultReaderEx("SELECT SUM(bv.fpUmsatzSoll) AS Soll, SUM(bv.fpUmsatzHaben) AS Haben"
						+" FROM sachkonto sk "
						+" LEFT JOIN buchungsvorgang bv on sk.Nummer=bv.Konto "
						+" LEFT JOIN buchung bu on bv.BuchungID=bu.BuchungID "
						+" LEFT JOIN buchungsperiode bp on bp.PeriodeID=bu.PeriodeID "
						+" WHERE sk.SKRNummer="+FiBuParameter.GetFibuParameter().SKR.ID
						+ " AND sk.SachkontoID="+konto.ID+" AND bu.eHerkunft<>"+(int)BuchungForm.Jahresabschluss
						+ " AND (bp.Jahr*12+bp.Monat) BETWEEN "+(params1.DateBeginnJahr.Year*12+params1.DateBeginnJahr.Month)
						+ " AND "+(params1.DateEndeJahr.Year*12+params1.DateEndeJahr.Month)
						+ " GROUP BY bv.Konto"))
					{
						if(reader.Read())
						{
							soll=reader.GetDecimal("Soll");
							haben=reader.GetDecimal("Haben");
						}
						else
						{
							soll=0;
							haben=0;
						}
					}

					if(soll!=0||haben!=0)
					{
						dbConn.InsertValues_ID("jahresabschluss",
												new Parameter("JahrID",params1.JahrID),
												new Parameter("SachKontoID",konto.ID),
												new Parameter("fpUmsatzSollFakt",soll),
												new Parameter("fpUmsatzHabenFakt",haben));
					}

					//Übertragungsfehler prüfen
					if(Math.Round(konto.UmsatzSollJahr,2)!=Math.Round(soll,2)
					|| Math.Round(konto.UmsatzHabenJahr,2)!=Math.Round(haben,2))
					{
						throw new System.ApplicationException(Sprachtools.Translate("Die Daten sind inkonsistent. Es wird dringend empfohlen \n"
													    +"den Vorgang abzubrechen und sich mit dem Systemverwalter in Verbindung zu setzen."));
					}
				}
				// Every column is read before the assignment that overwrites it: the prior year
				// moves to the second prior year, the current year becomes the prior year minus
				// the following period, and the following period's amounts open the new year. For
				// example, year Soll 1000 with following-period Soll 100 leaves prior-year Soll
				// 900 and year Soll 100.
				dbConn.nonquery("UPDATE sachkonto SET "
						+" fpVortrag2VorJahr=fpVortragVorJahr"
						+", fpSaldo2VorJahr=fpVortragVorJahr+(fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr)"
						+", fpUmsatzSoll2VorJahr=fpUmsatzSollVorJahr"
						+", fpUmsatzHaben2VorJahr=fpUmsatzHabenVorJahr"
						+", fpVortragVorJahr=fpVortrag"
						+", fpVortrag=0"
						+", fpUmsatzSollVorJahr=fpUmsatzSollJahr-fpUmsatzSollFolgePeriode"
						+", fpUmsatzHabenVorJahr=fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode"
						+", fpUmsatzSollJahr=fpUmsatzSollFolgePeriode"
						+", fpUmsatzHabenJahr=fpUmsatzHabenFolgePeriode"
						+", fpUmsatzSollVorPeriode=0"
						+", fpUmsatzHabenVorPeriode=0"
						+", fpUmsatzSollLMVorjahr=fpUmsatzSollAktPeriode"
						+", fpUmsatzHabenLMVorjahr=fpUmsatzHabenAktPeriode"
						+", fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode"
						+", fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode"
						+", fpUmsatzSollFolgePeriode=0"
						+", fpUmsatzHabenFolgePeriode=0");

				dbConn.Commit();
			}
			catch(System.ApplicationException e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		public static void JahresAbschluss(DB_Connection dbConn)
		{
		}

		/// <summary>
		/// Looks up the ID for a number within the current chart; when none matches it constructs
		/// SachKonto(-1), whose Load throws unless a row with that ID exists.
		/// </summary>
		public static SachKonto SachKontoLaden(Benutzerverwaltung.User user, int nummer)
		{
			DB_Connection dbConn=user.Datenbankverbindung;
			string erg=dbConn.gettext("SELECT SachKontoID FROM sachkonto WHERE Nummer="
							+nummer+" AND SKRNummer="+FiBuParameter.GetFibuParameter().SKR.ID);
			if(erg==null)
			{
				return new SachKonto(-1);
			}
			else
			{
				return new SachKonto(int.Parse(erg));
			}
		}
		
		/// <summary>
		/// Smallest account number other than 0 in the current chart, or null when gettext returns
		/// null.
		/// </summary>
		public static SachKonto ErstesKonto()
		{
			string k = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT MIN(Nummer) FROM sachkonto WHERE Nummer<>0 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
			if (k == null)
			{
				return null;
			}
			return SachKontoLaden(Benutzerverwaltung.User.Current, int.Parse(k));
		}
		
		/// <summary>
		/// Largest account number other than 0 in the current chart, or null when gettext returns
		/// null.
		/// </summary>
		public static SachKonto LetztesKonto()
		{
			string k = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT MAX(Nummer) FROM sachkonto WHERE Nummer<>0 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
			if (k == null)
			{
				return null;
			}
			return SachKontoLaden(Benutzerverwaltung.User.Current, int.Parse(k));
		}
		

		/// <summary>
		/// Lists each booked account numbered below 9000 for which neither its GuV position nor
		/// either balance-sheet position exists. The heading is added once before the first hit,
		/// and an empty string means no hits.
		/// </summary>
		public static string AuswertungKonsistenzprüfung()
		{
			FenvitoDataTable table=new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, 
					"SELECT DISTINCT(Konto), sk.aBezeichnung, GUV, Bilanz1, Bilanz2 FROM buchungsvorgang bv join sachkonto sk ON sk.Nummer=bv.Konto WHERE sk.Nummer<9000 and SKRNummer="+FiBuParameter.GetFibuParameter().SKR.ID+" ORDER BY sk.Nummer");
			string nn="";
			if(table.RowCount==0)
			{
				return nn;
			}
			for(table.First();!(table.EOF);table.Next())
			{
				// The counts are added together, so one matching position of any kind is enough to
				// leave the account off the list.
				int count=int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select count(*) from guvpositionen where GuVPositionID="+table.GetInt32("GuV")));
				count+=int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select count(*) from Bilanzaufbau where BilanzpositionID="+table.GetInt32("Bilanz1")+" or BilanzpositionID ="+table.GetInt32("Bilanz2")));
				if(count==0)
				{
					if(nn=="")
					{
						nn="\nGuV-/Bilanzposition nicht zugeordnet:\n\n";
					}
					nn=nn+table.GetInt32("Konto")+" "+table.GetString("aBezeichnung")+"\n";
				}
			}
			return nn;
		}		
		
		/// <summary>
		/// Same check as AuswertungKonsistenzprüfung, but with the BWA position in place of the GuV
		/// position.
		/// </summary>
		public static string BWAKonsistenzprüfung()
		{
			FenvitoDataTable table=new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, 
				"SELECT DISTINCT(Konto), sk.aBezeichnung, BWA, Bilanz1, Bilanz2 FROM buchungsvorgang bv JOIN sachkonto sk ON sk.Nummer=bv.Konto WHERE sk.Nummer < 9000 AND SKRNummer="+FiBuParameter.GetFibuParameter().SKR.ID+" ORDER BY sk.Nummer");
			string nn="";
			if(table.RowCount==0)
			{
				return nn;
			}
			for(table.First();!(table.EOF);table.Next())
			{
				int count=int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select count(*) from BWAAufbau where BWAPositionID="+table.GetInt32("BWA")));
				count+=int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select count(*) from Bilanzaufbau  where BilanzpositionID ="+table.GetInt32("Bilanz1")+" or BilanzpositionID ="+table.GetInt32("Bilanz2")));
				if(count==0)
				{
					if(nn=="")
					{
						nn="\nBWA-/Bilanzposition nicht zugeordnet:\n\n";
					}
					nn=nn+table.GetInt32("Konto")+" "+table.GetString("aBezeichnung")+"\n";
				}
			}
			return nn;
		}	
		
		/// <summary>
		/// The query already selects only booked accounts with KategorieID 0, so every returned row
		/// is listed.
		/// </summary>
		public static string KennzahlenKonsistenzprüfung()
		{
			FenvitoDataTable table=new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, 
				"SELECT DISTINCT(konto), sk.aBezeichnung, KategorieID FROM buchungsvorgang bv JOIN sachkonto sk ON sk.Nummer=bv.Konto WHERE KategorieID=0"+" AND SKRNummer="+FiBuParameter.GetFibuParameter().SKR.ID+" ORDER BY sk.Nummer");
			string nn="";
			if(table.RowCount==0)
			{
				return nn;
			}
			for(table.First();!(table.EOF);table.Next())
			{

					if(nn=="")
					{
						nn="\nKontenkategorie nicht zugeordnet:\n\n";
					}
					nn=nn+table.GetInt32("Konto")+" "+table.GetString("abezeichnung")+"\n";
			}
			return nn;
		}		

		/// <summary>
		/// Alle Salden aller Konten für alle Perioden in das Monatsabschluss-Table laden um nicht immer die Buchungsperiode durchsuchen zu müssen
		/// </summary>
		public static void SummenSaldenLaden()
		{
			DB_Connection dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;
			FiBuParameter fipar=FiBuParameter.GetFibuParameter();

			int skr=fipar.SKR.ID;

			// table monatsabschluss löschen
			dbConn.nonquery("TRUNCATE monatsabschluss");
			dbConn.nonquery("INSERT INTO monatsabschluss (SachKontoID, PeriodeID) "
					+"SELECT s.SachKontoID, bp.PeriodeID "
					+"FROM buchungsperiode bp, sachkonto s, buchungsvorgang bv WHERE bp.JahrID="+fipar.JahrID
					+" AND s.SKRNummer="+skr+" AND bv.Konto=s.Nummer group by bv.Konto, bp.PeriodeID");
				
			// The period sums and the last document date are taken only from bookings of that
			// period, excluding year-end postings; with no matching line the subquery sum is NULL
			// rather than 0.
			dbConn.nonquery(@"UPDATE monatsabschluss ma SET fpUmsatzSollFakt = (Select sum(fpUmsatzSoll) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = "+skr+" and b.eHerkunft <>"+(int)BuchungForm.Jahresabschluss+" and bp.PeriodeID= ma.periodeID and s.SachKontoID=ma.SachKontoID)");
			dbConn.nonquery(@"UPDATE monatsabschluss ma SET fpUmsatzHabenFakt = (Select sum(fpUmsatzHaben) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = "+skr+" and b.eHerkunft <>"+(int)BuchungForm.Jahresabschluss+" and bp.PeriodeID= ma.periodeID and s.SachKontoID=ma.SachKontoID )");
			dbConn.nonquery(@"UPDATE monatsabschluss ma SET dateLtzBuchung = (Select max(dateBelegdatum) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = "+skr+" and b.eHerkunft <>"+(int)BuchungForm.Jahresabschluss+" and bp.PeriodeID= ma.periodeID and s.SachKontoID=ma.SachKontoID)");
			// The year columns add up all bookings of periods with a PeriodeID up to this one
			// within the same year, giving the running totals that UmsatzBuchen and UmsatzLöschen
			// later adjust.
			dbConn.nonquery(@"UPDATE monatsabschluss ma SET fpUmsatzSollJahr = (Select sum(fpUmsatzSoll) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = "+skr+" and b.eHerkunft <>"+(int)BuchungForm.Jahresabschluss+" and bp.PeriodeID<= ma.periodeID and s.SachKontoID=ma.SachKontoID and bp.jahrID = (select jahrid from buchungsperiode bp1 where bp1.periodeID = ma.periodeID))");
			dbConn.nonquery(@"UPDATE monatsabschluss ma SET fpUmsatzHabenJahr = (Select sum(fpUmsatzHaben) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = "+skr+" and b.eHerkunft <>"+(int)BuchungForm.Jahresabschluss+" and bp.PeriodeID<= ma.periodeID and s.SachKontoID=ma.SachKontoID and bp.jahrID = (select jahrid from buchungsperiode bp1 where bp1.periodeID = ma.periodeID))");
		}
		#endregion
	}
}
