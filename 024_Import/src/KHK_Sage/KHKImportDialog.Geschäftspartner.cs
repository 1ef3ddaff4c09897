/*
 * Imports business partners (customers and suppliers) and articles from Sage data into the target
 * system, and keeps XML mapping files on the desktop that link old numbers to new IDs. The partner
 * import first loads every existing partner number into a dictionary keyed by number and type. It
 * then walks the Kontokorrent rows of client 1, creating or reopening a partner, filling it from
 * the matching address row and saving it along with its contacts. The Create_DS methods load or
 * build the mapping tables before an import. The import methods write those tables back to disk in
 * their finally blocks, including after a failure.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Import.KHK_Sage
{
	public partial class KHKImportDialog: System.Windows.Forms.Form
	{
		#region Geschäftspartner

		/// <summary>
		/// Each account is handled in its own try block, so a bad row only raises a notification
		/// and the loop goes on. Errors before the loop, such as a failed query or a duplicate key
		/// while building the number dictionary, end the whole import through the outer catch.
		/// </summary>
		private void Deb_Kred_itor_Import()
		{
			string dsFile = null;

			// The salutation table is loaded only on the first call and kept for later runs.
			if (zdtAnrd == null)
				zdtAnrd = new DatabaseLibrary.ZephirDataTable(this.dbConn, "SELECT * FROM anrede WHERE AnredeID>0");

			try
			{
				// Loaded before any partner is saved, so that new partners can be added to dtGP
				// and written back in the finally block.
				dsFile = Create_DS_Geschäftspartner();
				int benutzerSprache = WindowsControlLibrary.Benutzerverwaltung.User.Current.Sprache.BasisSprachID;
				// Account numbers below this minimum are multiplied by ten further down.
				int kkMinNummer = MinKontokorrentNummer();

				// numbers are counted per type: a customer and a supplier may share one
				dictGpNummer =
					new Dictionary<(int, int), int>(10000);

				// Only rows with a KontoID are loaded, so only partners linked to an account can
				// be matched. The dictionary maps (Nummer, eTyp) to KundenID, and Add throws if
				// the query returns the same pair twice.
				DatabaseLibrary.ZephirDataTable zdtGpNummer
					= new DatabaseLibrary.ZephirDataTable(this.dbConn,
						"SELECT k.Nummer,k.KundenID,k.eTyp FROM kunden k WHERE k.KontoID IS NOT NULL");
				zdtGpNummer.First();

				while (!zdtGpNummer.EOF)
				{
					dictGpNummer.Add((zdtGpNummer.GetInt32(0), zdtGpNummer.GetInt32(2)), zdtGpNummer.GetInt32(1));

					zdtGpNummer.Next();
				}

				kHKAdressenTableAdapter.Fill(privoTor.KHKAdressen);
				kHKKontokorrentTableAdapter.Fill(privoTor.KHKKontokorrent);

				privoTor.KHKAdressenDataTable zdtAdr = this.privoTor.KHKAdressen;

				foreach (DataRow row in this.privoTor.KHKKontokorrent.Rows)
				{
					// DoEvents lets the window repaint and the progress bar move during the long
					// loop.
					ww.progressBar1.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					try
					{
						var data = row as Import.KHK_Sage.privoTor.KHKKontokorrentRow;

						if (data.Mandant != 1)
							continue;

						int gpID;
						// The first character of Kto is the type letter and the rest is the
						// number, e.g. "D1234" gives 1234, which becomes 12340 if 1234 is below
						// the minimum. A non-numeric rest throws, and the account is skipped.
						int gpNummer = Convert.ToInt32(data.Kto.Substring(1));

						WaWi.Geschäftspartner.Geschäftspartner gp = null;

						if (gpNummer < kkMinNummer)
						{
							gpNummer *= 10;
						}

						// "K" is looked up as a supplier and every other letter as a customer.
						// Rows whose letter is neither D nor K are then skipped in both branches
						// below.
						bool New = !dictGpNummer.TryGetValue((gpNummer, data.KtoArt == "K" ? FiBuModul.Base.GeschäftspartnerTyp.Lieferant.ID : FiBuModul.Base.GeschäftspartnerTyp.Kunde.ID), out gpID);

						if (New)
						{
							if (data.KtoArt == "D")
								gp = new WaWi.Geschäftspartner.Kunden();

							else if (data.KtoArt == "K")
								gp = new WaWi.Geschäftspartner.Lieferant();

							else
								continue;

							gp.QueryEditmode();

							// The number was already scaled by ten above; the saved number, the
							// dictionary lookup and the saved mapping all use the once-scaled
							// value.
							gp.Nummer = gpNummer;
						}

						else
						{
							if (data.KtoArt == "D")
								gp = new WaWi.Geschäftspartner.Kunden(gpID);

							else if (data.KtoArt == "K")
								gp = new WaWi.Geschäftspartner.Lieferant(gpID);

							else
								continue;

							gp.QueryEditmode();
						}

						// Only these two delivery terms are mapped. Any other value leaves the
						// partner's current setting as it is.
						if (!data.IsLieferbedingungNull())
						{
							if (data.Lieferbedingung == "AbWerk")
								gp.LieferbedingungID = 3;
							else if (data.Lieferbedingung == "FreiHaus")
								gp.LieferbedingungID = 4;
						}

						Logistik.Transportdienste.Transportdienst transportdienst;
						// The shipping code is used only if it is known in dictVersand and the
						// carrier has at least one transport type; the first type is taken.
						if (!data.IsVersandNull() &&
							dictVersand.TryGetValue(data.Versand, out transportdienst) &&
							transportdienst.Transportarten.Count > 0)
						{
							gp.Transportart = transportdienst.Transportarten[0];
						}

						if (!data.IsEUUStIDNull())
							gp.UST = data.EUUStID;

						// The filter is built by string concatenation, so Adresse must form a
						// valid DataTable expression.
						System.Data.DataRow[] rows =
								zdtAdr.Select("Mandant=1 AND Adresse=" + data.Adresse);

						// Only the first matching address is used. If none matches, the member
						// accesses below throw and the account goes to the catch block.
						var dataAdr = (rows != null && rows.Length > 0) ? rows[0] as Import.KHK_Sage.privoTor.KHKAdressenRow : null;

						gp.FirmBez1 = dataAdr.IsName1Null() ? "" : dataAdr.Name1;
						gp.FirmBez2 = dataAdr.IsName2Null() ? "" : dataAdr.Name2;
						gp.Notizen = dataAdr.IsMemoNull() ? "" : dataAdr.Memo;
						gp.MatchCode = data.Matchcode;

						gp.EigeneNummer = dataAdr.IsReferenzNull() ? "" : dataAdr.Referenz; //Lieferantennummer

						var anschrift = gp.Anschrift;

						// The postal address is used when both its country and city are set.
						// Otherwise the delivery address is used if its country is set.
						if (!dataAdr.IsPostLandNull() && !dataAdr.IsPostOrtNull())
						{
							anschrift.Plz = dataAdr.IsPostPLZNull() ? "" : dataAdr.PostPLZ;
							anschrift.Ort = dataAdr.PostOrt;
							anschrift.Straße = dataAdr.IsPostStrasseNull() ? "" : dataAdr.PostStrasse;

							string pLand = dataAdr.PostLand;

							if (!data.IsEULandNull())
							{
								// A foreign EU country code replaces the postal country unless the
								// city is Düsseldorf. When there is no EU code, a different
								// delivery country replaces it instead.
								if (data.EULand != "DE" && pLand != data.EULand && anschrift.Ort != "Düsseldorf")
								{
									//Update nach Änderung der EU-Gesetze
									pLand = data.EULand;
								}
							}
							else
							{
								if (!dataAdr.IsLieferLandNull() && dataAdr.LieferLand != pLand)
								{
									pLand = dataAdr.LieferLand;
								}
							}

							// Values shorter than three characters are treated as country codes
							// and looked up by Intrastat code or short code. Backslashes and
							// quotes are escaped before they go into the SQL. Longer values are
							// stored as a country name.
							if (pLand.Length < 3)
							{
								object objLandID = this.dbConn.getScalar(
										string.Format("SELECT SQL_CACHE LandID FROM land WHERE aIntrastatKrzZeichen='{0}' OR aKrzZeichen='{0}'", pLand.Replace("\\", "\\\\").Replace("'", "''"))
									);

								anschrift.LandID = Convert.ToInt32(objLandID);
							}
							else
								anschrift.Landname = pLand;
						}

						else if (!dataAdr.IsLieferLandNull())
						{
							if (!dataAdr.IsLieferOrtNull())
							{
								anschrift.Plz = dataAdr.IsLieferPLZNull() ? "" : dataAdr.LieferPLZ;
								anschrift.Ort = dataAdr.LieferOrt;
								anschrift.Straße = dataAdr.IsLieferStrasseNull() ? "" : dataAdr.LieferStrasse;
							}

							if (dataAdr.LieferLand.Length < 3)
							{
								object objLandID = this.dbConn.getScalar(
										string.Format("SELECT SQL_CACHE LandID FROM land WHERE aIntrastatKrzZeichen='{0}' OR aKrzZeichen='{0}'", dataAdr.LieferLand.Replace("\\", "\\\\").Replace("'", "''"))
									);

								anschrift.LandID = Convert.ToInt32(objLandID);
							}

							else
								anschrift.Landname = dataAdr.LieferLand;
						}

						// For postcodes with a hyphen, only the part after the last hyphen is
						// kept, e.g. "I-20100" becomes "20100".
						if (!string.IsNullOrEmpty(anschrift.Plz) &&
							anschrift.Plz.Contains("-")) //ITALIANO!!
						{
							//Musste für Sage-Daten eingeführt werden
							string[] plzORTENDUNG = anschrift.Plz.Split('-');

							anschrift.Plz = plzORTENDUNG[plzORTENDUNG.Length - 1];
						}

						// The address is saved on its own before the partner.
						anschrift.Save();

						if (!dataAdr.IsEMailNull())
							gp.Email = dataAdr.EMail;

						if (!dataAdr.IsTelefonNull())
						{
							string vorwahl;
							gp.Telefon = Tel_Splitter(dataAdr.Telefon, out vorwahl);
							gp.TelefonVorw = vorwahl;
						}

						if (!dataAdr.IsTelefaxNull())
						{
							string vorwahl;
							gp.Fax = Tel_Splitter(dataAdr.Telefax, out vorwahl);
							gp.FaxVorw = vorwahl;
						}

						if (!dataAdr.IsMobilfunkNull())
						{
							string vorwahl;
							string handy = Tel_Splitter(dataAdr.Mobilfunk, out vorwahl);
							// An area code starting with "0" is kept apart from the number.
							// Otherwise the whole trimmed number goes into Mobil with an empty
							// area code.
							if (vorwahl != "" && vorwahl.StartsWith("0"))
							{
								gp.MobilVorw = vorwahl;
								gp.Mobil = handy;
							}
							else if (vorwahl.StartsWith("0"))
							{
								gp.MobilVorw = dataAdr.Mobilfunk.Substring(0, 4);
								gp.Mobil = dataAdr.Mobilfunk.TrimStart(new char[] { ' ', '-', '/' }).Substring(4).Trim();
							}
							else
							{
								gp.MobilVorw = "";
								gp.Mobil = dataAdr.Mobilfunk.Trim();
							}
						}

						if (!data.IsZahlungskondNull())
						{
							int zbID;
							// The KHK code is mapped in two steps, first to an ID and then to the
							// condition object. An ID missing from dictZahlungsKond throws and
							// skips the account. An unknown code clears the condition and only
							// raises a notification.
							if (this.dictZahlungsKondKHK.TryGetValue(data.Zahlungskond, out zbID))
							{
								gp.Zahlungsbedingung = this.dictZahlungsKond[zbID];
							}
							else
							{
								gp.Zahlungsbedingung = null;

								WindowsControlLibrary.Misc.ZephirEvents.Notification(
										WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zahlungsbedingung '{0}' konnte nicht in den Stammdaten gefunden werden und kann somit nicht für den Geschäftspartner '{1}' übernommen werden.", data.Zahlungskond, data.Kto)
									);
							}
						}

						if (!data.IsAdresseNull())
						{
							BankA_Import(gp, data.Adresse);
							BankD_Import(gp, data.Adresse);
						}

						// The replacements run in this order so that a supplier prefix becomes "L"
						// before customer "D" is turned into "K", e.g. "K500" becomes "L500" and
						// "D500" becomes "K500". Each call replaces every occurrence of the
						// letter, not only the prefix.
						gp.FakturaNotizen = data.IsRechnungsempfaengerNull() ? "" :
											WindowsControlLibrary.Globalization.Sprachtools.Translate("Rechnung an: ") +
											data.Rechnungsempfaenger.Replace('K', 'L').Replace('D', 'K');

						if (!data.IsRechnungsempfaengerNull())
						{
							string egp = "";

							try
							{
								// A "0" is appended to match the times-ten numbering used for
								// imported partners below the minimum number, e.g. "D1234" looks
								// up "12340". A failed lookup only raises a notification, as the
								// target may not be imported yet.
								egp = (Convert.ToInt32(data.Rechnungsempfaenger.Substring(1)) < kkMinNummer)
									? data.Rechnungsempfaenger + "0"
									: data.Rechnungsempfaenger;

								// The lookup gets the number without the type letter. If the
								// number part is not numeric, egp is still empty when the
								// notification is shown.
								if (egp.StartsWith("K"))
									//Lieferant
									gp.ZahlungAn = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(egp.Replace("K", ""));
								else
									gp.ZahlungAn = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(egp.Replace("D", ""));
							}
							catch (Exception exc)
							{
								var msg = exc.Message;
								WindowsControlLibrary.Misc.ZephirEvents.Notification(
										WindowsControlLibrary.Globalization.Sprachtools.Translate(
											"Der Geschäftspartner {0} konnte nicht gefunden werden (ggf. noch nicht importiert).)", egp)
									);
							}
						}

						// Both the partner and its address are saved before edit mode ends.
						gp.Save();
						gp.LeaveEditmode();

						// A new partner is added to the dictionary so that later rows with the
						// same number and type update it instead of creating a duplicate. It also
						// gets a row in the mapping table written to Geschäftspartner.xml.
						if (New)
						{
							dictGpNummer.Add((gpNummer, gp.Typ.ID), gp.ID);

							System.Data.DataRow _row = dtGP.NewRow();
							_row["KHKGPNummer"] = gpNummer;
							_row["Firma1"] = gp.FirmBez1;
							_row["Firma2"] = gp.FirmBez2;
							_row["ZpAvGPID"] = gp.ID;

							dtGP.Rows.Add(_row);
						}

						//Import der Ansprechpartner für den Geschäftspartner
						kHKAnsprechpartnerTableAdapter.FillBy(privoTor.KHKAnsprechpartner,
															  data.Kto);

						foreach (DataRow kArow in privoTor.KHKAnsprechpartner.Rows)
						{
							var KAdata = kArow as Import.KHK_Sage.privoTor.KHKAnsprechpartnerRow;

							string khkAnrede = KAdata.IsAnredeNull() ? "" : KAdata.Anrede;

							var ap = EJ(KAdata.Ansprechpartner,
										khkAnrede,
										gp,
										true);

							// Contacts for which EJ returns null are skipped.
							if (ap != null)
							{
								if (!KAdata.IsEMailNull())
									ap.EMail = KAdata.EMail;

								if (!KAdata.IsTelefonNull())
								{
									string vorwahl;
									ap.Telefon = Tel_Splitter(KAdata.Telefon, out vorwahl);
									ap.Vorw = vorwahl;
								}

								if (!KAdata.IsTelefaxNull())
								{
									string vorwahl;
									ap.Fax = Tel_Splitter(KAdata.Telefax, out vorwahl);
									ap.FaxVorw = vorwahl;
								}

								if (!KAdata.IsMobilfunkNull())
								{
									string vorwahl;
									string handy = Tel_Splitter(KAdata.Mobilfunk, out vorwahl);

									if (vorwahl != "" && vorwahl.StartsWith("0"))
									{
										ap.HandyVorw = vorwahl;
										ap.Handy = handy;
									}
									else if (vorwahl.StartsWith("0"))
									{
										ap.HandyVorw = KAdata.Mobilfunk.Substring(0, 4);
										ap.Handy = KAdata.Mobilfunk.TrimStart(new char[] { ' ', '-', '/' }).Substring(4).Trim();
									}
									else
									{
										ap.HandyVorw = "";
										ap.Handy = KAdata.Mobilfunk.Trim();
									}
								}

								// Department, position and memo are joined into the notes, one per
								// line, e.g. "Einkauf" and "Leiter" give "Einkauf\r\nLeiter".
								if (!KAdata.IsAbteilungNull())
									ap.Notizen = KAdata.Abteilung;

								if (!KAdata.IsPositionNull())
								{
									if (ap.Notizen == "")
										ap.Notizen = KAdata.Position;
									else
										ap.Notizen = ap.Notizen + "\r\n" + KAdata.Position;
								}

								if (!KAdata.IsMemoNull())
								{
									if (ap.Notizen == "")
										ap.Notizen = KAdata.Memo;
									else
										ap.Notizen = ap.Notizen + "\r\n" + KAdata.Memo;
								}

								ap.Save();
							}
						}
					}
					catch (Exception exc)
					{
						var exMsg = exc.Message;
						// Skip this account and continue with the next one
						WindowsControlLibrary.Misc.ZephirEvents.Notification(
								WindowsControlLibrary.Globalization.Sprachtools.Translate("Ein Geschäftspartner konnte nicht importiert werden.\n\n({0})", exMsg),
								WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"),
								System.Windows.Forms.MessageBoxIcon.Error
							);
					}
				}
			}
			catch (Exception exc1)
			{
				var msg = exc1.Message;
				WindowsControlLibrary.Misc.ZephirEvents.Notification(
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Beim Import der Geschäftspartner ist ein Fehler aufgetreten.\n\n({0})", msg),
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"),
						System.Windows.Forms.MessageBoxIcon.Error
					);
			}

			finally
			{
				// Written even after an error, so the mappings of partners saved so far are kept.
				if (dsFile != null && dsGP != null)
					dsGP.WriteXml(dsFile, System.Data.XmlWriteMode.WriteSchema);
			}
		}

		#endregion

		#region Create_DS ...

		/// <summary>
		/// Loads the article mapping from Artikel.xml on the desktop if it exists, or creates an
		/// empty table keyed uniquely by the old article number. A file that exists but cannot be
		/// read throws, so it is never replaced by an empty table on save.
		/// </summary>
		private string Create_DS_Artikel()
		{
			string dsFile =
				Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\Artikel.xml";

			try
			{
				if (dsArtikel == null)
				{
					dsArtikel = new DataSet("Artikel");

					try
					{
						dsArtikel.ReadXml(dsFile, System.Data.XmlReadMode.ReadSchema);
						// If the file is read but has no Artikel table, dtArtikel stays null and
						// an empty table is built below.
						if (dsArtikel.Tables.Contains("Artikel"))
							dtArtikel = dsArtikel.Tables["Artikel"];
					}
					catch
					{
						// A missing file is not an error. The exception is swallowed and the
						// import starts with an empty mapping.
						if (System.IO.File.Exists(dsFile))
						{
							dsArtikel = null;
							throw;
						}
					}
				}

				if (dtArtikel == null)
				{
					dtArtikel = new DataTable("Artikel");
					dsArtikel.Tables.Add(dtArtikel);

					DataColumn col1 = new DataColumn("KHKArtikelNummer", typeof(string)),
						col2 = new DataColumn("ZpAvArtikelID", typeof(int)),
						col3 = new DataColumn("ZpAvVariantenID", typeof(int)),
						col4 = new DataColumn("ZpAvStkListID", typeof(int)),
					col5 = new DataColumn("ZpAvTechID", typeof(int));

					col4.AllowDBNull = true;
					col5.AllowDBNull = true;

					dtArtikel.Columns.AddRange(new DataColumn[] { col1, col2, col3, col4, col5 });
					// The unique constraint makes adding a second mapping for the same old article
					// number throw.
					dtArtikel.Constraints.Add("Constraint1", col1, true);
				}
			}
			catch (Exception exc)
			{
				var KHKmsg = exc.Message;
				// Errors other than an unreadable file are swallowed, as long as a DataSet exists.
				if (dsArtikel == null)
					throw;
			}

			return dsFile;
		}

		/// <summary>
		/// Loads the partner mapping from Geschäftspartner.xml on the desktop, or builds an empty
		/// table keyed uniquely by the old partner number, and returns the file path. It follows
		/// the same rules as Create_DS_Artikel: a file that exists but cannot be read throws, and a
		/// DataSet loaded earlier is reused without reading the file again.
		/// </summary>
		private string Create_DS_Geschäftspartner()
		{
			string dsFile =
				Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\Geschäftspartner.xml";

			try
			{
				if (dsGP == null)
				{
					dsGP = new DataSet("Geschaeftspartner");

					try
					{
						dsGP.ReadXml(dsFile, System.Data.XmlReadMode.ReadSchema);
						if (dsGP.Tables.Contains("Geschaeftspartner"))
							dtGP = dsGP.Tables["Geschaeftspartner"];
					}
					catch
					{
						if (System.IO.File.Exists(dsFile))
						{
							dsGP = null;
							throw;
						}
					}
				}

				if (dtGP == null)
				{
					dtGP = new DataTable("Geschaeftspartner");
					dsGP.Tables.Add(dtGP);

					DataColumn
						col1 = new DataColumn("KHKGPNummer", typeof(string)),
						col2 = new DataColumn("Firma1", typeof(string)),
						col3 = new DataColumn("Firma2", typeof(string)),
						col4 = new DataColumn("ZpAvGPID", typeof(int));

					dtGP.Columns.AddRange(new DataColumn[] { col1, col2, col3, col4 });
					// The key is the number alone, stored as a string, with no partner type in it.
					dtGP.Constraints.Add("Constraint1", col1, true);
				}

			}
			catch (Exception exc)
			{
				var KHKmsg = exc.Message;
				if (dsGP == null)
					throw;
			}

			return dsFile;
		}

		/// <summary>
		/// Loads or builds the supplier article mapping in LieferantenArtikel.xml the same way, and
		/// returns the file path.
		/// </summary>
		private string Create_DS_LfArtikel()
		{
			string dsFile =
				Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\LieferantenArtikel.xml";

			try
			{
				if (dsLfArtikel == null)
				{
					dsLfArtikel = new DataSet("LieferantenArtikel");

					try
					{
						dsLfArtikel.ReadXml(dsFile, System.Data.XmlReadMode.ReadSchema);
						if (dsLfArtikel.Tables.Contains("LieferantenArtikel"))
							dtLfArtikel = dsLfArtikel.Tables["LieferantenArtikel"];
					}
					catch
					{
						if (System.IO.File.Exists(dsFile))
						{
							dsLfArtikel = null;
							throw;
						}
					}
				}

				if (dtLfArtikel == null)
				{
					dtLfArtikel = new DataTable("LieferantenArtikel");
					dsLfArtikel.Tables.Add(dtLfArtikel);

					DataColumn col1 = new DataColumn("KHKLfNummer", typeof(string)),
						col2 = new DataColumn("KHKBestellnummer", typeof(string)),
						col3 = new DataColumn("KHKArtikelNummer", typeof(string)),
						col4 = new DataColumn("ZpAvLieferantID", typeof(int)),
						col5 = new DataColumn("ZpAvLfArtikelID", typeof(int)),
						col6 = new DataColumn("ZpAvArtikelID", typeof(int)),
						col7 = new DataColumn("ZpAvVariantenID", typeof(int));

					dtLfArtikel.Columns.AddRange(new DataColumn[] { col1, col2, col3, col4, col5, col6, col7 });
					// The unique key combines supplier number and article number, so one article
					// may be mapped once for each supplier.
					dtLfArtikel.Constraints.Add("Constraint1", new DataColumn[] { col1, col3 }, true);
				}
			}
			catch (Exception exc)
			{
				var KHKmsg = exc.Message;
				if (dsLfArtikel == null)
					throw;
			}

			return dsFile;
		}
		#endregion

		#region Artikel

		/// <summary>
		/// Runs the article import steps in order after loading all three mapping tables. Article
		/// data is cached from the database during the run, and each table is written back to its
		/// file in the finally block.
		/// </summary>
		private void Do_Artikel_Import()
		{
			string dsFile = null, dsFile2 = null, dsFile3 = null;

			try
			{
				// If any file cannot be read, its path stays null, and the finally block writes
				// only the tables whose path was set.
				dsFile = Create_DS_Artikel();
				dsFile2 = Create_DS_LfArtikel();
				dsFile3 = Create_DS_Geschäftspartner();

				WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = true;
				Artikel_Import();

				try
				{
					// Errors from the supplier article step are swallowed, so the discount step
					// still runs.
					LieferatenArtikel_Import();
				}
				catch (Exception)
				{
				}

				try
				{
					// Discounts are imported in one transaction, so a failure rolls back every
					// discount written in this step. The failure is not reported.
					this.dbConn.BeginTransaction();

					Rabatte_Import();

					this.dbConn.Commit();
				}
				catch (Exception exc)
				{
					var KHKmsg = exc.Message;
					this.dbConn.Rollback();
				}
			}

			catch (System.Data.SqlClient.SqlException exc)
			{
				// Cache events are ended here so that an SQL error does not leave them open.
				WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(null, false);

				WindowsControlLibrary.Misc.ZephirEvents.Notification(
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Anmeldung an der MS-SQL-Datenbank ist fehlgeschlagen\n\n({0})",
						exc.Message),
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"),
						System.Windows.Forms.MessageBoxIcon.Error
					);
			}

			catch (Exception exc)
			{
				var KHKmsg = exc.Message;
				WindowsControlLibrary.Misc.ZephirEvents.Notification(
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Beim Import der Artikel ist ein Fehler aufgetreten.\n\n({0})", KHKmsg),
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"),
						System.Windows.Forms.MessageBoxIcon.Error
					);
			}

			finally
			{
				// The cache flag is reset in every case, so later article access reads the
				// database again.
				WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = false;

				if (dsArtikel != null && dsFile != null)
					dsArtikel.WriteXml(dsFile, System.Data.XmlWriteMode.WriteSchema);

				if (dsLfArtikel != null && dsFile2 != null)
					dsLfArtikel.WriteXml(dsFile2, System.Data.XmlWriteMode.WriteSchema);

				if (dsGP != null && dsFile3 != null)
					dsGP.WriteXml(dsFile3, System.Data.XmlWriteMode.WriteSchema);
			}
		}

		#endregion
	}
}
