/*
 * Imports open sales documents from the KHK source tables into the ERP document store in three
 * stages. First, a set of open documents is collected and widened through position references
 * until it stops growing. Then each collected document becomes an ERP document, and each
 * source-to-target pair is logged in the dtBelege mapping table. Finally, offers and orders listed
 * in that table get their positions, header text and footer text. The mapping table is written to
 * XML between runs, and the position import reads it back. The position import is the only stage
 * that runs inside a database transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;

using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Misc;
using ZephirEinrichtung = WindowsControlLibrary.ZephirEinrichtung;

using DatabaseLibrary;

using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;


namespace Import.KHK_Sage
{
 public partial class KHKImportDialog : Form
 {
    #region VKBelegeImport

    #region VK-Belege-Handling

 void BelegPositionen_Sammler_VK()
 {
   // Seed query: document IDs from 2015 onward with at least one unfulfilled process position
   // where more was ordered than delivered, or more delivered than billed; GROUP BY makes each ID
   // appear once.
   string cmdTxtOp = "SELECT p.BelID\r\n FROM KHKVKVorgaengePositionen vp\r\n JOIN KHKVKBelegePositionen p ON vp.VorPosID=p.VorPosID\r\n JOIN KHKVKBelege b ON p.BelID=b.BelID\r\n WHERE b.Belegjahr>=2015 AND vp.GGErfuellt=0 AND\r\n  (vp.GGBestellt>vp.GGGeliefert OR vp.GGGeliefert>vp.GGBerechnet)\r\n GROUP BY p.BelID";

   // Both collections are rebuilt from scratch on each run, so a repeated preparation never mixes
   // in results from an earlier one.
   dictOffeneBelege.Clear();
   slOffeneBelegPos.Clear();
   SqlDataReader dr;
   // The dictionary values stay empty here and are only filled with the document code after the
   // closure loop has finished.
   using (dr = GetCommand(this.kHKVKBelegeTableAdapter.Connection, cmdTxtOp).ExecuteReader())
   {
    while (dr.Read())
     if (!dictOffeneBelege.ContainsKey(dr.GetInt32(0)))
      dictOffeneBelege.Add(dr.GetInt32(0), "");
   }

   // The {0} placeholders receive a comma-separated list of at most 50 integer IDs built below.
   string cmdTxtBp = "SELECT BelPosID FROM KHKVKBelegePositionen WHERE BelID IN({0}) GROUP BY BelPosID";
   // Finds documents linked to the given positions in either direction: the referencing position's
   // document (r.BelID) and the referenced position's document (p.BelID).
   string cmdTxtBpR = @"SELECT r.BelID,p.BelID AS BelID1
 FROM KHKVKBelegePositionenReferenz r
 JOIN KHKVKBelegePositionen p ON r.Referenz1=p.BelPosID
 WHERE r.BelPosID IN({0}) OR r.Referenz1 IN({0})
 GROUP BY r.BelID,p.BelID";
   // Fetches the document code, which is later stored as the dictionary value and switched on
   // during the import.
   string cmdTxtBr = "SELECT BelID,Belegkennzeichen FROM KHKVKBelege WHERE BelID IN({0})";
   int prevCnt = 0;
   StringBuilder sb = null;
   // Fixed-point loop: documents give positions, and positions give referenced documents, until a
   // pass adds no new document ID.
   while (true)
   {
    sb = new StringBuilder();
    int i = 0, j = 0;
    foreach (int key in dictOffeneBelege.Keys)
    {
     if (j == 0)
      sb.Append(key.ToString());
     else sb.Append(',').Append(key.ToString());
     j++; i++;
     // A batch is sent every 50 IDs and once more for the remainder; 120 keys produce queries with
     // 50, 50 and 20 IDs.
     if (j == 50 || i == dictOffeneBelege.Count)
     {
      string cmdTxt = string.Format(cmdTxtBp, sb.ToString());
      using (dr = GetCommand(this.kHKVKBelegeTableAdapter.Connection, cmdTxt).ExecuteReader())
      {
       while (dr.Read())
        slOffeneBelegPos.Add(dr.GetInt32(0));
      }
      j = 0;
      sb.Length = 0;
     }
    }

    i = 0;
    // j is still 0 here because the previous loop flushed its last batch when i reached the count.
    foreach (int key in slOffeneBelegPos.Keys)
    {
     if (j == 0)
      sb.Append(key.ToString());
     else sb.Append(',').Append(key.ToString());
     j++; i++;
     if (j == 50 || i == slOffeneBelegPos.Count)
     {
      string cmdTxt = string.Format(cmdTxtBpR, sb.ToString());
      using (dr = GetCommand(this.kHKVKBelegeTableAdapter.Connection, cmdTxt).ExecuteReader())
      {
       while (dr.Read())
       {
        if (!dictOffeneBelege.ContainsKey(dr.GetInt32(0)))
         dictOffeneBelege.Add(dr.GetInt32(0), "");
        if (!dictOffeneBelege.ContainsKey(dr.GetInt32(1)))
         dictOffeneBelege.Add(dr.GetInt32(1), "");
       }
      }
      j = 0;
      sb.Length = 0;
     }
    }
    // Example: the seed finds 10 documents and the references add 3, giving 13 against prevCnt 0,
    // so the loop repeats. If the next pass still counts 13, 13 >= 13 ends it.
    if (prevCnt >= dictOffeneBelege.Count) break;
    prevCnt = dictOffeneBelege.Count;
   }

   int cnt = 0, j1 = 0;
   // sb is never null here, because the while body runs at least once before the break.
   sb.Length = 0;
   List<int> li = new List<int>();
   // The keys are copied first because the loop below writes values back into the same dictionary
   // it would otherwise be enumerating.
   li.AddRange(dictOffeneBelege.Keys);
   foreach (int key in li)
   {
    if (j1 == 0)
     sb.Append(key.ToString());
    else sb.Append(',').Append(key.ToString());
    j1++; cnt++;
    if (j1 == 50 || cnt == dictOffeneBelege.Count)
    {
     string cmdTxt = string.Format(cmdTxtBr, sb.ToString());
     using (dr = GetCommand(this.kHKVKBelegeTableAdapter.Connection, cmdTxt).ExecuteReader())
     {
      while (dr.Read())
       dictOffeneBelege[dr.GetInt32(0)] = dr.GetString(1);
     }
     j1 = 0;
     sb.Length = 0;
    }
   }


  }







    /// <summary>
    /// Enables the next import button only when collection finished without an exception; on
    /// failure, only the message is shown.
    /// </summary>
    private void buVK_Prep_Click(object sender, EventArgs e)
    {
     try
     {
      BelegPositionen_Sammler_VK();
      this.button8.Enabled = true;
     }
     catch(Exception ex)
     {
      string msg = ex.Message;
      ZephirEvents.Notification(msg);
     }
    }

    /// <summary>
    /// Create_DS_Belege supplies the file path that the mapping table is saved to.
    /// </summary>
    void Do_Import_VKBelege()
    {
     string sFilePath = null;
     try
     {
      sFilePath = Create_DS_Belege(false);
      VKBelege_Import_NeuesVerfahren();
     }
     catch (Exception ex) {
      string msg = ex.Message;
      ZephirEvents.Notification(msg);
     }
     finally
     {
      // Runs even after an exception, so mapping rows for documents created before the failure are
      // still written to disk.
      if (this.dsBelege != null && sFilePath != null)
       this.dsBelege.WriteXml(sFilePath, XmlWriteMode.WriteSchema);
     }
    }

    /// <summary>
    /// Reads the mapping table from file instead of from memory, so this step can run in a later
    /// session; if loading fails, nothing happens.
    /// </summary>
    void Do_Import_VKBelegPos()
    {
     dsBelege = null;
     dtBelege = null;
     if (!Load_DS_Belege(false)) return;

     string sFilePath = null;
     try
     {
      Create_DS_Artikel();
      Create_DS_LfArtikel();
      ww = new WarteWin(Sprachtools.Translate("VK-Belegpos.-Import..."), false);
      ww.progressBar1.Step = 1;
      // The progress maximum is a count of target documents filtered by a bit test on Belegtyp,
      // while the loop below steps once per mapping row.
      ww.progressBar1.Maximum = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE (Belegtyp & " + 1073741824.ToString() + ") = 0"));
      ww.progressBar1.Step = 1;
      ww.Show();
      // All position imports share one transaction; any exception escaping
      // VKBelegPositionen_Import_HB rolls back every document in the run.
      this.dbConn.BeginTransaction();
      dsBelegPos = null;
      dtBelegPos = null;
      sFilePath = Create_DS_BelegPos(false);
      // Emptying this table makes the first VKBelegPositionen_Import_HB call reload it, because
      // that method refills it only when it has no rows.
      this.privoTor.KHKVKBelege.Rows.Clear();
      foreach (DataRow r in this.dtBelege.Rows)
      {
       ww.progressBar1.PerformStep();
       Application.DoEvents();
       // Only order (VPA) and offer (VVA) codes are passed on; all other mapped documents keep the
       // header-only state from the first stage.
       if ((string)r["KHKBelegTyp"] == "VPA") VKBelegPositionen_Import_HB((int)r["KHKBelegID"]);
       if ((string)r["KHKBelegTyp"] == "VVA") VKBelegPositionen_Import_HB((int)r["KHKBelegID"]);
      }
      this.dbConn.Commit();
     }
     catch (Exception ex)
     {
      if (ww != null) ww.Hide();
      string msg = ex.Message;
      if (this.dbConn.InTransaction) this.dbConn.Rollback();
      ZephirEvents.Notification(msg);
     }
     finally
     {
      if (ww != null)
      {
       ww.Close();
       ww = null;
      }
      // The positions dataset is saved even after a rollback, provided Create_DS_BelegPos returned
      // a path.
      if (this.dsBelegPos != null && sFilePath != null)
       this.dsBelegPos.WriteXml(sFilePath, XmlWriteMode.WriteSchema);
     }
    }

  /// <summary>
  /// Creates one header document per collected ID. The document number is year times
  /// jahrMultiplikator plus the source number, so a target document with the same number and type
  /// is skipped, and repeated runs do not create duplicates.
  /// </summary>
  void VKBelege_Import_NeuesVerfahren()
  {
    // This unit is attached to the document weight set further down.
    Einheit einheit = EinheitenTabelle.GetEinheitByID(19);
    Create_DS_Artikel();

 WindowsControlLibrary.Belege.BelegTyp belegtyp;
 Token ta = new Token();
 var belegController = WaWi.Belege.Base.BelegController.CreateBelegControllerStrong("KHKBelegImport");

 var dtVorgaenge = privoTor.KHKVKBelege;
 ww.progressBar1.Maximum = dictOffeneBelege.Keys.Count;

 // Fill is tried twice: the first failure is ignored and the second is rethrown.
 for (int ti = 0; ti < 2; ti++)
 {
   try { kHKVKBelegeTableAdapter.Fill(privoTor.KHKVKBelege); }
   catch { if (ti > 0) throw; continue; }
   break;
 }

 foreach (int belId in dictOffeneBelege.Keys)
 {
   ww.progressBar1.PerformStep();
   // The table's key has two columns, and the second column is always looked up as 1.
   var r = dtVorgaenge.Rows.Find(new object[] { belId, 1 });
   try
   {
    var row = r as privoTor.KHKVKBelegeRow;
    // Each document code maps to a target type. Codes with continue (VSD, EBM and any unknown
    // code) skip the document before anything is written.
    switch (row.Belegkennzeichen)
    {
    case "VVA": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Angebot; break;
    case "VLL": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Lieferschein; break;
    case "VPA": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Auftrag; break;
    case "VFG": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Stapelfakturafromls; break;
    case "VLR": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Lastschriftrechnung; break;
    case "VSD": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Unbekannt; continue;
    case "VSR": case "VFR": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Rechnung; break;
    case "VFS": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Stapelfakturafromls; break;
    case "VFP": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Vorfaktura; break;
    case "EBM": belegtyp = WindowsControlLibrary.Belege.BelegTyp.Unbekannt; continue;
    default: belegtyp = WindowsControlLibrary.Belege.BelegTyp.Unbekannt; continue;
    }
    if (belegtyp == WindowsControlLibrary.Belege.BelegTyp.Unbekannt) continue;
    // For example, with a multiplier of 1,000,000, year 2016 and number 123 give 2016000123.
    long belegNummer = row.Belegjahr * jahrMultiplikator + row.Belegnummer;
    if (dbConn.getScalar("SELECT BelegID FROM einkaufbeleg WHERE BelegNummer=" + belegNummer.ToString() + " AND BelegTyp=" + ((int)belegtyp).ToString()) != null) continue;

    var newBeleg = belegController.Erzeuge_Beleg(belegtyp, ta);

    newBeleg.History.Enabled = false;
    newBeleg.PositionsnummernSchrittweite = 1;

    newBeleg.BelegNummer = row.Belegjahr * jahrMultiplikator + row.Belegnummer;

    newBeleg.BelegDruckeinstellungen |= BelegDruckeinstellungen.Belegnummer2;

    if (!row.IsReferenznummerNull())
     newBeleg.BelegNummer2 = row.Referenznummer;
    if (!row.IsMemoNull())
     newBeleg.Notizen = row.Memo.Length <= 255 ? row.Memo : row.Memo.Substring(0, 255);
    if (row.Belegkennzeichen == "VSD" || row.Belegkennzeichen == "VSR")
     newBeleg.Fakturahinweis = row.Belegart;
    // The creation date is set through a reflected field, fiErstellt, so it matches the source
    // document date.
    fiErstellt.SetValue(newBeleg, new ZephirDate(row.Belegdatum));
    newBeleg.BelegDatum = row.Belegdatum;

    Geschäftspartner gp;
    string geg;
    // Invoices and credit notes use the separate invoice recipient only when it is set and differs
    // from A0Empfaenger; all other types always use A0Empfaenger.
    if (newBeleg.BelegTyp.IsRechnungsbeleg() || newBeleg.BelegTyp.IsGutschriftbeleg())
    {
     geg = (row.IsRechnungsempfaengerNull() || row.A0Empfaenger == row.Rechnungsempfaenger) ? row.A0Empfaenger : row.Rechnungsempfaenger;
    }
    else
    {
     geg = row.A0Empfaenger;
    }
    // dictGP caches partners by source account, so each account is loaded at most once per run.
    if (!dictGP.TryGetValue(geg, out gp))
    {
     // The lookup key drops the first character and appends "0"; for example, "D12345" becomes
     // "123450".
     gp = Geschäftspartner.GeschäftspartnerLaden(geg.Substring(1) + "0");
     dictGP.Add(geg, gp);
    }
    newBeleg.Geschäftspartner = gp;
    if (!row.IsReferenzzeichenNull())
    {
     string sAnsprechpartner = row.Referenzzeichen;
     // When EJ finds no matching contact, the raw text is kept in LieferantenAnsp, so it is not
     // lost.
     newBeleg.Ansprechpartner = EJ(sAnsprechpartner, "", gp, false);
     if (newBeleg.Ansprechpartner == null)
      newBeleg.LieferantenAnsp = sAnsprechpartner;
    }
    Anschrift adr = newBeleg.Anschrift;
    bool anschriftUebernehmen;
    // Delivery notes always take the A1 (delivery) address and never fall back to A0.
    if (newBeleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferschein)
    {
     string land = row.IsA1LandNull() ? "DE" : row.A1Land;
     // Codes shorter than 3 characters are looked up in either code column of the land table;
     // longer values get LandID 4. Backslashes and quotes are escaped for the SQL literal. A
     // missing row gives null, and Convert.ToInt32(null) turns that into 0.
     if (land.Length < 3)
     {
      object o = dbConn.getScalar(string.Format("SELECT SQL_CACHE LandID FROM land WHERE aIntrastatKrzZeichen='{0}' OR aKrzZeichen='{0}'", land.Replace("\\", "\\\\").Replace("'", "''")));
      adr.LandID = Convert.ToInt32(o);
     }
     else
      adr.LandID = 4;
     adr.Plz = row.IsA1PLZNull() ? "" : row.A1PLZ;
     adr.Ort = row.IsA1OrtNull() ? "" : row.A1Ort;
     adr.Straße = row.IsA1StrasseNull() ? "" : row.A1Strasse;

     // Keeps only the part after the last dash; for example, "D-12345" becomes "12345".
     if (!string.IsNullOrEmpty(adr.Plz) && adr.Plz.Contains("-"))
     {
      var arr = adr.Plz.Split('-');
      adr.Plz = arr[arr.Length - 1];
     }
     anschriftUebernehmen = false;
    }
    else if (!row.IsRechnungsempfaengerNull())
    {
     // Only invoices and batch invoices use the A2 invoice address; other types with an invoice
     // recipient take A0 instead.
     if (newBeleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Rechnung || newBeleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Stapelfakturafromls)
     {
      string land = row.IsA2LandNull() ? "DE" : row.A2Land;
      if (land.Length < 3)
      {
       object o = dbConn.getScalar(string.Format("SELECT SQL_CACHE LandID FROM land WHERE aIntrastatKrzZeichen='{0}' OR aKrzZeichen='{0}'", land.Replace("\\", "\\\\").Replace("'", "''")));
       adr.LandID = Convert.ToInt32(o);
      }
      else
       adr.LandID = 4;
      adr.Plz = row.IsA2PLZNull() ? "" : row.A2PLZ;
      adr.Ort = row.IsA2OrtNull() ? "" : row.A2Ort;
      adr.Straße = row.IsA2StrasseNull() ? "" : row.A2Strasse;
      if (!string.IsNullOrEmpty(adr.Plz) && adr.Plz.Contains("-"))
      {
       var arr = adr.Plz.Split('-');
       adr.Plz = arr[arr.Length - 1];
      }
      // If both postcode and city are empty in A2, the A0 address is used instead, and the A2 name
      // lines are not written.
      anschriftUebernehmen = adr.Plz == "" && adr.Ort == "";
      if (!anschriftUebernehmen)
       newBeleg.Only4Import(row.IsA2Name1Null() ? "" : row.A2Name1, row.IsA2Name2Null() ? "" : row.A2Name2, row.IsA2ZusatzNull() ? "" : row.A2Zusatz);
     }
     else
      anschriftUebernehmen = true;
    }
    else
     anschriftUebernehmen = true;

    if (anschriftUebernehmen)
    {
     string land = row.IsA0LandNull() ? "DE" : row.A0Land;
     if (land.Length < 3)
     {
      object o = dbConn.getScalar(string.Format("SELECT SQL_CACHE LandID FROM land WHERE aIntrastatKrzZeichen='{0}' OR aKrzZeichen='{0}'", land.Replace("\\", "\\\\").Replace("'", "''")));
      adr.LandID = Convert.ToInt32(o);
     }
     else
      adr.LandID = 4;
     adr.Plz = row.IsA0PLZNull() ? "" : row.A0PLZ;
     adr.Ort = row.IsA0OrtNull() ? "" : row.A0Ort;
     adr.Straße = row.IsA0StrasseNull() ? "" : row.A0Strasse;

     if (!string.IsNullOrEmpty(adr.Plz) && adr.Plz.Contains("-"))
     {
      var arr = adr.Plz.Split('-');
      adr.Plz = arr[arr.Length - 1];
     }
    }
    adr.Save();

    if (!row.IsGewichtNull())
     newBeleg.Gesamtgewicht = new WertEinheit(row.Gewicht, einheit);

    // For main documents, each surcharge row becomes one article position with quantity 1 and the
    // surcharge amount as unit price. The article is linked only if its number is found in
    // dtArtikel.
    if (newBeleg.BelegTyp.IsHauptbeleg())
    {
     string sqlQry =
      @"SELECT Artikelnummer,Zuschlagsart,Zuschlag
 FROM KHKVKBelegeZuschlaege bz
 JOIN KHKZuschlagsarten za ON bz.ZuschlagID=za.ZuschlagID
 WHERE BelID=" + row.BelID.ToString();

     using (SqlDataReader dr = GetCommand(this.kHKVKBelegeTableAdapter.Connection, sqlQry).ExecuteReader())
     {
      while (dr.Read())
      {
       BasisArtikelPosition bap = new BasisArtikelPosition(newBeleg, PositionsTyp.Artikelposition);
       DataRow ra = dtArtikel.Rows.Find(dr.GetString(0));
       if (ra != null)
       {
        bap.ArtikelID = (int)ra["ZpAvVariantenID"];
        bap.ArtikelNummer = (string)ra["KHKArtikelNummer"];
       }
       bap.Bezeichnung1 = dr.GetString(1);
       bap.Menge = decimal.One;
       bap.EinzelPreis = dr.GetDecimal(2);
       bap.BelegPosition = 1; bap.BelegPositionsNummer = "";
       bap.Save();
      }
     }
    }

    newBeleg.Save();
    newBeleg.LeaveEditmode();

    // The stored totals are overwritten with the source net and tax amounts after saving, and
    // VersionHash is raised by a fixed amount.
    dbConn.nonquery("UPDATE einkaufbeleg SET  fpGesamtWert=" + DbTools.ValueToDBValue(row.Nettobetrag) +
     ",fpSteuerBetrag=" + DbTools.ValueToDBValue(row.Steuerbetrag) +
     ",VersionHash=VersionHash+0x1000000 WHERE BelegID=" + newBeleg.ID.ToString());

    // The mapping row is added only once per source ID. The position stage finds it through
    // KHKBelegID and uses ZpAvBelegID to reload the document.
    if (!dtBelege.Rows.Contains(row.BelID))
    {
     var nr = dtBelege.NewRow();
     nr["KHKBelegID"] = row.BelID;
     nr["KHKBelegTyp"] = row.Belegkennzeichen;
     nr["KHKBelegVorID"] = row.VorID;
     nr["ZpAvBelegID"] = newBeleg.ID;
     nr["ZpAvBelegTyp"] = newBeleg.BelegTyp.TypName();
     // Besteuerung 1 is recorded as BruttoNetto true; any other value is recorded as false.
     nr["BruttoNetto"] = row.Besteuerung == 1;
     nr["Netto"] = row.Nettobetrag;
     nr["Tax"] = row.Steuerbetrag;
     dtBelege.Rows.Add(nr);
    }
   }
   catch (Exception ex) { ZephirEvents.Notification(ex.Message); }
  }
 }

 /// <summary>
 /// Adds the positions of one already-created offer or order. Type 1 becomes an article position,
 /// and types 0, 2 and 3 become text, subtotal or long-text positions. Header text goes to the
 /// front and footer text to index 32767. Exceptions on the whole document go to the caller, which
 /// rolls the run back. The finally block always turns off the article cache and leaves edit mode.
 /// </summary>
 void VKBelegPositionen_Import_HB(int KHKBelegID)
    {
 WaWi.Belege.Base.BelegBase newBeleg = null;
 try
 {
 Artikel.CacheDataFromDB = true;

 var dtVorgaengePos = privoTor.KHKVKBelegePositionen;

 Token ta = new Token();
 var belegController = WaWi.Belege.Base.BelegController.CreateBelegControllerStrong("KHKBelegImport");

 DataRow rNeuerVorgang = dtBelege.Rows.Find(KHKBelegID);
 // Documents without a mapping row, or mapped to types other than order or offer, are left
 // unchanged.
 if (rNeuerVorgang == null) return;

 string zpAvBelegTyp = (string)rNeuerVorgang["ZpAvBelegTyp"];
 if (zpAvBelegTyp != BelegTyp.Auftrag.TypName() && zpAvBelegTyp != BelegTyp.Angebot.TypName()) return;

 if (privoTor.KHKVKBelege.Rows.Count == 0)
 {
  for (int ti = 0; ti < 2; ti++)
  {
   try
   {
    kHKVKBelegeTableAdapter.FillBy(privoTor.KHKVKBelege);
    break;
   }
   catch { if (ti > 0) throw; }
  }
 }
 var rVorgang = privoTor.KHKVKBelege.Rows.Find(new object[] { KHKBelegID, 1 }) as privoTor.KHKVKBelegeRow;

 // Loads only this document's positions, again with one silent retry; with no positions, the
 // document is not opened.
 for (int ti = 0; ti < 2; ti++)
 {
  try
  {
   kHKVKBelegePositionenTableAdapter.FillBy(privoTor.KHKVKBelegePositionen, KHKBelegID);
   break;
  }
  catch { if (ti > 0) throw; }
 }
 if (dtVorgaengePos.Rows.Count == 0) return;
 newBeleg = belegController.Lade_Beleg((int)rNeuerVorgang["ZpAvBelegID"]);

 newBeleg.History.Enabled = false;

 // Edit mode is needed before positions can change; the finally block leaves it again if an
 // exception occurs.
 newBeleg.QueryEditmode();
 privoTor.KHKVKBelegePositionenDataTable dtVBP = this.privoTor.KHKVKBelegePositionen;
 foreach (DataRow rVorgangsPosition in dtVBP.Rows)
 {
  try
  {
   var row = rVorgangsPosition as privoTor.KHKVKBelegePositionenRow;
   // Type 1 rows go to Create_BAP_VK. Rows of other types not listed here are ignored.
   if (row.PosType == 1)
   {
    if (row.StuecklistenTyp == 0)
    {
     Create_BAP_VK(newBeleg, rVorgang, row);
    }
    else
    {
     Create_BAP_VK(newBeleg, rVorgang, row);
    }
   }
   else if (row.PosType == 0 || row.PosType == 2 || row.PosType == 3)
   {
    BestellungTextPosition textPosition = new BestellungTextPosition(newBeleg);
    if (row.PosType == 0)
    {
     textPosition.Rtf = Converter.ConvertTextToRtf(row.Bezeichnung1, ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
    }
    else if (row.PosType == 2)
    {
     // Type 2 rows become subtotals only when the text is exactly "Zwischensumme"; otherwise they
     // stay empty text positions.
     if (row.Bezeichnung1 == "Zwischensumme")
      textPosition.FormatPositionsTyp = FormatPositionsTyp.Zwischensumme;
    }
    else
    {
     if (!row.IsDimensionstextRTFNull()) 
      textPosition.Rtf = row.DimensionstextRTF;
     // When both are present, the plain long text overrides the dimension RTF set just above.
     if (!row.IsLangtextNull())
      textPosition.Rtf = Converter.ConvertTextToRtf(row.Langtext, ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
     string.IsNullOrEmpty(textPosition.Text);
    }
    // The source index is used both as the sort index and as the position number.
    textPosition.Index = row.Index;
    textPosition.BelegPosition = textPosition.Index;

     textPosition.Save();

     try
     {
      // Positions are placed by their 1-based index: Index 5 with 2 existing positions is appended
      // (2 < 4), while Index 3 with 5 existing positions is inserted at slot 2. A failed insert is
      // ignored, but the position has already been saved.
      if (newBeleg.Positionen.Count < textPosition.Index - 1)
       newBeleg.Positionen.Add(textPosition);
      else
       newBeleg.Positionen.Insert(textPosition.Index - 1, textPosition);
     }
     catch(Exception ex)
     {
      string msg = ex.Message;
     }

    }
   }
   catch(Exception ex) { ZephirEvents.Notification(ex.Message); }
  }
  // Set when a header or footer is added, so renumbering runs only in that case.
  bool lBelegUeberarbeitet = false;

  if (!rVorgang.IsKopftextRTFNull() || !rVorgang.IsKopftextNull())
  {
   BestellungTextPosition kopfTextPosition = new BestellungTextPosition(newBeleg);
   if (!rVorgang.IsKopftextRTFNull())
    kopfTextPosition.Rtf = rVorgang.KopftextRTF;
   // When both are present, the plain header text overrides the RTF header.
   if (!rVorgang.IsKopftextNull())
    kopfTextPosition.Rtf = Converter.ConvertTextToRtf(rVorgang.Kopftext, ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
   string.IsNullOrEmpty(kopfTextPosition.Text);
   kopfTextPosition.Index = 0;
   kopfTextPosition.BelegPosition = 0;

   kopfTextPosition.Save();
   newBeleg.Positionen.Insert(0, kopfTextPosition);
   lBelegUeberarbeitet = true;
  }
  if ((!rVorgang.IsFusstextRTFNull() || !rVorgang.IsFusstextNull()))
  {
   BestellungTextPosition fussTextPosition = null;
   string ft = null;
   // The RTF footer takes priority. Setting ft to "" marks that a footer must be added.
   if (!rVorgang.IsFusstextRTFNull())
   {
    fussTextPosition = new BestellungTextPosition(newBeleg);
    fussTextPosition.Rtf = rVorgang.FusstextRTF;
    ft = "";
   }
   else if (!rVorgang.IsFusstextNull())
   {
    // The plain footer is added only if something remains after removing the fixed sentence. The
    // position itself receives the unmodified Fusstext.
    ft = rVorgang.Fusstext.Replace("Die Ware bleibt bis zur vollständigen Bezahlung unser Eigentum!", "").Trim();
    if (ft.Length == 0) ft = null;
    else
    {
     fussTextPosition = new BestellungTextPosition(newBeleg);
     fussTextPosition.Rtf = Converter.ConvertTextToRtf(rVorgang.Fusstext, ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
    }
   }
   if (fussTextPosition != null)
    string.IsNullOrEmpty(fussTextPosition.Text);
   if (ft != null)
   {
    fussTextPosition.Index = 32767;
    fussTextPosition.BelegPosition = 32767;
    fussTextPosition.Save();
    newBeleg.Positionen.Add(fussTextPosition);
    lBelegUeberarbeitet = true;
   }
  }
  // Renumbers all positions so that the header at 0 and the footer at 32767 get regular numbers.
  if (lBelegUeberarbeitet) Belege.PositionenNeuNummerieren(newBeleg, PosNummerierungsOptionen.MultiplesDerBelegposNr);
  newBeleg.Save();
  newBeleg.LeaveEditmode();
 }
    catch (Exception)
    {
     throw;
    }
 finally
 {
  Artikel.CacheDataFromDB = false;
  // This only matters on the exception path, because the normal path has already left edit mode.
  if (newBeleg != null && newBeleg.Editiermodus) newBeleg.LeaveEditmode();
 }
 }
    #endregion VK-Belege-Handling
    #endregion VKBelegeImport
 }
}
