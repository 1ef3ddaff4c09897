/*
 * Builds a picking list from open order positions in the database and turns the selected positions
 * into sales documents. Auslesen joins the query parts from SelectErstellen, FromErstellen,
 * WhereErstellen and OrderByErstellen and turns each row into a KommissionierlistenPosition stored
 * in positionen, keyed by order position ID. Callers then tick positions, adjust delivery
 * quantities with the over- and under-delivery methods, run the Überprüfe checks and call
 * LieferscheinErzeugen or RüstscheinErzeugen for each delivery address. CheckedPositions is
 * rebuilt from Positionen on every access, so a change to IsChecked takes effect at once. All
 * database work runs on the one connection that is captured at construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WaWi.Belege.Verkauf;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi;
using WaWi.Geschäftspartner;
using WaWi.Belege.Allgemein;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Allgemein.Adressen;
using FiBuModul.Steuerschlüssel;
using WaWi.JALRONO;
using WaWi.Belege.WaWiEinrichtung;

namespace EDIFACT.VDA.Kommissionierlisten
{
	/// <summary>
	/// One instance holds one picking run: its filters, the positions it has loaded and the orders
	/// involved. Nothing here resets it between calls, so positions, AbortMessage and
	/// BetroffeneBelege build up over its lifetime.
	/// </summary>
	public class Kommissionierliste
	{
		#region Membervariablen und Properties

		/// <summary>
		/// kunde, artikel, datumVon and datumBis are optional filters, and WhereErstellen adds a
		/// condition only for each one that is not null.
		/// </summary>
		Kunden kunde;
		Artikel artikel;
		ZephirDate datumBis;
		ZephirDate datumVon;
		Dictionary<int, KommissionierlistenPosition> positionen;
		/// <summary>
		/// VerkaufsbelegErzeugen sets this to each checked position in turn and leaves it at the
		/// last one, so after a failed transfer it holds the position that was being handled.
		/// </summary>
		KommissionierlistenPosition aktPosition;
		User user;
		/// <summary>
		/// Taken once from the current user, and every read and transaction in this class runs on
		/// this connection.
		/// </summary>
		DB_Connection dbConn;
		/// <summary>
		/// Passed together with token to Komplettüberführung in RüstscheinInLieferscheinÜberführen.
		/// </summary>
		internal BelegController belegController;

		/// <summary>
		/// A null Kunde, Artikel or date leaves that filter out of the query. abortMessage starts
		/// empty because VerkaufsbelegErzeugen puts a '#' separator in front of new text only when
		/// the message is not empty.
		/// </summary>
		public Kommissionierliste(Kunden Kunde, Artikel Artikel, ZephirDate DatumVon, ZephirDate DatumBis, Token Token)
		{
			kunde = Kunde;
			artikel = Artikel;
			datumVon = DatumVon;
			datumBis = DatumBis;
			positionen = new Dictionary<int, KommissionierlistenPosition>();
			user = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			token = Token;
			belegController = BelegController.CreateBelegControllerWeak();

            abortMessage = string.Empty;
		}

		/// <summary>
		/// Gibt die Liste der Artikel-IDs der ausgewählten Positionen zurück
		/// </summary>
		public List<int> ArtikelIdList
		{
			get
			{
				// Each ID appears once, in the order the checked positions are enumerated, and an
				// empty selection gives an empty list. BelegIdList, KundenIdList and LiefAnIdList
				// build their lists the same way.
				List<int> idList = new List<int>();
				foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
				{
					if (!idList.Contains(pos.ArtikelID))
					{
						idList.Add(pos.ArtikelID);
					}
				}
				return idList;
			}
		}

		/// <summary>
		/// Gibt die Liste der Beleg-IDs der ausgewählten Positionen zurück
		/// </summary>
		public List<int> BelegIdList
		{
			get
			{
				List<int> idList = new List<int>();
				foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
				{
					if (!idList.Contains(pos.BelegID))
					{
						idList.Add(pos.BelegID);
					}
				}
				return idList;
			}
		}

		/// <summary>
		/// NeueAuftragspositionEinfügen looks up its order in this list, so the order of any anchor
		/// position must be added here first. DatensatzsperrenAufheben calls LeaveEditmode on each
		/// entry, and the methods in this class only read the list.
		/// </summary>
		List<IBeleg> betroffeneBelege;
		/// <summary>
		/// Die momentane Auftragsliste
		/// </summary>
		public List<IBeleg> BetroffeneBelege
		{
			get
			{
				if (betroffeneBelege == null)
				{
					betroffeneBelege = new List<IBeleg>();
				}

				return betroffeneBelege;
			}
		}


		/// <summary>
		/// Gibt die Liste der enthaltenen Kunden-Ids zurück
		/// </summary>
		public List<int> KundenIdList
		{
			get
			{
				List<int> idList = new List<int>();
				// GetKundeFürÜberführung and ÜberprüfeKundenZahl use the count of distinct
				// customers built here.
				foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
				{
					if (!idList.Contains(pos.KundenID))
					{
						idList.Add(pos.KundenID);
					}
				}
				return idList;
			}
		}

		/// <summary>
		/// Gibt die Liste der enthaltenen Lieferanschriften-Ids zurück
		/// </summary>
		public List<int> LiefAnIdList
		{
			get
			{
				List<int> idList = new List<int>();
				foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
				{
					if (!idList.Contains(pos.LiefAnschrID))
					{
						idList.Add(pos.LiefAnschrID);
					}
				}
				return idList;
			}
		}

		/// <summary>
		/// Gibt die Liste der enthaltenen Lieferanschriften-IDs zum Vergleich der nicht übereinstimmenden IDs zurück
		/// </summary>
		public List<int> LiefAnIdListzumVergleich
		{
			get
			{
				// Returns distinct delivery addresses and treats two address IDs as one when
				// LieferanschriftenGleich finds the addresses match. Example: checked positions
				// with address IDs 7, 9 and 7, where address 9 equals address 7. The first 7 is
				// added. 9 is compared with 7, found equal and not added. The last 7 matches an ID
				// already in the list, so the result is [7].
				List<int> idList = new List<int>();
				bool containsKey = true; ;
				bool keyIsGood = true;
				foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
				{
					keyIsGood = true;
					foreach (int id in idList)
					{
						containsKey = false;
						Lieferanschrift laTemp = null;
						if (id != pos.LiefAnschrID)
						{
							// Both addresses are loaded from the database again for every single
							// comparison.
							Lieferanschrift laid = new Lieferanschrift(id);
							laTemp = new Lieferanschrift(pos.LiefAnschrID);
							if (laid.LieferanschriftenGleich(laTemp))
							{
								// Reading this property rewrites the position's LiefAnschrID to
								// the earlier matching ID. Later calls such as GetArtikelMenge and
								// VerkaufsbelegErzeugen then group the position under that
								// address.
								pos.LiefAnschrID = id;
								keyIsGood = false;
							}
						}
						else
						{
							keyIsGood = false;
						}
					}
					// containsKey is still true only while idList is empty, so it decides just the
					// first position. Each later position is added only if keyIsGood stayed true
					// through all comparisons.
					if (containsKey)
					{
						idList.Add(pos.LiefAnschrID);
					}
					else if (keyIsGood)
					{
						idList.Add(pos.LiefAnschrID);
					}
				}

				return idList;
			}
		}

		/// <summary>
		/// Gibt die Liste der enthaltenen Packplanzuordnungen zurück:  Schlüssel = ArtikelID, Value = Liste in der Packplanzuordnungen
		/// </summary>
		public Dictionary<int, List<PackplanZuordnung>> PackplanZuordnungen
		{
			get
			{
				// Rebuilt on every access. For each distinct article among the checked positions,
				// the article and its assignments are loaded from the database, so a caller that
				// needs several articles should read the property once.
				Dictionary<int, List<PackplanZuordnung>> dict = new Dictionary<int, List<PackplanZuordnung>>();
				foreach (int id in this.ArtikelIdList)
				{
					if (!dict.ContainsKey(id))
					{
						List<PackplanZuordnung> zList = PackplanZuordnung.Load(Artikel.Load(id));
						dict.Add(id, zList);
					}
				}
				return dict;
			}
		}


		Token token;
		public Token Token
		{
			get { return token; }
		}

		public Kunden Kunde
		{
			get { return kunde; }
		}


		public Artikel Artikel
		{
			get { return artikel; }
		}


		public ZephirDate DatumBis
		{
			get { return datumBis; }
		}


		public ZephirDate DatumVon
		{
			get { return datumVon; }
		}


		/// <summary>
		/// Gibt die Liste der enthaltenen Auftragspositionen zurück, Schlüssel = AuftragspositionsID, Value = Kommissionierlistenposition
		/// </summary>
		public Dictionary<int, KommissionierlistenPosition> Positionen
		{
			get
			{
				if (positionen == null)
				{
					positionen = new Dictionary<int, KommissionierlistenPosition>();
				}

				return positionen;
			}
		}


		/// <summary>
		/// Die aktuell verarbeitete Position
		/// </summary>
		public KommissionierlistenPosition AktPosition
		{
			get
			{
				return aktPosition;
			}
		}

		/// <summary>
		/// Gibt nur die ausgewählten (gecheckten) Kommissionierlistenpositionen zurück
		/// </summary>
		public Dictionary<int, KommissionierlistenPosition> CheckedPositions
		{
			get
			{
				// A new dictionary is built on each call, so adding to it or removing from it
				// leaves Positionen unchanged. The position objects are shared, though, so
				// changing their quantities through it does change the list. The key is
				// ArtikelpositionID, the same key Positionen uses.
				Dictionary<int, KommissionierlistenPosition> checkedList = new Dictionary<int, KommissionierlistenPosition>();
				foreach (KommissionierlistenPosition pos in this.Positionen.Values)
				{
					if (pos.IsChecked)
					{
						checkedList.Add(pos.ArtikelpositionID, pos);
					}
				}
				return checkedList;
			}
		}

		private WaWiEinrichtung einrichtung;

		/// <summary>
		/// Die WaWi - Einrichtung
		/// </summary>
		public WaWiEinrichtung Einrichtung
		{
			get
			{
				// Loaded on first use and reused after that for the lifetime of this list.
				if (this.einrichtung == null)
				{
					einrichtung = WaWiEinrichtung.GetEinrichtung();
				}

				return einrichtung;
			}
		}

		private string abortMessage;
		/// <summary>
		/// Die Meldung für die optionale Abbruchsmeldung bei Fehler des Belegabschlüsses.
		/// </summary>
		public string AbortMessage
		{
			// Collects the messages of every VerkaufsbelegErzeugen call that stopped on negative
			// stock, joined with '#'. After construction this class only appends to it, so a
			// caller that wants a fresh message sets it to empty itself.
			get { return abortMessage; }
			set { abortMessage = value; }
		}
		#endregion

		#region Methoden


		/// <summary>
		/// Liest alle offenen Auftragspositionen anhand der Filter aus
		/// </summary>
		/// <param name="Obj">Optionaler Fortschrittsdialog</param>
		public void Auslesen(object Obj)
		{
			// Any non-null argument that is not a TimeProgressDialog ends the call without reading
			// anything.
			TimeProgressDialog dlg = null;

			if (Obj != null)
			{
				dlg = Obj as TimeProgressDialog;
				if (dlg == null) return;

				dlg.SetDescription(Sprachtools.Translate("Auftragspositionen werden ausgelesen"));
			}

			Multithreading.InvokeIfRequired(dlg, new MethodInvoker(() =>
				{
					// The four parts are joined in this order. Each part after SELECT begins with
					// a space, and WhereErstellen always starts with ' WHERE', so no separators
					// are needed.
					string sqlSelect = SelectErstellen();

					string sqlFrom = FromErstellen();

					string sqlWhere = WhereErstellen();

					string sqlOrderBy = OrderByErstellen();

					string sql = sqlSelect + sqlFrom + sqlWhere + sqlOrderBy;

					try
					{
						//extra Anzahl der Datensätze
						int anzDs = int.Parse(dbConn.gettext("SELECT COUNT(bap.BestellungArtikelPositionenID) " + sqlFrom + sqlWhere));

						// The count above uses the same FROM and WHERE parts, so it matches the
						// number of rows this reader returns and sets the progress range.
						using (IDataReaderEx rd = dbConn.getResultReaderEx(sql))
						{
							ErstellePosition(rd, dlg, anzDs);
						}
						return;
					}
					catch (Exception ex)
					{
						// Every error, including one raised inside ErstellePosition, reaches the
						// caller as an ApplicationException whose text is the translated heading
						// followed by the inner message.
						throw new ApplicationException(Sprachtools.Translate("Fehler beim Auslesen der Auftragspositionen\n\n\r") + ex.Message);
					}
					finally
					{
						// The dialog is closed in every case, including after an abort or an
						// error.
						if (dlg != null)
						{
							dlg.CloseProgressDialog();
						}
					}
				}
			));
		}

		/// <summary>
		/// Überprüft, ob eine ausgewählte Position aus dem übergebenen Beleg stammt
		/// </summary>
		public Boolean BelegpositionChecked(int Belegid)
		{
			// Compares the order ID of the loaded article position, not the BelegID read from the
			// query.
			foreach (KommissionierlistenPosition kompos in this.CheckedPositions.Values)
			{
				if (kompos.Artikelposition.BelegID == Belegid)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Erweitert die Kommissionier-Liste um bestehende Auftragspositionen
		/// </summary>
		public decimal BestehendeAuftragspositionenEinfügen(List<int> Posidlist, decimal Differenz)
		{
			try
			{
				// Positions that are already in the list are skipped. When this runs from
				// MehrlieferungBestehendePositionenAnpassen, its earlier passes have already given
				// those positions their share. The loop stops as soon as nothing is left to
				// distribute and returns what remains.
				foreach (int posid in Posidlist)
				{
					if (Differenz == 0)
					{
						return Differenz;
					}
					string sql;
					//ist die Position noch nicht enthalten?
					if (!this.Positionen.ContainsKey(posid))
					{
						// No list filters apply here, so the position is read even if it falls
						// outside the customer, article or date filters.
						sql = SelectErstellen() + FromErstellen() + " WHERE BestellungArtikelPositionenID = " + posid.ToString();
						//auslesen
						using (IDataReaderEx RD = dbConn.getResultReaderEx(sql))
						{
							if (RD.Read())
							{
								//VDA-Code auslesen
								string vdacode = VdaCodeAuslesen(RD);
								// NeuePositionErstellen already stores the new position in
								// positionen, so it stays in the list even when only part of
								// Differenz, or none of it, reaches it.
								KommissionierlistenPosition kommpos = NeuePositionErstellen(RD, vdacode);

								if (kommpos == null)
								{
									// A row with a NULL key column produces no position and
									// receives no quantity.
									continue;
								}
								Differenz = MehrLieferungDifferenzAnpassen(posid, kommpos, Posidlist, Differenz);
							}
						}
					}
				}
				return Differenz;
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Fehler beim Auslesen der Auftragspositions-IDs:\r\n" + ex.Message);
			}
		}


		/// <summary>
		/// Hebt für alle im Auftragsstapel enthaltenen Belege die Datensatzsperre auf
		/// </summary>
		public void DatensatzsperrenAufheben()
		{
			// Calls LeaveEditmode on every order in BetroffeneBelege and keeps the list itself.
			foreach (IBeleg beleg in BetroffeneBelege)
			{
				beleg.LeaveEditmode();
			}
		}

		/// <summary>
		/// Erstellt die Kommissionierlistenpositionen aus dem übergebenen Reader
		/// </summary>
		private void ErstellePosition(IDataReaderEx RD, TimeProgressDialog Dlg, int Anzds)
		{
			Multithreading.InvokeIfRequired(Dlg, new MethodInvoker(() =>
			{
				try
				{
					// ct counts the rows read so far and drives the detail text, for example "3
					// von 120".
					int ct = 0;

					if (Dlg != null)
					{
						Dlg.SetRange(ct, Anzds);
						Dlg.Reset();
					}

					while (RD.Read())
					{
						// On abort the method returns quietly. Positions read before that stay in
						// positionen, and Auslesen still closes the dialog.
						if (Dlg != null && Dlg.IsAborting)
						{
							return;
						}

						// Daten erfassen

						//--VDA-Code auslesen
						string vdacode = VdaCodeAuslesen(RD);


						//neuen Satz erstellen
						NeuePositionErstellen(RD, vdacode);

						ct++;
						if (Dlg != null)
						{
							Dlg.Increment(1);
							Dlg.SetDetailDescription(Sprachtools.Translate("{0} von {1} Auftragspositionen gelesen", ct, Anzds));
						}

						// Processes pending window messages after each row, so the dialog stays
						// responsive and IsAborting can change between rows.
						Application.DoEvents();
					}
				}
				catch (Exception ex)
				{
					if (Dlg != null)
					{
						// Marks the dialog as aborting before the error is passed on with its
						// message only.
						Dlg.IsAborting = true;
					}
					throw new ApplicationException(ex.Message);
				}
			}
			));
		}


		private string FromErstellen()
		{
			// Inner joins drop order positions that lack a matching document, delivery address,
			// variant, base article or unit. Only the contact person is a LEFT JOIN, so a missing
			// contact gives a NULL Werk column.
			return " FROM bestellungartikelpositionen bap JOIN Einkaufbeleg b ON bap.BestellungID=b.BelegID JOIN bestellunglieferanschriften bla ON bap.LieferanschriftID = bla.BestellungLieferanschriftenID LEFT JOIN ansprechpartner ansp ON ansp.AnspID = bla.AnsprechpartnerID JOIN varianten va ON bap.ArtikelID = va.VariantenID JOIN basisartikel ba ON va.BasisArtikelID = ba.BasisArtikelID JOIN ppseinheit eh ON eh.EinheitID=ba.VkEinheitID";
		}

		private string SelectErstellen()
		{
			// The column aliases must match the names that NeuePositionErstellen and
			// VdaCodeAuslesen read. For Einheit, ELT picks the unit symbol, name or plural name
			// for modes 1 to 3. For any other mode ELT yields NULL and IFNULL falls back to the
			// symbol. Restbedarf is computed here but NeuePositionErstellen does not read it.
			return "SELECT bap.BestellungArtikelPositionenID AS ID, bap.BestellungID AS BelegID, bap.ArtikelID AS ArtikelID,bla.KundenID AS KundenID, bap.LieferanschriftID AS LieferanschriftID, bap.aArtikelNummer AS ArtikelNr, bap.aArtikelNummer2 AS SachNrBesteller, bap.aBez1 AS Bez1 , b.Kundennummer AS KundenNr, ansp.aVdaCode AS Werk, bap.dateLieferfrist AS Termin , bap.fpMenge AS Bedarf, bap.fpAbgerufeneMenge AS BereitsGeliefert, (bap.fpMenge-bap.fpAbgerufeneMenge) AS Restbedarf, IFNULL(ELT(ba.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS Einheit, b.BelegNummer AS AuftragsNr , b.BelegNummer2 AS Belegnummer2 ";
		}

		/// <summary>
		/// Gibt die Mengensumme des übergebenen Artikels in der KL zurück
		/// </summary>
		public decimal GetArtikelMenge(int ArtikelID, int LiefansID)
		{
			// Sums Liefermenge, not Bedarf, over the checked positions of the article, and gives 0
			// when nothing matches. Example: checked positions of 5 and 3 at address 7 and 4 at
			// address 8 give 8 for address 7.
			decimal menge = new decimal();

			foreach (KommissionierlistenPosition kompos in this.GetCheckedPositionsByArtikelID(ArtikelID))
			{
				if (kompos.LiefAnschrID == LiefansID)
				{
					menge += kompos.Liefermenge;
				}
			}
			return menge;
		}

		/// <summary>
		/// Gibt eine Liste der übergebenen Packplanzuordnungen zurück
		/// </summary>
		internal List<PackplanZuordnung> GetArtikelPackplanZuordnung(int ArtikelID)
		{
			// Returns null for an article that has no checked position. Each call rebuilds
			// PackplanZuordnungen for every checked article.
			List<PackplanZuordnung> list = null;
			PackplanZuordnungen.TryGetValue(ArtikelID, out list);

			return list;
		}

		/// <summary>
		/// Gibt den betroffenen Beleg mit der übergebenen Belegid zurück
		/// </summary>
		public IBeleg GetBetroffenenBeleg(int Belegid)
		{
			// Returns the first order with that ID, or null when it is not in BetroffeneBelege.
			foreach (IBeleg beleg in this.BetroffeneBelege)
			{
				if (beleg.ID == Belegid)
				{
					return beleg;
				}
			}
			return null;
		}


		/// <summary>
		/// Gibt eine Liste mit ausgewählten KommissionierlistenPosition mit der übergebenen Artikelnummer zurück
		/// </summary>
		public List<KommissionierlistenPosition> GetCheckedPositionsByArtikelID(int ArtikelID)
		{
			List<KommissionierlistenPosition> retList = new List<KommissionierlistenPosition>();

			foreach (KommissionierlistenPosition kpos in this.CheckedPositions.Values)
			{
				if (kpos.ArtikelID == ArtikelID)
				{
					retList.Add(kpos);
				}
			}
			return retList;
		}

		/// <summary>
		/// Gibt eine Liste mit ausgewählten KommissionierlistenPosition mit der übergebenen 
		/// Artikelnummer und Lieferanschrift-Id zurück
		/// </summary>
		public List<KommissionierlistenPosition> GetCheckedPositionsByArtikelLiefanschriftID(int ArtikelID, int LiefansID)
		{
			List<KommissionierlistenPosition> retList = new List<KommissionierlistenPosition>();

			foreach (KommissionierlistenPosition kpos in this.GetCheckedPositionsByArtikelID(ArtikelID))
			{
				if (kpos.LiefAnschrID == LiefansID)
				{
					retList.Add(kpos);
				}
			}
			return retList;
		}

		/// <summary>
		/// Gibt eine Liste mit ausgewählten KommissionierlistenPosition mit der übergebenen BesllungID zurück
		/// </summary>
		public List<KommissionierlistenPosition> GetCheckedPositionsByBelegID(int BelegID)
		{
			List<KommissionierlistenPosition> retList = new List<KommissionierlistenPosition>();

			foreach (KommissionierlistenPosition kpos in this.CheckedPositions.Values)
			{
				if (kpos.BelegID == BelegID)
				{
					retList.Add(kpos);
				}
			}
			return retList;
		}


		/// <summary>
		/// Gibt den einzigen Kunden der in der Kommissionierliste enthalten sein darf zurück
		/// </summary>
		public Kunden GetKundeFürÜberführung()
		{
			// Returns null both for an empty selection and for more than one customer. Otherwise
			// the single customer is loaded again by its ID.
			if (this.KundenIdList.Count != 1)
			{
				return null;
			}
			return new Kunden(this.KundenIdList[0]);
		}

		private decimal GetMaximaleÜberführungeMengeProLagerplatzByArtikel(decimal Überführungsmenge, Artikel Artikel, LagerPlatz LP)
		{
			decimal uebGesamt = new decimal();

			// A null article gives 0. For an article without stock keeping the requested quantity
			// comes back unchanged, so the comparison in PrüfeArtikelAufNegativenLagerbestand
			// always passes.
			if (Artikel == null) { return uebGesamt; }

			if (!Artikel.BasisArtikel.Bestandführung)
			{
				return Überführungsmenge;
			}

			uebGesamt = Lagerplanung.VerfügbarerLagerbestand(Artikel.ID, LP, null); // hier nicht beachten, wieviel schon in Grouped geladen ist

			return uebGesamt;
		}

		/// <summary>
		/// Gibt die Anzahl an Packplänen nach der übergebenen Artikelmenge der Liste und des
		/// Packplanzuordnung zurück. Es wird immer aufgerundet.
		/// </summary>
		public int GetPackplanAnzahl(decimal ArtikelmengeListe, decimal ArtikelmengePackplan)
		{
			// A plan quantity of 0 returns 0 instead of dividing by zero. Otherwise the result
			// rounds up: 25 pieces at 10 per plan give 2.5, so 3 plans, and 20 pieces give exactly
			// 2.
			if (ArtikelmengePackplan == 0)
			{
				return 0;
			}
			return Convert.ToInt32(Math.Ceiling(ArtikelmengeListe / ArtikelmengePackplan));
		}

		private Dictionary<LagerPlatz, decimal> GetÜberführungsMengenProLagerplatzByArtikelID(int ArtikelID)
		{
			Dictionary<LagerPlatz, decimal> uberfuring = new Dictionary<LagerPlatz, decimal>();

			// Articles without stock keeping give an empty dictionary, so the stock check has
			// nothing to compare and passes.
			if (!Artikel.Load(ArtikelID).BasisArtikel.Bestandführung)
			{
				return uberfuring;
			}

			foreach (KommissionierlistenPosition pos in this.GetCheckedPositionsByArtikelID(ArtikelID))
			{
				BasisArtikelPosition baspos = pos.Artikelposition;

				// Positions without a target storage place are left out. Quantities for the same
				// place are added up, so 4 and 6 for one place give 10.
				if (baspos.ZielLager != null)
				{
					if (!uberfuring.ContainsKey(baspos.ZielLager))
					{
						uberfuring.Add(baspos.ZielLager, pos.Liefermenge);
					}
					else
					{
						uberfuring[baspos.ZielLager] += pos.Liefermenge;
					}
				}
			}

			return uberfuring;
		}


		/// <summary>
		/// Erstellt einen Lieferschein für die ausgewählten Aufträge der übergebenen Lieferanschrift
		/// </summary>
		public bool LieferscheinErzeugen(int Liefansid, Kunden Kunde)
		{
			// The gross value of the address's positions is worked out before creation and passed
			// on to the credit limit test. False means a transfer would have made stock negative,
			// and the reason has been appended to AbortMessage. Other errors are thrown.
			decimal Zusatzwert = this.ZusatzwertBerechnen(Liefansid);

			if (VerkaufsbelegErzeugen(Liefansid, Kunde, Zusatzwert, BelegTyp.Lieferschein) == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gibt die Position der Kommissionierliste mit dem spätesten
		/// Liefertermin für die übergebenen Artikelnummer und Lieferanschrift zurück
		/// </summary>
		private KommissionierlistenPosition MaxLieferterminMitLiefermenge(int ArtikelID, int LiefanschrID)
		{
			KommissionierlistenPosition kommpos = null;

			foreach (KommissionierlistenPosition pos in this.GetCheckedPositionsByArtikelLiefanschriftID(ArtikelID, LiefanschrID))
			{
				// Example with checked positions A (day 1, quantity 0), B (day 5, quantity 2) and
				// C (day 3, quantity 4), in that order. A is taken first and B replaces it. C does
				// not replace B because it is earlier and B has a quantity, so B is returned. The
				// result is null only when no checked position matches.
				if (kommpos == null)
				{
					kommpos = pos;
				}
				else
				{
					// The first position is taken whatever its quantity. After that, a position
					// with a quantity above 0 replaces it when it has a later date or the current
					// one has no quantity.
					if ((pos.Termin > kommpos.Termin || kommpos.Liefermenge <= 0) && pos.Liefermenge > 0)
					{
						kommpos = pos;
					}
				}
			}
			return kommpos;
		}

		/// <summary>
		/// Passt die Mehrlieferung bestehender Auftragspositionen an
		/// </summary>
		public decimal MehrlieferungBestehendePositionenAnpassen(int ArtikelID, int LiefanID, decimal Mehrmenge)
		{
			//gibt es bereits Lieferungsmengen in der Kommissikiste, müssen diese berücksichtigt werden.
			decimal liefermenge = this.GetArtikelMenge(ArtikelID, LiefanID);

			//zu verteilen ist nur der Unterschied
			decimal Differenz = Mehrmenge - liefermenge;


			// Differenz is the new total minus the quantity already in the list for this article
			// and address, for example 30 − 20 = 10 to distribute. The query lists every open
			// order position for the article and address, earliest delivery date first, regardless
			// of the list's customer and date filters.
			string sql = "SELECT bap.BestellungArtikelPositionenID AS ID FROM bestellungartikelpositionen bap JOIN einkaufbeleg b ON bap.BestellungID = b.BelegID WHERE bap.ArtikelID=" + ArtikelID.ToString() + " AND bap.LieferanschriftID=" + LiefanID.ToString() + " AND " + this.WhereAufträgeMengenErstellen() + " ORDER BY dateLieferfrist ASC";

			try
			{
				// Three passes fill positions in that date order. The first covers checked
				// positions, the second any position in the list including unticked ones, and the
				// third positions not yet in the list, which are loaded. Each pass stops once
				// Differenz reaches 0, and whatever is left after the last pass goes back to the
				// caller.
				List<int> posidlist = new List<int>();
				using (IDataReaderEx rd = dbConn.getResultReaderEx(sql))
				{
					while (rd.Read())
					{
						if (!rd.IsDBNull("ID"))
						{
							posidlist.Add(rd.GetInt32("ID"));
						}
					}
				}

				//Differenzliste auf ausgewählte Liste anwenden
				Differenz = this.PositionsMehrlieferungAnpassen(posidlist, this.CheckedPositions, Differenz);
				if (Differenz == 0)
				{
					return Differenz;
				}

				//Differenzliste auf gesamte Liste anwenden
				Differenz = this.PositionsMehrlieferungAnpassen(posidlist, this.Positionen, Differenz);
				if (Differenz == 0)
				{
					return Differenz;
				}

				Differenz = this.BestehendeAuftragspositionenEinfügen(posidlist, Differenz);

				if (Differenz == 0)
				{
					return Differenz;
				}

				return Differenz;
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Fehler beim Auslesen der Auftragspositions-IDs:\r\n"+ex.Message);
			}
		}

		/// <summary>
		/// Passt die Liefermenge der wiedergegebenen Position an die Differenz aus den Eingaben an
		/// </summary>
		/// <param name="ID">Auftragspositions-ID</param>
		/// <param name="Pos">Position</param>
		/// <param name="Posidlist">Liste mit Artikelpositions-IDs</param>
		/// <param name="Differenz">Menge der übriggebliebenen Restmenge</param>
		private decimal MehrLieferungDifferenzAnpassen(int ID, KommissionierlistenPosition Pos, List<int> Posidlist, decimal Differenz)
		{
			// diff is how much the position can still take: Restbedarf minus its current
			// Liefermenge. Example: Restbedarf 10 and Liefermenge 4 give diff 6. With Differenz 8
			// the position gets 6 more and 2 is returned; with Differenz 5 it gets 5 and 0 is
			// returned.
			decimal diff = Pos.Restbedarf - Pos.Liefermenge;
			//ist etwas zu addieren?
			if (diff == 0)
			{
				return Differenz;
			}

			if (diff < Differenz)
			{
				Pos.Liefermenge += diff;
				Differenz -= diff;
			}
			else if (diff == Differenz)
			{
				Pos.Liefermenge += diff;
				Differenz = 0;
			}
			else if (diff > Differenz)
			{
				Pos.Liefermenge += Differenz;
				Differenz = 0;
			}

			return Differenz;
		}

		/// <summary>
		/// Passt die Mindermengen an
		/// </summary>
		public void MinderlieferungAnpassen(int ArtikelID, int LiefanschrID, decimal Mindermenge)
		{
			// Mindermenge acts as the new total for the article and address, and liefermenge is
			// how much has to come off. Example: with 10 in the list and Mindermenge 4, 6 must
			// come off the position that MaxLieferterminMitLiefermenge picks.
			decimal liefermenge = this.GetArtikelMenge(ArtikelID, LiefanschrID) - Mindermenge;

			KommissionierlistenPosition kompos = this.MaxLieferterminMitLiefermenge(ArtikelID, LiefanschrID);
			if (kompos == null)
			{
				return;
			}

			// If that position holds enough, it is reduced and the method ends; a position holding
			// 8 becomes 2.
			if (kompos.Liefermenge >= liefermenge)
			{
				kompos.Liefermenge -= liefermenge;
			}
			else
			{
				liefermenge -= kompos.Liefermenge;
				kompos.Liefermenge = 0;
				// Otherwise the position is emptied and the method calls itself. The call works
				// out the amount from the new, lower total and picks the next position. With 3 in
				// the first position, that position becomes 0, the total drops to 7, and 3 more
				// come off the next one.
				this.MinderlieferungAnpassen(ArtikelID, LiefanschrID, Mindermenge);
			}
		}

		/// <summary>
		/// Adds Menge as a new position to the order of the latest checked position with a quantity
		/// for this article and address, copying that position's data. Returns false and sets
		/// Message when there is no such position or an ApplicationException occurs; other
		/// exception types propagate.
		/// </summary>
		public bool NeueAuftragspositionEinfügen(int ArtikelID, int LiefanschrID, decimal Menge, ref string Message)
		{
			Message = string.Empty;

			KommissionierlistenPosition kommpos = this.MaxLieferterminMitLiefermenge(ArtikelID, LiefanschrID);

			if (kommpos == null)
			{
				Message = Sprachtools.Translate("Für den Artikel {0} und die Lieferanschrift {1} konnte in der Kommissionierliste keine Auftragsposition mit passenden Liefertermin gefunden werden.", ArtikelID, LiefanschrID);
				return false;
			}

			try
			{
				// The order must be in BetroffeneBelege, because GetBetroffenenBeleg returns null
				// otherwise.
				IBeleg beleg = this.GetBetroffenenBeleg(kommpos.BelegID);

				Artikel art = Artikel.Load(ArtikelID);

				BasisArtikelPosition bapos = kommpos.Artikelposition;

				BasisArtikelPosition newpos = new BasisArtikelPosition(beleg, bapos, Menge, Preisbasis.Automatisch);

				//In Datenbank schreiben, für Berechnungen im Lieferschein
				beleg.Positionen.Add(newpos);

				try
				{
					// Saving the position, booking stock planning, renumbering and saving the
					// order form one transaction, so a failure in any of these steps rolls back
					// all of their database writes.
					this.dbConn.BeginTransaction();
					newpos.Save();
					newpos.Lagerplanung_buchen(true);

					beleg.PositionenNeuNummerieren(PosNummerierungsOptionen.Artikelweise);
					beleg.Save();

					dbConn.Commit();
				}
				catch (ApplicationException ex)
				{
					dbConn.Rollback();
					Message = ex.Message;
					return false;
				}

				// The list entry is made only after the commit. It is copied from the anchor
				// position and then gets the new ID, a Bedarf equal to Menge, nothing delivered
				// yet, and the full Menge for delivery.
				KommissionierlistenPosition neupos = new KommissionierlistenPosition(kommpos);
                neupos.Kommissionierliste = this;
				neupos.ArtikelpositionID = newpos.ID;
				neupos.Bedarf = Menge;
				neupos.Bereitsgeliefert = 0;
				neupos.Liefermenge = Menge;

				Positionen.Add(neupos.ArtikelpositionID, neupos);
			}
			catch (ApplicationException ex)
			{
				Message = ex.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Erstellt Neue Position und gibt diese zurück
		/// </summary>
		private KommissionierlistenPosition NeuePositionErstellen(IDataReaderEx RD, string Vdacode)
		{
			// Returns null and adds nothing when the reader is null or any key column is NULL.
			// Otherwise the position is stored in positionen under its order position ID.
			// Dictionary.Add throws if that ID is already present, so reading the same rows into
			// one list a second time fails.
			if (RD == null)
			{
				return null;
			}

			KommissionierlistenPosition pos = new KommissionierlistenPosition();

			if (RD.IsDBNull("ID") || RD.IsDBNull("ArtikelID") || RD.IsDBNull("BelegID") || RD.IsDBNull("KundenID") || RD.IsDBNull("LieferanschriftID"))
			{
				return null;
			}

			pos.Kommissionierliste = this;
			pos.BelegID = RD.GetInt32("BelegID");
			pos.ArtikelID = RD.GetInt32("ArtikelID");
			pos.ArtikelNr = RD.GetNullsafeString("ArtikelNr");
			pos.KundenID = RD.GetInt32("KundenID");
			pos.LiefAnschrID = RD.GetInt32("LieferanschriftID");
			pos.SachNrBesteller = RD.GetNullsafeString("SachNrBesteller");
			pos.ArtikelBezeichnung = RD.GetNullsafeString("Bez1");
			pos.KundenNr = RD.GetNullsafeInt("KundenNr");
			pos.Werk = Vdacode;
			pos.Termin = (ZephirDate)RD.GetDateTime("Termin");
			pos.Bedarf = RD.GetDecimal("Bedarf");
			pos.Bereitsgeliefert = RD.GetDecimal("BereitsGeliefert");
			// The raw Einheit text is passed to ZJson together with the current user's ISO 639-2/B
			// language code.
			pos.Einheit = new ZJson(User.Current.ISO639_2B, RD.GetNullsafeString("Einheit")).GetString();
			pos.AuftragsNr = RD.GetNullsafeString("AuftragsNr");
			pos.BelegNr2 = RD.GetNullsafeString("Belegnummer2");
			pos.ArtikelpositionID = RD.GetInt32("ID");

			positionen.Add(pos.ArtikelpositionID, pos);

			return pos;
		}

		private string OrderByErstellen()
		{
			// Rows arrive sorted by article number, then order number, then delivery date, which
			// is also the order in which positions go into positionen.
			return " ORDER BY ArtikelNr, AuftragsNr, Termin";
		}

		/// <summary>
		/// Passt die Mehrmenge der durch übergebene Liste angegebenen KommissionierlistenPosition an
		/// </summary>
		private decimal PositionsMehrlieferungAnpassen(List<int> Posidlist, Dictionary<int, KommissionierlistenPosition> Liste, decimal Differenz)
		{
			//für jede Auftragsposition auf der Liste
			foreach (int posid in Posidlist)
			{
				// Walks Posidlist in its date order and passes each ID found in Liste to
				// MehrLieferungDifferenzAnpassen. IDs that are not in Liste are skipped, and the
				// loop ends once Differenz is 0.
				if (Differenz == 0)
				{
					return Differenz;
				}

				KommissionierlistenPosition kommpos;

				//über alle KommissionierlistenPositionen:
				if (Liste.ContainsKey(posid))
				{
					//alte auslesen
					kommpos = null;
					Liste.TryGetValue(posid, out kommpos);

					if (kommpos == null)
					{
						Posidlist.Remove(posid);
						continue;
					}

					Differenz = this.MehrLieferungDifferenzAnpassen(posid, kommpos, Posidlist, Differenz);
				}
			}
			return Differenz;
		}

		public bool PrüfeArtikelAufNegativenLagerbestand(Artikel Artikel, ref string Message)
		{
			// For each target storage place, the quantity to be moved there is compared with the
			// stock available there. Message is reset and then gets one block per problem. Each
			// block ends with '#' and a title, and blocks are joined with '#'.
			Dictionary<LagerPlatz, decimal> MaxUeberfuehrung = this.GetÜberführungsMengenProLagerplatzByArtikelID(Artikel.ID);

			Message = "";
			foreach (LagerPlatz lp in MaxUeberfuehrung.Keys)
			{
				decimal uebSoll_menge;//Die zu überführende Menge nach Sollbestand
				uebSoll_menge = 0;
				MaxUeberfuehrung.TryGetValue(lp, out uebSoll_menge);

				decimal uebGesamt = this.GetMaximaleÜberführungeMengeProLagerplatzByArtikel(uebSoll_menge, Artikel, lp);

				if (uebGesamt < uebSoll_menge)
				{
					// When only the warning is set, the text is added and the check goes on. The
					// method still returns true, so callers must also check Message.
					if (Artikel.BasisArtikel.Negativbestandwarnung)
					{
						if (Message != string.Empty)
						{
							Message = Message + "#";
						}

						Message = Message + Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0} im Lagerplatz {1}\r\nSollmenge: {2}\r\nMax. Liefermenge: {3}#", Artikel.Bezeichnung + " (" + Artikel.Artikelnummer + ")", lp.FullName + " (Nr. " + lp.Nummer.ToString() + ")", Format.Menge(uebSoll_menge), Format.Menge(uebGesamt));

						Message = Message + Sprachtools.Translate("Warnung: Negativer Lagerbestand");
					}

					// When negative stock is not allowed, the first such place ends the check with
					// false. If the warning is also set, both blocks are added for that place.
					if (!Artikel.BasisArtikel.NegativbestandZulassen)
					{
						if (Message != string.Empty)
						{
							Message = Message + "#";
						}

						Message = Message + Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0} im Lagerplatz {1}\r\nSollmenge: {2}\r\nMax. Liefermenge: {3}#", Artikel.Bezeichnung + " (" + Artikel.Artikelnummer + ")", lp.FullName + " (Nr. " + lp.Nummer.ToString() + ")", Format.Menge(uebSoll_menge), Format.Menge(uebGesamt));

						Message = Message + Sprachtools.Translate("Sperre: Negativer Lagerbestand");
						return false;
					}
				}
			}

			return true;
		}

		public bool RüstscheinErzeugen(int Liefansid, Kunden Kunde, List<VerkaufsBeleg> Verkaufsbeleglist)
		{
			// Works like LieferscheinErzeugen but creates a Rüstschein. The new document is
			// appended to Verkaufsbeleglist only on success, and the list stays unchanged on
			// failure.
			decimal Zusatzwert = this.ZusatzwertBerechnen(Liefansid);
			VerkaufsBeleg neubeleg = VerkaufsbelegErzeugen(Liefansid, Kunde, Zusatzwert, BelegTyp.Rüstschein);
			if (neubeleg == null)
			{
				return false;
			}
			Verkaufsbeleglist.Add(neubeleg);
			return true;
		}

		/// <summary>
		/// Überführt einen Rüstschein mit Folgeposition in einen Lieferschein
		/// </summary>
		public bool RüstscheinInLieferscheinÜberführen(VerkaufsBeleg RS)
		{
			Belegüberführung bu = new Belegüberführung();
			// The global Artikel.CacheDataFromDB flag is switched on for the transfer. The finally
			// block restores its earlier value, also when the transfer throws.
			bool orig = Artikel.CacheDataFromDB;
			try
			{
				Artikel.CacheDataFromDB = true;
				bool nurabgeschlossenibeleg = this.Einrichtung.NurAbgeschlosseneBelegeÜberführbar;

				BelegBase lieferschein = bu.Komplettüberführung(null, RS, BelegTyp.Lieferschein, nurabgeschlossenibeleg, false, this.belegController, this.token);

				// Both documents leave edit mode only when the transfer succeeds.
				RS.LeaveEditmode();
				lieferschein.LeaveEditmode();
				return true;
			}
			//bei Fehlverhalten bricht diese Funktion ab, Ausgabe der Lagerbestandsmeldung
			catch (ApplicationException ex)
			{
				throw new ApplicationException(ex.Message);
			}
			finally
			{
				Artikel.CacheDataFromDB = orig;
			}
		}

		/// <summary>
		/// Überprüft, ob Komplettlieferung verlangt wird
		/// </summary>
		public bool ÜberprüfeKomplettlieferung(IBeleg Beleg)
		{
			if (Beleg == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
			}

			// True means a partial delivery is allowed, and an order that demands complete
			// delivery gives false.
			if (Beleg != null && Beleg.KomplettLieferung)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Überprüft, ob die Liste höchstens einen Kunden enthält
		/// </summary>
		public bool ÜberprüfeKundenZahl()
		{
			// True for zero or one customer; GetKundeFürÜberführung needs exactly one.
			if (this.KundenIdList.Count > 1)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Überprüft, ob eine Liefersperre besteht
		/// </summary>
		public bool ÜberprüfeLiefersperre(IBeleg Beleg)
		{
			if (Beleg == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
			}

			// Cash payment overrides the partner's delivery block.
			if (!Beleg.Barzahlung && Beleg.Geschäftspartner.Liefersperre)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Überprüft, ob nur ARtikel auf abgeschlossene Belege überführt werden dürfen und der Beleg nicht abgeschlossen ist
		/// </summary>
		public bool ÜberprüfeNurAbgeschlosseneÜberführbar(IBeleg Beleg)
		{
			if (Beleg == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
			}

			if (this.Einrichtung.NurAbgeschlosseneBelegeÜberführbar)
			{
				//zus. Überprüfung des Belegtyps, da unter Umständen eine Abschlagsrechnung zwischen Auftrag und Lieferschein existiert und
				//der Auftrag nicht abgeschlossen sein muss, um von einem Lieferschein auf eine Folgerechnung kommen zu können
				if (!Beleg.Abgeschlossen && !(Beleg.BelegTyp.IsHauptbeleg() && BelegTyp.Lieferschein.IsHauptbeleg()))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Überprüft, ob Rechnungen unbezahlt existieren
		/// </summary>
		public string ÜberprüfeUnbezahlteRechnungen(IBeleg Beleg)
		{
			if (Beleg == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
			}

			string str = string.Empty;
			bool unPos = false;
			bool anGen = false;

			// First checks the orders behind predecessor positions. The query finds a
			// Proformarechnung linked through an order position of that order and reads its paid
			// flag, where 0 means unpaid. The first unpaid one ends the loop.
			foreach (IPosition pos in Beleg.Positionen)
			{
				if (pos is IArtikelPosition)
				{
					IArtikelPosition posart = (IArtikelPosition)pos;
					if (posart.VorgängerPosition != null)
					{
						// The two values fill the '?' placeholders in order: document type first,
						// then order ID.
						string unpaid = dbConn.gettext("select bBezahlt from einkaufbeleg b,EinkaufArtikelPositionen p,BestellungArtikelPositionen bap where p.BelegID=b.BelegID and b.BelegTyp=? and bap.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID and bap.BestellungID=?", new Parameter("BelegTyp", BelegTyp.Proformarechnung), new Parameter("BelegID", posart.VorgängerPosition.BelegID));
						if (unpaid != null && int.Parse(unpaid) == 0)
						{
							anGen = true;
							//hierdurch wird die Schleife beendet
							break;
						}
					}
				}
			}

			// The same query then runs for this order itself. A null result is not treated as
			// unpaid.
			string unpaid2 = dbConn.gettext("select bBezahlt from einkaufbeleg b,EinkaufArtikelPositionen p,BestellungArtikelPositionen bap where p.BelegID=b.BelegID and b.BelegTyp=? and bap.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID and bap.BestellungID=?", new Parameter("BelegTyp", BelegTyp.Proformarechnung), new Parameter("BelegID", Beleg.ID));
			if (unpaid2 != null && int.Parse(unpaid2) == 0)
			{
				unPos = true;
			}

			// An unpaid Proformarechnung of this order is reported ahead of one found through a
			// predecessor. Either way the result has the form 'text#title', and an empty string
			// means none was found.
			if (unPos)
			{
				if (str != string.Empty)
				{
					str = str + "#";
				}

				str = Sprachtools.Translate("Zu diesem Auftrag ({0}) existiert eine unbezahlte Proformarechnung. Lieferschein kann nicht erstellt werden.#", Beleg.BelegNummer);
				str = str + Sprachtools.Translate("Unbezahlte Proformarechnung");

				return str;
			}

			if (anGen)
			{
				if (str != string.Empty)
				{
					str = str + "#";
				}
				str = Sprachtools.Translate("Es existiert für diesen Auftrag ({0}) eine unbezahlte Proformarechnung, die von einem Abrufauftrag erzeugt wurde. Lieferschein kann nicht erstellt werden.#", Beleg.BelegNummer);
				str = str + Sprachtools.Translate("Unbezahlte Proformarechnung");
				return str;
			}

			return string.Empty;
		}

		private string VdaCodeAuslesen(IDataReaderEx RD)
		{
			if (RD == null)
			{
				return null;
			}

			// Werk is the contact person's aVdaCode, with surrounding spaces removed.
			return RD.GetNullsafeString("Werk").Trim();
		}

		/// <summary>
		/// Erstellt einen Verkaufsbeleg anhand der übergebenen Parameter
		/// </summary>
		private VerkaufsBeleg VerkaufsbelegErzeugen(int Liefansid, Kunden Kunde, decimal Zusatzwert, BelegTyp Typ)
		{
			// The whole document creation, including the credit limit test and all position
			// transfers, runs inside one transaction on dbConn.
			dbConn.BeginTransaction();
			VerkaufsBeleg vk = null;
			// Holds each transferred position's old quantity, so both failure paths can put the
			// quantities back before rolling back.
			Dictionary<KommissionierlistenPosition, decimal> liefermengen = new Dictionary<KommissionierlistenPosition, decimal>();
			try
			{
				vk = new VerkaufsBeleg(Typ);
				vk.QueryEditmode();
				vk.Bearbeiter = User.Current;

				//Prüfung des Kundenkreditlimits
				Belege.KreditlimitTest(vk, Kunde, Zusatzwert, false);

				// The credit limit test just above uses Zusatzwert, the gross value about to be
				// added. An exception from it reaches the outer catch, which rolls back and
				// rethrows.
				vk.Geschäftspartner = Kunde;
				vk.Ansprechpartner = Belege.AnspVorauswahl(vk.BelegTyp, Kunde, true);
				vk.Steuerschlüssel[0] = Steuerschlüssel.GetStandardSchlüsselVK(vk.Bearbeiter);

				vk.FälligkeitsDatumBerechnen();

				// Every checked position becomes aktPosition, but only those for Liefansid are
				// transferred, each with its current Liefermenge.
				foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
				{
					this.aktPosition = pos;
					BasisArtikelPosition baspos = pos.Artikelposition;
					if (pos.LiefAnschrID == Liefansid)
					{
						try
						{
							vk.ArtikelPositionsÜberführung(baspos, pos.Liefermenge);
							// The transferred quantity is cleared right away, so a later run for the
							// same position does not transfer it again; a rollback restores it.
							liefermengen[pos] = pos.Liefermenge;
							pos.Liefermenge = 0;
						}
						catch (LagerbestandWirdNegativException)
						{
							// Negative stock stops the whole document. The message is appended to
							// AbortMessage, quantities are restored, the transaction is rolled
							// back and null is returned.
							if (this.AbortMessage != string.Empty)
							{
								this.AbortMessage += "#";
							}
							this.AbortMessage += Sprachtools.Translate("Der Lagerbestand des Artikels '{0}' ({1}) darf nicht unter Null gehen.", baspos.Artikel.Bezeichnung, baspos.Artikel.Artikelnummer);
							this.AbortMessage += Sprachtools.Translate("Lagerbestand droht negativ zu werden.");
							foreach (KeyValuePair<KommissionierlistenPosition, decimal> eintrag in liefermengen)
								eintrag.Key.Liefermenge = eintrag.Value;
							dbConn.Rollback();
							return null;
						}
					}
				}

				vk.Save();
				vk.LeaveEditmode();

				dbConn.Commit();
			}
			catch (Exception)
			{
				// Any other error restores the quantities, rolls back and is rethrown unchanged.
				foreach (KeyValuePair<KommissionierlistenPosition, decimal> eintrag in liefermengen)
					eintrag.Key.Liefermenge = eintrag.Value;
				dbConn.Rollback();
				throw;
			}

			// KomplettPrüfung runs on each main document only after the commit, outside the
			// transaction.
			foreach (IBeleg bel in vk.HauptBelege.Belege)
			{
				bel.KomplettPrüfung();
			}

			return vk;
		}

		/// <summary>
		/// Erstellt für den Where-Block die Eingaben für Auftragsmengenvergleich
		/// </summary>
		private string WhereAufträgeMengenErstellen()
		{
			//prüfen, ob die Menge schon abgerufen oder in einer Rechnung enthalten ist
			return " b.BelegTyp = " + (-2147483646).ToString() + " AND " + "bap.fpAbgerufeneMenge < bap.fpMenge AND bap.fpinRechnung < bap.fpMenge ";
		}

		private string WhereErstellen()
		{
			// Each non-null filter adds one condition, with WHERE before the first and AND before
			// later ones, and the date range includes both ends. Example: with only customer ID 5
			// set, the result is ' WHERE b.GeschaeftspartnerID = 5 AND b.bGebucht=0 AND …'.
			string sqlWhere = string.Empty;

			if (this.kunde != null)
			{
				if (string.IsNullOrEmpty(sqlWhere))
				{
					sqlWhere = " WHERE b.GeschaeftspartnerID = " + this.kunde.ID.ToString();
				}
				else
				{
					sqlWhere = sqlWhere + " AND b.GeschaeftspartnerID = " + this.kunde.ID.ToString();
				}
			}

			if (this.artikel != null)
			{
				if (string.IsNullOrEmpty(sqlWhere))
				{
					sqlWhere = " WHERE bap.ArtikelID = " + this.artikel.ID.ToString();
				}
				else
				{
					sqlWhere = sqlWhere + " AND bap.ArtikelID = " + this.artikel.ID.ToString();
				}
			}


			if (this.datumVon != null)
			{
				if (string.IsNullOrEmpty(sqlWhere))
				{
					sqlWhere = " WHERE bap.dateLieferfrist >= " + DbTools.DateToDBValue((object)this.datumVon);
				}
				else
				{
					sqlWhere = sqlWhere + " AND bap.dateLieferfrist >= " + DbTools.DateToDBValue((object)this.datumVon);
				}
			}

			if (this.datumBis != null)
			{
				if (string.IsNullOrEmpty(sqlWhere))
				{
					sqlWhere = " WHERE bap.dateLieferfrist <=" + DbTools.DateToDBValue((object)this.datumBis);
				}
				else
				{
					sqlWhere = sqlWhere + " AND bap.dateLieferfrist <=" + DbTools.DateToDBValue((object)this.datumBis);
				}
			}

			// These fixed conditions are always added, so the result always starts with ' WHERE'.
			// They require unbooked, unarchived documents and articles with a quantity still open.
			if (string.IsNullOrEmpty(sqlWhere))
			{
				sqlWhere = " WHERE b.bGebucht=0 AND b.bArchiv=0 AND ba.bArchiv=0 AND " + this.WhereAufträgeMengenErstellen();
			}
			else
			{
				sqlWhere = sqlWhere + " AND b.bGebucht=0 AND b.bArchiv=0 AND ba.bArchiv=0 AND " + this.WhereAufträgeMengenErstellen();
			}
			return sqlWhere;
		}

		private decimal ZusatzwertBerechnen(int Liefansid)
		{
			//Lieferwert erstellen (dafür alle Positionen durchgehen)
			//diese enthalten die angepassten Mengen
			decimal zusatzwert = new decimal();
			// Adds GesamtPreisBrutto for each checked position at the address whose article
			// position has no follow-up position. The sum is the extra amount passed to the credit
			// limit test.
			foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
			{
				BasisArtikelPosition artPos = pos.Artikelposition;

				//Prüfen, ob Positionen exisitert und welche nicht ausgeblendet sind
				if (pos.LiefAnschrID == Liefansid && !artPos.HatFolgeposition)
				{
					zusatzwert += artPos.GesamtPreisBrutto;
				}
			}
			return zusatzwert;
		}

		#endregion
	}
}
