/*
 * Imports suppliers from a transfer file into the kunden table, together with their addresses,
 * banks, bank links, credit ratings (bonitaet) and up to two contact persons. ImportVorbereiten
 * builds the head of one multi-row INSERT statement per table and reads the current maximum IDs
 * and the known mobile prefixes. Datenbanktransaktion then runs over the parsed records of the
 * current client. An existing supplier gets UPDATE statements that are run at once, one record at
 * a time. A new supplier gets rows added to the shared INSERT builders, which are executed
 * together in one transaction at the end. Landtabelle turns country codes into land IDs for the
 * addresses, and Status only stores a progress bar.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;

namespace Import
{
	//------------------------------------------
	// Lieferantenstamm 
	//------------------------------------------
	public class Lieferantenimport : BasisImport
	{
		/// <summary>
		/// Gets one entry per handled record: the source number, the database ID and either the
		/// supplier number or the count of contacts created; it is closed in AllesSchließen.
		/// </summary>
		private IdZuordnung idzuordnung;
		/// <summary>
		/// Holds the result of the most recent Zuordnung lookup; it is overwritten for the payment
		/// terms, the notes text and the number mapping.
		/// </summary>
		private Info i;
		/// <summary>
		/// Counts only newly inserted suppliers; records that update an existing supplier are not
		/// counted.
		/// </summary>
		public int anzahl = 0;
		/// <summary>
		/// Running ID counters, seeded from the table maxima in ImportVorbereiten and incremented
		/// before each use, so the first new row gets max+1. The IDs are assigned locally, so they
		/// stay unique only while no other writer inserts into these tables during the import.
		/// </summary>
		private int Anschriftid = 0, Bankverbindungid = 0, Bankid = 0, Lieferantenid = 0, bonitaetid=0, Ansprechid=0;
		// die querrys, die die Datenbanken aus dem ImportTool heraus übergeben bekommen
		private System.Text.StringBuilder DatenbankqueryLieferanten, DatenbankqueryAnschrift, DatenbankqueryBank, DatenbankqueryBankverbindung, DatenbankqueryBonitaet, DatenbankqueryAnsprech;
		// die querrys, die die Datenbanken aus der Zuordnungstabelle heraus übergeben bekommen		
		private System.Text.StringBuilder DatenbankqueryUpdateLieferanten, DatenbankUpdateAnschrift, DatenbankUpdateBank, DatenbankUpdateBankverbindung;
		/// <summary>
		/// DL to DKA are the lengths of the INSERT heads and l1 to l4 the lengths of the UPDATE
		/// heads. A builder longer than its baseline has pending rows, and setting Length back to
		/// the baseline discards them while keeping the head. The unnumbered flags A, B and K mark
		/// whether the address, bank and supplier statements still await their first row.
		/// </summary>
		private int  DL, DA, DB, DBV, DBT, DKA, l1, l2, l3, l4;
		// bool-Werte
		bool A,B,K;
		/// <summary>
		/// Maps country codes from the transfer file to land IDs for Anschriftanlegen.
		/// </summary>
		Landtabelle land;
		/// <summary>
		/// Used as a set: the keys are the mobile prefixes read from the Handy table, and the
		/// stored value "1" is never read.
		/// </summary>
		SortedList vorwahl;
		/// <summary>
		/// Holds the first name, last name, title ID and salutation ID that Anrede_Splitter returns
		/// for the contact being written.
		/// </summary>
		anrede_struct anrede;
		/// <summary>
		/// Numbers the contacts of one supplier as 1 and 2; it is reset to 0 after each new
		/// supplier.
		/// </summary>
		int AnsprechNummer=0;


		//****************************************************************
		//                    Erstellung
		//****************************************************************
		public Lieferantenimport(User user, string Transferdatei, string Zuordnungsdatei, string Struktur, string mdnr, string[] tableNames, Landtabelle l)
			: base(user, Transferdatei, Zuordnungsdatei, Struktur, mdnr,tableNames)
		{
			land = l;
			anrede = new anrede_struct();
			// The mapping writer is opened for this client and the category "Lieferanten" before
			// any record is processed.
			idzuordnung = new IdZuordnung(MDNr,"Lieferanten",true);
			// The status dialog is shown immediately and set up from the transfer file with the
			// "L" marker; AllesSchließen closes it.
			stat = new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Lieferantenstamm");
			stat.ProgressbarWerteSetzen(Transferdatei,"L");
		}//*************************************************************
		//             Import_Vorbereiten   
		//_**************************************************************    
		protected override void ImportVorbereiten()
		{
			dbConn = user.Datenbankverbindung;

			// The builders start with a large capacity because every new row is appended to them
			// until the final flush.
			DatenbankqueryLieferanten = new System.Text.StringBuilder(10000);
			DatenbankqueryAnschrift = new System.Text.StringBuilder(10000);
			DatenbankqueryBank = new System.Text.StringBuilder(10000);
			DatenbankqueryBankverbindung = new System.Text.StringBuilder(10000);
			DatenbankqueryBonitaet = new System.Text.StringBuilder(1000);
			DatenbankqueryAnsprech = new System.Text.StringBuilder(1000);

			DatenbankqueryUpdateLieferanten = new System.Text.StringBuilder(10000);
			DatenbankUpdateAnschrift = new System.Text.StringBuilder(10000);
			DatenbankUpdateBank = new System.Text.StringBuilder(10000);
			DatenbankUpdateBankverbindung = new System.Text.StringBuilder(10000);

			// The order of these fixed columns must match the order in which Datenbanktransaktion
			// appends values for a new supplier; the mapped fields of table index 3 follow them.
			DatenbankqueryLieferanten.Append("insert into kunden (kundenid,boniid,anschriftID,bankverbindungenid,eLieferantenTyp,eTyp,eZahlungsart,ZBedid,Nummer,aMobilVorw,aMobil,aTelefonVorw,aTelefon,aNotizen,waehrungid");

			DatenbankqueryAnschrift.Append("insert into anschrift (anschriftid,landid");
			DatenbankqueryBank.Append("insert into bank (bankid");
			DatenbankqueryBankverbindung.Append("insert into bankverbindung (bankverbindungid,bankid,bankverbindungenid,bStandard");
			DatenbankqueryBonitaet.Append("insert into bonitaet (boniid");
			// This head already lists all columns and ends with "values ", so it gets no
			// FieldNamesBuild, and each contact row opens its own parenthesis.
			DatenbankqueryAnsprech.Append("insert into ansprechpartner (Anspid,kundenid,anschriftid,aFirmBez1,Nummer,dateGeburtstag,aVName,aName,titelid,anredeid,aHandyVorw,aHandy,aVorw,aTelefon,aNotizen,aEMail,aFaxVorw,aFax) values ");

			// Each updated supplier's number is appended right after "Nummer=", followed by a
			// comma, before UpdateBuild adds the mapped fields and the WHERE key.
			DatenbankqueryUpdateLieferanten.Append("update kunden set Nummer=");
			DatenbankUpdateAnschrift.Append("update anschrift set ");
			DatenbankUpdateBank.Append("update bank set ");
			DatenbankUpdateBankverbindung.Append("update bankverbindung set ");

			// Indices 0 to 4 select the mapping for anschrift, bank, bankverbindung, kunden and
			// bonitaet. The same indices are passed to FieldContentsAppend and UpdateBuild, so
			// names and values stay aligned.
			DatenbankqueryAnschrift = FieldNamesBuild(DatenbankqueryAnschrift, 0);
			DatenbankqueryBank = FieldNamesBuild(DatenbankqueryBank, 1);
			DatenbankqueryBankverbindung = FieldNamesBuild(DatenbankqueryBankverbindung, 2);
			DatenbankqueryLieferanten = FieldNamesBuild(DatenbankqueryLieferanten, 3);
			DatenbankqueryBonitaet = FieldNamesBuild(DatenbankqueryBonitaet, 4);

			// The counters hold the current maximum, and the first new row of each table uses this
			// value plus one.
			Lieferantenid = GetMaxID("kunden", "kundenid");
			Anschriftid= GetMaxID("anschrift", "anschriftid");
			Bankid=GetMaxID("bank", "bankid");
			Bankverbindungid=GetMaxID("bankverbindung", "bankverbindungid");
			bonitaetid=GetMaxID("bonitaet", "boniid");
			Ansprechid=GetMaxID("ansprechpartner", "Anspid");

			// The baselines are taken only after all heads are complete, so any later growth means
			// at least one row or SET clause was added.
			DL = DatenbankqueryLieferanten.Length;
			DA = DatenbankqueryAnschrift.Length;
			DB = DatenbankqueryBank.Length;
			DBV = DatenbankqueryBankverbindung.Length;
			DBT = DatenbankqueryBonitaet.Length;
			DKA = DatenbankqueryAnsprech.Length;
			l1 = DatenbankqueryUpdateLieferanten.Length;
			l2 = DatenbankUpdateAnschrift.Length;
			l3 = DatenbankUpdateBank.Length;
			l4 = DatenbankUpdateBankverbindung.Length;

			NummerFuerZusatztexte();

			if (bvorein)
			{
				// If presets are enabled, they are loaded for the supplier partner type from
				// kunden.
				GetVoreinstellung("kunden", (int)FiBuModul.Base.GeschäftspartnerTyp.Lieferant, 1, "kundenid");
			}
			vorwahl = new SortedList();
			// Every prefix except the one with Handyid 0 counts as a mobile prefix when the phone
			// numbers are sorted.
			IDataReaderEx reader = dbConn.getResultReaderEx("select aVorwahl from Handy where Handyid!=0");
			try
			{
				while (reader.Read())
				{
					string handyvorwahl;
					handyvorwahl = reader.GetString("aVorwahl");
					// SortedList.Add rejects a duplicate key, so each prefix must appear only once
					// in the Handy table.
					vorwahl.Add(handyvorwahl, "1");
				}
			}
			finally
			{
				reader.Close();
			}
			// The transfer file is read last, after all heads, counters and the prefix set are
			// ready.
			Transferdateilesen();
		}//*********************************************************


		//*********************************************************
		//               Datenbanktransaktion   
		//_*********************************************************      
		protected override void Datenbanktransaktion()
		{
			try
			{
				#region

				// These locals are declared once for the whole loop, not per record. artnrNeu
				// serves in turn as the number, the payment-type value and the notes buffer.
				string artnrNeu = null, Nummer = null, bankverbindungsnummer = null, bankid = null, anschriftpid = null;
				// Setting all three flags to true makes the first address, bank and supplier row
				// skip the leading ",(" separator.
				A = true; B = true; K = true;
				bool ersteBonitaetZeile = true, ersteAnsprechZeile = true;

				for (int datensatz = 0; datensatz < anzdatensaetze; datensatz++)
				{
					// Only records that have a source number in column 1 and belong to the current
					// client (column 17) are imported; all others are skipped.
					if (list[datensatz, 1] != null && MDNr == list[datensatz, 17])   //*-*-* P  Standardmandanten *-*-*//
					{
						if (laufnummer)
						{
							// With running numbers, ArNrZ is incremented right after being read,
							// and Artikelnummer takes the counter value after that increment and
							// after any skipping. Example: ArNrZ=100 gives artnrNeu "100", and
							// Artikelnummer becomes "101" when no supplier has number 101.
							artnrNeu = ArNrZ.ToString();
							ArNrZ++;

                            if (ueberschreiben)
                            {
                                object Nummerdb = null;

                                // When overwriting, the counter moves past every number already
                                // held by a supplier, so the number taken is not yet in use.
                                do
                                {
                                    Nummerdb = dbConn.gettext("select kundenid from kunden where nummer='" + ArNrZ + "' and etyp=" + FiBuModul.Base.GeschäftspartnerTyp.Lieferant.ID);
                                    if (Nummerdb != null)
                                        ArNrZ++;
                                } while (Nummerdb != null);
                            }

                            Artikelnummer = ArNrZ.ToString();
						}
						else
						{
							artnrNeu = list[datensatz, 1];
							Artikelnummer = artnrNeu;
						}


						if (ueberschreiben)
						{
							try
							{
								// The source number is first translated through the "L" mapping;
								// if the lookup throws, the raw source number is used instead.
								i = Zuordnung("L", list[datensatz, 1]);
								artnrNeu = i.Text;
							}
							catch
							{
								artnrNeu = list[datensatz, 1];
							}
							// Nummer receives the kundenid of an existing supplier with that
							// number; when it is non-null, the record takes the update path
							// instead of the insert path.
							Nummer = GetID("kunden", "kundenid","nummer",artnrNeu);
						}
						if (Nummer != null)
						{
							// The IDs of the linked address, bank link and bank are read so that
							// their rows can be updated along with the supplier.
							anschriftpid = GetID("kunden", "anschriftid","kundenid",Nummer);
							bankverbindungsnummer = GetID("kunden", "bankverbindungenid","kundenid",Nummer);
							if (bankverbindungsnummer != null)
								bankid = GetID("bankverbindung","bankid","bankverbindungenid",bankverbindungsnummer);
						}

						if (Nummer!=null)
						{
							// The new number is written, and UpdateBuild completes the statement
							// with the mapped fields and a WHERE on kundenid.
							DatenbankqueryUpdateLieferanten.Append("'"+ DatabaseLibrary.DbTools.Escape(Artikelnummer) + "'");
							DatenbankqueryUpdateLieferanten.Append(",");
							DatenbankqueryUpdateLieferanten = UpdateBuild(DatenbankqueryUpdateLieferanten, 3, datensatz,  list,Nummer,"kundenid");
							if (anschriftpid != null)
							{
								DatenbankUpdateAnschrift = UpdateBuild(DatenbankUpdateAnschrift, 0, datensatz, list, anschriftpid,"anschriftid");
							}

							// For an update, the mapping file stores the existing kundenid and the
							// supplier number.
							idzuordnung.Schreiben_(list[datensatz, 1], Nummer, Artikelnummer);
							if(bankverbindungsnummer != null)
							{
								DatenbankUpdateBank = UpdateBuild(DatenbankUpdateBank, 1, datensatz,list,bankid,"bankid");
								DatenbankUpdateBankverbindung = UpdateBuild(DatenbankUpdateBankverbindung, 2,datensatz,list,bankverbindungsnummer,"bankverbindungenid");

							}
							try
							{
								// Updates are run per record in their own transaction, and only
								// the statements that grew past their baselines are executed.
								if (DatenbankqueryUpdateLieferanten.Length > l1 || DatenbankUpdateAnschrift.Length > l2 || DatenbankUpdateBank.Length > l3 || DatenbankUpdateBankverbindung.Length > l4)
								{
									dbConn.BeginTransaction();
									if (DatenbankqueryUpdateLieferanten.Length > l1)
										dbConn.nonquery(DatenbankqueryUpdateLieferanten.ToString());
									if (DatenbankUpdateAnschrift.Length > l2)
										dbConn.nonquery(DatenbankUpdateAnschrift.ToString());
									if (DatenbankUpdateBank.Length > l3)
										dbConn.nonquery(DatenbankUpdateBank.ToString());
									if (DatenbankUpdateBankverbindung.Length > l4)
										dbConn.nonquery(DatenbankUpdateBankverbindung.ToString());
									
									dbConn.Commit();
									// After commit, the builders are cut back to their heads so
									// the next record starts a fresh UPDATE.
									DatenbankqueryUpdateLieferanten.Length = l1;	
									DatenbankUpdateBankverbindung.Length = l4;
									DatenbankUpdateBank.Length = l3;
									DatenbankUpdateAnschrift.Length = l2;
								}
							}
							catch
							{
								// A failed update is rolled back and its statements are discarded.
								// No exception leaves this block, so the loop continues with the
								// next record.
								dbConn.Rollback();
								DatenbankqueryUpdateLieferanten.Length = l1;
								DatenbankUpdateBankverbindung.Length = l4;
								DatenbankUpdateBank.Length = l3;
								DatenbankUpdateAnschrift.Length = l2;
							}
						}
						else
						{
							// New supplier: all rows are only appended to the INSERT builders here
							// and are sent to the database after the loop.
							anzahl++;
							
							Lieferantenid = Lieferantenid + 1;
							int anschriftnum = 0;
							//#-**-#-#-# Datenbankquery #-#-#-**-#//
							#region

							if (K == false)
							{
								DatenbankqueryLieferanten.Append(",");
								DatenbankqueryLieferanten.Append("(");
							}
							// After the first supplier row, every later row starts with ",(" so
							// that all rows form one multi-row VALUES list.
							K = false;

							DatenbankqueryLieferanten.Append(Lieferantenid);
							DatenbankqueryLieferanten.Append(",");
							// A credit rating row is created unless column 70 is "0". Otherwise
							// boniid is NULL.
							if (list[datensatz,70] != "0")
							{
								bonitaetid++;
								if (ersteBonitaetZeile == false)
								{
									DatenbankqueryBonitaet.Append(",");
									DatenbankqueryBonitaet.Append("(");
								}
								ersteBonitaetZeile = false;
								DatenbankqueryBonitaet.Append(bonitaetid);
								DatenbankqueryBonitaet = FieldContentsAppend(DatenbankqueryBonitaet, 4, datensatz);
								DatenbankqueryLieferanten.Append(bonitaetid);
							}
							else
								DatenbankqueryLieferanten.Append("NULL");

							DatenbankqueryLieferanten.Append(",");

							// Every new supplier gets its own new address row, and that row's ID
							// goes into anschriftID.
							anschriftnum=Anschriftanlegen(datensatz);
							DatenbankqueryLieferanten.Append(anschriftnum);

							DatenbankqueryLieferanten.Append(",");

							// A bank and a bank link are created if column 14 or 16 is not empty
							// or column 15 is not "0". Otherwise bankverbindungenid is NULL.
							if (list[datensatz, 14] != "" || list[datensatz, 15] != "0" || list[datensatz, 16] != "")
							{
								Bankid = Bankid + 1;
								Bankverbindungid = Bankverbindungid + 1;

								if (B == false)
								{
									DatenbankqueryBank.Append(",");
									DatenbankqueryBank.Append("(");
									DatenbankqueryBankverbindung.Append(",");
									DatenbankqueryBankverbindung.Append("(");
								}
								B = false;

								DatenbankqueryBank.Append(Bankid);

								// The bank link uses its own new ID both as bankverbindungid and
								// as bankverbindungenid, points to the new bank and is marked as
								// the standard link (1).
								DatenbankqueryBankverbindung.Append(Bankverbindungid);
								DatenbankqueryBankverbindung.Append(",");
								DatenbankqueryBankverbindung.Append(Bankid);
								DatenbankqueryBankverbindung.Append(",");
								DatenbankqueryBankverbindung.Append(Bankverbindungid);
								DatenbankqueryBankverbindung.Append(",");
								DatenbankqueryBankverbindung.Append(1);

								DatenbankqueryBank = FieldContentsAppend(DatenbankqueryBank, 1, datensatz);
								DatenbankqueryBankverbindung = FieldContentsAppend(DatenbankqueryBankverbindung,2, datensatz);

								DatenbankqueryLieferanten.Append(Bankverbindungid);
								DatenbankqueryLieferanten.Append(",");
								// The bankverbindungen row is inserted right away, outside the
								// batched transaction of the final flush.
								dbConn.InsertValues("bankverbindungen", new Parameter("bankverbindungenID", Bankverbindungid));
							}
							else
							{
								DatenbankqueryLieferanten.Append("NULL");
								DatenbankqueryLieferanten.Append(",");
							}
							// The supplier type and the partner type are written as quoted IDs.
							DatenbankqueryLieferanten.Append("'" + FiBuModul.Base.LieferantenTyp.Lieferant.ID + "'");
							DatenbankqueryLieferanten.Append(",");
							DatenbankqueryLieferanten.Append("'" + FiBuModul.Base.GeschäftspartnerTyp.Lieferant.ID + "'");
							DatenbankqueryLieferanten.Append(",");

							// Column 54 is converted through the "ZA" enum lookup into the payment
							// type. Column 2 is mapped through "Z" to the payment terms ID.
							artnrNeu = Enum("ZA", list[datensatz, 54]);
							DatenbankqueryLieferanten.Append(artnrNeu);
							DatenbankqueryLieferanten.Append(",");
							i = Zuordnung("Z", list[datensatz, 2]);
							DatenbankqueryLieferanten.Append(i.neuID);
							DatenbankqueryLieferanten.Append(",");

							DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(Artikelnummer) + "'");
							DatenbankqueryLieferanten.Append(",");
							// artnrNeu is cleared here and then collects any phone number that
							// fits neither phone column, for the notes.
							artnrNeu = null;
							// The two phone pairs (prefix 22 with number 11, prefix 21 with number
							// 10) are sorted by whether the prefix is a known mobile prefix.
							// Example: if 22 is "089" and 21 is "0171" in the set, then aMobil
							// gets 0171 and aTelefon gets 089. If both prefixes are mobile, pair
							// 21 goes into the notes as "prefix/number" plus CRLF.
							if (vorwahl[list[datensatz, 22]] != null)
							{
								DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 22]) + "'");
								DatenbankqueryLieferanten.Append(",");
								DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 11]) + "'");
								DatenbankqueryLieferanten.Append(",");

								if (vorwahl[list[datensatz, 21]] != null)
								{
									DatenbankqueryLieferanten.Append("''");
									DatenbankqueryLieferanten.Append(",");
									DatenbankqueryLieferanten.Append("''");

									artnrNeu = list[datensatz, 21] + "/" + list[datensatz, 10] + "\r\n";
								}
								else
								{
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 21]) + "'");
									DatenbankqueryLieferanten.Append(",");
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 10]) + "'");
								}
							}
							else
							{
								// If prefix 22 is not mobile, pair 21 goes into the mobile columns
								// when it is mobile. Otherwise the mobile columns stay empty, pair
								// 21 becomes the phone, and pair 22 moves to the notes.
								if (vorwahl[list[datensatz, 21]] != null)
								{
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 21]) + "'");
									DatenbankqueryLieferanten.Append(",");
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 10]) + "'");
									DatenbankqueryLieferanten.Append(",");
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 22]) + "'");
									DatenbankqueryLieferanten.Append(",");
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 11]) + "'");

								}
								else
								{
									DatenbankqueryLieferanten.Append("''");
									DatenbankqueryLieferanten.Append(",");
									DatenbankqueryLieferanten.Append("''");
									DatenbankqueryLieferanten.Append(",");
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 21]) + "'");
									DatenbankqueryLieferanten.Append(",");
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz, 10]) + "'");
									artnrNeu =list[datensatz, 22] + "/" + list[datensatz, 11] + "\r\n";
								}
							}
							
							DatenbankqueryLieferanten.Append(",");
							// An overflow entry built from two empty parts gives "/\r\n", which is
							// treated as no note.
							if (artnrNeu == "/\r\n")
								artnrNeu = "";
							// Additional text is looked up under a key made from "#004", nu and
							// the source number. A neuID of "NULL" means no additional text was
							// found.
							i = Zuordnung("PO", "#004" + nu + list[datensatz, 1]);
							if (i.neuID != "NULL")
							{
								// GetZusatztext combines the stored additional text with the phone
								// overflow; an empty result is written as NULL.
								artnrNeu = GetZusatztext(i.neuID, false, artnrNeu);
								if (artnrNeu != "")
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(artnrNeu) + "'");
								else
									DatenbankqueryLieferanten.Append("NULL");
							}
							else
								if (artnrNeu != "")
								{
									DatenbankqueryLieferanten.Append("'" + DatabaseLibrary.DbTools.Escape(artnrNeu) + "'");
								}
								else
									DatenbankqueryLieferanten.Append(i.neuID);


							DatenbankqueryLieferanten.Append(",");
							// Every new supplier is written with waehrungid 8, after which the
							// mapped fields of table index 3 close the row.
							DatenbankqueryLieferanten.Append(8);
							DatenbankqueryLieferanten = FieldContentsAppend(DatenbankqueryLieferanten, 3, datensatz);
							// A non-empty column 97 creates the first contact. Each contact gets a
							// new ID, the next per-supplier number and a separate new address row
							// copied from the same record.
							if (list[datensatz, 97] != "")
							{
								Ansprechid++;AnsprechNummer++;
								if (ersteAnsprechZeile == false)
								{
									DatenbankqueryAnsprech.Append(",");
								}
								ersteAnsprechZeile = false;
								DatenbankqueryAnsprech.Append("(");
								DatenbankqueryAnsprech.Append(Ansprechid);
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append(Lieferantenid);
								DatenbankqueryAnsprech.Append(",");
								anschriftnum=Anschriftanlegen(datensatz);
								DatenbankqueryAnsprech.Append(anschriftnum);
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,3]) + "'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append(AnsprechNummer);
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("NULL");		//geburtstag
								DatenbankqueryAnsprech.Append(",");
								// Anrede_Splitter splits the contact text into first name, last
								// name, title ID and salutation ID.
								anrede = Anrede_Splitter(list[datensatz,97]);
								DatenbankqueryAnsprech.Append("'"+DatabaseLibrary.DbTools.Escape(anrede.vname)+"'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'"+DatabaseLibrary.DbTools.Escape(anrede.nname)+"'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append(anrede.titel_id);
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append(anrede.anrede_id);
								DatenbankqueryAnsprech.Append(",");
								// When a second contact (column 98) exists, the first contact gets
								// only pair 21/10, placed as mobile or phone by its prefix.
								// Without a second contact, both pairs are sorted as for the
								// supplier, and an extra pair goes into the notes.
								if (vorwahl[list[datensatz,22]] != null&&list[datensatz,98]=="")
								{
									DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,22]) + "'");
									DatenbankqueryAnsprech.Append(",");
									DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,11]) + "'");
									DatenbankqueryAnsprech.Append(",");
									if (vorwahl[list[datensatz,21]] != null)
									{
										DatenbankqueryAnsprech.Append("''");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("''");
										DatenbankqueryAnsprech.Append(",");
										artnrNeu = list[datensatz,21]+ "/" +list[datensatz,10]+"\r\n";
									}
									else
									{
										DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,21]) + "'");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,10]) + "'");
										DatenbankqueryAnsprech.Append(",");
									}
								}
								else
								{
									if (vorwahl[list[datensatz,21]] != null)
									{
										DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,21]) + "'");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,10]) + "'");
										DatenbankqueryAnsprech.Append(",");
										if (list[datensatz,98]=="")
										{
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,22]) + "'");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,11]) + "'");
											DatenbankqueryAnsprech.Append(",");
										}
										else
										{
											DatenbankqueryAnsprech.Append("''");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("''");
											DatenbankqueryAnsprech.Append(",");
										}
									}
									else
									{
										DatenbankqueryAnsprech.Append("''");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("''");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,21]) + "'");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,10]) + "'");
										DatenbankqueryAnsprech.Append(",");
										if (list[datensatz,98]=="")
										{
											artnrNeu = list[datensatz,22]+ "/" +list[datensatz,11]+"\r\n";
										}
									}
								}
				
								if (artnrNeu == "/")
									artnrNeu = "";
								// The notes are followed by the e-mail address (column 120), the
								// fax prefix (column 20) and the fax number (column 12), which
								// close the contact row.
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(artnrNeu) + "'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,120]) + "'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,20]) + "'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,12]) + "'");
								DatenbankqueryAnsprech.Append(")");
							}

							anschriftnum=0;
							// A non-empty column 98 creates a further contact. anschriftnum is
							// reset to 0 before its own address is created.
							if (list[datensatz, 98] != "")
							{
								Ansprechid++;AnsprechNummer++;
								if (ersteAnsprechZeile == false)
								{
									DatenbankqueryAnsprech.Append(",");
								}
								ersteAnsprechZeile = false;
								DatenbankqueryAnsprech.Append("(");
								DatenbankqueryAnsprech.Append(Ansprechid);
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append(Lieferantenid);
								DatenbankqueryAnsprech.Append(",");
								anschriftnum=Anschriftanlegen(datensatz);
								DatenbankqueryAnsprech.Append(anschriftnum);
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,3]) + "'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append(AnsprechNummer);
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("NULL");		//geburtstag
								DatenbankqueryAnsprech.Append(",");
								anrede = Anrede_Splitter(list[datensatz,98]);
								DatenbankqueryAnsprech.Append("'"+DatabaseLibrary.DbTools.Escape(anrede.vname)+"'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'"+DatabaseLibrary.DbTools.Escape(anrede.nname)+"'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append(anrede.titel_id);
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append(anrede.anrede_id);
								DatenbankqueryAnsprech.Append(",");
								// If a first contact exists, this contact gets only pair 22/11, as
								// mobile or phone by its prefix. Otherwise both pairs are sorted
								// like the supplier's, and pair 22 goes into the notes when
								// neither prefix is mobile.
								if (vorwahl[list[datensatz,22]] != null)
								{
									DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,22]) + "'");
									DatenbankqueryAnsprech.Append(",");
									DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,11]) + "'");
									DatenbankqueryAnsprech.Append(",");
									if (list[datensatz,97]=="")
									{
										if (vorwahl[list[datensatz,21]] != null)
										{
											DatenbankqueryAnsprech.Append("''");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("''");
											DatenbankqueryAnsprech.Append(",");
											artnrNeu = list[datensatz,21]+ "/" +list[datensatz,10]+"\r\n";
										}
										else
										{
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,21]) + "'");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,10]) + "'");
											DatenbankqueryAnsprech.Append(",");
										}
									}
									else
									{
										DatenbankqueryAnsprech.Append("''");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("''");
										DatenbankqueryAnsprech.Append(",");
									}
								}
								else
								{
									if (list[datensatz,97]=="")
									{
										if (vorwahl[list[datensatz,21]] != null)
										{
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,21]) + "'");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,10]) + "'");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,22]) + "'");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,11]) + "'");
											DatenbankqueryAnsprech.Append(",");
										}
										else
										{
											DatenbankqueryAnsprech.Append("''");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("''");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,21]) + "'");
											DatenbankqueryAnsprech.Append(",");
											DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,10]) + "'");
											DatenbankqueryAnsprech.Append(",");
											artnrNeu = list[datensatz,22]+ "/" +list[datensatz,11]+"\r\n";
										}
									}
									else
									{
										DatenbankqueryAnsprech.Append("''");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("''");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,22]) + "'");
										DatenbankqueryAnsprech.Append(",");
										DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,11]) + "'");
										DatenbankqueryAnsprech.Append(",");
									}
								}
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(artnrNeu) + "'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,120]) + "'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,20]) + "'");
								DatenbankqueryAnsprech.Append(",");
								DatenbankqueryAnsprech.Append("'" + DatabaseLibrary.DbTools.Escape(list[datensatz,12]) + "'");
								DatenbankqueryAnsprech.Append(")");
							}
								
							#endregion
							// For a new supplier, the mapping stores the new kundenid and the
							// number of contacts created for it (0, 1 or 2).
							idzuordnung.Schreiben_(list[datensatz, 1], Lieferantenid.ToString(),AnsprechNummer.ToString());
							// The reset makes the next supplier's contacts number from 1 again.
							AnsprechNummer=0;
						}
					}
				}

				// The progress step is reported once, after all records are built and before the
				// flush.
				stat.Schritt(anzdatensaetze, 0);
				// Credit rating and contact rows only exist together with a new supplier row, so
				// testing the supplier builder also covers them.
				if (DatenbankqueryAnschrift.Length > DA || DatenbankqueryBank.Length > DB || DatenbankqueryBankverbindung.Length > DBV || DatenbankqueryLieferanten.Length > DL)
				{
					// The statements run in one transaction in an order that puts referenced rows
					// first. Addresses, banks, bank links and credit ratings come before the
					// suppliers that point to them, and suppliers come before their contacts.
					dbConn.BeginTransaction();
					if (DatenbankqueryAnschrift.Length > DA)
						dbConn.nonquery(DatenbankqueryAnschrift.ToString());

					if (DatenbankqueryBank.Length > DB)
						dbConn.nonquery(DatenbankqueryBank.ToString());

					if (DatenbankqueryBankverbindung.Length > DBV)
						dbConn.nonquery(DatenbankqueryBankverbindung.ToString());

					if (DatenbankqueryBonitaet.Length > DBT)
						dbConn.nonquery(DatenbankqueryBonitaet.ToString());

					if (DatenbankqueryLieferanten.Length > DL)
						dbConn.nonquery(DatenbankqueryLieferanten.ToString());

					if (DatenbankqueryAnsprech.Length > DKA)
						dbConn.nonquery(DatenbankqueryAnsprech.ToString());
					dbConn.Commit();

					// Cutting every builder back to its head leaves only the statement heads after
					// a successful flush.
					DatenbankqueryAnschrift.Length = DA;
					DatenbankqueryBank.Length = DB;
					DatenbankqueryBankverbindung.Length = DBV;
					DatenbankqueryLieferanten.Length = DL;
					DatenbankqueryBonitaet.Length = DBT;
					DatenbankqueryAnsprech.Length = DKA;
				}
				#endregion
			}
			catch (Exception myException)
			{
				// On any failure during building or flushing, the open transaction is rolled back
				// and the exception is rethrown to the caller.
				dbConn.Rollback();
				throw myException;
			}
		}


		/// <summary>
		/// Must be called after the import so that the mapping file is closed and the status dialog
		/// disappears.
		/// </summary>
		public override void AllesSchließen()
		{
			idzuordnung.SchreibenSchließen();
			stat.Close();
		}

		/// <summary>
		/// Appends one address row to the shared address INSERT and returns its new ID. It is used
		/// for the supplier and for each contact, so one record can create up to three addresses.
		/// </summary>
		private int Anschriftanlegen(int idx)
		{
			// bestimme ID
			string landid = null;
			Anschriftid = Anschriftid + 1;
			#region
			// The flag A is shared by supplier and contact addresses, so they all form one
			// multi-row statement.
			if (A == false)
			{
				DatenbankqueryAnschrift.Append(",");
				DatenbankqueryAnschrift.Append("(");
			}
			A = false;

			DatenbankqueryAnschrift.Append(Anschriftid);
			DatenbankqueryAnschrift.Append(",");
			// The country code comes from column 136 and is turned into a land ID through
			// Landtabelle.
			landid=land.GetLandname(list[idx,136]);
			// GetLandname returns "-1" for a missing or unknown code, and then land ID 4 is
			// written instead.
			if (landid!="-1")
				DatenbankqueryAnschrift.Append(landid);
			else
				DatenbankqueryAnschrift.Append(4);
			DatenbankqueryAnschrift = FieldContentsAppend(DatenbankqueryAnschrift, 0, idx);
			#endregion
			return Anschriftid;
		}
	}//ENDE class




	/// <summary>
	/// Builds a lookup from country codes to country names from the transfer data of one client,
	/// and turns a code into a land ID by name.
	/// </summary>
	public class Landtabelle : BasisImport
	{
		public SortedList laender;

		/// <summary>
		/// The base constructor receives the client number before the transfer file, in a different
		/// order than this constructor's parameters. Hashtabelleanlegen is called after laender
		/// exists.
		/// </summary>
		public Landtabelle(User user, string Transferdatei, string Mdnr, string Struk)
			: base(user, Mdnr, Transferdatei, Struk)
		{
			laender = new SortedList();
			Hashtabelleanlegen();
		}


		/// <summary>
		/// Only records whose column 1 equals the client number are used; column 2 is the code and
		/// column 3 the country name.
		/// </summary>
		protected override void Datenbanktransaktion()
		{
			for (int datensatz = 0; datensatz < anzdatensaetze; datensatz++)
			{
				if (list[datensatz, 1] == MDNr)
				{
					// SortedList.Add throws on a code that appears twice for the same client.
					laender.Add(list[datensatz, 2], list[datensatz, 3]);
				}
			}
		}

		/// <summary>
		/// Returns "-1" for a null code or a code not in the list. Otherwise it looks up landid in
		/// the land table by the country name stored for that code.
		/// </summary>
		public string GetLandname(string code)
		{
			object landname = null;
			string landid = null;
			if (code != null)
			{
				landname = laender[code];
				if (landname == null)
					landid = "-1";
				else
					landid = dbConn.gettext("select landid from land where aLandname='" + DatabaseLibrary.DbTools.Escape(landname.ToString()) + "'");
			}
			else
				landid = "-1";
			return landid;
		}
	}//ENDE class

	/// <summary>
	/// Stores a progress bar handed in through the constructor.
	/// </summary>
	public class Status
	{
		System.Windows.Forms.ProgressBar status;

		public Status(System.Windows.Forms.ProgressBar st)
		{
			status = st;
		}
		void SetMinMaxValue()
		{

		}
	}
}//ENDE namespace
