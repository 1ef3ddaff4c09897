/*
 * Represents one count list of a stock-taking run: a row in the Zaehlliste table plus the
 * InventurVariante records assigned to it. An instance is built in one of three ways: loaded by ID
 * through Laden, created new from a selection option and a first variant (then written with
 * Insert, after which SetZählistenID stamps the new ID onto every held variant), or filled
 * directly by AlleZähllisten. ErmittleAlleArtikelpositionen2 groups the variants into
 * ZähllistenPositionsTag counting positions according to aufzählart, and UpdateLEOIstMenge spreads
 * an entered counted quantity over the variants of one position, adding or dropping variants as
 * needed. Abschliessen books the whole list in one transaction: it saves variants, merges counted
 * remnant pieces into their originals and releases the remnants from the inventory. The Auswahlart
 * column packs art in its low four bits and aufzählart in the bits above.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Reststückverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using Inventur = WaWi.Artikel.Inventur.Inventur;
namespace InventurModul
{
    /// <summary>
    /// Zusammenfassung für Zählliste.
    /// </summary>
    public class Zählliste
    {	   
		private User				 user;
		private DB_Connection		 dbConn;
		private int					 zähllisteID;
		private int                  InventurID;
		private string               nummer;
		private int					 artikelID;
		private string				 artikelNummer;
		private int					 lagerID;
		private int					 lagerbereichID;
		private int					 lagerplatzID;
		/// <summary>
		/// Number of positions on the list. AddPosition increments it, Laden reads it from the row,
		/// and ErmittleAlleArtikelpositionen2 resets it when it reloads the variants and uses it as
		/// the progress maximum.
		/// </summary>
		private int					 positionen;
		/// <summary>
		/// Selection kind. It is stored in the low four bits of Auswahlart, so its numeric value
		/// must stay below 16 or it spills into aufzählart.
		/// </summary>
		private ZähllistenAuswahlArt art;
		/// <summary>
		/// Scratch table keyed by strings such as "VariantenID•LagerplatzID[•Charge][•Zeichnung]".
		/// It is only created during ErmittleAlleArtikelpositionen2 and set back to null at the
		/// end; Aufteilung2 relies on it existing.
		/// </summary>
		private Hashtable			 test;
		/// <summary>
		/// Variants on this list. It can be empty after loading, and in that case Abschliessen and
		/// ErmittleAlleArtikelpositionen2 fill it through InventurVariante.Auflisten.
		/// </summary>
		private List<InventurVariante> inventurVarianten=new List<InventurVariante>();
		/// <summary>
		/// Counting positions built from inventurVarianten by ErmittleAlleArtikelpositionen2. Each
		/// tag holds one or more variants that are counted together.
		/// </summary>
		private List<ZähllistenPositionsTag> zpositionen=new List<ZähllistenPositionsTag>();
		/// <summary>
		/// Parallel arrays filled by BestimmeEKPs and read right afterwards by UpdateLEOIstMenge.
		/// The same index in leoids and leoekps always refers to the same variant.
		/// </summary>
		private int[]				 leoids;
		private decimal[]			 leoekps;
		private FenvitoDate			 zähldatum;
		private int					 zählerID;

        /// <summary>
        /// Grouping mode that decides how Aufteilung2 forms positions. It is stored in Auswahlart
        /// shifted left by four bits.
        /// </summary>
        public AufzählungsArt        aufzählart;
        /// <summary>
        /// When this equals Fehlmengenbasis.Mindestbestand, BestimmeEKPs reverses the EKP order, so
        /// a shortfall is filled starting with the most expensive stock object.
        /// </summary>
        public Fehlmengenbasis       fehler;
        public bool                  modified;
        /// <summary>
        /// Both flags are passed to the InventurVariante copy constructor when UpdateLEOIstMenge
        /// creates extra variants for a surplus.
        /// </summary>
        public bool                  ChargenNrKopiern;
        public bool                  ZeichnungsNrKopiern;
        /// <summary>
        /// Only exposed through the Lagerbewegungen property. Nothing else in this class reads it.
        /// </summary>
        private bool Lbw;
        public Zählliste(User user)
		{
			// Only the user and its database connection are set here. zähllisteID stays 0 until
			// Insert assigns it or AlleZähllisten sets it.
			this.user  = user;
			dbConn	   = user.Datenbankverbindung;
		}
		public Zählliste(User user, int zähllisteID):this(user)
		{
			// Reads the Zaehlliste row through Laden, which throws ApplicationException if the row
			// cannot be read.
			Laden(zähllisteID);
		}
		public Zählliste(User user,ZähllistenOption option,InventurVariante iv, int inventurID):this(user)
		{
			// New, unsaved list. Storage location IDs come from the first variant, artikelID and
			// artikelNummer are looked up from its VariantenID, and AddPosition makes positionen
			// 1. Insert has to follow before the list has an ID.
			art				  = option.art;
			InventurID		  = inventurID;
			this.lagerID	  = iv.LagerOrtID;
			this.lagerbereichID= iv.LagerBereichID;
			this.lagerplatzID = iv.LagerplatzID;
			zählerID		  = option.zählerID;
			this.BestimmeArtikelDaten(iv.VariantenID);
			AddPosition(iv);
		}

        // Dürfen nur Positionen vom gleichen Lager sein!!!!
		public void AddPosition(InventurVariante iv)
		{
			// Nothing here checks the location or duplicates. The same variant added twice is
			// listed and counted twice.
			inventurVarianten.Add(iv);
			positionen++;
		}
			
		public void SetZählistenID(IProgressDialog ipd)
		{
			// Without a progress dialog the updates run in a transaction begun and committed here.
			// With a dialog no transaction is begun here, and an abort returns early, leaving the
			// variants handled so far already updated.
			if(ipd==null) 
				dbConn.BeginTransaction();
			else
				ipd.SetMaximum(inventurVarianten.Count);
			
			foreach(InventurVariante iv in inventurVarianten)
			{
				// The ID is written to the database and mirrored on the in-memory object so both
				// stay in step.
				InventurVariante.UpdateZähllistenID(user,iv.InventurVarianteID, zähllisteID);
				iv.ZähllisteID=zähllisteID;
				if(ipd!=null)
				{
					ipd.Increment(1);
					if(ipd.Aborted) return;
				}
			}
			if(ipd==null)
				dbConn.Commit();	
		}

		public void Delete(ZähllistenPositionsTag ztag)
		{
			// For each variant of the position, the variant is removed from the list first and
			// only then are the remaining variants searched. So the variant being deleted never
			// counts as a match for itself.
			bool shouldKeep;
			foreach(InventurVariante iv in ztag.IVs)
			{
				shouldKeep=false;
				inventurVarianten.Remove(iv);
				foreach(InventurVariante iv2 in inventurVarianten)
					if(iv2.VariantenID==iv.VariantenID && iv2.LagerplatzID==iv.LagerplatzID)
					{
						shouldKeep=true;
						break;
					}
				if(!shouldKeep)
					InventurAuswahl.LöscheEinzelFlag(user,iv.InventurVarianteID);
				iv.Delete();
			}
			// The tag itself is dropped from the positions last, after each of its variants was
			// handled.
			zpositionen.Remove(ztag);
		}
		private void Delete(InventurVariante iv)
		{
			// Removes the variant from the in-memory list only. No database call and no change to
			// positionen happen here.
			inventurVarianten.Remove(iv);
		}
		private void Laden(int zähllisteID)
		{
			try
			{
				// Any failure, including a missing row, ends in the same ApplicationException from
				// the catch below. The original exception is not attached as inner exception.
				// zähllisteID is not assigned by this method.
				using(IDataReaderEx dr=dbConn.getResultReaderEx("select * from Zaehlliste where zaehllisteID ="+zähllisteID))
				{
                    if (!dr.Read())
                        throw new ApplicationException(Sprachtools.Translate("Die Daten der Zählliste #{0} konnten nicht gelesen werden!", zähllisteID));
						
					this.InventurID	      = dr.GetInt32("InventurID");
					this.nummer			  = dr.GetString		("aNummer");
					this.zählerID         = dr.GetInt32		    ("ZaehlerID");
	                artikelID			  = dr.GetNullsafeInt	("ArtikelID");
					lagerID			      = dr.GetNullsafeInt	("LagerID");
					lagerbereichID	  	  = dr.GetNullsafeInt	("LagerbereichID");
					lagerplatzID		  = dr.GetNullsafeInt	("LagerplatzID");
	                zähldatum			  = dr.GetFenvitoDate    ("dateDatum");
					positionen		   	  = dr.GetInt32			("Positionen");
                
                    // Unpacks Auswahlart. For example, a stored value of 0x23 (35) gives art 3
                    // from the low four bits and aufzählart 2 from the bits above.
                    this.art              = (ZähllistenAuswahlArt) (dr.GetInt32("Auswahlart")  & 0x0F);
                    this.aufzählart       = (AufzählungsArt)       (dr.GetInt32("Auswahlart") >> 4);
				}
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Daten der Zählliste #{0} konnten nicht gelesen werden!",zähllisteID));
			}
		}
		public void Insert()
		{
			// Inserts the row in its own transaction, rolling back and rethrowing on failure.
			// dateDatum is not written here; only Update writes it.
			try
			{
				dbConn.BeginTransaction();
				// The new row's ID becomes zähllisteID, which SetZählistenID and UpdateLEOIstMenge
				// later write onto the variants.
				this.zähllisteID = dbConn.InsertValues_ID("Zaehlliste", 
                    new Parameter("InventurID", InventurID),
                    new Parameter("aNummer", nummer),					
                    new Parameter("ZaehlerID", zählerID),
					new Parameter("Auswahlart", (((int)aufzählart)<<4)  | (int)art), 					
					new Parameter("ArtikelID", artikelID),
					new Parameter("LagerID", lagerID),
					new Parameter("LagerbereichID", lagerbereichID),
					new Parameter("LagerplatzID", lagerplatzID),
					new Parameter("Positionen", positionen));
				dbConn.Commit();
			}
			catch(Exception e) {dbConn.Rollback(); throw e;}
		}
		public void Update()
		{
			// Writes only number, counter, packed selection and date for the row with zähllisteID.
			// Location fields and positionen keep their stored values, and no transaction is begun
			// here.
			dbConn.UpdateValues("Zaehlliste","ZaehllisteID="+zähllisteID, 
				new Parameter("aNummer"	   , Nummer),				
				new Parameter("ZaehlerID"  , zählerID), // für die Zählerbatterie. darum auch das 'a' !!!
				new Parameter("Auswahlart", (((int)aufzählart)<<4) | (int)art),				
				new Parameter("dateDatum",zähldatum)
				);
		}
		public static void Delete(User user, int inventurID)
		{
			// Deletes every count list of the given inventory. The ZaehllisteID values on
			// inventurvariante rows are not touched here.
			user.Datenbankverbindung.nonquery("DELETE FROM zaehlliste WHERE InventurID="+inventurID);
		}
		public void SpeichernAlleArtikel()
		{
			// Unlike SpeichernModifiedArtikel, this calls Save on every variant whether it is
			// modified or not, all inside one transaction.
			dbConn.BeginTransaction();
			foreach(InventurVariante iv in inventurVarianten)
				iv.Save(false);
            dbConn.Commit();
		}
        #region Reststück Abschluss
        /// <summary>
        /// Books a stock movement for a remnant piece and adjusts the stock at that piece's storage
        /// place by menge. Reststück_Abschluss calls it after a merge. Every exception is only
        /// traced, so a failure here does not stop the closing run.
        /// </summary>
        private void Set_Lagerwerte_To_The_Right(int variantenID, int reststueckID, decimal menge)
        {
            try
            {
                // 1.)	lagerbewegung
                Reststück r = Reststück.Load(reststueckID);

                // bBewegungTyp is 1 for a positive quantity and 0 for zero or negative. The
                // document number is taken from a fresh Inventur object for InventurID.
                dbConn.InsertValues_ID("Lagerbewegung",
                    new Parameter("fpMenge", new DBValue(DbTools.ValueToDBValue(menge))),
                    new Parameter("dateBewegDatum", new DBValue(DbTools.ValueToDBValue(DateTime.Now))),
                    new Parameter("bBewegungTyp", menge>0 ? 1 : 0),
                    new Parameter("aSeriennummer", r.Seriennummer),
                    new Parameter("aChargennummer", r.Chargennummer),
                    new Parameter("aArtikelnummer", r.Artikel.Artikelnummer),
                    new Parameter("VariantenID", variantenID),
                    new Parameter("LagerPlatzID", r.LagerPlatzID),
                    new Parameter("aBelegNr", new Inventur(InventurID).InventurNr),
                    new Parameter("aText", "Lagerbuchung, da die Menge eines Reststückes manipuliert oder eine Neues angelegt wurde."),
                    new Parameter("eBewegungsBereich", 1),
                    new Parameter("aUsername", Benutzerverwaltung.User.Current.Username),
                    new Parameter("aReststuecknummer", r.Reststücknummer),
                    new Parameter("aBelegTyp", "Normalinventur"),
                    new Parameter("aZeichnungsNummer", r.Zeichnungsnummer));

                
                // 2.)	Varianten und Platzzuordnung
                LagerPlatz lp = LagerManager.GetLagerPlatz(Int32.Parse(dbConn.gettext("SELECT LagerPlatzID FROM Reststuecke WHERE ReststueckID ="+reststueckID)));
                // Stock assignment of the variant at the remnant's storage place. Its ID is above
                // 0 when it already exists.
                LagerVariante lv = new LagerVariante(Artikel.Load(variantenID),lp);

                if(lv.ID>0)
                    lv.BestandAnpassen(menge);
                else
                {
                    // For a new assignment the master data is saved first, so that BestandAnpassen
                    // has an existing record to change.
                    lv.RahmendatenSpeichern();
                    lv.BestandAnpassen(menge);
                }
            }
            catch(Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
            }
        }
        private void Reststück_Abschluss(ArrayList al)
        {
            // Merges one counted remnant (id_hinzu) into its original remnant (id_ziel), then
            // deletes the counted row and books the added quantity through
            // Set_Lagerwerte_To_The_Right.
            int id_hinzu=0, id_ziel=0, temp=0;
            bool mengefound = false;
            decimal wert1 = 0, hinzmenge = 0, hinzpps = 0;
            Einheit hinzvkeinheit = null, hinzppseinheit = null;
            foreach (object o in al)
            {
                // Entries are sorted by what they parse as. The first integer becomes id_hinzu and
                // a later one id_ziel; the first decimal becomes the quantity and a later one the
                // PPS quantity; the first Einheit becomes the sales unit and the second the PPS
                // unit. Abschliessen supplies fpMenge, fpMengePPS, ReststueckID,
                // OriginalReststueckID and the two units, in that order.
                if (int.TryParse(o.ToString(), out temp)) // ID's der Reststücke
                {
                    if (id_hinzu == 0) id_hinzu = temp;
                    else id_ziel = temp;
                }
                else if (decimal.TryParse(o.ToString(), out wert1)) // Mengen des obigen
                {
                    if (!mengefound)
                    {
                        hinzmenge = wert1;
                        mengefound = true;
                    }
                    else hinzpps = wert1;
                }
                else if (o is Einheit) // Einheiten des obigen
                {
                    if (hinzvkeinheit == null)
                        hinzvkeinheit = o as Einheit;
                    else hinzppseinheit = o as Einheit;
                }
            }
            try
            {
                // Nothing is changed unless both remnant IDs were found as non-zero values.
                if (id_hinzu != 0 && id_ziel != 0) // Falls aus unbekannten Gründen doch die ID fehler liegen sort so nichts passieren!!!
                {
                    // fpMengePPSWE holds a unit ID. If the target's PPS unit differs from the
                    // incoming one, the incoming PPS quantity is converted into the unit recorded
                    // on the id_hinzu row.
                    if (Int32.Parse(dbConn.gettext("SELECT fpMengePPSWE FROM Reststuecke WHERE ReststueckID=" + id_ziel)) != hinzppseinheit.ID)
                    {
                        Einheit OrgEinheit = EinheitenTabelle.GetEinheitByID(Int32.Parse(dbConn.gettext("SELECT fpMengePPSWE FROM Reststuecke WHERE ReststueckID=" + id_hinzu)));
                        WertEinheit we = new WertEinheit(hinzpps, hinzppseinheit);
                        we.ConvertTo(OrgEinheit);
                        hinzppseinheit = we.AktEinheit;
                        hinzpps = we.Wert;
                    }

                    // The additions are sent as SQL expressions, so the database adds to the
                    // current stored values. Both unit columns are overwritten with the incoming
                    // units.
                    dbConn.UpdateValues("reststuecke", "ReststueckID=" + id_ziel,
                        new Parameter("fpMenge", new DBValue("fpMenge+" + DbTools.ValueToDBValue(hinzmenge))),
                        new Parameter("fpMengePPS", new DBValue("fpMengePPS+" + DbTools.ValueToDBValue(hinzpps))),
                        new Parameter("fpMengeWE", hinzvkeinheit.ID),
                        new Parameter("fpMengePPSWE", hinzppseinheit.ID));

                    DataReaderEx dr = dbConn.getResultReaderEx("SELECT LagerObjektID FROM Reststuecke WHERE ReststueckID=" + id_ziel);
                    if (dr.Read())
                    {
                        // If the target remnant has no stock object, the quantity goes onto the
                        // highest-numbered lagereinzelobjekte row of the same variant that has no
                        // fapid.
                        if (dr.IsDBNull("LagerObjektID"))
                        {
                            try
                            {
                                //Falls am Lagerplatz Varianten verstreut sind, ist es egal welches LEO genommen wird, es darf aber nicht null sein.
                                dbConn.nonquery("UPDATE lagereinzelobjekte SET fpMenge=fpMenge+" +
                                    DbTools.ValueToDBValue(hinzmenge) +
                                    " WHERE LagerObjektID=" +
                                    dbConn.gettext("SELECT MAX(LagerObjektID) FROM lagereinzelobjekte WHERE fapid IS NULL AND VariantenID=" + dbConn.gettext("SELECT VariantenID FROM reststuecke WHERE ReststueckID=" + id_ziel)));
                            }
                            catch (Exception e)
                            {
                                try
                                {
                                    // If that update throws, a new stock object is inserted for
                                    // the target's place and variant, using the variant's data and
                                    // its last purchase price. If this also fails, a
                                    // NotSupportedException naming the remnant number ends the
                                    // merge.
                                    System.Diagnostics.Trace.WriteLine(e);
                                    int id = int.Parse(dbConn.gettext("SELECT VariantenID FROM reststuecke WHERE ReststueckID=" + id_ziel));
                                    Artikel Var = Artikel.Load(id);
                                    dbConn.InsertValues_ID("Lagereinzelobjekte",
                                        new Parameter("LagerPlatzID", Int32.Parse(dbConn.gettext("SELECT LagerPlatzID FROM Reststuecke WHERE ReststueckID=" + id_ziel))),
                                        new Parameter("VariantenID", id),
                                        new Parameter("aZeichnungsnummer", Var.BasisArtikel.Zeichnungsnummer),
                                        new Parameter("aVersion", Var.BasisArtikel.Version),
                                        new Parameter("fpMenge", new DBValue(DbTools.ValueToDBValue(hinzmenge))),
                                        new Parameter("fpEKP", new DBValue(DbTools.ValueToDBValue(Var.LetzterEKP))),
                                        new Parameter("aBezeichnung", Var.Bezeichnung),
                                        new Parameter("LieferantenID", null),
                                        new Parameter("HerstellerID", null),
                                        new Parameter("EKFaktorID", Var.BasisArtikel.EKFaktorID));
                                }
                                catch (Exception ea)
                                {
                                    System.Diagnostics.Trace.WriteLine("private void Reststück_Abschluss(ArrayList al) in Zählliste");
                                    System.Diagnostics.Trace.WriteLine(ea);
                                    throw new NotSupportedException("Beim Abschluss der Inventur ist es zu einem Fehler gekommen.\nDas Reststück " + dbConn.gettext("SELECT aReststuecknummer FROM Reststuecke WHERE ReststueckID=" + id_ziel) + " konnte nicht zugeordnet werden!!!", ea);
                                }
                            }
                        }
                        else
                            dbConn.nonquery("UPDATE lagereinzelobjekte SET fpMenge=fpMenge+" + DbTools.ValueToDBValue(hinzmenge) + " WHERE LagerObjektID=" + dr.GetString("LagerObjektID"));
                    }
                    // The counted row is deleted only after its quantity was transferred. The
                    // VariantenID lookup that follows reads the target row, which still exists.
                    dbConn.nonquery("DELETE FROM reststuecke WHERE ReststueckID=" + id_hinzu);
                    Set_Lagerwerte_To_The_Right(Int32.Parse(dbConn.gettext("SELECT VariantenID FROM reststuecke WHERE ReststueckID=" + id_ziel)), id_ziel, hinzmenge);
                }
            }
            catch (Exception e) { throw e; } 
        }
        #endregion

		public void SpeichernModifiedArtikel(IProgressDialog ipd)
		{
			// Everything runs in one transaction and only variants flagged Modified are saved. An
			// abort rolls back all saves done so far and leaves the dialog open; a full run
			// commits and then closes the dialog.
			dbConn.BeginTransaction();
            int max = inventurVarianten.Count;
            int count=0;
            if(ipd!=null)ipd.SetMaximum(max);
			foreach(InventurVariante iv in inventurVarianten)
			{	
				if (iv.Modified) iv.Save(false);
				 
                if (ipd != null)
                {
                    count++;
                    ipd.SetText(count + " von " + max + " Positionen gespeichert");
                    ipd.Increment(1);
                    if (ipd.Aborted) { dbConn.Rollback(); return; }
                }
			}
			dbConn.Commit();
            if (ipd != null)ipd.CloseDialog(false);
		}

        #region Inventur abschliessen
        public void Abschliessen(IProgressDialog ipd, bool updateinventurwert)
        {
            try
            {
                // ipd must not be null, because it is used without a check. A list loaded without
                // variants fetches them here first.
                if (inventurVarianten.Count == 0)
                    inventurVarianten = InventurVariante.Auflisten(user, this);

                int count = 0, InvId = -1, max = inventurVarianten.Count;
                art_ikel saven;
                Dictionary<Int32, art_ikel> varianten = new Dictionary<Int32, art_ikel>(inventurVarianten.Count);

                ipd.SetMinimum(0);
                ipd.SetMaximum(max);
                dbConn.BeginTransaction();
                int id;
                StringBuilder sb = new StringBuilder();
                // Collects each distinct VariantenID once into a parenthesised list for
                // FIXIt.LockRows. For example, IDs 7, 12, 7, 30 give "7,12,30,", the trailing
                // comma becomes ')' and '(' is put in front, giving "(7,12,30)".
                Dictionary<int, int> liste = new Dictionary<int, int>();
                foreach (InventurVariante iv in inventurVarianten)
                {
                    id = iv.VariantenID;
                    if (!liste.ContainsKey(id))
                    {
                        liste.Add(id, 0);
                        sb.Append(id.ToString());
                        sb.Append(',');
                    }
                }
                if (sb.Length > 0)
                {
                    sb[sb.Length - 1] = ')';
                    sb.Insert(0, '(');
                    FIXIt.LockRows(dbConn, sb.ToString());
                }

                foreach (InventurVariante iv in inventurVarianten)
                {
                    // InvId comes from the first variant and is used after the loop for the
                    // inventory-value update. If there are no variants it stays -1.
                    if (InvId == -1)
                    {
                        InvId = iv.InventurID;
                        string x = iv.aktInventur.InventurNr.ToString();
                    }

                    try
                    {
                        // A FenvitoIllegalOperationException from this call is swallowed, so the
                        // variant is still saved and processed. The abort check in the same try is
                        // skipped in that case.
                        iv.AktualisiereLEO();
                        // falls die Inventur während des Updates beendet wird.

                        if (ipd.Aborted) { dbConn.Rollback(); return; }
                    }
                    catch (DatabaseLibrary.Base.FenvitoIllegalOperationException) { }
                    if (iv.Modified) iv.Save(false);

                    // Sums IstMenge per VariantenID. For example, two variants of ID 7 with 3 and
                    // 4 give a Menge of 7.
                    if (varianten.TryGetValue(iv.VariantenID, out saven))
                    {
                        saven.Menge = saven.Menge + iv.IstMenge;
                        varianten[iv.VariantenID] = saven;
                    }
                    else
                    {
                        saven = new art_ikel();
                        saven.Nummer = iv.VariantenNummer;
                        saven.Menge = iv.IstMenge;
                        varianten.Add(iv.VariantenID, saven);
                    }
                    #region Methode über die Sreststuecke einzeln pro Variante
                    try
                    {
                        // Reads every remnant of this variant and inventory that has an original.
                        // Each row is turned into the six entries Reststück_Abschluss expects, and
                        // al is cleared after each call, so each call sees exactly one row.
                        DataReaderEx prozesse = dbConn.getResultReaderEx("SELECT * FROM Reststuecke WHERE VariantenID=" + iv.VariantenID + " AND InventurID=" + iv.InventurID + " AND OriginalReststueckID IS NOT NULL");
                        ArrayList al = new ArrayList();
                        while (prozesse.Read())
                        {
                            al.Add(prozesse.GetDecimal("fpMenge"));
                            al.Add(prozesse.GetDecimal("fpMengePPS"));
                            al.Add(prozesse.GetNullsafeInt("ReststueckID"));
                            al.Add(prozesse.GetNullsafeInt("OriginalReststueckID"));
                            al.Add(EinheitenTabelle.GetEinheitByID(prozesse.GetNullsafeInt("fpMengeWE")));
                            al.Add(EinheitenTabelle.GetEinheitByID(prozesse.GetNullsafeInt("fpMengePPSWE")));
                            // The abort check comes before the merge of the current row, so a
                            // rolled-back run never leaves a half-merged remnant in the
                            // transaction.
                            if (ipd.Aborted)
                            {
                                dbConn.Rollback();
                                return;
                            }
                            Reststück_Abschluss(al);
                            al.Clear();
                        }
                    }
                    catch (Exception e) { throw e; }
                    #endregion

                    count++;
                    ipd.SetText(count + " von " + max + " Positionen bearbeitet");
                    ipd.Increment(1);
                    if (ipd.Aborted) { dbConn.Rollback(); return; }
                }
                LagerEinzelobjekt.LöscheUnbenutzteObjekte();
                // Multi-table UPDATE that copies fpIstWert into fpInventurWert for every variant
                // of inventory InvId, not just those on this list.
                if (updateinventurwert)
                    dbConn.nonquery("UPDATE Varianten v,InventurVariante iv SET v.fpInventurWert=iv.fpIstWert WHERE v.VariantenID=iv.VariantenID AND iv.InventurID=" + InvId);
                // Releases all remnants of the inventory held in the InventurID field, before the
                // commit that finishes the closing run.
                dbConn.nonquery("UPDATE reststuecke SET InventurID=NULL WHERE InventurID=" + InventurID);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message, ex);
            }
        }
        #endregion

        #region Sonstiges
        	
		private void BestimmeArtikelDaten(int variantenID)
		{
			// Ermittlung der Artikelnr und ArtikelID zu variantenID
			try
			{
				// Joins the variant to its base article. If no row is found, artikelID and
				// artikelNummer stay unchanged; any database error becomes an ApplicationException
				// with an empty message.
				using (IDataReaderEx dr=dbConn.getResultReaderEx("SELECT b.BasisArtikelID, v.aArtikelNummer FROM varianten v, basisartikel b " +
					" WHERE b.BasisArtikelID=v.BasisArtikelID AND v.VariantenID="+variantenID))
				{
					if(dr.Read())
					{
						artikelID		= dr.GetInt32("BasisArtikelID");
						artikelNummer	= dr.GetString("aArtikelNummer");
					}
				}
			}
			catch(Exception )
			{ 
				throw new ApplicationException("");
			}
		}
        #endregion	
			
		
		public bool ContainsLagerVariante(InventurVariante iv)
		{
			// Uses InventurVariante's equality, so the result depends on how that type compares
			// its instances.
			return inventurVarianten.Contains(iv);
		}
		internal void ResetToRelode()
		{
			// An empty list makes the next ErmittleAlleArtikelpositionen2 or Abschliessen reload
			// the variants from the database.
			inventurVarianten.Clear();
			modified=true;
		}
		internal void ErmittleAlleArtikelpositionen2(IProgressDialog ipd)
		{
			// ipd must not be null. positionen is reset to the loaded count only when the variants
			// are actually reloaded here.
			if(inventurVarianten.Count == 0) 
			{	
				Trace.WriteLine("=== Artikel werden geladen ===","ZÄHLLISTE");
				ipd.SetText("Artikel werden geladen");
				inventurVarianten = InventurVariante.Auflisten(user, this);
				this.positionen=inventurVarianten.Count;
			}
                	
			//Zählpositionen setzen
			int i = 0;
			ipd.SetText("Zählliste wird generiert");
			ipd.SetStep(1);
			ipd.SetMaximum(this.positionen);
			
			// Positions are rebuilt from scratch. Grouped tags collect in test and are appended
			// after the serial-number tags that Aufteilung2 adds directly, in the Hashtable's
			// enumeration order.
			zpositionen.Clear();
			test = new Hashtable();
			
			foreach(InventurVariante iv in inventurVarianten)
			{
				this.Aufteilung2(iv);
				// On abort the method returns with zpositionen only partly filled and the dialog
				// not closed by this method.
				if(ipd.Aborted) 
					return;
				i++;
				ipd.PerformStep();
			}
			foreach(ZähllistenPositionsTag zpt in test.Values)
				this.zpositionen.Add(zpt);
			test=null;
			ipd.CloseDialog(false);
		}
		private void Aufteilung2(InventurVariante iv) 
		{
			string s;
			ZähllistenPositionsTag zpt;
			// Variants with the same key share one tag. For example, in Chargen mode two variants
			// of VariantenID 7 on place 3 with batch "A" both map to "7•3•A" and end up in a
			// single tag with two variants.
			switch(this.aufzählart)
			{
				case AufzählungsArt.Keine:
					s=iv.VariantenID.ToString()+"•"+iv.LagerplatzID;
					if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
					else test.Add(s,new ZähllistenPositionsTag(iv));
					break;
				case AufzählungsArt.Chargen:
					s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Chargennummer;
					if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
					else test.Add(s,new ZähllistenPositionsTag(iv));
					break;
				case AufzählungsArt.Zeichnung:
					s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Zeichnungsnummer;
					if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
					else test.Add(s,new ZähllistenPositionsTag(iv));
					break;
				case AufzählungsArt.Serien:
					// In the serial modes, each serial-numbered variant gets its own tag placed
					// straight into zpositionen, so every piece is counted separately.
					if (iv.SeriennrVerw)
					{
						zpt=new ZähllistenPositionsTag(iv);
						zpositionen.Add(zpt);
					}
					else
					{
						s=iv.VariantenID+"•"+iv.LagerplatzID;
						if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
						else test.Add(s,new ZähllistenPositionsTag(iv));
					}
					break;
				case AufzählungsArt.SerieCharge:
					if (iv.SeriennrVerw)
					{
						zpt=new ZähllistenPositionsTag(iv);
						zpositionen.Add(zpt);
					}
					else
					{
						s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Chargennummer;
						if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
						else test.Add(s,new ZähllistenPositionsTag(iv));
					}
					break;
				case AufzählungsArt.SerieZeichnung:
					if (iv.SeriennrVerw)
					{
						zpt=new ZähllistenPositionsTag(iv);
						zpositionen.Add(zpt);
					}
				else
					{
						s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Zeichnungsnummer;
						if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
						else test.Add(s,new ZähllistenPositionsTag(iv));
					}
					break;
				case AufzählungsArt.ChargeZeichnung:
					// Batch management takes precedence over drawing management. A variant with
					// neither is put into no position in this mode.
					if (iv.ChargennrVerw)
					{
						s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Chargennummer;
						if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
						else test.Add(s,new ZähllistenPositionsTag(iv));
					}
					else if (iv.ZeichnungsnrVerw)
					{
						s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Zeichnungsnummer;
						if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
						else test.Add(s,new ZähllistenPositionsTag(iv));
					}
					break;
				case AufzählungsArt.SerieChargeZeichnung:
					// Priority is serial, then batch plus drawing, then batch, then drawing. A
					// variant with none of these gets no position in this mode.
					if (iv.SeriennrVerw)
					{
						zpt=new ZähllistenPositionsTag(iv);
						zpositionen.Add(zpt);
					}
					else if (iv.ChargennrVerw && iv.ZeichnungsnrVerw)
					{
						s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Chargennummer+"•"+iv.Zeichnungsnummer;
						if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
						else test.Add(s,new ZähllistenPositionsTag(iv));
					}
					else if (iv.ChargennrVerw)
					{
						s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Chargennummer;
						if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
						else test.Add(s,new ZähllistenPositionsTag(iv));
					}
					else if (iv.ZeichnungsnrVerw)
					{
						s=iv.VariantenID+"•"+iv.LagerplatzID+"•"+iv.Zeichnungsnummer;
						if (test.ContainsKey(s)) ((ZähllistenPositionsTag)test[s]).AddIV(iv);
						else test.Add(s,new ZähllistenPositionsTag(iv));
					}
					break;
			}					
              				
		}
		public bool UpdateLEOIstMenge(ZähllistenPositionsTag ztag,decimal menge)
		{
            // An entered 0 zeroes the tag and every variant in it, skipping all capacity and
            // distribution logic. The method returns true on every path.
            if (menge == 0)
            {
                ztag.IstMenge = 0;
                foreach (InventurVariante iv in ztag.IVs)
                    iv.IstMenge = 0;
                return true;
            }

			decimal max=decimal.MaxValue;

			// Only a managed, non-standard storage place limits the quantity. max becomes its
			// capacity, and otherwise stays decimal.MaxValue.
			if(ztag.Lagerplatzverwaltung && !ztag.StandardLagerplatz)
			{
				LagerPlatz lp = LagerManager.GetLagerPlatz(ztag.LagerplatzID);
				max=(decimal)lp.Kapazität;
				if((decimal)lp.Kapazität<menge)
                    FenvitoEvents.Notification(Sprachtools.Translate("Die eingegebene Istmenge liegt über der maximalen Kapazität des Lagerplatzes.\r\nAlle Mengen die über dem Maximum des Lagerplatzes liegen, werden in den übergeordneten Lagerbereich gebucht."));
			}
			if(ztag.Menge==menge)
			{
				// A count equal to the tag's Menge confirms the target: each variant's actual
				// quantity is set to its target quantity.
				foreach(InventurVariante iv in ztag.IVs)
					iv.IstMenge=iv.SollMenge;
			}
			else if(ztag.Menge>menge)
			{
				// Shortfall case. Variants with target 0 leave the list (they stay in the tag),
				// then the quantity is handed out in the order BestimmeEKPs produced. Each variant
				// gets up to its target, and the one whose target exceeds what is left gets the
				// remainder. For example, targets 5 and 4 with EKPs 2 and 3 and an entered 7 give
				// 5 and then 2.
				foreach(InventurVariante iv in ztag.IVs)
					if(iv.SollMenge==0)
						Delete(iv);
				BestimmeEKPs(ztag);
			
				for(int i=0;i<leoids.Length;i++)
				{
					foreach(InventurVariante iv in ztag.IVs)
						if(leoids[i]==iv.LEOID)
						{
							if(iv.SollMenge<=menge)
							{
								iv.IstMenge=iv.SollMenge;
								menge-=iv.IstMenge;
								break;
							}
							else
							{
								iv.IstMenge=menge;
								menge=0;
								break;
							}
						}
				}
			}
			else if(ztag.Menge<menge)
			{
				// Surplus case. menge2 tracks the part not yet assigned, and _istmenge tracks the
				// running total compared against max.
				decimal menge2=menge, _istmenge=0;
				bool soll;
				{// großer Update vor add
					soll=true;
					if(soll)
					{
						// First pass: each variant gets its target, or 1 when the target is 0,
						// while the quantity lasts and the total is below max; the rest leave the
						// list. For example, targets 4 and 3 with an entered 10 give 4 and 3,
						// leaving menge2 = 3.
						foreach(InventurVariante iv in ztag.IVs)
							if(menge2>=0 && _istmenge<max)
							{
								iv.IstMenge= (iv.SollMenge==0) ? 1:iv.SollMenge;
								menge2-=iv.IstMenge;
								_istmenge+=iv.IstMenge;
							}
							else
							{
								if(iv.SollMenge<0) iv.IstMenge=0;
								this.Delete(iv);
							}
					}
				}
				if(ztag.SerienNrVerw)
				{
                    if (menge2 > 0)
                    {
                        // Each surplus piece becomes a new copied variant with target 0 and actual
                        // 1, registered on this list. The first loop stops once more than max
                        // pieces were made, and the second loop creates the rest. For example, max
                        // 5 and menge2 8 give 6 pieces in the first loop and 2 in the second.
                        InventurVariante up = ztag.IVs[0];
                        _istmenge = 0;
                        for (; menge2 > 0; )
                        {
                            InventurVariante iv = new InventurVariante(up, ChargenNrKopiern, ZeichnungsNrKopiern);
                            iv.SollMenge = 0;
                            iv.IstMenge = 1;
                            inventurVarianten.Add(iv);
                            InventurVariante.UpdateZähllistenID(user, iv.InventurVarianteID, this.zähllisteID);
                            _istmenge++;

                            menge2--;
                            if (_istmenge > max)
                                break;
                        }
                        for (int i = 0; i < menge2; i++)
                        {
                            InventurVariante iv = new InventurVariante(up, ChargenNrKopiern, ZeichnungsNrKopiern);
                            iv.SollMenge = 0;
                            iv.IstMenge = 1;
                            LagerPlatz lp = LagerManager.GetLagerPlatz(iv.LagerplatzID);
                            iv.LagerplatzID = lp.ID;
                            iv.LagerplatzNummer = lp.Nummer;
                            inventurVarianten.Add(iv);
                            InventurVariante.UpdateZähllistenID(user, iv.InventurVarianteID, this.zähllisteID);
                        }
                    }
				}
                else if (ztag.ChargenNrVerw)
                {
                    // If the tag's Menge is 0 the whole surplus goes onto the first variant;
                    // otherwise new copied variants take at most max each. For example, max 10 and
                    // a surplus of 25 give new variants with 10, 10 and 5.
                    if (ztag.Menge == 0)
                    {
                        ztag.IVs[0].IstMenge += menge2;
                    }
                    else if (menge2 > 0)
                    {
                        do
                        {
                            InventurVariante iv = new InventurVariante(ztag.IVs[0], ChargenNrKopiern, ZeichnungsNrKopiern);
                            if (menge2 > max) { menge2 -= max; iv.IstMenge = max; }
                            else
                            {
                                iv.IstMenge = menge2;
                                menge2 = 0;
                            }
                            iv.SollMenge = 0;
                            inventurVarianten.Add(iv);
                            InventurVariante.UpdateZähllistenID(user, iv.InventurVarianteID, this.zähllisteID);
                        }
                        while (menge2 > 0);
                    }
                }
                else if (ztag.ZeichnungsNrVerw)
                {
                    // Same splitting as the batch case, applied to drawing-number-managed
                    // positions.
                    if (ztag.Menge == 0)
                    {
                        ztag.IVs[0].IstMenge += menge2;
                    }
                    else if (menge2 > 0)
                    {
                        do
                        {
                            InventurVariante iv = new InventurVariante(ztag.IVs[0], ChargenNrKopiern, ZeichnungsNrKopiern);
                            if (menge2 > max) { menge2 -= max; iv.IstMenge = max; }
                            else
                            {
                                iv.IstMenge = menge2;
                                menge2 = 0;
                            }
                            iv.SollMenge = 0;
                            inventurVarianten.Add(iv);
                            InventurVariante.UpdateZähllistenID(user, iv.InventurVarianteID, this.zähllisteID);
                        }
                        while (menge2 > 0);
                    }
                }
                else
                {
                    // Without batch, drawing or serial management, the first variant is filled up
                    // to max and any rest goes into one new variant. For example, max 20, tag
                    // IstMenge 15 and surplus 8 give the first variant 20 and the new one 3.
                    if (ztag.IstMenge + menge2 > max)
                    {   // hier gibt es einen anderen Lagerplatz, daher Bestand aufteilen
                        menge2 -= (max - ztag.IstMenge);
                        ztag.IVs[0].IstMenge = max;
                    }
                    else
                    {
                        ztag.IVs[0].IstMenge += menge2;
                        menge2 = 0;
                    }
                    if (menge2 > 0)
                    {
                        // The one-argument copy constructor is used, so the two copy flags play no
                        // part here.
                        InventurVariante iv = new InventurVariante(ztag.IVs[0]);
                        iv.IstMenge = menge2;
                        iv.SollMenge = 0;
                        LagerPlatz lp = LagerManager.GetLagerPlatz(iv.LagerplatzID);
                        iv.LagerplatzID = lp.ID;
                        iv.LagerplatzNummer = lp.Nummer;
                        inventurVarianten.Add(iv);
                        InventurVariante.UpdateZähllistenID(user, iv.InventurVarianteID, this.zähllisteID);
                    }
                }
			}
			return true;
		}
		private void BestimmeEKPs(ZähllistenPositionsTag ztag)
		{
			// Builds the order used by the shortfall case. Variants with a LEOID get the fpEKP of
			// that stock object, or 0 if no row is found, and variants without a LEOID get 0.
			leoids=new int[ztag.IVs.Count];
			leoekps=new decimal[ztag.IVs.Count];
			int j=0;
			foreach(InventurVariante iv in ztag.IVs)
			{
				if(iv.LEOID>0)
				{
					try
					{
						using(IDataReaderEx rdr_aktl=dbConn.getResultReaderEx("SELECT fpEKP FROM LagerEinzelObjekte WHERE LagerObjektID="+iv.LEOID))
						{
							if(!rdr_aktl.Read())
								leoekps[j]=0;
							else	
								leoekps[j]=rdr_aktl.GetDecimal("fpEKP");
							leoids[j]=iv.LEOID;
							j++;
						}
					}
					catch(Exception )
					{ 
						throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des fpEKP aus dem Lagereinzelobjekt ID={0} aufgetreten",iv.LEOID));
					}
				} 
				else
				{
					leoekps[j]=0;
					leoids[j]=iv.LEOID;
					j++;
				}
			}
			// Sorts the EKPs ascending and moves the IDs along. For example, LEOs 11 (3.5), 12
			// (1.2) and 0 give ids [0,12,11]; Mindestbestand reverses this to [11,12,0].
			// Array.Sort is not stable, so the order of equal EKPs is not fixed.
			Array.Sort(leoekps,leoids);
			if(fehler==Fehlmengenbasis.Mindestbestand)
			{
				Array.Reverse(leoekps);
				Array.Reverse(leoids);
			}
		}
        #region hier lossen wir schön die Kapselung durchbrechen
        /// <summary>
        /// Diese Methode liefert ausschließlich fürs Inventurmodul und die Zählliste die BASISARTIKELID. 
        /// Benötigt man lediglich in diesem Fall diese ist die Sichtbarkeit der Methode deklariert.
        /// </summary>
        /// <param name="user">user</param>
        public static int BasisArtikelID(User user, int variantenID)
        {
            DB_Connection dbConn = user.Datenbankverbindung;
            // Returns 0 when the variant does not exist.
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT BasisArtikelID FROM varianten WHERE VariantenID=" + variantenID))
            {
                if (dr.Read())
                {
                    return dr.GetInt32("BasisArtikelID");
                }
            }
            return 0;
        }
        public static string VKEinheit(User user, int variantenID)
        {
            DB_Connection dbConn = user.Datenbankverbindung;
            try
            {
                // Returns an empty string when no row is found; any database error becomes an
                // ApplicationException with an empty message.
                using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT b.aVKEinheit FROM varianten v, basisartikel b " +
                    "WHERE v.BasisArtikelID=b.BasisArtikelID and v.VariantenID=" + variantenID))
                {
                    if (dr.Read())
                        return dr.GetString("aVKEinheit");
                }
            }
            catch (Exception)
            {
                throw new ApplicationException("");
            }
            return "";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Liefert alle Zähllsiten ohne Inventurvarianten.
        /// </summary>
        /// <param name="user">user</param>
        /// <returns>Gibt alle Zähllistenobjekte zurück</returns>
        public static List<Zählliste> AlleZähllisten(User user, int inventurID)
        {
            List<Zählliste> zähllisten = new List<Zählliste>();
            try
            {
                // Each list is filled directly from its row, zähllisteID included, and has no
                // variants loaded. Those are fetched later by Abschliessen or
                // ErmittleAlleArtikelpositionen2.
                using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx("select * from Zaehlliste where InventurID="+inventurID))
                {
                    while (dr.Read())
                    {
                        Zählliste zl = new Zählliste(user);
                        zl.zähllisteID = dr.GetInt32("ZaehllisteID");
                        zl.InventurID = dr.GetInt32("InventurID");
                        zl.nummer = dr.GetString("aNummer");
                        zl.zählerID = dr.GetInt32("ZaehlerID");
                        zl.artikelID = dr.GetNullsafeInt("ArtikelID");
                        zl.lagerID = dr.GetNullsafeInt("LagerID");
                        zl.lagerbereichID = dr.GetNullsafeInt("LagerbereichID");
                        zl.lagerplatzID = dr.GetNullsafeInt("LagerplatzID");
                        zl.zähldatum = dr.GetFenvitoDate("dateDatum");
                        zl.positionen = dr.GetInt32("Positionen");
                        zl.art = (ZähllistenAuswahlArt)(dr.GetInt32("Auswahlart") & 0x0F);
                        zl.aufzählart = (AufzählungsArt)(dr.GetInt32("Auswahlart") >> 4);
                        zähllisten.Add(zl);
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln der Zähllisten aufgetreten."));
            }
            return zähllisten;
        }
        public static int CreateStandardStartZählliste(User user, ZähllistenOption option, Inventur inventur)
        {
            int ret = -1;
            user.Datenbankverbindung.BeginTransaction();
            // Positionen counts distinct VariantenID values of the inventory, not inventurvariante
            // rows.
            int count = int.Parse(user.Datenbankverbindung.getSingleRow("SELECT COUNT(DISTINCT VariantenID) FROM inventurvariante WHERE InventurID=" + inventur.InventurID)[0].ToString());
            // The start list gets number 1 and no article or location, so it spans the whole
            // inventory.
            ret = user.Datenbankverbindung.InsertValues_ID("zaehlliste", new Parameter("InventurID", inventur.InventurID),
                    new Parameter("aNummer", 1), new Parameter("ArtikelID", null), new Parameter("Auswahlart", (((int)option.aufzählungsart)<<4) | ((int)option.art)),
                    new Parameter("LagerID", null), new Parameter("LagerbereichID", null), new Parameter("LagerplatzID", null), new Parameter("Positionen", count), new Parameter("ZaehlerID", option.zählerID));
            user.Datenbankverbindung.Commit();
            // Runs after the commit, outside the transaction, and assigns every inventurvariante
            // of the inventory to the new list.
            user.Datenbankverbindung.nonquery("UPDATE inventurvariante SET ZaehllisteID=" + ret + " WHERE InventurID="+inventur.InventurID);
            return ret;
        }
        
        public int ZähllisteID
		{
			get{return zähllisteID;}
		}	 
		public string Nummer
		{
			get{return nummer;}
			set{nummer=value;}
		}		 
		public ZähllistenAuswahlArt Art
		{
			get{return art;}
		}	
		public int ArtikelID
		{
			get{return artikelID;}
		}			
		public string ArtikelNummer
		{
			get
			{
				// Loaded lazily and cached. An artikelID of 0 always yields the empty string,
				// which also skips the query below.
				if(artikelID==0) artikelNummer=string.Empty;
				// The query filters by base article ID, so when a base article has several
				// variants, more than one row matches.
				if(artikelNummer == null) artikelNummer = dbConn.gettext("SELECT aArtikelnummer FROM Varianten WHERE BasisartikelID="+artikelID);
				return artikelNummer;
			}		  
		}		    
		public int LagerID
		{
			get{return lagerID;}
		}	   
		public int LagerbereichID
		{
			get{return lagerbereichID;}
		}	 
		public int LagerplatzID
		{
			get{return lagerplatzID;}
		}		
		public int Positionen
		{
			get{return positionen;}
		}	   
		public int ZählerID
		{
			get{return zählerID;}
			set{zählerID=value;}
		}	
		public List<InventurVariante> Inventurvarianten
		{
			get{return inventurVarianten;}
		}
		public List<ZähllistenPositionsTag> ZPositionen
		{
			get{return zpositionen;}
		}
		public FenvitoDate Zähldatum
		{
			get{return zähldatum;}
			set{zähldatum=value;}
		}
        /// <summary>
        /// Only stores and returns Lbw. No logic in this class depends on it.
        /// </summary>
        public bool Lagerbewegungen
        {get{return this.Lbw;}set{this.Lbw=value;}}
        #endregion
	}
}
