/*
 * Builds a picking list from open customer order positions and turns the positions a user checks
 * into sales documents. Auslesen joins the SQL pieces from SelectErstellen, FromErstellen,
 * WhereErstellen and OrderByErstellen, filtered by the optional customer, article and
 * delivery-date range given to the constructor, and NeuePositionErstellen stores each row in
 * Positionen keyed by its order position ID. Every ID list, total and lookup is then derived from
 * CheckedPositions, which keeps the positions whose IsChecked is set. The over- and under-delivery
 * methods move Liefermenge between positions of one article and delivery address.
 * VerkaufsbelegErzeugen writes the checked positions of one address into a delivery note or
 * picking slip inside a transaction, and Belegcontroller must be set before this.
 */
namespace WaWi.Belege.Kommissionierlisten
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
	#region Using directives

	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using DatabaseLibrary.JSON;
	using Stammdaten;
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using WaWi.Artikel;
	using WaWi.Artikel.Artikelstamm;
	using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
	using WaWi.Artikel.Lagerverwaltung;
	using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
	using WaWi.Belege;
	using WaWi.Belege.Allgemein;
	using WaWi.Belege.Base;
	using WaWi.Belege.BaseGUI;
	using WaWi.Belege.Interfaces;
	using WaWi.Belege.Verkauf;
	using WaWi.Belege.WaWiEinrichtung;
	using WaWi.Geschäftspartner;
	using WaWi.JALRONO;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Belege;
	using WindowsControlLibrary.Base.Helper;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Misc;
	using WindowsControlLibrary.SpecialControls.ProgressDialoge;

	#endregion

	/// <summary>
	/// Holds the filter values, the loaded positions and the documents touched while a picking list
	/// is processed; the filter fields only shape the query, while Positionen holds the working
	/// data that the other members read and change.
	/// </summary>
	public class Kommissionierliste
	{
		/// <summary>
		/// Optional filters; a null value leaves that condition out of the WHERE clause built by
		/// WhereErstellen.
		/// </summary>
		private Kunden kunde;
		private Artikel artikel;
		private ZephirDate datumBis;
		private ZephirDate datumVon;
		/// <summary>
		/// All positions read from the database or added later, keyed by ArtikelpositionID; checked
		/// and unchecked positions live here together.
		/// </summary>
		private Dictionary<int, KommissionierlistenPosition> positionen;
		/// <summary>
		/// Set to each checked position in turn while VerkaufsbelegErzeugen transfers positions, so
		/// after a failed transfer it still refers to the position that was being handled.
		/// </summary>
		private KommissionierlistenPosition aktPosition;
		private WaWiEinrichtung einrichtung;
		private User user;
		/// <summary>
		/// Connection taken from the current user at construction; every query and transaction in
		/// this class goes through it.
		/// </summary>
		private DB_Connection dbConn;
		/// <summary>
		/// Documents collected during processing; DatensatzsperrenAufheben releases their locks and
		/// GetBetroffenenBeleg searches them.
		/// </summary>
		private List<IBeleg> betroffeneBelege;
		/// <summary>
		/// Used by VerkaufsbelegErzeugen to create the new document and handed to the document
		/// transfer; it must be assigned before either runs.
		/// </summary>
		private BelegController belegcontroller;

		private Token token;
		private string abortMessage;

		/// <summary>
		/// Captures the filters and the current user's connection; no database access happens here,
		/// and positions are only filled by a later Auslesen.
		/// </summary>
		public Kommissionierliste(Kunden Kunde, Artikel Artikel, ZephirDate DatumVon, ZephirDate DatumBis, Token Token)
		{
			this.kunde				= Kunde;
			this.artikel			= Artikel;
			this.datumVon			= DatumVon;
			this.datumBis			= DatumBis;
			this.positionen			= new Dictionary<int, KommissionierlistenPosition>();
			this.user				= User.Current;
			this.dbConn				= User.Current.Datenbankverbindung;
			this.token				= Token;
			this.abortMessage		= string.Empty;
		}

		/// <summary>
		/// Needs to be set before LieferscheinErzeugen, RüstscheinErzeugen or
		/// RüstscheinInLieferscheinÜberführen are called, because those calls go through this
		/// controller.
		/// </summary>
		public BelegController Belegcontroller { get { return belegcontroller; } set { belegcontroller = value; } }

		/// <summary>
		/// Liefert eine Liste der beteiligten Artikel-IDs.
		/// </summary>
		public List<int> ArtikelIdList
		{
			get
			{
				// Collects each article ID once, in the order the checked positions first show it;
				// the list is rebuilt on every access.
				List<int>												artliste = new List<int>();
				foreach (KommissionierlistenPosition pos in CheckedPositions.Values)
				{
					if (!artliste.Contains(pos.ArtikelID))
					{
						artliste.Add(pos.ArtikelID);
					}
				}

				return artliste;
			}
		}

		/// <summary>
		/// Liefert eine Liste der beteiligten Beleg-IDs.
		/// </summary>
		public List<int> BelegIdList
		{
			get
			{
				// Same first-seen, no-duplicates collection as ArtikelIdList, here over the order
				// document IDs.
				List<int>												belegliste = new List<int>();
				foreach (KommissionierlistenPosition pos in CheckedPositions.Values)
				{
					if (!belegliste.Contains(pos.BelegID))
					{
						belegliste.Add(pos.BelegID);
					}
				}

				return belegliste;
			}
		}

		/// <summary>
		/// Liste aller veränderten Belege.
		/// </summary>
		public List<IBeleg> BetroffeneBelege
		{
			get
			{
				// Created on first access so callers can add to it without checking for null.
				if (betroffeneBelege == null)
				{
					this.betroffeneBelege	= new List<IBeleg>();
				}

				return betroffeneBelege;
			}
		}

		/// <summary>
		/// Liefert eine Liste aller beteiligten Kunden.
		/// </summary>
		public List<int> KundenIdList
		{
			get
			{
				// Distinct customer IDs of the checked positions; GetKundeFürÜberführung and
				// ÜberprüfeKundenZahl rely on its count.
				List<int>												kundenliste = new List<int>();
				foreach (KommissionierlistenPosition pos in CheckedPositions.Values)
				{
					if (!kundenliste.Contains(pos.KundenID))
					{
						kundenliste.Add(pos.KundenID);
					}
				}

				return kundenliste;
			}
		}

		/// <summary>
		/// Liefert eine Liste aller beteiligten Lieferanschriften.
		/// </summary>
		public List<int> LiefAnIdList
		{
			get
			{
				// Distinct delivery address IDs exactly as stored on the checked positions,
				// without comparing address contents.
				List<int>												anschrlist = new List<int>();
				foreach (KommissionierlistenPosition pos in CheckedPositions.Values)
				{
					if (!anschrlist.Contains(pos.LiefAnschrID))
					{
						anschrlist.Add(pos.LiefAnschrID);
					}
				}

				return anschrlist;
			}
		}

		/// <summary>
		/// Liefert eine Liste der Lieferanschriften-IDs, die miteinander verglichen wurden.
		/// </summary>
		public List<int> LiefAnIdListzumVergleich
		{
			get
			{
				// Merges delivery addresses whose contents are equal, and it changes the positions
				// as it goes: a position whose address equals an address already collected gets
				// that address's ID written into LiefAnschrID. Example: positions with IDs 5 and 7
				// where address 7 equals address 5 give the list [5], and the second position then
				// carries 5.
				List<int>												anschrlist	= new List<int>();
				bool													first		= true;
				bool													found		= true;
				Lieferanschrift											lanew		= null;

				foreach (KommissionierlistenPosition pos in CheckedPositions.Values)
				{
					// found is reset per position; first stays false once an address is collected.
					found					= true;
					// On the first position the list is still empty, so this loop does not run,
					// first stays true, and the address is added without comparison.
					foreach (int lanschrid in anschrlist)
					{
						first	= false;
						if (lanschrid != pos.LiefAnschrID)
						{
							Lieferanschrift										laliste		= new Lieferanschrift(null, lanschrid);
							lanew				= new Lieferanschrift(null, pos.LiefAnschrID);

							// Loads both addresses from their IDs for each comparison, so the
							// number of loads grows with positions times collected addresses.
							if (laliste.LieferanschriftenGleich(lanew))
							{
								pos.LiefAnschrID				= lanschrid;
								found					= false;
							}
						}
						else
						{
							found					= false;
						}
					}

					if (first)
					{
						anschrlist.Add(pos.LiefAnschrID);
					}
					else
					{
						if (found)
						{
							anschrlist.Add(pos.LiefAnschrID);
						}
					}
				}

				return anschrlist;
			}
		}

		/// <summary>
		/// Liste aller Artikel mit ihren Packplan-Zuordnungen.
		/// </summary>
		public Dictionary<int, List<PackplanZuordnung>> PackplanZuordnungen
		{
			get
			{
				// Loads each article and its packing plan assignments from the database on every
				// access; because ArtikelIdList has no duplicates, each article is loaded once per
				// access.
				Dictionary<int, List<PackplanZuordnung>>				ppz					= new Dictionary<int, List<PackplanZuordnung>>();
				List<PackplanZuordnung>									ppzzuordnungen		= null;
				foreach (int artikelid in this.ArtikelIdList)
				{
					if (!ppz.ContainsKey(artikelid))
					{
						Artikel												artikel				= Artikel.Load(artikelid);
						ppzzuordnungen	= PackplanZuordnung.Load(artikel);
						ppz.Add(artikelid, ppzzuordnungen);
					}
				}

				return ppz;
			}
		}

		public Token Token
		{
			get
			{
				return this.token;
			}
		}

		public Kunden Kunde
		{
			get
			{
				return this.kunde;
			}
		}

		public Artikel Artikel
		{
			get
			{
				return this.artikel;
			}
		}

		public ZephirDate DatumBis
		{
			get
			{
				return this.datumBis;
			}
		}

		public ZephirDate DatumVon
		{
			get
			{
				return this.datumVon;
			}
		}

		public Dictionary<int, KommissionierlistenPosition> Positionen
		{
			get
			{
				// The constructor already creates the dictionary; this only guards against it
				// being null.
				if (this.positionen == null)
				{
					this.positionen		= new Dictionary<int, KommissionierlistenPosition>();
				}

				return this.positionen;
			}
		}

		public KommissionierlistenPosition AktPosition
		{
			get
			{
				return this.aktPosition;
			}
		}

		public Dictionary<int, KommissionierlistenPosition> CheckedPositions
		{
			get
			{
				// Builds a new dictionary on every call. The position objects are the same as in
				// Positionen, so changing a returned position changes the list, but adding to or
				// removing from the returned dictionary does not.
				Dictionary<int, KommissionierlistenPosition>			gePositionen	= new Dictionary<int, KommissionierlistenPosition>();
				foreach (KommissionierlistenPosition pos in this.Positionen.Values)
				{
					if (pos.IsChecked)
					{
						gePositionen.Add(pos.ArtikelpositionID, pos);
					}
				}

				return gePositionen;
			}
		}

		public WaWiEinrichtung Einrichtung
		{
			get
			{
				// Loaded on first use and then reused for the life of this object.
				if (einrichtung == null)
				{
					einrichtung		= WaWiEinrichtung.GetEinrichtung();
				}

				return einrichtung;
			}
		}

		/// <summary>
		/// Collects messages from failed document creation; VerkaufsbelegErzeugen appends to it and
		/// never clears it, so a caller resets it before another run.
		/// </summary>
		public string AbortMessage
		{
			get
			{
				return abortMessage;
			}
			set
			{
				abortMessage		= value;
			}
		}

		/// <summary>
		/// Reads the matching order positions into Positionen. Obj may be null, which means no
		/// progress display, or a TimeProgressDialog; any other object ends the method without
		/// reading.
		/// </summary>
		public void Auslesen(object Obj)
		{
			TimeProgressDialog										dlg							= null;
			if (Obj != null)
			{
				dlg		= Obj as TimeProgressDialog;
				if (dlg == null)
				{
					return;
				}

				dlg.SetDescription(Sprachtools.Translate("Auftragspositionen werden ausgelesen"));
			}

			// The whole read runs through InvokeIfRequired with the dialog, so database reading
			// and dialog updates happen on the thread that owns the dialog.
			Multithreading.InvokeIfRequired(dlg, new MethodInvoker(delegate()
			{
				string													select						= SelectErstellen();
				string													from						= FromErstellen();
				string													where						= WhereErstellen();
				string													order						= OrderByErstellen();

				// The WHERE clause always has at least the booked, archive and open-quantity
				// conditions, so the pieces join into valid SQL even when no optional filter is
				// set.
				string													command						= select + from + where + order;
				try
				{
					// Counts the rows with the same FROM and WHERE so the progress range matches
					// the rows the main query returns.
					int														anzds						= int.Parse(dbConn.gettext("SELECT COUNT(bap.BestellungArtikelPositionenID) " + from + where));
					using (IDataReaderEx rd = dbConn.getResultReaderEx(command))
					{
						ErstellePosition(rd, dlg, anzds);
					} // Using RD
				}
				catch (Exception ex)
				{
					string										meldung						= Sprachtools.Translate("Fehler beim Auslesen der Auftragspositionen\n\n\r") + ex.Message;
					// Read from a pool thread for the dialog, a rethrow would end the program: the
					// error is shown and the dialog marked as aborted, so the form keeps its list.
					if (dlg != null)
					{
						dlg.IsAborting		= true;
						MessageBox.Show(meldung, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// Without a dialog the error goes to the caller as an ApplicationException
					// carrying the translated prefix.
					throw new ApplicationException(meldung);
				}
				finally
				{
					// Runs after a success, after a shown error and after a rethrow alike, so the
					// dialog is always closed.
					if (dlg != null)
					{
						dlg.CloseProgressDialog();
					}
				}
			}));
		}

		/// <summary>
		/// True as soon as one checked position's Artikelposition belongs to the given document;
		/// with no checked positions the result is false.
		/// </summary>
		public bool BelegpositionChecked(int Belegid)
		{
			bool													belegchecked			= false;
			foreach (KommissionierlistenPosition pos in CheckedPositions.Values)
			{
				if (pos.Artikelposition.BelegID == Belegid)
				{
					return true;
				}
			}

			return belegchecked;
		}

		/// <summary>
		/// Fügt bestehende Auftragspositionen wegen Mehrlieferungen in die Kommissionierliste ein (falls noch vorhanden).
		/// </summary>
		public decimal BestehendeAuftragspositionenEinfügen(List<int> Posidlist, decimal Differenz)
		{
			// Tops up positions that are not yet in Positionen by loading them one by one and
			// filling their remaining demand until Differenz is zero. Returns the part of
			// Differenz that could not be placed.
			try
			{
				foreach (int ID in Posidlist)
				{
					if (Differenz == 0)
					{
						return Differenz;
					}

					// Positions already in the list were handled by
					// PositionsMehrlieferungAnpassen, so only unknown IDs are loaded here.
					if (!this.Positionen.ContainsKey(ID))
					{
						string													select						= SelectErstellen();
						string													from						= FromErstellen();
						// Replaces the filter from WhereErstellen with the ID alone, so a position
						// outside the customer, article or date filter can still be added.
						string													where						= " WHERE BestellungArtikelPositionenID = " + ID.ToString();
						string													command						= select + from + where;

						using (IDataReaderEx rd = dbConn.getResultReaderEx(command))
						{
							if (!(rd.Read()))
							{
								continue;
							}

							string														vdacode						= VdaCodeAuslesen(rd);
							// Also adds the new position to Positionen; a row missing one of the
							// key columns gives null and is skipped.
							KommissionierlistenPosition									neuePos						= NeuePositionErstellen(rd, vdacode);
							if (neuePos == null)
							{
								continue;
							}

							Differenz	= MehrLieferungDifferenzAnpassen(ID, neuePos, Posidlist, Differenz);
						} // Using RD
					} // If positionen
				} // foreach Posidlist
			
				return Differenz;
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Fehler beim Auslesen der Auftragspositions-IDs:\r\n" + ex.Message);				
			}
		}

		/// <summary>
		/// Heben die Sperre der Datensätze auf.
		/// </summary>
		public void DatensatzsperrenAufheben()
		{
			// Each entry must implement ILockableDatensatz, since the foreach casts every IBeleg
			// to it and throws InvalidCastException otherwise.
			foreach (ILockableDatensatz beleg in BetroffeneBelege)
			{
				beleg.LeaveEditmode();
			}
		}

		/// <summary>
		/// Reads every row of the open reader into Positionen, moving the progress bar by one per
		/// row. When the dialog reports an abort, it stops at the next row and keeps the positions
		/// read so far.
		/// </summary>
		private void ErstellePosition(IDataReaderEx RD, TimeProgressDialog Dlg, int Anzds)
		{
			Multithreading.InvokeIfRequired(Dlg, new MethodInvoker(delegate()
			{
				try
				{

					int														i					= 0;
					if (Dlg != null)
					{
						// The range runs from 0 to the counted rows, and Increment(1) per row
						// fills it exactly when the count and the rows agree.
						Dlg.SetRange(i, Anzds);
						Dlg.Reset();
					}

					while (RD.Read())
					{
						if ((Dlg != null) && Dlg.IsAborting)
						{
							return;
						}

						string													vdacode				= VdaCodeAuslesen(RD);
						KommissionierlistenPosition								pos					= NeuePositionErstellen(RD, vdacode);

						i++;
						if (Dlg != null)
						{
							Dlg.Increment(1);
							Dlg.SetDetailDescription(Sprachtools.Translate("{0} von {1} Auftragspositionen gelesen", i, Anzds));
						}
						// Lets the message loop handle pending events, so the abort button and the
						// detail text can update between rows.
						Application.DoEvents();
					}
				}
				catch (Exception ex)
				{
					// Marks the dialog aborted before rethrowing, so a caller watching IsAborting
					// sees the failure; the outer catch in Auslesen adds its own prefix.
					if (Dlg != null)
					{
						Dlg.IsAborting	= true;
					}
					throw new ApplicationException(ex.Message);
				}
			}));
		}

		private string FromErstellen()
		{
			// Inner joins drop order positions that have no matching delivery address, variant,
			// base article or unit row; the contact person is a left join, so positions without
			// one stay in with a null Werk.
			string													from			= " FROM bestellungartikelpositionen bap" + 
																					  " JOIN Einkaufbeleg b ON bap.BestellungID=b.BelegID" +
																					  " JOIN bestellunglieferanschriften bla ON bap.LieferanschriftID = bla.BestellungLieferanschriftenID" + 
																					  " LEFT JOIN ansprechpartner ansp ON ansp.AnspID = bla.AnsprechpartnerID" +
																					  " JOIN varianten va ON bap.ArtikelID = va.VariantenID" +
																					  " JOIN basisartikel ba ON va.BasisArtikelID = ba.BasisArtikelID" +
																					  " JOIN ppseinheit eh ON eh.EinheitID=ba.VkEinheitID";
			return from;
		}

		/// <summary>
		/// Liefert die Gesamtmenge eines Artikels der ausgecheckten Auftragspositionen mit der übergebenen Lieferanschrift.
		/// </summary>
		public decimal GetArtikelMenge(int ArtikelID, int LiefansID)
		{
			// Sums Liefermenge of the checked positions of one article that have exactly the given
			// delivery address ID; unchecked positions do not count.
			decimal													summe;
			summe	= decimal.Zero;
			foreach (KommissionierlistenPosition pos in GetCheckedPositionsByArtikelID(ArtikelID))
			{
				if (pos.LiefAnschrID == LiefansID)
				{
					summe	+= pos.Liefermenge;
				}
			}

			return summe;
		}

		/// <summary>
		/// Liefert eine Liste von Packplan-Zuordnungen für den übergebenen Artikel.
		/// </summary>
		internal List<PackplanZuordnung> GetArtikelPackplanZuordnung(int ArtikelID)
		{
			// Rebuilds the whole PackplanZuordnungen dictionary for one lookup and returns null
			// when the article is in no checked position.
			List<PackplanZuordnung>									ppzListe		= null;
			this.PackplanZuordnungen.TryGetValue(ArtikelID, out ppzListe);
			return ppzListe;
		}

		/// <summary>
		/// Überprueft, ob der übergebene Beleg schon im Statusspeicher gespeichert wurde.
		/// </summary>
		public IBeleg GetBetroffenenBeleg(int Belegid)
		{
			// Linear search by ID; returns null when the document has not been recorded.
			foreach (IBeleg beleg in BetroffeneBelege)
			{
				if (beleg.ID == Belegid)
				{
					return beleg;
				}
			}

			return null;
		}

		/// <summary>
		/// Gibt alle ausgeckecken Auftragspositions bezogen auf den ArtikelIDzurück.
		/// </summary>
		public List<KommissionierlistenPosition> GetCheckedPositionsByArtikelID(int ArtikelID)
		{
			// Keeps the order of CheckedPositions, which the over- and under-delivery methods go
			// through.
			List<KommissionierlistenPosition>						list					= new List<KommissionierlistenPosition>();
			foreach (KommissionierlistenPosition pos in CheckedPositions.Values)
			{
				if (pos.ArtikelID == ArtikelID)
				{
					list.Add(pos);
				}
			}

			return list;
		}

		/// <summary>
		/// Gibt alle ausgecheckten Auftragspositions bezogen auf den ArtikelID und die Lieferanschrift zurück.
		/// </summary>
		public List<KommissionierlistenPosition> GetCheckedPositionsByArtikelLiefanschriftID(int ArtikelID, int LiefansID)
		{
			List<KommissionierlistenPosition>						list					= new List<KommissionierlistenPosition>();
			foreach (KommissionierlistenPosition pos in GetCheckedPositionsByArtikelID(ArtikelID))
			{
				if (pos.LiefAnschrID == LiefansID)
				{
					list.Add(pos);
				}
			}

			return list;
		}

		/// <summary>
		/// Gibt alle ausgecheckten Auftragspositions bezogen auf die BelegID zurück.
		/// </summary>
		public List<KommissionierlistenPosition> GetCheckedPositionsByBelegID(int BelegID)
		{
			List<KommissionierlistenPosition>						list					= new List<KommissionierlistenPosition>();
			foreach (KommissionierlistenPosition pos in CheckedPositions.Values)
			{
				if (pos.BelegID == BelegID)
				{
					list.Add(pos);
				}
			}

			return list;
		}

		/// <summary>
		/// Liefert Kunde nur dann, falls es genau ermittelten Kunde gibt. Ansonsten null.
		/// </summary>
		public Kunden GetKundeFürÜberführung()
		{
			// Null both for no checked customer and for several, so a document is only prefilled
			// when exactly one customer is involved.
			if (this.KundenIdList.Count != 1)
			{
				return null;
			}

			return new Kunden(this.KundenIdList[0]);
		}

		/// <summary>
		/// Gives the largest quantity that may leave the storage place: 0 without an article, the
		/// requested quantity itself for articles without stock keeping, so that limit never
		/// applies, and otherwise the available stock from the storage planning.
		/// </summary>
		private decimal GetMaximaleÜberführungeMengeProLagerplatzByArtikel(decimal Überführungsmenge, Artikel Artikel, LagerPlatz LP)
		{
			decimal													maximaleMenge;
			maximaleMenge	= decimal.Zero;
			if (Artikel == null)
			{
				return maximaleMenge;
			}

			if (!Artikel.BasisArtikel.Bestandführung)
			{
				return Überführungsmenge;
			}

			maximaleMenge	= Lagerplanung.VerfügbarerLagerbestand(Artikel.ID, LP, null);
			return maximaleMenge;
		}

		/// <summary>
		/// Liefert die Packplan-Anzahl aufgerundet zurück. 
		/// </summary>
		public int GetPackplanAnzahl(decimal ArtikelmengeListe, decimal ArtikelmengePackplan)
		{
			// A packing plan quantity of zero gives 0 instead of a division by zero.
			if (ArtikelmengePackplan == decimal.Zero)
			{
				return 0;
			}

			// Rounds up to whole packing units. Example: 25 pieces with 10 per packing plan give
			// 2.5, which becomes 3.
			return Convert.ToInt32(Math.Ceiling(ArtikelmengeListe / ArtikelmengePackplan));
		}

		private Dictionary<LagerPlatz, decimal> GetÜberführungsMengenProLagerplatzByArtikelID(int ArtikelID)
		{
			// Sums Liefermenge of the checked positions of one article per target storage place;
			// articles without stock keeping give an empty dictionary, and positions without a
			// target place are left out.
			Dictionary<LagerPlatz, decimal>							mengenLagerDict					= new Dictionary<LagerPlatz, decimal>();

			Artikel													artikel							= Artikel.Load(ArtikelID);
			if (!artikel.BasisArtikel.Bestandführung)
			{
				return mengenLagerDict;
			}

			foreach(KommissionierlistenPosition pos in this.GetCheckedPositionsByArtikelID(ArtikelID))
			{
				BasisArtikelPosition									posBelp								= pos.Artikelposition;
				if (posBelp.ZielLager == null)
				{
					continue;
				}

				if (!mengenLagerDict.ContainsKey(posBelp.ZielLager))
				{
					mengenLagerDict.Add(posBelp.ZielLager, pos.Liefermenge);
				}
				else
				{
					mengenLagerDict[posBelp.ZielLager]	+= pos.Liefermenge;
				}
			}

			return mengenLagerDict;
		}

		/// <summary>
		/// Creates a delivery note for one delivery address; false means stock would go negative,
		/// and the reason is in AbortMessage.
		/// </summary>
		public bool LieferscheinErzeugen(int Liefansid, Kunden Kunde)
		{
			// The gross value of the positions being delivered, passed to the credit limit test
			// before the document is filled.
			decimal													wert						= ZusatzwertBerechnen(Liefansid);
			
			VerkaufsBeleg verkbel;
			verkbel = VerkaufsbelegErzeugen(Liefansid, Kunde, wert, BelegTyp.Lieferschein);
			if (verkbel == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Chooses the checked position of one article and address that has a quantity and the
		/// latest date. It returns null only when there is no such checked position, and it may
		/// return a position with quantity zero when none has more.
		/// </summary>
		private KommissionierlistenPosition MaxLieferterminMitLiefermenge(int ArtikelID, int LiefanschrID)
		{
			KommissionierlistenPosition				max					= null;
			foreach (KommissionierlistenPosition pos in GetCheckedPositionsByArtikelLiefanschriftID(ArtikelID, LiefanschrID))
			{
				if (max == null)
				{
					max		= pos;
				}
				else
				{
					// The first position is taken as a start value even if its quantity is zero;
					// a later one with a quantity above zero replaces it if the start value has no
					// quantity or if it has a strictly later date. Equal dates keep the earlier one
					// in dictionary order.
					if ((pos.Liefermenge > 0) && ((max.Liefermenge <= 0) || (pos.Termin > max.Termin)))
					{
						max		= pos;
					}
				}
			}
						
			return max;
		}

		/// <summary>
		/// Mehrmenge is the new total for the article and address, not the added amount. Example:
		/// checked positions hold 20 and Mehrmenge is 25, so 5 is spread over open order positions,
		/// earliest deadline first, and what cannot be placed is returned.
		/// </summary>
		public decimal MehrlieferungBestehendePositionenAnpassen(int ArtikelID, int LiefanID, decimal Mehrmenge)
		{
			decimal													liefmenge		= GetArtikelMenge(ArtikelID, LiefanID);
			decimal													diffMenge		= Mehrmenge - liefmenge;

			string													command;
			// Reads all open customer order positions for the article and address in the database,
			// including ones not loaded into this list, ordered so the earliest delivery deadline
			// is filled first.
			command		= "SELECT bap.BestellungArtikelPositionenID AS ID " +
						  "FROM bestellungartikelpositionen bap " +
						  "JOIN einkaufbeleg b ON bap.BestellungID = b.BelegID " +
						  "WHERE bap.ArtikelID=" + ArtikelID.ToString() + " " +
						  "AND bap.LieferanschriftID=" + LiefanID.ToString() + " " +
						  "AND " + WhereAufträgeMengenErstellen() + " " +
						  "ORDER BY dateLieferfrist ASC";

			try
			{
				List<int>												posidlist				= new List<int>();
				using (IDataReaderEx rd = dbConn.getResultReaderEx(command))
				{
					while (rd.Read())
					{
						if (rd.IsDBNull("ID"))
						{
							continue;
						}

						posidlist.Add(rd.GetInt32("ID"));
					}
				} // Using rd

				// Fills checked positions first, then any position of the list, and only then
				// loads positions from the database; each step runs only while a difference
				// remains.
				diffMenge		= PositionsMehrlieferungAnpassen(posidlist, this.CheckedPositions, diffMenge);
				if (diffMenge == 0)
				{
					return diffMenge;
				}

				diffMenge		= PositionsMehrlieferungAnpassen(posidlist, this.Positionen, diffMenge);
				if (diffMenge == 0)
				{
					return diffMenge;
				}

				diffMenge		= BestehendeAuftragspositionenEinfügen(posidlist, diffMenge);

				return diffMenge;
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Fehler beim Auslesen der Auftragspositions-IDs:\r\n" + ex.Message);				
			}
		}

		/// <summary>
		/// Passt die Differenz wegen Mehrlieferung an. 
		/// </summary>
		private decimal MehrLieferungDifferenzAnpassen(int ID, KommissionierlistenPosition Pos, List<int> Posidlist, decimal Differenz)
		{
			// diffMenge is the room left on the position, remaining demand minus what is already
			// planned. Example: Restbedarf 10 and Liefermenge 4 leave 6; with Differenz 8 the
			// position goes to 10 and 2 remain, with Differenz 5 it goes to 9 and 0 remain.
			decimal													diffMenge		= Pos.Restbedarf - Pos.Liefermenge;

			// A position already planned up to its remaining demand leaves the difference
			// unchanged.
			if (diffMenge == 0)
			{
				return Differenz;
			}

			if (diffMenge < Differenz)
			{
				Pos.Liefermenge += diffMenge;
				Differenz	= Differenz - diffMenge;
			}
			else if (diffMenge == Differenz)
			{
				Pos.Liefermenge	+= diffMenge;
				Differenz	= 0;
			}
			else if (diffMenge > Differenz)
			{
				Pos.Liefermenge	+= Differenz;
				Differenz	= 0;
			}

			return Differenz;
		}

		/// <summary>
		/// Mindermenge is the new total for the article and address, so liefmenge is the quantity
		/// to remove. Example: a total of 30 and Mindermenge 22 remove 8; if the latest position
		/// holds 5, it drops to 0 and the next pass removes the remaining 3.
		/// </summary>
		public void MinderlieferungAnpassen(int ArtikelID, int LiefanschrID, decimal Mindermenge)
		{
			decimal													liefmenge		= GetArtikelMenge(ArtikelID, LiefanschrID) - Mindermenge;
			KommissionierlistenPosition								maximum			= MaxLieferterminMitLiefermenge(ArtikelID, LiefanschrID);
			// With no checked position for the article and address there is nothing to reduce.
			if (maximum == null)
			{
				return;
			}

			// When the chosen position holds enough, the whole reduction is taken from it and no
			// further position is touched.
			if (maximum.Liefermenge >= liefmenge)
			{
				maximum.Liefermenge	-= liefmenge;
				return;
			}

			liefmenge		= liefmenge - maximum.Liefermenge;
			maximum.Liefermenge = 0;
			// The recursion is called with the original Mindermenge, not with the reduced
			// liefmenge, so the amount is recomputed from the current totals. Each pass zeroes one
			// position, which then drops out of MaxLieferterminMitLiefermenge once another
			// position has a quantity above zero.
			MinderlieferungAnpassen(ArtikelID, LiefanschrID, Mindermenge);
		}

		/// <summary>
		/// Adds an extra order position for an over-delivery by copying the latest-dated checked
		/// position of the article and address into its order document with quantity Menge. Returns
		/// false with a message when no such position exists or saving fails.
		/// </summary>
		public bool NeueAuftragspositionEinfügen(int ArtikelID, int LiefanschrID, decimal Menge, ref string Message)
		{
			KommissionierlistenPosition								pos;

			Message			= string.Empty;
			pos				= MaxLieferterminMitLiefermenge(ArtikelID, LiefanschrID);
			if (pos == null)
			{
				Message		= Sprachtools.Translate("Für den Artikel {0} und die Lieferanschrift {1} konnte in der Kommissionierliste keine Auftragsposition mit passenden Liefertermin gefunden werden.", ArtikelID, LiefanschrID);
				return false;
			}

			try
			{
				// The order document is looked up among the documents recorded in
				// BetroffeneBelege.
				IBeleg													beleg			= GetBetroffenenBeleg(pos.BelegID);
				Artikel													artikel			= Artikel.Load(ArtikelID);

				BasisArtikelPosition									copyPosition	= pos.Artikelposition;

				BasisArtikelPosition									posBeleg		= new BasisArtikelPosition(beleg, copyPosition, Menge, Preisbasis.Automatisch);
				beleg.Positionen.Add(posBeleg);

				try
				{
					// Saving the position, booking its storage planning, renumbering and saving
					// the document happen together, so an ApplicationException in any step rolls
					// all of them back.
					dbConn.BeginTransaction();

					// Position speichern
					posBeleg.Save();

					// Position Lagerplanung speichern
					posBeleg.Lagerplanung_buchen(true);

					// Bei Inserts die Positionen neu nummerieren
					Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);

					// Beleg speichern
					beleg.Save();

					dbConn.Commit();
				}
				catch (ApplicationException ex)
				{
					dbConn.Rollback();
					Message					= ex.Message;
					return false;
				}

				KommissionierlistenPosition								neuePos;
				// The new list entry starts as a copy of the source position and then takes the
				// new position ID, the new quantity as both demand and delivery quantity, and
				// nothing delivered yet.
				neuePos						= new KommissionierlistenPosition(pos);
				neuePos.Kommissionierliste				= this;
				neuePos.ArtikelpositionID				= posBeleg.ID;
				neuePos.Bedarf							= Menge;
				neuePos.Bereitsgeliefert				= decimal.Zero;
				neuePos.Liefermenge						= Menge;

				// Keyed by the new database ID, so it does not replace the source position.
				this.Positionen.Add(neuePos.ArtikelpositionID, neuePos);
			}
			catch (ApplicationException ex)
			{
				Message					= ex.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Turns the current reader row into a position and registers it in Positionen. Returns
		/// null and stores nothing when the reader is null or one of the ID, article, document,
		/// customer or address columns is NULL.
		/// </summary>
		private KommissionierlistenPosition NeuePositionErstellen(IDataReaderEx RD, string Vdacode)
		{
			if (RD == null)
			{
				return null;
			}

			KommissionierlistenPosition						pos				= new KommissionierlistenPosition();
			if (RD.IsDBNull("ID") || RD.IsDBNull("ArtikelID") || RD.IsDBNull("BelegID") || RD.IsDBNull("KundenID") || RD.IsDBNull("LieferanschriftID"))
			{
				return null;
			}

			pos.Kommissionierliste			= this;
			pos.BelegID						= RD.GetInt32("BelegID");
			pos.ArtikelID					= RD.GetInt32("ArtikelID");
			pos.ArtikelNr					= RD.GetNullsafeString("ArtikelNr");
			pos.KundenID					= RD.GetInt32("KundenID");
			pos.LiefAnschrID				= RD.GetInt32("LieferanschriftID");
			pos.SachNrBesteller				= RD.GetNullsafeString("SachNrBesteller");
			pos.ArtikelBezeichnung			= RD.GetNullsafeString("Bez1");
			pos.KundenNr					= RD.GetNullsafeInt("KundenNr");
			pos.Werk						= Vdacode;
			pos.Termin						= (ZephirDate) RD.GetDateTime("Termin");
			pos.Bedarf						= RD.GetDecimal("Bedarf");
			pos.Bereitsgeliefert			= RD.GetDecimal("BereitsGeliefert");
			// The unit text is stored as JSON and read here in the current user's language.
			pos.Einheit						= new ZJson(User.Current.ISO639_2B, RD.GetNullsafeString("Einheit")).GetString();
			pos.AuftragsNr					= RD.GetNullsafeString("AuftragsNr");
			pos.BelegNr2					= RD.GetNullsafeString("Belegnummer2");
			pos.ArtikelpositionID			= RD.GetInt32("ID");

			// Dictionary.Add throws ArgumentException when the ID is already present, so the same
			// order position must not be read twice into one list.
			this.positionen.Add(pos.ArtikelpositionID, pos);

			return pos;
		}

		private string OrderByErstellen()
		{
			// Sorts by the column aliases from SelectErstellen, so the list groups by article,
			// then order number, then date.
			return " ORDER BY ArtikelNr, AuftragsNr, Termin";
		}

		/// <summary>
		/// Setzt die Differenz anlässlich der Mehrlieferung anhand vorhandener Auftragspositionen an.
		/// </summary>
		private decimal PositionsMehrlieferungAnpassen(List<int> Posidlist, Dictionary<int, KommissionierlistenPosition> Liste, decimal Differenz)
		{
			// Places the difference on the given IDs in their order, using only positions found in
			// Liste, and stops as soon as the difference reaches zero.
			foreach (int ID in Posidlist)
			{
				if (Differenz == 0)
				{
					return Differenz;
				}

				KommissionierlistenPosition									pos;
				if (Liste.ContainsKey(ID))
				{
					pos		= null;
					Liste.TryGetValue(ID,out pos);
					// Falls eine Position nicht im dictionary gefunnden wird, wird die Position aus der Auftragsposids gelöscht. Wichtig um die differenzen zu sparen.
					if (pos == null)
					{
						Posidlist.Remove(ID);
						continue;
					}

					Differenz	= MehrLieferungDifferenzAnpassen(ID, pos, Posidlist, Differenz);					
				} // If positionen
			} // Foreach PosID

			return Differenz;
		}

		public bool PrüfeArtikelAufNegativenLagerbestand(Artikel Artikel, ref string Message)
		{
			// For each target storage place, the summed quantity to transfer is compared with the
			// largest quantity allowed to leave it.
			Dictionary<LagerPlatz, decimal> mengenLagerDict = this.GetÜberführungsMengenProLagerplatzByArtikelID(Artikel.ID);

			Message							= "";
			foreach (LagerPlatz lp in mengenLagerDict.Keys)
			{

				decimal menge;
				menge				= decimal.Zero;
				mengenLagerDict.TryGetValue(lp, out menge);
				decimal maxÜberführungsmenge = this.GetMaximaleÜberführungeMengeProLagerplatzByArtikel(menge, Artikel, lp);
				// Only places where the planned quantity exceeds the allowed maximum produce a
				// message.
				if (maxÜberführungsmenge < menge)
				{
					// Entries are joined with '#', and each entry is message text, '#', then a
					// short caption; with both flags set a place gives a warning entry followed by
					// a block entry.
					if (Artikel.BasisArtikel.Negativbestandwarnung)
					{
						if (Message != string.Empty)
						{
							Message	+= "#";
						}

						Message = Message + Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0} im Lagerplatz {1}\r\nSollmenge: {2}\r\nMax. Liefermenge: {3}#", Artikel.Bezeichnung + " (" + Artikel.Artikelnummer + ")", lp.FullName + " (Nr. " + lp.Nummer.ToString() + ")", WindowsControlLibrary.Misc.Format.Menge(menge), WindowsControlLibrary.Misc.Format.Menge(maxÜberführungsmenge));
						Message = Message + Sprachtools.Translate("Warnung: Negativer Lagerbestand");
					}

					// The first place where negative stock is not allowed ends the check with
					// false; warnings alone leave the result true with Message filled.
					if (!Artikel.BasisArtikel.NegativbestandZulassen)
					{
						if (Message != string.Empty)
						{
							Message	+= "#";
						}
						Message	+= Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0} im Lagerplatz {1}\r\nSollmenge: {2}\r\nMax. Liefermenge: {3}#", Artikel.Bezeichnung + " (" + Artikel.Artikelnummer + ")", lp.FullName + " (Nr. " + lp.Nummer.ToString() + ")", WindowsControlLibrary.Misc.Format.Menge(menge), WindowsControlLibrary.Misc.Format.Menge(maxÜberführungsmenge));
						Message = Message + Sprachtools.Translate("Sperre: Negativer Lagerbestand");
						return false;
					}
				}
			} // foreach

			return true;
		}

		/// <summary>
		/// Same as LieferscheinErzeugen but creates a picking slip and returns it through the ref
		/// parameter, which stays unchanged on failure.
		/// </summary>
		public bool RüstscheinErzeugen(int Liefansid, Kunden Kunde, ref VerkaufsBeleg Verkaufsbeleg)
		{
			decimal													wert							= ZusatzwertBerechnen(Liefansid);

			VerkaufsBeleg verkbel = VerkaufsbelegErzeugen(Liefansid, Kunde, wert, BelegTyp.Rüstschein);
			if (verkbel == null)
			{
				return false;
			}

			Verkaufsbeleg	= verkbel;
			return true;
		}

		public bool RüstscheinInLieferscheinÜberführen(VerkaufsBeleg RS)
		{
			Belegüberführung										btBeleg							= new Belegüberführung();
			// Data caching for articles is switched on only for the transfer, and the finally
			// block puts the previous setting back whatever the outcome.
			bool													cacheFromDBOriginalValue		= Artikel.CacheDataFromDB;

			Artikel.CacheDataFromDB		= true;

			try
			{
				bool													mode			= Einrichtung.NurAbgeschlosseneBelegeÜberführbar;
				// Transfers the picking slip completely into a delivery note; the setting decides
				// whether only closed documents may be transferred.
				BelegBase												warenausgang	= btBeleg.Komplettüberführung(null, RS, BelegTyp.Lieferschein, mode, false, belegcontroller, token);

				// Sperre freigeben
				RS.LeaveEditmode();
				warenausgang.LeaveEditmode();

				return true;
			}
			catch (ApplicationException ex)
			{
				// Only ApplicationException is caught here and passed on with the same message;
				// other exceptions pass through unchanged, and in both cases the finally block
				// runs.
				throw new ApplicationException(ex.Message);
			}
			finally
			{
				// Originalbelegung wieder herstellen
				Artikel.CacheDataFromDB		= cacheFromDBOriginalValue;
			}
		}

		private string SelectErstellen()
		{
			// The aliases are the names NeuePositionErstellen and VdaCodeAuslesen read, so
			// renaming a column here needs the same change there. Restbedarf is ordered minus
			// already called quantity.
			string													select			= "SELECT bap.BestellungArtikelPositionenID AS ID, " +
																					  "bap.BestellungID AS BelegID, " +
																					  "bap.ArtikelID AS ArtikelID," +
																					  "bla.KundenID AS KundenID, " +
																					  "bap.LieferanschriftID AS LieferanschriftID, " +
																					  "bap.aArtikelNummer AS ArtikelNr, " +
																					  "bap.aArtikelNummer2 AS SachNrBesteller, " +
																					  "bap.aBez1 AS Bez1 , " +
																					  "b.Kundennummer AS KundenNr, " +
																					  "ansp.aVdaCode AS Werk, " +
																					  "bap.dateLieferfrist AS Termin , " +
																					  "bap.fpMenge AS Bedarf, " +
																					  "bap.fpAbgerufeneMenge AS BereitsGeliefert, " +
																					  "(bap.fpMenge-bap.fpAbgerufeneMenge) AS Restbedarf, " +
																					  "IFNULL(ELT(ba.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS Einheit, " +
																					  "b.BelegNummer AS AuftragsNr , " +
																					  "b.BelegNummer2 AS Belegnummer2 ";

			// For the unit, ELT picks by the unit mode 1, 2 or 3 the symbol, the name or the
			// plural name, and IFNULL falls back to the symbol when the mode is outside that range
			// or the chosen column is NULL.
			return select;
		}

		/// <summary>
		/// Returns false for a document marked as complete delivery, true otherwise, and throws for
		/// a null document.
		/// </summary>
		public bool ÜberprüfeKomplettlieferung(IBeleg Beleg)
		{
			if (Beleg == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
			}

			if ((Beleg != null) && Beleg.KomplettLieferung)
			{
				return false;
			}

			return true;
		}

		public bool ÜberprüfeKundenZahl()
		{
			// True for zero or one customer among the checked positions, false for more.
			if (this.KundenIdList.Count > 1)
			{
				return false;
			}

			return true;
		}

		public bool ÜberprüfeLiefersperre(IBeleg Beleg)
		{
			if (Beleg == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
			}

			// A delivery block on the business partner stops delivery only when the document is
			// not paid in cash.
			if (!Beleg.Barzahlung && Beleg.Geschäftspartner.Liefersperre)
			{
				return false;
			}

			return true;
		}

		public bool ÜberprüfeNurAbgeschlosseneÜberführbar(IBeleg Beleg)
		{
			if (Beleg == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
			}

			// Refuses an open document only when the setting allows transferring closed documents
			// alone and the case is not one where both the delivery note and the document are main
			// document types.
			if (Einrichtung.NurAbgeschlosseneBelegeÜberführbar && !Beleg.Abgeschlossen)
			{
				if (!(BelegTypen.IsHauptbeleg(BelegTyp.Lieferschein) && BelegTypen.IsHauptbeleg(Beleg.BelegTyp)))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Wird geprüft, ob offene unbezahlte Proformarechnung gibt.
		/// sowohl über abgerufenen Auftrag als auch direkt mit Proforma verknüpft ist.
		/// </summary>
		public string ÜberprüfeUnbezahlteRechnungen(IBeleg Beleg)
		{
			// Returns an empty string when delivery may go ahead, otherwise a message in the form
			// text, '#', caption. An unpaid proforma invoice on the document itself is reported
			// before one reached through the predecessor orders.
			if (Beleg == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
			}

			string													message							= string.Empty;
			bool													hatProformaUnbezahlt			= false;
			bool													hatProformaRechnungAbruf		= false;
			foreach (IPosition oPos in Beleg.Positionen)
			{
				if (oPos is IArtikelPosition)
				{
					IArtikelPosition										lieferPos						= (IArtikelPosition) oPos;
					// Only article positions with a predecessor position are checked, and the
					// first unpaid proforma invoice found stops the loop.
					if (lieferPos.VorgängerPosition != null)
					{
						string													Bezahlt							= dbConn.gettext("select bBezahlt from einkaufbeleg b,EinkaufArtikelPositionen p,BestellungArtikelPositionen bap where p.BelegID=b.BelegID and b.BelegTyp=? and bap.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID and bap.BestellungID=?", new Parameter("BelegTyp", BelegTyp.Proformarechnung), new Parameter("BelegID", lieferPos.VorgängerPosition.BelegID));
						// A null result counts as no proforma invoice, and a stored 0 in bBezahlt
						// counts as unpaid.
						if ((Bezahlt != null) && (int.Parse(Bezahlt) == 0))
						{
							hatProformaRechnungAbruf	= true;
							break;
						}
					}
				}
			} // Foreach oPos

			string													hatProfoma						= dbConn.gettext("select bBezahlt from einkaufbeleg b,EinkaufArtikelPositionen p,BestellungArtikelPositionen bap where p.BelegID=b.BelegID and b.BelegTyp=? and bap.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID and bap.BestellungID=?", new Parameter("BelegTyp", BelegTyp.Proformarechnung), new Parameter("BelegID", Beleg.ID));
			if ((hatProfoma != null) && (int.Parse(hatProfoma) == 0))
			{
				hatProformaUnbezahlt			= true;
			}

			if (hatProformaUnbezahlt)
			{
				if (message != string.Empty)
				{
					message		+= "#";
				}
				message		= Sprachtools.Translate("Zu diesem Auftrag ({0}) existiert eine unbezahlte Proformarechnung. Lieferschein kann nicht erstellt werden.#", Beleg.BelegNummer);
				message		+= Sprachtools.Translate("Unbezahlte Proformarechnung");
				return message;
			}

			if (hatProformaRechnungAbruf)
			{
				if (message != string.Empty)
				{
					message	+= "#";
				}

				message = Sprachtools.Translate("Es existiert für diesen Auftrag ({0}) eine unbezahlte Proformarechnung, die von einem Abrufauftrag erzeugt wurde. Lieferschein kann nicht erstellt werden.#", Beleg.BelegNummer);
				message	+= Sprachtools.Translate("Unbezahlte Proformarechnung");
				return message;
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns the plant code with surrounding whitespace removed, or null without a reader.
		/// </summary>
		private string VdaCodeAuslesen(IDataReaderEx RD)
		{
			if (RD == null)
			{
				return null;
			}

			return RD.GetNullsafeString("Werk").Trim();
		}

		private VerkaufsBeleg VerkaufsbelegErzeugen(int Liefansid, Kunden Kunde, decimal Zusatzwert, BelegTyp Typ)
		{
			// The transaction is opened before the document exists, so every exit path must end in
			// Commit or Rollback. Any exception before the commit rolls back and restores the
			// delivery quantities of the positions already transferred.
			dbConn.BeginTransaction();

			VerkaufsBeleg verkbel		= null;
			Dictionary<KommissionierlistenPosition, decimal>		liefermengen	= new Dictionary<KommissionierlistenPosition, decimal>();
			try
			{
				// The new document is created empty and then gets the user, credit limit test,
				// customer, contact person, tax key and due date before any position is
				// transferred.
				verkbel		= belegcontroller.Erzeuge_Beleg(Typ, null) as VerkaufsBeleg;
				verkbel.Bearbeiter		= User.Current;

				//Kreditlimitprüfung
				Belege.KreditlimitTest(verkbel, Kunde, Zusatzwert, false);

				verkbel.Geschäftspartner	= Kunde;
				verkbel.Ansprechpartner		= Belege.AnspVorauswahl(verkbel.BelegTyp, Kunde);
				verkbel.Steuerschlüssel[0]	= FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselVK(verkbel.Bearbeiter);

				verkbel.FälligkeitsDatumBerechnen();

				// Only checked positions with exactly the given delivery address ID go into the
				// document; the others are skipped.
				foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
				{
					aktPosition		= pos;

					BasisArtikelPosition									belp			= pos.Artikelposition;
					if (pos.LiefAnschrID == Liefansid)
					{
						try
						{
							// Liefermenge is set to zero right after a successful transfer, so a
							// second call for the same delivery address transfers nothing more. A
							// rollback further on restores the quantities already zeroed on
							// earlier positions.
							verkbel.ArtikelPositionsÜberführung(belp, pos.Liefermenge);
							liefermengen[pos]	= pos.Liefermenge;
							pos.Liefermenge = 0;
						}
						catch (LagerbestandWirdNegativException)
						{
							if (AbortMessage != string.Empty)
							{
								AbortMessage	+= "#";
							}

							AbortMessage	+= Sprachtools.Translate("Der Lagerbestand des Artikels '{0}' ({1}) darf nicht unter Null gehen.", belp.Artikel.Bezeichnung, belp.Artikel.Artikelnummer);
							AbortMessage	+= Sprachtools.Translate("Lagerbestand droht negativ zu werden.");
							LiefermengenWiederherstellen(liefermengen);
							// A stock failure ends the whole document: no position is saved, and
							// the caller gets null with the reason in AbortMessage.
							dbConn.Rollback();
							return null;
						}
					}
				}

				verkbel.Save();
				verkbel.LeaveEditmode();

				dbConn.Commit();
			}
			catch (Exception)
			{
				LiefermengenWiederherstellen(liefermengen);
				dbConn.Rollback();
				throw;
			}

			// Runs after the commit, outside the transaction, for each main document the new
			// document refers to.
			foreach (IBeleg beleg in verkbel.HauptBelege.Belege)
			{
				beleg.KomplettPrüfung();
			}

			return verkbel;
		}

		/// <summary>
		/// Writes the saved delivery quantities back onto the positions, so after a rollback the
		/// list matches the database again.
		/// </summary>
		private static void LiefermengenWiederherstellen(Dictionary<KommissionierlistenPosition, decimal> Liefermengen)
		{
			foreach (KeyValuePair<KommissionierlistenPosition, decimal> eintrag in Liefermengen)
			{
				eintrag.Key.Liefermenge	= eintrag.Value;
			}
		}

		private string WhereAufträgeMengenErstellen()
		{
			// Limits to customer orders whose quantity is neither fully called off nor fully
			// invoiced; the string has no leading WHERE or AND, so callers join it themselves.
			return " b.BelegTyp = " + ((int) BelegTyp.Kundenauftrag).ToString() + " " +
				   "AND bap.fpAbgerufeneMenge < bap.fpMenge " + 
				   "AND bap.fpinRechnung < bap.fpMenge ";
		}

		private string WhereErstellen()
		{
			// Each optional filter adds a condition only when its value is set, and the date
			// bounds are inclusive on both ends.
			string													where			= string.Empty;
			if (this.kunde != null)
			{
				if (string.IsNullOrEmpty(where))
				{
					where	= " WHERE b.GeschaeftspartnerID = " + this.kunde.ID.ToString();
				}
				else
				{
					where	= where + " AND b.GeschaeftspartnerID = " + this.kunde.ID.ToString();
				}
			}
			if (this.artikel != null)
			{
				if (string.IsNullOrEmpty(where))
				{
					where	= " WHERE bap.ArtikelID = " + this.artikel.ID.ToString();
				}
				else
				{
					where	= where + " AND bap.ArtikelID = " + this.artikel.ID.ToString();
				}
			}
			if (this.datumVon != null)
			{
				if (string.IsNullOrEmpty(where))
				{
					where	= " WHERE bap.dateLieferfrist >= " + DbTools.DateToDBValue(this.datumVon);
				}
				else
				{
					where	= where + " AND bap.dateLieferfrist >= " + DbTools.DateToDBValue(this.datumVon);
				}
			}
			if (this.datumBis != null)
			{
				if (string.IsNullOrEmpty(where))
				{
					where	= " WHERE bap.dateLieferfrist <=" + DbTools.DateToDBValue(this.datumBis);
				}
				else
				{
					where	= where + " AND bap.dateLieferfrist <=" + DbTools.DateToDBValue(this.datumBis);
				}
			}

			// The booked, archive and open-quantity conditions are always added, so Auslesen never
			// reads booked or archived orders even without any other filter.
			if (string.IsNullOrEmpty(where))
			{
				where		= " WHERE b.bGebucht=0 AND b.bArchiv=0 AND ba.bArchiv=0 AND " + WhereAufträgeMengenErstellen();
			}
			else
			{
				where		= where + " AND b.bGebucht=0 AND b.bArchiv=0 AND ba.bArchiv=0 AND " + WhereAufträgeMengenErstellen();
			}

			return where;
		}

		/// <summary>
		/// Sums the gross total of the checked positions for the delivery address that have no
		/// follow-up position yet. Positions already carried into a later document add nothing.
		/// </summary>
		private decimal ZusatzwertBerechnen(int Liefansid)
		{
			decimal													wert;
			wert	= decimal.Zero;
			foreach (KommissionierlistenPosition pos in this.CheckedPositions.Values)
			{
				BasisArtikelPosition									belp			= pos.Artikelposition;
				if ((pos.LiefAnschrID == Liefansid) && !belp.HatFolgeposition)
				{
					wert	+= belp.GesamtPreisBrutto;
				}
			}

			return wert;
		}
	} // public class Kommissionierliste
} // Namespace
