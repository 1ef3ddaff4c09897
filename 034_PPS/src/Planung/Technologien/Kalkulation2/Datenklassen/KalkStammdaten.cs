/*
 * Two persistent data classes hold the costing basis of one work step: KalkResGrundlagen holds a
 * resource with per-minute setup and processing rates plus a fixed cost, and KalkBgGrundlagen
 * holds a component or material with variable and fixed quantities. Each maps its fields to table
 * columns through its GetSaveFields and LoadFields overrides, whose column names must agree. Every
 * constructor of both classes takes a KalkAGGrundlagen as parent. KalkBgGrundlagen also loads its
 * own KalkAGGrundlagen children lazily and reads a purchase-to-sales factor from the supplier
 * article data. The ToString overloads turn the stored rates and quantities into readable cost
 * formulas.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.FenvitoEinrichtung;
using WindowsControlLibrary.Base.Helper;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using PPS.Enumerations;
using DatabaseLibrary;
using Fenvito.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Dal;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
  public class KalkResGrundlagen : FenvitoDatenklasse
  {
    private string bezeichnung = "";
    private string nummer = "";
    private StrukturTyp resTyp = 0;
    private bool isRüster = false;
    private bool isBearbeiter = false;
    /// <summary>
    /// kostenTA and kostenTS are rates per minute, as their column names fpKostenTaMin and
    /// fpKostenTsMin show; ToString divides them by 60 to print a per-second rate.
    /// </summary>
    private decimal kostenTA = Decimal.Zero;
    private decimal kostenTS = Decimal.Zero;
    private decimal kostenFix = Decimal.Zero;
    /// <summary>
    /// Kept in memory only: neither GetSaveFields nor LoadFields includes it.
    /// </summary>
    private int anzahlRessourcen = 0;
    private int kalkAGGrundlagenID;

    /// <summary>
    /// kostenRüsten and kostenBearbeiten, like Nachkalkuliert, are not among the saved or loaded
    /// columns, so a reloaded object does not get them back from the database.
    /// </summary>
    private decimal kostenRüsten;
    private decimal kostenBearbeiten;

    public decimal KostenRüsten
    {
      get { return kostenRüsten; }
      set { kostenRüsten = value; }
    }

    public decimal KostenBearbeiten
    {
      get { return kostenBearbeiten; }
      set { kostenBearbeiten = value; }
    }

    public string Bezeichnung
    {
      get { return bezeichnung; }
      set { bezeichnung = value; }
    }

    public string Nummer
    {
      get { return nummer; }
      set { nummer = value; }
    }

    public StrukturTyp RessourcenTyp {
      get { return resTyp; }
      set { resTyp = value; }
    }

    public bool IsRüster {
      get { return isRüster; }
      set { isRüster = value; }
    }

    public bool IsBearbeiter {
      get { return isBearbeiter; }
      set { isBearbeiter = value; }
    }

    public decimal KostenTA {
      get { return kostenTA; }
      set { kostenTA = value; }
    }

    public decimal KostenTS {
      get { return kostenTS; }
      set { kostenTS = value; }
    }

    public decimal KostenFix {
      get { return kostenFix; }
      set { kostenFix = value; }
    }

    public int AnzahlRessourcen {
      get { return anzahlRessourcen; }
      set { anzahlRessourcen = value; }
    }

    public int KalkAGGrundlagenID
    {
      get { return kalkAGGrundlagenID; }
      set { kalkAGGrundlagenID = value; }
    }

    public bool Nachkalkuliert = false;

    /// <summary>
    /// The three constructors pass parent, ID and, in the last one, an open reader straight to the
    /// base class; the reader overload hands rd before id to the base.
    /// </summary>
    public KalkResGrundlagen(KalkAGGrundlagen parent)
      : base(parent)
    {
    }

    public KalkResGrundlagen(KalkAGGrundlagen parent, int ID)
      : base(parent, ID)
    {
    }

    public KalkResGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd)
            : base(parent, rd, id)
    {
    }
    protected override void CreateEntityParameter(EntityParams parms)
    {
      // Binds the class to its table; the entity name and grammatical gender are handed to the
      // base class.
      parms.Tabelle = Schema.Tables.Kalkresgrundlagen;
      parms.EntityBezeichnung = "Ressourcenkalkulationgrundlage";
      parms.EntityGeschlecht = Geschlecht.Weiblich;
    }

    protected override Parameter[] GetSaveFields()
    {
        // Column names here must match those read in LoadFields; resTyp is written as its integer
        // value and cast back to StrukturTyp on load.
        return new Parameter[]
      {
        new Parameter("aBezeichnung",bezeichnung),
        new Parameter("aNummer",nummer),
        new Parameter("eTyp",(int)resTyp),
        new Parameter("bRuesten",isRüster),
        new Parameter("bBearbeitung",isBearbeiter),
        new Parameter("fpKostenTaMin",kostenTA),
        new Parameter("fpKostenTsMin",kostenTS),
        new Parameter("fpKostenFix",kostenFix),
        new Parameter("kalkAGGrundlagenID",kalkAGGrundlagenID)
      };
    }

    /// <summary>
    /// Restores the same nine columns written by GetSaveFields, going through the public setters.
    /// </summary>
    protected override void LoadFields(IDataReaderEx rd)
    {
      this.Bezeichnung = rd.GetString("aBezeichnung");
      this.Nummer = rd.GetString("aNummer");
      this.RessourcenTyp = (StrukturTyp)rd.GetInt32("eTyp");
      this.IsRüster = rd.GetBoolean("bRuesten");
      this.IsBearbeiter = rd.GetBoolean("bBearbeitung");
      this.KostenTA = rd.GetDecimal("fpKostenTaMin");
      this.KostenTS = rd.GetDecimal("fpKostenTsMin");
      this.KostenFix = rd.GetDecimal("fpKostenFix");
      this.KalkAGGrundlagenID = rd.GetInt32("kalkAGGrundlagenID");
    }

    protected override void ValidateBeforeSave()
    {
      base.ValidateBeforeSave();
    }

    #region Zusatz

    /// <summary>
    /// Chooses the decimal places so that small amounts stay visible. It starts at four places with
    /// the threshold 0.0001 and adds one place for each further power of ten the absolute value
    /// lies below it. For example, 0.00003 is below 0.0001 but not below 0.00001, giving five
    /// places. Zero, and any value of at least 0.0001, keeps four.
    /// </summary>
    private static string print_currency_value(decimal wert)
    {
      int nks = 4;
      for (decimal d = new decimal(1, 0, 0, false, 4); wert != new decimal(0) && System.Math.Abs(wert) < d; d /= new decimal(10))
        nks++;

      return wert.ToString("n" + nks.ToString());
    }

    /// <summary>
    /// Builds a readable cost formula. With rüst true it shows the setup rate kostenTA; otherwise
    /// it shows the processing rate KostenTS times the planned run count, plus the fixed cost. The
    /// time is first converted to the unit with ID 11 and printed with four places. Rates are shown
    /// per second by dividing the per-minute value by 60, so 30 per minute becomes 0.5. Decimal
    /// places for quantities and prices come from the current FenvitoEinrichtung settings.
    /// </summary>
    public string ToString(WertEinheit taORts, bool rüst, decimal mengeAGSoll)
    {
      if (rüst)
        return "Kosten TA: " + taORts.Convert(EinheitenTabelle.GetEinheitByID(11)).ToString("n4") + " * " + print_currency_value(kostenTA / 60) + " €/s";
      else
        return "Kosten TS: " + taORts.Convert(EinheitenTabelle.GetEinheitByID(11)).ToString("n4") + " * " + print_currency_value(KostenTS / 60) + " €/s * " + mengeAGSoll.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " Durchläufe + " + KostenFix.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
    }

    #endregion

  }


  /// <summary>
  /// Klasse für KalkBGGrundlagen
  /// </summary>
  public class KalkBgGrundlagen : FenvitoDatenklasse
  {
    #region Membervariablen

    private string bezeichnung = "";
    private string nummer = "";
    /// <summary>
    /// mengeVar is the variable quantity that GetMengeVar scales, and mengeFix is the fixed
    /// quantity that ToString adds on top.
    /// </summary>
    private WertEinheit mengeVar;
    private WertEinheit mengeFix;
    /// <summary>
    /// ek, lieferant and kosten are not among the saved or loaded columns, so the purchase price
    /// and supplier name used by ToString must be set in memory.
    /// </summary>
    private decimal ek = decimal.Zero;
    private string lieferant = "";
    private int kalkAGGrundlagenID;
    /// <summary>
    /// Cache filled on the first read of KalkArbeitsgänge.
    /// </summary>
    private ArrayList kalkArbeitsgänge;
    private string zeichnungsnummer = "";
    private decimal kosten;
    private int rabattID;

    private BaugruppenBezugsArt bba;
    private int variantenID;
    private WertEinheit losgroesse;
    private MatBgBezug baugruppenBezug;

    private int lieferantID;
    private int katalogartikelID;

    private int techposmatzuordnungid;

    #region Kalkulation

    public PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen.KalkEKP EKP;

    #endregion

    #endregion

    public bool Nachkalkuliert = false;

    public int TechPosMatZuOrdnungID {
      get {
        return techposmatzuordnungid;
      }
      set {
        techposmatzuordnungid = value;
      }
    }

    public MatBgBezug BaugruppenBezug {
      get {
        return baugruppenBezug;
      }
      set {
        baugruppenBezug = value;
      }
    }

    public WertEinheit Losgroesse {
      get {
        return losgroesse;
      }
      set {
        losgroesse = value;
      }
    }

    public string Lieferant {
      get { return lieferant; }
      set { lieferant = value; }
    }

    public int LieferantID {
      get { return lieferantID; }
      set { lieferantID = value; }
    }

    public int KatalogartikelID {
      get { return katalogartikelID; }
      set { katalogartikelID = value; }
    }

    public int VariantenID {
      get { return variantenID; }
      set { variantenID = value; }
    }

    public BaugruppenBezugsArt Baugruppenbezugsart {
      get {
        return bba;
      }
      set {
        bba = value;
      }
    }

    public decimal Kosten {
      get { return kosten; }
      set { kosten = value; }
    }

    public int RabattID {
      get { return rabattID; }
      set { rabattID = value; }
    }

    /// <summary>
    /// Loads the child KalkAGGrundlagen once, on first access, in ascending ID order, and returns
    /// the same list afterwards. Later database changes are not picked up, and an empty result is
    /// kept as an empty list rather than queried again. Each child is created with this object as
    /// parent and only its ID.
    /// </summary>
    public ArrayList KalkArbeitsgänge
    {
      get
      {   
        if (kalkArbeitsgänge == null)
        {
          kalkArbeitsgänge = new ArrayList();
          string sql = "SELECT kalkAGGrundlagenID FROM kalkAGGrundlagen ";
          sql += "WHERE kalkBGGrundlagenID = " + this.ID + " ";
          sql += "ORDER BY kalkAGGrundlagenID ASC";
          FenvitoDataTable rd = new FenvitoDataTable(this.Db, sql);
          while (!rd.EOF)
          {
            kalkArbeitsgänge.Add(new KalkAGGrundlagen(this, rd.GetInt32("kalkAGGrundlagenID")));
            rd.Next();
          }
        }
        return kalkArbeitsgänge;
      }
    }

    public string Bezeichnung
    {
      get { return bezeichnung; }
      set { bezeichnung = value; }
    }

    /// <summary>
    /// Gets/Sets Zeichnungsnummer.
    /// </summary>
    /// <value>Der Wert für Zeichnungsnummer.</value>
    public string Zeichnungsnummer
    {
        get { return zeichnungsnummer; }
        set { zeichnungsnummer = value; }
    }

    public string Nummer
    {
      get { return nummer; }
      set { nummer = value; }
    }

    /// <summary>
    /// Scales the variable quantity by the reference chosen in baugruppenBezug. For a batch-size
    /// reference, oberMenge is converted into the unit of losgroesse and divided by it: oberMenge
    /// 200 and losgroesse 50 give 4, so the result is 4 * mengeVar. For output or execution
    /// references, the planned count mengeAGSoll is the factor. The parameter losgroesse hides the
    /// field of the same name, so the stored Losgroesse is not used here. Any other reference
    /// throws.
    /// </summary>
    public WertEinheit GetMengeVar(WertEinheit losgroesse, WertEinheit oberMenge, decimal mengeAGSoll)
    {
      if (baugruppenBezug == MatBgBezug.BezugAufLosgröße) {
        decimal temp = WertEinheit.Dividieren(oberMenge.Convert(losgroesse.AktEinheit), losgroesse);
        return temp * mengeVar;
      } else if ((baugruppenBezug == MatBgBezug.BezugAufAusbringgröße || baugruppenBezug == MatBgBezug.BezugAufDurchführungen)) {
        return mengeAGSoll * mengeVar;
      }
      throw new ApplicationException(Sprachtools.Translate("Unbekannter Material- bzw. Baugruppenbezug"));
    }

    public WertEinheit MengeVar
    {
      get { return mengeVar; }
      set { mengeVar = value; }
    }

    public WertEinheit MengeFix
    {
      get { return mengeFix; }
      set { mengeFix = value; }
    }

    public decimal EK
    {
      get { return ek; }
      set { ek = value; }
    }

    public int KalkAGGrundlagenID
    {
      get { return kalkAGGrundlagenID; }
      set { kalkAGGrundlagenID = value; }
    }

    public KalkBgGrundlagen(KalkAGGrundlagen parent)
      : base(parent)
    {
    }

    public KalkBgGrundlagen(KalkAGGrundlagen parent, int id)
      : base(parent, id)
    {
    }

    public KalkBgGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd)
            : base(parent, rd, id)
    {
    }

    protected override void CreateEntityParameter(EntityParams parms)
    {
      parms.Tabelle = Schema.Tables.Kalkbggrundlagen;
      parms.EntityBezeichnung = "Baugruppenkalkulationgrundlage";
      parms.EntityGeschlecht = Geschlecht.Weiblich;
    }

    /// <summary>
    /// Each quantity and the batch size are saved as a value column plus a separate unit column;
    /// the reference is stored by its ID and the reference type as its integer.
    /// </summary>
    protected override Parameter[] GetSaveFields()
    {
        return new Parameter[] {
        new Parameter("aBezeichnung", bezeichnung),
        new Parameter("aNummer", nummer),
        new WertParameter("mengeVar", mengeVar),
        new EinheitParameter("mengeVarWE", mengeVar),
        new WertParameter("mengeFix", mengeFix),
        new EinheitParameter("mengeFixWE", mengeFix),
        new Parameter("kalkAGGrundlagenID", kalkAGGrundlagenID),
        new Parameter("eBezugsart", (int)bba),
        new Parameter("variantenID", variantenID),
        new WertParameter("losgroesse", losgroesse),
        new EinheitParameter("losgroesseWE", losgroesse),
        new Parameter("eBezug", baugruppenBezug.ID),
        new Parameter("LieferantID", lieferantID),
        new Parameter("TechPosMatZuordnungID", techposmatzuordnungid),
        new Parameter("aZeichnungsnummer", this.zeichnungsnummer),
        new Parameter("RabattID", rabattID),
        new Parameter("KatalogartikelID", katalogartikelID)
      };
    }

    /// <summary>
    /// Reads back the columns written by GetSaveFields; each WertEinheit is read by
    /// WE.GetWertEinheit under the same base name that GetSaveFields used for its value.
    /// </summary>
    protected override void LoadFields(IDataReaderEx rd)
    {
      this.Bezeichnung = rd.GetString("aBezeichnung");
      this.Nummer = rd.GetString("aNummer");
      this.MengeVar = WE.GetWertEinheit(rd,"mengeVar");
      this.MengeFix = WE.GetWertEinheit(rd,"mengeFix");
      this.KalkAGGrundlagenID = rd.GetInt32("kalkAGGrundlagenID");
      this.Baugruppenbezugsart = (BaugruppenBezugsArt)rd.GetInt32("eBezugsart");
      this.VariantenID = rd.GetInt32("variantenID");
      this.Losgroesse = WE.GetWertEinheit(rd, "losgroesse");
      this.BaugruppenBezug = MatBgBezug.GetByID(rd.GetInt32("eBezug"));
      this.lieferantID = rd.GetInt32("LieferantID");
      this.techposmatzuordnungid = rd.GetInt32("TechPosMatZuordnungID");
      this.Zeichnungsnummer = rd.GetString("aZeichnungsnummer");
      this.rabattID = rd.GetInt32("RabattID");
      this.katalogartikelID = rd.GetInt32("KatalogartikelID");
    }

    protected override void ValidateBeforeSave()
    {
      base.ValidateBeforeSave();
    }

    /// <summary>
    /// The required quantity is the scaled variable part plus MengeFix, and GetMengeVar may already
    /// throw for an unknown reference. Building a component shows only that quantity; taking from
    /// stock also shows the supplier and the quantity times EK. Any other kind throws.
    /// </summary>
    public string ToString(WertEinheit losgröße, WertEinheit oberMenge, decimal mengeAGSoll)
    {
      WertEinheit temp = this.GetMengeVar(losgröße, oberMenge, mengeAGSoll) + this.MengeFix;

      switch (this.Baugruppenbezugsart)
      {
        case BaugruppenBezugsArt.BgErstellung:
          return "benötigte Menge: " + temp.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
        case BaugruppenBezugsArt.Lagerentnahme:
          return "Lieferant: " + Lieferant + " - " + temp.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * " + EK.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
        default:
          throw new ApplicationException(Sprachtools.Translate("Die Baugruppe besitzt eine ungültige Bezugsart!"));
      }
    }

      /// <param name="found">Wird gesetzt, wenn die EK- oder VK- Faktor gefunden wurde</param>
      /// <returns>der Faktor EK/VK bzw. 1/VK</returns>
      public decimal GetEKLzuVK(out bool found) {
          // Starts from a neutral factor of 1 with found false, so without a matching row the
          // caller gets 1 and can tell from found that nothing was read.
          found = false;
          decimal faktor = 1M;

          // Joins this object's kalkekp entry to the supplier article by katalogartikelid and on
          // to that article's purchase factor; only the first row returned is used.
          string selt = "SELECT ekf.fpfaktorekzuvk, ekf.bFaktorVkZuEk "
              + "FROM kalkekp k JOIN lieferantenartikelstamm las "
              + "ON las.lieferantenartikelstammid=k.katalogartikelid AND k.kalkBGGundlagenID=" + this.ID + " "
              + "JOIN einkauffaktor ekf ON ekf.ekfaktorid=las.ekfaktorid";

          // Uses the current user's connection rather than this.Db; the using block disposes the
          // reader.
          using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(selt)) {
              if (rd.Read()) {
                  bool vkZuEK = false;
                  // A missing direction flag counts as false.
                  if (!rd.IsDBNull("bFaktorVkZuEk")) {
                      vkZuEK = rd.GetBoolean("bFaktorVkZuEk");
                  }
                  faktor = rd.GetNullsafeDecimal("fpfaktorekzuvk");
                  // A factor of zero or below is replaced by 1, so the inversion below never
                  // divides by zero.
                  if (faktor <= 0) {
                      faktor = 1;
                  }
                  // When the flag marks the factor as running from sales to purchase, it is
                  // inverted, so 1.25 becomes 0.8.
                  if (vkZuEK) {
                      faktor = 1 / faktor;
                  }
                  found = true;
              }
          }
          return faktor;
      }
  }
}
