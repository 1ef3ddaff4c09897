/*
 * Imports employee records from a transfer file into the personal table and the tables that hang
 * off it. A record is either updated in place, when overwriting finds an existing employee, or
 * appended as new rows to multi-row insert batches. The constructor stores options and opens the
 * id mapping and a status dialog. ImportVorbereiten seeds the id counters, gives every SQL builder
 * its fixed prefix, records each prefix length and then reads the file. Datenbanktransaktion walks
 * the parsed records, running each update in its own transaction and all inserts together in one
 * transaction after the loop. AllesSchließen closes what the constructor opened.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using System.Windows.Forms;

namespace Import
{
	public class Personalimport:BasisImport
	{
		/// <summary>
		/// Records, for each imported or updated employee, the source number from column 2, its
		/// persid and the final nummer; closed in AllesSchließen.
		/// </summary>
		private IdZuordnung idzuordnung;
		/// <summary>
		/// Counts only newly inserted employees; records handled by the update path are not
		/// counted.
		/// </summary>
		public int anzahl;

		/// <summary>
		/// A, B and P stay true until the first address, bank and personal row is appended, so only
		/// later rows are preceded by a ',(' separator; P also governs the shift-model set and
		/// history batches, which get one row per employee. imJahr selects the source of the leave
		/// carry-over.
		/// </summary>
		private bool A,B,P,imJahr;

		/// <summary>
		/// Id counters seeded from the current table maxima and incremented before each use, so the
		/// first new id is maximum + 1.
		/// </summary>
		private int Anschriftid;
		private int Bankverbindungid;
		private int Bankid;
		private int Personalid;
        private int SchichtModellSetID;
        private int pVortragsdatenid;

		/// <summary>
		/// Multi-row insert builders filled during the loop and executed together after it.
		/// </summary>
		private StringBuilder DatenbankqueryPersonal;
		private StringBuilder DatenbankqueryAnschrift;
		private StringBuilder DatenbankqueryBank;
		private StringBuilder DatenbankqueryBankverbindung;
        private StringBuilder DatenbankqueryVortragsdaten;

		/// <summary>
		/// Per-employee update builders, cut back to their prefix after every update attempt.
		/// </summary>
		private StringBuilder DatenbankUpdatequeryPersonal;
		private StringBuilder DatenbankUpdatequeryAnschrift;
		private StringBuilder DatenbankUpdatequeryBank;
		private StringBuilder DatenbankUpdatequeryBankverbindung;
        /// <summary>
        /// Insert builders for the shift-model set and its history; their prefixes already end with
        /// 'values('.
        /// </summary>
        private StringBuilder DatenbankquerySichtModellhistoySet;
        private StringBuilder DatenbankquerySchichtModellSet;

		/// <summary>
		/// Prefix lengths of the insert builders, taken in ImportVorbereiten; a builder longer than
		/// its prefix holds at least one row, and truncating to it empties the batch.
		/// </summary>
		private int DP,DA,DB,DBV,DBSM,DBSMH,DBVD;
		/// <summary>
		/// The same role for the four update builders.
		/// </summary>
		private int ll,l2,l3,l4;
		/// <summary>
		/// Characters on which the name column is split into surname and first name in the update
		/// path.
		/// </summary>
		private string trennzeichen;

		/// <summary>
		/// anredeid values of the anrede rows named Herr and Frau, used for the gender codes m and
		/// w.
		/// </summary>
		private string IDHerr;
		private string IDFrau;

        private Info i;
		private anrede_struct anrede;
		
		
		/// <summary>
		/// Stores options and, only when overwriting, loads the stored mapping under Personal2
		/// before any record is processed; a failure there propagates to the caller. The status
		/// dialog is shown at once, so AllesSchließen has to be called to close it.
		/// </summary>
		public Personalimport(User user, string Transferdatei,string Zuordnung,string Struk,string mdnr,string[] tableNames,string tz, bool imjahr): base(user,Transferdatei,Zuordnung,Struk,mdnr,tableNames)
		{
			anzahl=0;

			trennzeichen=tz;
            imJahr = imjahr;
			
			Anschriftid=0;
			Bankverbindungid=0;
			Bankid=0;
			Personalid=0;
            SchichtModellSetID = 0;
            pVortragsdatenid = 0;
			
			anrede=new anrede_struct();
			if(ueberschreiben)
			{
				try
				{
					IDZuordnungLesen("Personal2",true);
				}
				catch (Exception e1)
				{
					throw e1;
				}
			}
			
			idzuordnung=new IdZuordnung(MDNr,"Personal",true);
			stat=new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Personalstamm");
			stat.ProgressbarWerteSetzen(Transferdatei,"P");
		}
		
		
		
		
		//Part 02: Class methods
		//***********************************************************************************
		protected override void ImportVorbereiten()
		{
			// Must run before Datenbanktransaktion: it sets the connection, the counters, the
			// builders and their prefix lengths, and ends by reading the transfer file.
			dbConn=user.Datenbankverbindung;
            // Each ID counter continues from the table's current maximum.
            Personalid = this.GetMaxID("personal", "persid");
            pVortragsdatenid = this.GetMaxID("pvortragsdaten", "pvortragsdatenid");
            Anschriftid = this.GetMaxID("anschrift","anschriftid");
            Bankid = this.GetMaxID("bank", "bankid");
			Bankverbindungid=this.GetMaxID("bankverbindung","bankverbindungid");
            SchichtModellSetID = this.GetMaxID("schichtmodellset", "schichtmodellsetid");
			
			// The capacities are only starting sizes; the builders grow as rows are appended.
			DatenbankqueryPersonal=new StringBuilder(10000);
			DatenbankqueryAnschrift=new StringBuilder(10000);
			DatenbankqueryBank=new StringBuilder(10000);
            DatenbankqueryVortragsdaten = new StringBuilder(1000);

			DatenbankqueryBankverbindung=new StringBuilder(10000);
			DatenbankUpdatequeryPersonal=new StringBuilder(1000);
			DatenbankUpdatequeryAnschrift=new StringBuilder(1000);
			DatenbankUpdatequeryBank=new StringBuilder(1000);
			DatenbankUpdatequeryBankverbindung=new StringBuilder(1000);
            DatenbankquerySichtModellhistoySet = new StringBuilder(100);
            DatenbankquerySchichtModellSet = new StringBuilder(100);

			
			
			if(bvorein)
			{
                this.GetVoreinstellung("personal",3,1,"persid");
			}
			IDHerr=GetValueFromTabelleWithWhereClausel("anrede","anredeid","aanrede","Herr");
			IDFrau=GetValueFromTabelleWithWhereClausel("anrede","anredeid","aanrede","Frau");

            // Column order here must match the value order appended in Datenbanktransaktion:
            // persid, anschriftID, bankverbindungenid, kostenstelleid, kostentraegerid, active
            // flag, first name, surname, shift-model set, nummer, anredeid, atext, then the mapped
            // fields.
            DatenbankqueryPersonal.Append("insert into personal (persid,anschriftID,bankverbindungenid,kostenstelleid,kostentraegerid,bMitarbeiternochaktiv,aVName,aName,Schichtmodellsetid,nummer,anredeid,atext");
            DatenbankqueryAnschrift.Append("insert into anschrift (anschriftid,landid");
            DatenbankqueryBank.Append("insert into bank (bankid");
            DatenbankqueryBankverbindung.Append("insert into bankverbindung (bankverbindungid,bankid,bankverbindungenid,bStandard");
            // These two prefixes open the first value tuple themselves; later tuples get ',(' in
            // the loop.
            DatenbankquerySchichtModellSet.Append("insert into schichtmodellset (schichtmodellsetid) values(");
            DatenbankquerySichtModellhistoySet.Append("insert into schichtmodellhistoryset (schichtmodellhistorysetid,schichtmodellsetid,schichtmodellid,Eintrittsdatum,anfangsschichtid) values (");
            DatenbankqueryVortragsdaten.Append("insert into pvortragsdaten (PVortragsdatenid,persid,fpUrlaubsvortrag");
            
            // The personal update starts with nummer= so the first appended value needs no leading
            // comma.
            DatenbankUpdatequeryPersonal.Append("update personal set nummer= ");
			DatenbankUpdatequeryAnschrift.Append("update anschrift set ");
			DatenbankUpdatequeryBank.Append("update bank set ");
			DatenbankUpdatequeryBankverbindung.Append("update bankverbindung set ");


			
			// FieldNamesBuild extends each insert prefix with the mapped columns of structure
			// tables 0 to 4; the lengths below have to be taken after this step.
			DatenbankqueryAnschrift=this.FieldNamesBuild(DatenbankqueryAnschrift,0);
			DatenbankqueryBank=this.FieldNamesBuild(DatenbankqueryBank,1);
			DatenbankqueryBankverbindung=this.FieldNamesBuild(DatenbankqueryBankverbindung,2);
			DatenbankqueryPersonal=this.FieldNamesBuild(DatenbankqueryPersonal,3);
            DatenbankqueryVortragsdaten = this.FieldNamesBuild(DatenbankqueryVortragsdaten, 4);

			DP=DatenbankqueryPersonal.Length;
			DA=DatenbankqueryAnschrift.Length;
			DB=DatenbankqueryBank.Length;
			DBV=DatenbankqueryBankverbindung.Length;
            DBSM = DatenbankquerySchichtModellSet.Length;
            DBSMH = DatenbankquerySichtModellhistoySet.Length;
            DBVD = DatenbankqueryVortragsdaten.Length;
			
			ll=DatenbankUpdatequeryPersonal.Length;
			l2=DatenbankUpdatequeryAnschrift.Length;
			l3=DatenbankUpdatequeryBank.Length;
			l4=DatenbankUpdatequeryBankverbindung.Length;
			
			// The file is read only after all builders and prefix lengths are ready.
			Transferdateilesen();
		}
		


		
		/// <summary>
		/// Processes every parsed record of this client in list order. A record whose number
		/// already exists in personal is updated at once in its own transaction; a failed update is
		/// rolled back and skipped without an error. Every other record adds one row to the
		/// personal, shift-model set, history and carry-over batches and, if it has data, to the
		/// address and bank batches. These batches go to the database in one transaction at the
		/// end, so an exception in the loop leaves none of them written.
		/// </summary>
		protected override void Datenbanktransaktion()
		{
			try
			{
				string s;
				short bMitarbeiternochAktiv=0;
				
				// Resetting the flags starts fresh batches on each call; dummy plays the same role
				// for the carry-over batch.
				A=true;B=true;P=true;
                bool dummy=true;
				string pid=null;
				string aid=null,
				       bid=null,
				       bvid=null;

				for(int i=0; i<this.anzdatensaetze;i++)
				{
				
					// Only records whose column 1 equals the client number are imported.
					if (list[i,1]==MDNr)
					{
                        /* ermitteln von Artikelnummer */
                        if (laufnummer)
						{ // Laufnummer wird verwendet
							// With a running number the counter is incremented before use, so a
							// start value of 100 gives nummer 101; when overwriting, numbers
							// already present in personal.nummer are skipped until a free one is
							// found.
							s=ArNrZ.ToString();
							ArNrZ++;
							if (ueberschreiben)
							{ // Eine Artikelnummer bei der diese Nummer noch nicht vergeben wurde muss gesucht werden
								string c=null;
								do
								{
									c=this.dbConn.gettext("select persid from personal where nummer='"+ArNrZ+"'");
									if (c!=null)
									{
										ArNrZ++;
									}
								}
								while (c!=null);
							}
							Artikelnummer=ArNrZ.ToString();
						}
						else
						{
							// Otherwise the source number in column 2 becomes nummer unchanged.
							s=list[i,2];
							Artikelnummer=s;
						}
						
						/* wenn die id des Artikels im Zuordnungs file steht wird sie benutzt sonst die Artikelnummer */
						if (ueberschreiben)
						{
							// A stored mapping for the source number supplies the number to look
							// up; without one the source number itself is used. A match in
							// personal.nummer sends the record to the update path.
							try
							{
								Info ii=this.Zuordnung("P",list[i,2]);
								s=ii.Text;
							}
							catch
							{
								s=list[i,2];
							}
							pid=this.GetID("personal","persid","nummer",s);
						}
						if (pid!=null)
						{   
                            /*on werte für den update holen */
							aid=GetID("personal","anschriftid","persid",pid);
							bvid=GetID("personal","bankverbindungenid","persid",pid);
							bid=GetID("bankverbindung","bankid","bankverbindungenid",bvid);

							DatenbankUpdatequeryPersonal.Append("'"+DatabaseLibrary.DbTools.Escape(Artikelnummer)+"'");
							DatenbankUpdatequeryPersonal.Append(",");
							
							DatenbankUpdatequeryPersonal.Append("Anredeid=");
							// Gender code m or w selects the Herr or Frau id; any other code
							// writes an empty string.
							if (list[i,4]=="m")
							{
								DatenbankUpdatequeryPersonal.Append(IDHerr);
							}
							else
							{
								if (list[i,4]=="w")
								{
									DatenbankUpdatequeryPersonal.Append(IDFrau);
								}
								else
								{
									DatenbankUpdatequeryPersonal.Append("''");
								}
							}
							DatenbankUpdatequeryPersonal.Append(",");
							
							s=list[i,3];
							// With two or more parts, part 0 is the surname and part 1 the first
							// name, e.g. 'Name;Vorname' with separator ';'; a single part becomes
							// the surname with the first name 'Kein Vorname'.
							string[] namensteile=s.Split(trennzeichen.ToCharArray());
							if (namensteile.Length>1)
							{
								DatenbankUpdatequeryPersonal.Append("aVName=");
								DatenbankUpdatequeryPersonal.Append("'"+DatabaseLibrary.DbTools.Escape(namensteile[1])+"'");
								DatenbankUpdatequeryPersonal.Append(",");
								
								DatenbankUpdatequeryPersonal.Append("aName=");
								DatenbankUpdatequeryPersonal.Append("'"+DatabaseLibrary.DbTools.Escape(namensteile[0])+"'");
								DatenbankUpdatequeryPersonal.Append(",");
							}
							else
							{
								if (namensteile.Length==1)
								{
									DatenbankUpdatequeryPersonal.Append("aName=");
									DatenbankUpdatequeryPersonal.Append("'"+DatabaseLibrary.DbTools.Escape(namensteile[0])+"'");
									DatenbankUpdatequeryPersonal.Append(",");
                                }
								else
								{
									DatenbankUpdatequeryPersonal.Append("aName=");
									DatenbankUpdatequeryPersonal.Append("''");
									DatenbankUpdatequeryPersonal.Append(",");
								}
								DatenbankUpdatequeryPersonal.Append("aVName=");
								DatenbankUpdatequeryPersonal.Append("'Kein Vorname'");
								DatenbankUpdatequeryPersonal.Append(",");
							}	
							
							// Column 19 holding exactly ten spaces marks the employee as still
							// active (1); any other value, an empty one included, gives 0.
							s=list[i,19];
							if(s!="          ")
							{
								bMitarbeiternochAktiv=0;
							}
							else
							{
								bMitarbeiternochAktiv=1;
							}
							DatenbankUpdatequeryPersonal.Append("bMitarbeiternochaktiv=");
							DatenbankUpdatequeryPersonal.Append("'"+bMitarbeiternochAktiv+"'");
							DatenbankUpdatequeryPersonal.Append(",");
							
							// UpdateBuild completes the statement from this record's fields of
							// structure table 3, given pid and the key column persid.
							DatenbankUpdatequeryPersonal=this.UpdateBuild(DatenbankUpdatequeryPersonal,3,i,list,pid,"persid");
							// Address id 1 is what the insert path writes for an employee without
							// own address, so that row is not updated.
							if (aid!="1")
							{
								DatenbankUpdatequeryAnschrift=this.UpdateBuild(DatenbankUpdatequeryAnschrift,0,i,list,aid,"anschriftid");
							}
							// No bank rows are inserted for existing employees; only an existing
							// bank connection is updated.
							if (  bvid!=null)
							{ // UPdate nur ausführen wenn bankverbindung schon da ist
								DatenbankUpdatequeryBank=this.UpdateBuild(DatenbankUpdatequeryBank,1,i,list,bid,"bankid");
								DatenbankUpdatequeryBankverbindung=this.UpdateBuild(DatenbankUpdatequeryBankverbindung,2,i,list,bvid,"bankverbindungenid");
							}
							
							// The mapping records the existing persid together with the possibly
							// new nummer.
							idzuordnung.Schreiben_(list[i,2],pid,Artikelnummer);
							
							
							try
							{
								// The personal statement always carries nummer, so this condition
								// holds for every updated record; the other tables are written
								// only when their builders grew.
								if (DatenbankUpdatequeryPersonal.Length>ll || DatenbankUpdatequeryAnschrift.Length>l2 || DatenbankUpdatequeryBank.Length>l3 || DatenbankUpdatequeryBankverbindung.Length>l4)
								{
									this.dbConn.BeginTransaction();
									this.dbConn.nonquery(DatenbankUpdatequeryPersonal.ToString());
									if (DatenbankUpdatequeryAnschrift.Length>l2)
									{
										this.dbConn.nonquery(DatenbankUpdatequeryAnschrift.ToString());
									}
									if (DatenbankUpdatequeryBank.Length>l3)
									{
										this.dbConn.nonquery(DatenbankUpdatequeryBank.ToString());
									}
									if (DatenbankUpdatequeryBankverbindung.Length>l4)
									{
										this.dbConn.nonquery(DatenbankUpdatequeryBankverbindung.ToString());
									}												
									dbConn.Commit();
									
									// Truncating to the prefixes prepares the builders for the
									// next employee, on success here and on failure below.
									DatenbankUpdatequeryPersonal.Length=ll;
									DatenbankUpdatequeryBankverbindung.Length=l4;
									DatenbankUpdatequeryBank.Length=l3;
									DatenbankUpdatequeryAnschrift.Length=l2;
								}
							}
							catch
							{
								// A failed update is rolled back and the record skipped; the loop
								// goes on with the next one.
								dbConn.Rollback();
								DatenbankUpdatequeryPersonal.Length=ll;
								DatenbankUpdatequeryBankverbindung.Length=l4;
								DatenbankUpdatequeryBank.Length=l3;
								DatenbankUpdatequeryAnschrift.Length=l2;
							}
							// Updated records never reach the insert batches or advance the
							// counters.
							continue;
						}

                        // Each new employee gets one personal row, one shift-model set and one
                        // carry-over row, each with the next id of its own counter.
                        Personalid++;
                        SchichtModellSetID++;
                        pVortragsdatenid++;

                        if (!P)
                        {
                            DatenbankqueryPersonal.Append(",");
                            DatenbankqueryPersonal.Append("(");

                            DatenbankquerySchichtModellSet.Append(",");
                            DatenbankquerySchichtModellSet.Append("(");

                            DatenbankquerySichtModellhistoySet.Append(",");
                            DatenbankquerySichtModellhistoySet.Append("(");
                        }
                        P = false;	
						DatenbankqueryPersonal.Append(Personalid);
						DatenbankqueryPersonal.Append(",");
						
						// An address row is added when column 6, 7 or 128 is non-empty; its landid
						// is fixed at 4 and the personal row references it.
						if(list[i,6]!="" || list[i,7]!="" ||list[i,128]!="")
						{ // Anschrift wird hinzugefügt
                                Anschriftid++;
                                if (!A)
                                {
                                    DatenbankqueryAnschrift.Append(",");
                                    DatenbankqueryAnschrift.Append("(");
                                }
                                DatenbankqueryAnschrift.Append(Anschriftid);
                                DatenbankqueryAnschrift.Append(",");
                                DatenbankqueryAnschrift.Append(4);
                                DatenbankqueryAnschrift=this.FieldContentsAppend(DatenbankqueryAnschrift,0,i);
                                A=false;
							
							DatenbankqueryPersonal.Append(Anschriftid);
							DatenbankqueryPersonal.Append(",");
						}
						else
						{ // Datensatz ist Null
							// Without address data the employee gets anschriftID 1.
							DatenbankqueryPersonal.Append(1);
							DatenbankqueryPersonal.Append(",");
						}
						
						// Bank data exists when column 12 or 5 is non-empty or column 13 differs
						// from 0; bank and bank connection then take the next ids, and the
						// connection uses its own id as bankverbindungenid with bStandard 1.
						if(list[i,12]!="" || list[i,13]!="0" || list[i,5]!="")
						{ // Dateiniträge für Bank werden eingefügt
							Bankid++;
							Bankverbindungid++;

                            if (!B)
                            {
                                DatenbankqueryBank.Append(",");
                                DatenbankqueryBank.Append("(");

                                DatenbankqueryBankverbindung.Append(",");
                                DatenbankqueryBankverbindung.Append("(");
                            }
                            DatenbankqueryBank.Append(Bankid);
							
							DatenbankqueryBankverbindung.Append(Bankverbindungid);
							DatenbankqueryBankverbindung.Append(",");
							DatenbankqueryBankverbindung.Append(Bankid);
							DatenbankqueryBankverbindung.Append(",");
							DatenbankqueryBankverbindung.Append(Bankverbindungid);
							DatenbankqueryBankverbindung.Append(",");
							DatenbankqueryBankverbindung.Append(1);

							DatenbankqueryBank=this.FieldContentsAppend(DatenbankqueryBank,1,i);
							DatenbankqueryBankverbindung=this.FieldContentsAppend(DatenbankqueryBankverbindung,2,i);
							
							B=false;
							
							DatenbankqueryPersonal.Append(Bankverbindungid);
							DatenbankqueryPersonal.Append(",");

                            // The bankverbindungen group row is inserted immediately, outside the
                            // end-of-loop transaction.
                            dbConn.InsertValues("bankverbindungen", new DatabaseLibrary.Parameter("bankverbindungenID", Bankverbindungid));


						}
						else
						{ // datensatz ist null
							// Without bank data bankverbindungenid is NULL.
							DatenbankqueryPersonal.Append("NULL");
							DatenbankqueryPersonal.Append(",");
						}
						
						idzuordnung.Schreiben_(list[i,2],Personalid.ToString(),Artikelnummer);
												
						s=list[i,19];
						if(s!="          ")
						{
							bMitarbeiternochAktiv=0;
						}
						else
						{
							bMitarbeiternochAktiv=1;
						}
						
						// Cost centre (column 176) and cost unit (column 177) are translated
						// through the K and KT mappings, and neuID is appended unquoted.
						this.i=this.Zuordnung("K",list[i,176]);
						DatenbankqueryPersonal.Append(this.i.neuID);
						DatenbankqueryPersonal.Append(",");
						
						this.i=this.Zuordnung("KT",list[i,177]);
						DatenbankqueryPersonal.Append(this.i.neuID);
						DatenbankqueryPersonal.Append(",");
						DatenbankqueryPersonal.Append("'"+bMitarbeiternochAktiv+"'");
						DatenbankqueryPersonal.Append(",");
						
						/* anrede wird zerlegt */
						anrede=Anrede_Splitter(list[i,3]);
						DatenbankqueryPersonal.Append("'"+DatabaseLibrary.DbTools.Escape(anrede.vname)+"'");
						DatenbankqueryPersonal.Append(",");
						DatenbankqueryPersonal.Append("'"+DatabaseLibrary.DbTools.Escape(anrede.nname)+"'");
						DatenbankqueryPersonal.Append(",");

                        // The personal row points to the shift-model set created for it below with
                        // the same id.
                        DatenbankqueryPersonal.Append(SchichtModellSetID);
                        DatenbankqueryPersonal.Append(",");
						
						DatenbankqueryPersonal.Append("'"+DatabaseLibrary.DbTools.Escape(Artikelnummer)+"'");
						DatenbankqueryPersonal.Append(",");
						
						// Same gender mapping as the update path; an unknown code writes ''.
						if(list[i,4]=="m")
						{
							s=IDHerr;
						}
						else
						{
							if(list[i,4]=="w")
							{
								s=IDFrau;
							}
							else
							{
								s=null;
							}
						}
						if(s==null)
						{
							DatenbankqueryPersonal.Append("''");
						}
						else
						{
							DatenbankqueryPersonal.Append(s);
						}
						DatenbankqueryPersonal.Append(",");

						// atext joins columns 166 to 170 with single spaces, so five empty columns
						// still yield four spaces.
						s=list[i,166]+" "+list[i,167]+" "+list[i,168]+" "+list[i,169]+" "+list[i,170];
						DatenbankqueryPersonal.Append("'"+DatabaseLibrary.DbTools.Escape(s)+"'");
						
						DatenbankqueryPersonal=this.FieldContentsAppend(DatenbankqueryPersonal,3,i);

                        if (!dummy)
                        {
                            DatenbankqueryVortragsdaten.Append(",");
                            DatenbankqueryVortragsdaten.Append("(");
                        }
                        dummy = false;
                        DatenbankqueryVortragsdaten.Append(pVortragsdatenid);
                        DatenbankqueryVortragsdaten.Append(",");
                        DatenbankqueryVortragsdaten.Append(Personalid);
                        DatenbankqueryVortragsdaten.Append(",");
                        // When importing within the year, column 36 is parsed with a comma read as
                        // decimal point and then negated, e.g. '12,5' gives -12.5; otherwise
                        // column 37 is stored as text. An unparsable column 36 throws and aborts
                        // the whole run.
                        if (imJahr)
                        {
                            decimal  spUrlaubsUebertrag = decimal.Parse(list[i, 36].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * -1;
                            DatenbankqueryVortragsdaten.Append("'" + spUrlaubsUebertrag.ToString(System.Globalization.CultureInfo.InvariantCulture) + "'");
                        }
                        else
                        {
                            DatenbankqueryVortragsdaten.Append("'" + DatabaseLibrary.DbTools.Escape(list[i, 37]) + "'");
                        }
                        DatenbankqueryVortragsdaten = this.FieldContentsAppend(DatenbankqueryVortragsdaten, 4, i);

                        // Closes the shift-model set tuple; its opening bracket came from the
                        // prefix or from the ',(' added above.
                        DatenbankquerySchichtModellSet.Append(SchichtModellSetID);
                        DatenbankquerySchichtModellSet.Append(")");

                        // The history row reuses the set id as its own id, with shift model 1,
                        // start shift 1 and today as entry date.
                        DatenbankquerySichtModellhistoySet.Append(SchichtModellSetID);
                        DatenbankquerySichtModellhistoySet.Append(",");
                        DatenbankquerySichtModellhistoySet.Append(SchichtModellSetID);
                        DatenbankquerySichtModellhistoySet.Append(",");
                        DatenbankquerySichtModellhistoySet.Append(1);
                        DatenbankquerySichtModellhistoySet.Append(",");
                        DateTime dt = DateTime.Today;
                        DatenbankquerySichtModellhistoySet.Append("'" + DatabaseLibrary.DB_Connection.DateToDBString(dt) + "'");
                        DatenbankquerySichtModellhistoySet.Append(",");
                        DatenbankquerySichtModellhistoySet.Append(1);
                        DatenbankquerySichtModellhistoySet.Append(")");

                        anzahl++;
					}
				}
				
				// The progress bar is set to the full record count once the loop ends.
				stat.Schritt(this.anzdatensaetze,0);
				// Batches are written in the order address, bank, bank connection, personal,
				// shift-model set, history, carry-over, so rows whose ids personal carries are
				// written before it; the shift-model statements run only together with personal.
				if (DatenbankqueryAnschrift.Length>DA || DatenbankqueryBank.Length>DB || DatenbankqueryBankverbindung.Length>DBV || DatenbankqueryPersonal.Length>DP || DatenbankqueryVortragsdaten.Length>DBVD)
				{
					this.dbConn.BeginTransaction();
					if (DatenbankqueryAnschrift.Length>DA)
					{
						this.dbConn.nonquery(DatenbankqueryAnschrift.ToString());
					}
					if (DatenbankqueryBank.Length>DB)
					{
						this.dbConn.nonquery(DatenbankqueryBank.ToString());
					}
					if (DatenbankqueryBankverbindung.Length>DBV)
					{
						this.dbConn.nonquery(DatenbankqueryBankverbindung.ToString());
					}
					if (DatenbankqueryPersonal.Length>DP)
					{
						this.dbConn.nonquery(DatenbankqueryPersonal.ToString());
                        this.dbConn.nonquery(DatenbankquerySchichtModellSet.ToString());
                        this.dbConn.nonquery(DatenbankquerySichtModellhistoySet.ToString());
					}
                    if (DatenbankqueryVortragsdaten.Length > DBVD)
                    {
                        this.dbConn.nonquery(DatenbankqueryVortragsdaten.ToString());
                    }
					this.dbConn.Commit();
					
					// Resetting to the prefix lengths empties the batches for a further call.
					DatenbankqueryPersonal.Length=DP;
					DatenbankqueryAnschrift.Length=DA;
					DatenbankqueryBankverbindung.Length=DBV;
					DatenbankqueryBank.Length=DB;
                    DatenbankquerySchichtModellSet.Length = DBSM;
                    DatenbankquerySichtModellhistoySet.Length= DBSMH;
                    DatenbankqueryVortragsdaten.Length = DBVD;
				}
			}
			catch(Exception e)
			{
			    // Any failure is rolled back and passed on to the caller.
			    dbConn.Rollback();
				throw e;
			}
		}
		
		
		
		//Part 03: finishing up
		//***********************************************************************************
		public override void AllesSchließen()
		{
			// Closes the id mapping writer and the status dialog opened in the constructor.
			idzuordnung.SchreibenSchließen();
			stat.Close();
		}
	}
}
