/*
 * Holds one withholding-tax return: a header row in qstmeldung plus its positions, built from
 * stored amounts or freshly summed from bookings. Each constructor first finds the latest position
 * layout year not after the return's year for the chart of accounts and location. The new-return
 * constructors then insert the header and build a query that sums account turnover per layout row
 * and column. When SachKontoRahmen.IstKolumbien holds, InitialisierenQSt runs that query, fills
 * QstListPos, computes the payable total and builds a one-row report DataSet. Save writes the
 * header and inserts the positions, and Reject removes a header that was inserted but never saved.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using FiBuModul.AuswertungsAufbau.Quellensteuer;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using FenvitoBaseForm = WindowsControlLibrary.Base.FenvitoBaseForm4;

namespace PeriodenAbschluss.Quellensteuer
{
  public class QStMeldung : IDatensatz, IDatabaseRow
  {
    #region Private Felder
    /// <summary>
    /// Filled only by InitialisierenQSt, which appends and never clears; Save inserts one
    /// qstmeldungpositionen row for each entry, and Delete calls Delete on each entry.
    /// </summary>
    private List<QStMeldungpositionen> qStListPos = new List<QStMeldungpositionen>();
    private FiBuModul.Base.Abrechnungsintervall intervall;
    private DatabaseLibrary.DB_Connection dbConn;
    private User user;
    private BerichtigungsArtQStGwSt berichtigungsart;
    private SanktionQStGwSt sanktion;
    private FiBuModul.FiBuEinrichtung.SachKontoRahmen skr;
    private Stammdaten.Orte.Ort ort;
    private FenvitoDate datumQStAbschluss;
    private FenvitoDate datumQStGesendet;
    /// <summary>
    /// Stays null until InitialisierenQSt runs, so GetDataSet returns null for returns whose chart
    /// of accounts fails SachKontoRahmen.IstKolumbien.
    /// </summary>
    private DataSet dataSet;
    private DataColumn dcParamsAdrFinanzamtName;
    private DataColumn dcParamsAdrFinanzamtStadt;
    private DataColumn dcParamsAdrFinanzamtStraße;
    private DataColumn dcParamsAdrUnternehmenEMail;
    private DataColumn dcParamsAdrUnternehmenName1;
    private DataColumn dcParamsAdrUnternehmenName2;
    private DataColumn dcParamsAdrUnternehmenStadt;
    private DataColumn dcParamsAdrUnternehmenStraße;
    private DataColumn dcParamsAdrUnternehmenTelefon;
    private DataColumn dcParamsBerichtigung;
    private DataColumn dcParamsBuFaNr;
    private DataColumn dcParamsDateTime;
    private DataColumn dcParamsJahr;
    private DataColumn dcParamsTyp;
    private DataColumn dcParamsPeriode;
    private DataColumn dcParamsPLZ;
    private DataColumn dcParamsSanktion;
    private DataColumn dcParamsSpende;
    private DataColumn dcParamsSteuernummer;
    private DataColumn dcParamsWirtschaftstätigkeit;
    private bool berichtigteGemeldet;
    private bool deleted;
    private bool isNew;
    private bool gemeldet;
    /// <summary>
    /// Guard for the QStZahllast getter; only InitialisierenQSt sets it, after the total has been
    /// rebuilt from the positions.
    /// </summary>
    private bool gesamtbetragKalkuliert;
    private bool modified;
    private bool spende;
    private decimal qStZahllast;
    private int jahr;
    private int ortID;
    private int periode;
    private int qStID;
    /// <summary>
    /// -1 marks "layout year not looked up yet", which QStVariante rejects; the constructors
    /// replace it with the found year or throw when none exists.
    /// </summary>
    private int qstposJahr = -1;
    private string ortsbezeichnung;
    #endregion

    #region Konstruktoren
    /// <summary>
    /// Loads a stored return and its positions. Only a missing return is thrown as
    /// ApplicationException. A FenvitoException from the lookups is reported and not rethrown, so
    /// the caller may get an instance without positions or report data.
    /// </summary>
    public QStMeldung(User User, int QStID)
    {
      try
      {
        user = User;
        dbConn = user.Datenbankverbindung;
        qStID = QStID;

        // The join to ort supplies the location name in the same read, so a header whose OrtID has
        // no ort row is not found either.
        using (var dr = dbConn.getResultReaderEx("SELECT q.*, o.aOrt FROM qstmeldung q JOIN ort o ON q.OrtID = o.OrtID WHERE q.QStMeldungID=" + qStID))
        {
          if (!dr.Read())
          {
            throw new ApplicationException(Sprachtools.Translate("Die Quellensteuermeldung wurde nicht gefunden."));
          }

          // These go through the property setters; QStZahllast is stored here but stays unreadable
          // until InitialisierenQSt recomputes it.
          Jahr = dr.GetInt32("Jahr");
          OrtID = dr.GetInt32("OrtID");
          Ortsbezeichnung = dr.GetString("aOrt");
          Periode = dr.GetInt32("Periode");
          DatumQStAbschluss = dr.GetFenvitoDate("dateDatum");
          QStZahllast = dr.GetDecimal("fpQStZahllast");
          Intervall = FiBuModul.Base.Abrechnungsintervall.GetByID(dr.GetInt32("eTyp"));
          Berichtigungsart = BerichtigungsArtQStGwSt.GetByID(dr.GetInt32("bBerichtigt"));
          BerichtigteGemeldet = dr.GetBoolean("bBerichtigteGemeldet");
          datumQStGesendet = dr.GetFenvitoDate("dateGesendet");
          Spende = dr.GetBoolean("bZusatzbeitrag");
          Sanktion = SanktionQStGwSt.GetByID(dr.GetInt32("eSanktion"));
          Gemeldet = dr.GetBoolean("bGemeldet");
          // skr must be set before the layout lookup below, which filters qstpositionen by skr.ID.
          skr = FiBuModul.FiBuEinrichtung.SachKontoRahmen.GetByID(dr.GetInt32("eSKR"));

          // Picks the newest layout year at or below the return's year, so a 2021 return with
          // layouts for 2019 and 2022 uses 2019.
          using (var rr = dbConn.getResultReaderEx("SELECT DISTINCT q.Jahr FROM qstpositionen q WHERE q.Jahr<=" + jahr + " AND q.eSKR = " + skr.ID + " AND q.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) + " ORDER BY q.Jahr DESC LIMIT 1"))
          {
            if (rr.Rows == 0)
            {
              throw new FenvitoException(Sprachtools.Translate("Für das Jahr <= {0} sind keine Quellensteuerpositionen vorhanden.", jahr));
            }

            rr.Read();
            qstposJahr = rr.GetInt32(0);

            // A found year of 0 is treated the same as finding no layout at all.
            if (qstposJahr == 0)
            {
              throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Quellensteuermeldung <= {0} vorhanden.", jahr));
            }
          }

          // Amounts come from the stored qstmeldungpositionen rows rather than from bookings; the
          // WHERE on qstmeldungpos.QStMeldungID keeps only layout positions that have a stored row
          // for this return.
          var query = " SELECT qstpos.Kennzahl,qstmeldungpos.fpBetrag AS Summe,qstpos.QStZeile,qstpos.QStSpalte,qstpos.aDetailliert AS Text" +
                      "  ,qstpos.aBezeichnung AS Caption,qstpos.Options FROM qstpositionen qstpos" +
                      "  LEFT JOIN qstmeldungpositionen qstmeldungpos ON qstpos.QStZeile=qstmeldungpos.QStZeile AND qstpos.QStSpalte=qstmeldungpos.QStSpalte  AND qstpos.Kennzahl=qstmeldungpos.Kennzahl" +
                      "  LEFT JOIN qstmeldung ON qstmeldungpos.QStMeldungID=qstmeldung.QStMeldungID" +
                      "  WHERE qstmeldungpos.QStMeldungID=" + ID +
                      " AND qstpos.Jahr=" + qstposJahr +
                      " AND qstpos.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) +
                      " AND qstpos.eSKR = " + skr.ID +
                      " GROUP BY qstpos.QStZeile,qstpos.QStSpalte ORDER BY qstpos.QStZeile,qstpos.QStSpalte";

          // For any other chart of accounts the positions, the DataSet and the computed total stay
          // empty, so the QStZahllast getter and Save throw.
          if (SachKontoRahmen.IstKolumbien(skr.ID))
          {
            InitialisierenQSt(query);
          }

          // Set only after a complete load; if a FenvitoException is caught below, both flags keep
          // their default false.
          isNew = false;
          modified = false;
        }
      }
      catch (FenvitoException z)
      {
        // The exception is reported and swallowed, so the object survives with whatever fields
        // were read before the failure.
        FenvitoEvents.Notification(z);
      }
    }

    /// <summary>
    /// Creates a monthly return for one booking period. The header row is inserted before the
    /// amounts are read, so any FenvitoException after the insert runs Reject to delete that row
    /// again.
    /// </summary>
    public QStMeldung(User User, BuchungPeriode Periode, BerichtigungsArtQStGwSt Berichtigungsart, FiBuModul.FiBuEinrichtung.SachKontoRahmen SKR, Stammdaten.Orte.Ort Ort)
    {
      user = User;
      skr = SKR;
      dbConn = user.Datenbankverbindung;
      // A new return counts as modified until Save or Reject runs.
      modified = true;
      this.Periode = Periode.Monat;
      Jahr = Periode.Jahr;
      OrtID = Ort.ID;
      Ortsbezeichnung = Ort.Ortsname;
      DatumQStAbschluss = new FenvitoDate(user.Datenbankverbindung.GetDate());
      Intervall = FiBuModul.Base.Abrechnungsintervall.Monatliche;
      this.Berichtigungsart = Berichtigungsart;
      Sanktion = SanktionQStGwSt.Ohne;

      try
      {
        using (var rr = dbConn.getResultReaderEx("SELECT DISTINCT q.Jahr FROM qstpositionen q WHERE q.Jahr<=" + jahr + " AND q.eSKR = " + skr.ID + " AND q.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) + " ORDER BY q.Jahr DESC LIMIT 1"))
        {
          if (rr.Rows == 0)
          {
            throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Quellensteuermeldung <= {0} vorhanden.", jahr));
          }

          rr.Read();
          qstposJahr = rr.GetInt32(0);

          if (qstposJahr == 0)
          {
            throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Quellensteuermeldung <= {0} vorhanden.", jahr));
          }
        }

        // Only the key columns are written now; amounts, flags and the total follow in Save.
        qStID = dbConn.InsertValues_ID("qstmeldung", new Parameter("dateDatum", DatumQStAbschluss),
          new Parameter("Periode", this.Periode),
          new Parameter("Jahr", Jahr),
          new Parameter("OrtID", OrtID),
          new Parameter("eTyp", Intervall),
          new Parameter("eSKR", skr.ID));
        // Set right after the insert, so a later failure makes Reject delete this header; a
        // failure in the layout lookup above leaves isNew false and nothing to delete.
        isNew = true;
        // The inner query sums Haben minus Soll per ledger account for bookings of this period,
        // limited to the configured chart of accounts and the location list; the outer LEFT JOIN
        // keeps every layout position, and IFNULL turns positions without bookings into 0.
        var query = "SELECT qstpos.Kennzahl,IFNULL(SUM(a.Summ),0) AS Summe,qstpos.QStZeile,qstpos.QStSpalte,qstpos.Options" +
                    " FROM qstpositionen qstpos LEFT JOIN qstgwstkontozuordnung qk ON qk.QStID=qstpos.QStID LEFT JOIN (" +
                    "  SELECT sk.SachkontoID AS SachkontoID,SUM(fpUmsatzHaben-fpUmsatzSoll) AS Summ" +
                    "  FROM buchungsvorgang bv" +
                    "  JOIN sachkonto sk ON bv.KontoID=sk.SachkontoID AND bv.eKontoArtKonto=" + FiBuModul.Base.KontoArt.Sachkonto.ID +
                    "  JOIN buchung b ON bv.BuchungID=b.BuchungID " +
                    "  WHERE b.eHerkunft<>" + 4 + 
                    " AND b.PeriodeID=" + Periode.ID +
                    " AND sk.SKRNummer=" + FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID +
                    " AND bv.OrtID" + QStPosition.OrtIDListeAusgeben(ortID) +
                    "  GROUP BY bv.Konto) a ON qk.SkID=a.SachkontoID " +
                    " WHERE qstpos.Jahr=" + qstposJahr +
                    " AND qstpos.eSKR =" + skr.ID +
                    " AND qstpos.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) +
                    " GROUP BY qstpos.QStZeile,qstpos.QStSpalte ORDER BY qstpos.QStZeile,qstpos.QStSpalte";

        if (SachKontoRahmen.IstKolumbien(skr.ID))
        {
          InitialisierenQSt(query);
        }
      }
      catch (FenvitoException)
      {
        Reject();
        throw;
      }
    }

    /// <summary>
    /// Creates a yearly return; the period number is set to the year itself, and bookings are
    /// selected through the booking period's year.
    /// </summary>
    public QStMeldung(User User, int Jahr, BerichtigungsArtQStGwSt Berichtigungsart, FiBuModul.FiBuEinrichtung.SachKontoRahmen SKR, Stammdaten.Orte.Ort Ort)
    {
      user = User;
      dbConn = user.Datenbankverbindung;
      skr = SKR;
      modified = true;
      // Periode holds the year here, so a yearly return is stored with Periode equal to Jahr.
      Periode = Jahr;
      this.Jahr = Jahr;
      OrtID = Ort.ID;
      Ortsbezeichnung = Ort.Ortsname;
      DatumQStAbschluss = new FenvitoDate(user.Datenbankverbindung.GetDate());
      Intervall = FiBuModul.Base.Abrechnungsintervall.Jährliche;
      this.Berichtigungsart = Berichtigungsart;
      Sanktion = SanktionQStGwSt.Ohne;

      try
      {
        using (var rr = dbConn.getResultReaderEx("SELECT DISTINCT q.Jahr FROM qstpositionen q WHERE q.Jahr<=" + jahr + " AND q.eSKR = " + skr.ID + " AND q.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) + " ORDER BY q.Jahr DESC LIMIT 1"))
        {
          if (rr.Rows == 0)
          {
            throw new FenvitoException(Sprachtools.Translate("Für das Jahr <= {0} sind keine Quellensteuerpositionen vorhanden.", jahr));
          }

          rr.Read();
          qstposJahr = rr.GetInt32(0);

          if (qstposJahr == 0)
          {
            throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Quellensteuermeldung <= {0} vorhanden.", jahr));
          }
        }

        qStID = dbConn.InsertValues_ID("qstmeldung", new Parameter("dateDatum", DatumQStAbschluss),
          new Parameter("Periode", Periode),
          new Parameter("Jahr", Jahr),
          new Parameter("OrtID", OrtID),
          new Parameter("eTyp", Intervall),
          new Parameter("eSKR", skr.ID));
        isNew = true;
        // Unlike the monthly query there is no IFNULL, so a position without bookings yields NULL,
        // which InitialisierenQSt reads as 0.
        var query = "SELECT qstpos.Kennzahl,SUM(a.Summ) AS Summe,qstpos.QStZeile,qstpos.QstSpalte,qstpos.Options" +
                    " FROM qstpositionen qstpos LEFT JOIN qstgwstkontozuordnung qk ON qk.QStID=qstpos.QStID LEFT JOIN (" +
                    "  SELECT sk.sachkontoid AS sachkontoid,SUM(fpUmsatzHaben-fpUmsatzSoll) AS Summ" +
                    "  FROM buchungsvorgang bv" +
                    "  LEFT JOIN sachkonto sk ON bv.KontoID=sk.SachkontoID AND bv.eKontoArtKonto=" + FiBuModul.Base.KontoArt.Sachkonto.ID +
                    "  LEFT JOIN buchung b ON bv.BuchungID=b.BuchungID" +
                    "  LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID " +
                    " WHERE b.eHerkunft<>" + 4 + " AND sk.SKRNummer=" + FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID +
                    " AND bp.jahr=" + jahr +
                    " AND bv.OrtID" + QStPosition.OrtIDListeAusgeben(ortID) +
                    "  GROUP BY bv.konto )" +
                    " a ON qk.SkID=a.SachkontoID WHERE qstpos.Jahr=" + qstposJahr +
                    " AND qstpos.eSKR =" + skr.ID +
                    " AND qstpos.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) +
                    " GROUP BY qstpos.QStZeile,qstpos.QStSpalte ORDER BY qstpos.QStZeile,qstpos.QStSpalte";

        if (SachKontoRahmen.IstKolumbien(skr.ID))
        {
          InitialisierenQSt(query);
        }
      }
      catch (FenvitoException)
      {
        Reject();
        throw;
      }
    }

    /// <summary>
    /// Creates a quarterly return. When fewer than three months of the quarter are locked, the user
    /// is asked first; answering No throws FenvitoRecordNotFoundException before anything is
    /// inserted, so there is nothing to roll back.
    /// </summary>
    public QStMeldung(User User, int Quartal, int Jahr, BerichtigungsArtQStGwSt Berichtigungsart, FiBuModul.FiBuEinrichtung.SachKontoRahmen SKR, Stammdaten.Orte.Ort Ort)
    {
      // These three are set before the dialog below, and the remaining fields only after the user
      // has agreed to continue.
      user = User;
      dbConn = user.Datenbankverbindung;
      skr = SKR;

      // Wieviele Monate sind im Quartal abgeschlossen?
      var Abschlüsse = dbConn.gettext($"SELECT COUNT(Monat) FROM buchungsperiode WHERE Jahr={Jahr} AND Quartal={Quartal} AND bGesperrt=1 GROUP BY Quartal");

      // The count is compared as text; for example "2" fails this test and leads to the
      // confirmation dialog.
      if (Abschlüsse != "3")
      {
        // zwar noch nicht alle Monate des Quartals Abgeschlossenen aber es sollte dennoch fortgefahren werden können.
        var Meldung = Sprachtools.Translate("Im gewählten Quartal {0} abgeschlossen worden.\rFür eine vierteljährliche Quellensteuermeldung werden jeweils 3 abgeschlossene Monate (Quartal) benötigt.");

        // Any value other than null or "1" uses the two-month wording.
        switch (Abschlüsse)
        {
          case null:
            Meldung = string.Format(Meldung, Sprachtools.Translate("ist noch kein Monat"));
            break;
          case "1":
            Meldung = string.Format(Meldung, Sprachtools.Translate("ist erst 1 Monat"));
            break;
          default:
            Meldung = string.Format(Meldung, Sprachtools.Translate("sind erst 2 Monate"));
            break;
        }

        Meldung += Sprachtools.Translate("\r\rMöchten sie trotzdem mit der Erstellung fortfahren?");

        // The default button is No, so confirming with Enter aborts.
        if (MessageBox.Show(FenvitoBaseForm.MainWindow, Meldung, "Achtung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
        {
          throw new FenvitoRecordNotFoundException();
        }
      }

      modified = true;
      Periode = Quartal;
      this.Jahr = Jahr;
      OrtID = Ort.ID;
      Ortsbezeichnung = Ort.Ortsname;
      DatumQStAbschluss = new FenvitoDate(user.Datenbankverbindung.GetDate());
      Intervall = FiBuModul.Base.Abrechnungsintervall.Vierteljährliche;
      this.Berichtigungsart = Berichtigungsart;
      Sanktion = SanktionQStGwSt.Ohne;

      try
      {
        using (var rr = dbConn.getResultReaderEx("SELECT DISTINCT q.Jahr FROM qstpositionen q WHERE q.Jahr<=" + jahr + " AND q.eSKR = " + skr.ID + " AND q.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) + " ORDER BY q.Jahr DESC LIMIT 1"))
        {
          if (rr.Rows == 0)
          {
            throw new FenvitoException(Sprachtools.Translate("Für das Jahr <= {0} sind keine Quellensteuerpositionen vorhanden.", jahr));
          }

          rr.Read();
          qstposJahr = rr.GetInt32(0);

          if (qstposJahr == 0)
          {
            throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Quellensteuermeldung <= {0} vorhanden.", jahr));
          }
        }

        qStID = dbConn.InsertValues_ID("qstmeldung", new Parameter("dateDatum", DatumQStAbschluss),
          new Parameter("Periode", Periode),
          new Parameter("Jahr", Jahr),
          new Parameter("OrtID", OrtID),
          new Parameter("eTyp", Intervall),
          new Parameter("eSKR", skr.ID));
        isNew = true;
        var query = "SELECT qstpos.Kennzahl,SUM(a.Summ) AS Summe,qstpos.QStZeile,qstpos.QstSpalte,qstpos.Options" +
                    " FROM qstpositionen qstpos LEFT JOIN qstgwstkontozuordnung qk ON qk.QStID=qstpos.QStID LEFT JOIN (" +
                    "  SELECT sk.sachkontoid AS sachkontoid,SUM(fpUmsatzHaben-fpUmsatzSoll) AS Summ" +
                    "  FROM buchungsvorgang bv" +
                    "  LEFT JOIN sachkonto sk ON bv.KontoID=sk.SachkontoID AND bv.eKontoArtKonto=" + FiBuModul.Base.KontoArt.Sachkonto.ID +
                    "  LEFT JOIN buchung b ON bv.BuchungID=b.BuchungID" +
                    "  LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID " +
                    " WHERE b.eHerkunft<>" + 4 + " AND sk.SKRNummer=" + FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID +
                    " AND bp.jahr=" + jahr +
                    " AND bp.Quartal=" + Quartal +
                    " AND bv.OrtID" + QStPosition.OrtIDListeAusgeben(ortID) +
                    "  GROUP BY bv.konto )" +
                    " a ON qk.SkID=a.SachkontoID WHERE qstpos.Jahr=" + qstposJahr +
                    " AND qstpos.eSKR =" + skr.ID +
                    " AND qstpos.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) +
                    " GROUP BY qstpos.QStZeile,qstpos.QStSpalte ORDER BY qstpos.QStZeile,qstpos.QStSpalte";

        if (SachKontoRahmen.IstKolumbien(skr.ID))
        {
          InitialisierenQSt(query);
        }
      }
      catch (FenvitoException)
      {
        Reject();
        throw;
      }
    }

    /// <summary>
    /// Creates a return for a two- or four-month interval, with Monatsintervall as the number of
    /// that interval within the year.
    /// </summary>
    public QStMeldung(User User, int Monatsintervall, int Jahr, BerichtigungsArtQStGwSt Berichtigungsart, FiBuModul.Base.Abrechnungsintervall Intervall, FiBuModul.FiBuEinrichtung.SachKontoRahmen SKR, Stammdaten.Orte.Ort Ort)
    {
      user = User;
      dbConn = user.Datenbankverbindung;
      skr = SKR;
      modified = true;
      Periode = Monatsintervall;
      this.Jahr = Jahr;
      OrtID = Ort.ID;
      Ortsbezeichnung = Ort.Ortsname;
      DatumQStAbschluss = new FenvitoDate(user.Datenbankverbindung.GetDate());
      this.Intervall = Intervall;
      this.Berichtigungsart = Berichtigungsart;
      Sanktion = SanktionQStGwSt.Ohne;

      try
      {
        using (var rr = dbConn.getResultReaderEx("SELECT DISTINCT q.Jahr FROM qstpositionen q WHERE q.Jahr<=" + jahr + " AND q.eSKR = " + skr.ID + " AND q.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) + " ORDER BY q.Jahr DESC LIMIT 1"))
        {
          if (rr.Rows == 0)
          {
            throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Quellensteuermeldung <= {0} vorhanden.", jahr));
          }

          rr.Read();
          qstposJahr = rr.GetInt32(0);

          if (qstposJahr == 0)
          {
            throw new FenvitoException(Sprachtools.Translate("Es sind keine Positions-Daten für eine Quellensteuermeldung <= {0} vorhanden.", jahr));
          }
        }

        qStID = dbConn.InsertValues_ID("qstmeldung", new Parameter("dateDatum", DatumQStAbschluss),
          new Parameter("Periode", Periode),
          new Parameter("Jahr", Jahr),
          new Parameter("OrtID", OrtID),
          new Parameter("eTyp", this.Intervall),
          new Parameter("eSKR", skr.ID));
        isNew = true;
        // Uses the fields just set through Intervall and Periode; Monatsliste returns months only
        // for two- and four-month intervals.
        var monate = Monatsliste(intervall, periode);
        // Bookings are limited by joining buchungsperiode on the listed months of the year, so a
        // period of 2 in a four-month interval covers months 5 to 8.
        var query = "SELECT qstpos.Kennzahl,IFNULL(SUM(a.Summ),0) AS Summe,qstpos.QStZeile,qstpos.QStSpalte,qstpos.Options" +
                    " FROM qstpositionen qstpos LEFT JOIN qstgwstkontozuordnung qk ON qk.QStID=qstpos.QStID LEFT JOIN (" +
                    "  SELECT sk.SachkontoID AS SachkontoID,SUM(fpUmsatzHaben-fpUmsatzSoll) AS Summ" +
                    "  FROM buchungsvorgang bv" +
                    "  JOIN sachkonto sk ON bv.KontoID=sk.SachkontoID AND bv.eKontoArtKonto=" + FiBuModul.Base.KontoArt.Sachkonto.ID +
                    "  JOIN buchung b ON bv.BuchungID=b.BuchungID" +
                    "  JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID AND bp.Monat IN (" + monate + ") AND bp.Jahr=" +
                    jahr +
                    "  WHERE b.eHerkunft<>" + 4 + " AND sk.SKRNummer=" + FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID +
                    " AND bv.OrtID" + QStPosition.OrtIDListeAusgeben(ortID) +
                    "  GROUP BY bv.Konto)" +
                    " a ON qk.SkID=a.SachkontoID" +
                    "  WHERE qstpos.Jahr=" + qstposJahr +
                    " AND qstpos.eSKR =" + skr.ID +
                    " AND qstpos.OrtID " + QStPosition.OrtIDListeAusgeben(ortID) +
                    " GROUP BY qstpos.QStZeile,qstpos.QStSpalte ORDER BY qstpos.QStZeile,qstpos.QStSpalte";

        if (SachKontoRahmen.IstKolumbien(skr.ID))
        {
          InitialisierenQSt(query);
        }
      }
      catch (FenvitoException)
      {
        Reject();
        throw;
      }
    }
    #endregion

    #region Neue Öffentliche Eigenschaften
    public SachKontoRahmen SKR
    {
      get { return skr; }
      set { skr = value; }
    }

    public FiBuModul.Base.Abrechnungsintervall Intervall
    {
      get { return intervall; }
      set { intervall = value; }
    }
    #endregion

    #region Öffentliche Eigenschaften
    public List<QStMeldungpositionen> QstListPos
    {
      get { return qStListPos; }
      set { qStListPos = value; }
    }

    public BerichtigungsArtQStGwSt Berichtigungsart
    {
      get { return berichtigungsart; }
      set { berichtigungsart = value; }
    }

    public SanktionQStGwSt Sanktion
    {
      get { return sanktion; }
      set { sanktion = value; }
    }

    public FenvitoDate DatumQStAbschluss
    {
      get { return datumQStAbschluss; }
      set { datumQStAbschluss = value; }
    }

    public FenvitoDate DatumQStGesendet
    {
      get { return datumQStGesendet; }
      set { datumQStGesendet = value; }
    }

    public bool Berichtigt
    {
      // True for any correction type whose ID is above 0.
      get { return Berichtigungsart.ID > 0; }
    }

    public Boolean BerichtigteGemeldet
    {
      get { return berichtigteGemeldet; }
      set { berichtigteGemeldet = value; }
    }

    public bool Deleted
    {
      get { return deleted; }
      set { deleted = value; }
    }

    public bool Gemeldet
    {
      get { return gemeldet; }
      set { gemeldet = value; }
    }

    public bool IsNew
    {
      get { return isNew; }
    }

    public bool Modified
    {
      get { return modified; }
    }

    public Boolean Spende
    {
      get { return spende; }
      set { spende = value; }
    }

    public decimal QStZahllast
    {
      get
      {
        // Throws until InitialisierenQSt has run, even when a stored total was loaded from the
        // header row.
        if (!gesamtbetragKalkuliert)
        {
          throw new FenvitoException(Sprachtools.Translate("Der Gesamtbetrag wurde noch nicht errechnet."));
        }
        return qStZahllast;
      }
      set { qStZahllast = value; }
    }

    public int ID
    {
      get { return qStID; }
    }

    public int Jahr
    {
      get { return jahr; }
      set { jahr = value; }
    }

    public int OrtID
    {
      get { return ortID; }
      set { ortID = value; }
    }

    public int Periode
    {
      get { return periode; }
      set { periode = value; }
    }

    public int QStVariante
    {
      get
      {
        // Before a constructor has finished the layout lookup, the variant cannot be derived.
        if (qstposJahr == -1)
        {
          throw new ArgumentOutOfRangeException(Sprachtools.Translate("Die Variante ist nicht initialisiert."));
        }

        // Any layout year of 2000 or later gives 1, for example 2019 gives 1; a year below 2000
        // gives the difference, for example 1999 gives -1.
        var Variante = qstposJahr - 2000;

        if (qstposJahr >= 2000)
        {
          Variante = 1;
        }

        return Variante;
      }
    }
    #endregion

    #region Neue geschützte Eigenschaften
    public string Ortsbezeichnung
    {
      get { return ortsbezeichnung; }
      set { ortsbezeichnung = value; }
    }

    public string PLZ
    {
      get
      {
        // Loaded once from ortID on first use and cached; a later change to OrtID does not reload
        // it.
        if (ort == null)
        {
          ort = new Stammdaten.Orte.Ort(ortID);
        }

        return ort.PLZ5Stellig;
      }
    }
    #endregion

    #region Öffentliche Methoden
    public void Delete()
    {
      // Positions go first, then the header; an ApplicationException from either step is swallowed
      // and leaves Deleted false, while other exceptions propagate.
      try
      {
        foreach (var t in QstListPos)
        {
          t.Delete();
        }

        dbConn.nonquery("DELETE FROM qstmeldung WHERE QStMeldungID=" + ID);
        deleted = true;
      }
      catch (ApplicationException)
      {
        deleted = false;
      }
    }

    public DataSet GetDataSet()
    {
      return dataSet;
    }
    #endregion

    #region Private Methoden
    private void InitialisierenQSt(string Query)
    {
      // Runs one of the constructor queries, which return one row per layout row and column.
      var ztbl = new FenvitoDataTable(dbConn, Query);
      // Table and DataSet share one name; the single row carries all amounts and header values for
      // the report.
      dataSet = new DataSet("ica");
      var t = new DataTable("ica");
      var row = t.NewRow();
      qStZahllast = 0;
      ztbl.First();
      while (!ztbl.EOF)
      {
        var zeile = ztbl.GetInt32("qstzeile");
        var spalte = ztbl.GetInt32("qstspalte");

        // Only columns 1 and 2 are used; a row with any other column number adds neither a
        // DataTable column nor a position.
        if (spalte == 1)
        {
          // Column names follow "v" + row + "x" for column 1, for example v8x; duplicate row
          // numbers would make Columns.Add throw, which the query's GROUP BY on row and column
          // rules out.
          var dc = t.Columns.Add("v" + zeile + "x", typeof(decimal));
          // NULL sums count as 0, and the absolute value is taken, so credit and debit balances
          // both give positive amounts.
          var betrag = !ztbl.IsDBNull("summe") ? ztbl.GetDecimal("summe") : 0;
          betrag = Math.Abs(betrag);
          row[dc] = betrag;

          // Only column-1 amounts of rows 8 and above enter the total; row 8 then adds another 15
          // percent, so row 8 = 1000 and row 9 = 200 give 1000 + 200 + 150 = 1350.
          if (zeile >= 8)
          {
            qStZahllast += betrag;
          }
          if (zeile == 8)
          {
            qStZahllast += betrag * 0.15m;
          }

          // Positions carry this return's ID, so they can be saved with it later.
          QstListPos.Add(new QStMeldungpositionen(ID, zeile, spalte, betrag, ztbl.GetInt32("kennzahl"), ztbl.GetInt32("options")));
        }
        else
        if (spalte == 2)
        {
          var dc = t.Columns.Add("v" + zeile + "y", typeof(decimal));
          var betrag = !ztbl.IsDBNull("summe") ? ztbl.GetDecimal("summe") : 0;
          betrag = Math.Abs(betrag);
          row[dc] = betrag;
          QstListPos.Add(new QStMeldungpositionen(ID, zeile, spalte, betrag, ztbl.GetInt32("kennzahl"), ztbl.GetInt32("options")));
        }
        ztbl.Next();
      }
      // Header values are appended after the amount columns so they share the single report row.
      dcParamsJahr = t.Columns.Add("Year", typeof(int));
      dcParamsPeriode = t.Columns.Add("Period", typeof(int));
      dcParamsSteuernummer = t.Columns.Add("TaxNumber", typeof(string));
      dcParamsAdrUnternehmenName1 = t.Columns.Add("AdrCompanyName1", typeof(string));
      dcParamsAdrUnternehmenName2 = t.Columns.Add("AdrCompanyName2", typeof(string));
      dcParamsTyp = t.Columns.Add("Type", typeof(int));
      dcParamsBerichtigung = t.Columns.Add("Correction", typeof(int));
      dcParamsBuFaNr = t.Columns.Add("BUFANr", typeof(int));
      dcParamsPLZ = t.Columns.Add("PLZ", typeof(string));
      dcParamsSanktion = t.Columns.Add("Sanktion", typeof(int));
      dcParamsSpende = t.Columns.Add("Spende", typeof(int));
      row[dcParamsJahr] = jahr;
      // The period is written as text with a leading zero, for example "03" for period 3, into a
      // column typed int, which the DataTable converts.
      row[dcParamsPeriode] = "0" + periode;
      row[dcParamsSteuernummer] = user.Mandant.UST_ID_OhneSonderzeichen;
      row[dcParamsAdrUnternehmenName1] = user.Mandant.Firma1;
      row[dcParamsAdrUnternehmenName2] = user.Mandant.Firma2;
      row[dcParamsTyp] = (int)intervall;
      row[dcParamsBerichtigung] = Berichtigungsart.ID;
      row[dcParamsBuFaNr] = user.Mandant.BUFA_Nr;
      // Reading PLZ may load the location from the database at this point.
      row[dcParamsPLZ] = PLZ;
      row[dcParamsSanktion] = Sanktion.ID;
      row[dcParamsSpende] = Spende;
      t.Rows.Add(row);
      dataSet.Tables.Add(t);
      // Set last, so the total becomes readable only after the whole table has been built.
      gesamtbetragKalkuliert = true;
    }

    public void Reject()
    {
      // Only a header inserted by a constructor and not yet saved is deleted.
      if (isNew)
      {
        // Cleared before Delete, so a second Reject does not try to delete again.
        isNew = false;
        Delete();
      }
      modified = false;
    }

    /// <summary>
    /// Speichert einen Datensatz in der Datenbank ...
    /// </summary>
    public void Save()
    {
      // QStZahllast is read while the parameters are built, so a return whose total was never
      // computed throws here before anything is written.
      dbConn.UpdateValues("qstmeldung", "QStMeldungID=" + qStID,
        new Parameter("fpQStZahllast", QStZahllast),
        new Parameter("dateDatum", DatumQStAbschluss),
        new Parameter("dateGesendet", DatumQStGesendet),
        new Parameter("periode", Periode),
        new Parameter("Jahr", Jahr),
        new Parameter("OrtID", OrtID),
        new Parameter("eTyp", Intervall),
        new Parameter("bBerichtigt", Berichtigungsart.ID),
        new Parameter("eSanktion", Sanktion.ID),
        new Parameter("bZusatzbeitrag", Spende),
        new Parameter("bGemeldet", Gemeldet),
        new Parameter("bBerichtigteGemeldet", BerichtigteGemeldet),
        new Parameter("eSKR", skr.ID));

      // Positions are only inserted; rows already stored for this ID stay and are removed only by
      // QstListPosLöschen.
      foreach (var qstmp in QstListPos)
      {
        dbConn.InsertValues_ID("qstmeldungpositionen", new Parameter("QStMeldungID", qStID),
          new Parameter("fpBetrag", qstmp.Betrag),
          new Parameter("Kennzahl", qstmp.Kennzahl),
          new Parameter("QStZeile", qstmp.QStZeile),
          new Parameter("QStSpalte", qstmp.QStSpalte));
      }
      // After saving, Reject no longer deletes the header.
      modified = false;
      isNew = false;
    }

    public void SetModified()
    {
      modified = true;
    }

    /// <summary>
    /// Removes every stored position of this return directly in the database; QstListPos itself is
    /// left unchanged.
    /// </summary>
    public void QstListPosLöschen()
    {
      dbConn.nonquery("DELETE FROM qstmeldungpositionen WHERE QStMeldungID=" + qStID);
    }

    /// <summary>
    /// Erstellt eine mit Komma getrennt Liste Monatszahlen
    /// Bsp: für Periode 3 im 2-Monats-Abstand (Zweimonatlich) gibt er 5,6 zurück
    /// </summary>
    public static string Monatsliste(FiBuModul.Base.Abrechnungsintervall Intervall, int Periode)
    {
      // Starts empty, so intervals other than two- and four-monthly return an empty string.
      var Monat = "";

      // Two-month periods 1 to 5 map to their month pairs; any other period number, including 0 or
      // 7, falls to the last branch.
      if (Intervall == FiBuModul.Base.Abrechnungsintervall.Zweimonatlich)
      {
        if (Periode == 1)
        {
          Monat = Monat + "1,2";
        }
        else if (Periode == 2)
        {
          Monat = "3,4";
        }
        else if (Periode == 3)
        {
          Monat = "5,6";
        }
        else if (Periode == 4)
        {
          Monat = Monat + "7,8";
        }
        else if (Periode == 5)
        {
          Monat = "9,10";
        }
        else
        {
          // Catch-all for the two-month interval, so invalid period numbers still yield the last
          // two months.
          Monat = "11,12";
        }
      }
      else if (Intervall == FiBuModul.Base.Abrechnungsintervall.Viermonatlich)
      {
        if (Periode == 1)
        {
          Monat = Monat + "1,2,3,4";
        }
        else if (Periode == 2)
        {
          Monat = "5,6,7,8";
        }
        else
        {
          // Catch-all for the four-month interval: any period other than 1 or 2 yields months 9 to
          // 12.
          Monat = "9,10,11,12";
        }
      }
      // The result is placed inside an SQL IN list by the constructor for two- and four-month
      // intervals.
      return Monat;
    }
    #endregion
  }
}
