/*
 * RabattTyp offers six fixed discount kinds with IDs 1 to 6 through an enum-like wrapper.
 * RabattXML copies Rabatt objects into a DataTable and reads them back. AddRabatt appends one row
 * per call and creates the table with typed columns on the first call for a DataSet. The
 * constructor then rebuilds the fields from one row of such a table. Both sides use the same
 * upper-cased column names, and the constructor's casts depend on the column types that AddRabatt
 * defines.
 */
#nullable disable
using System;
using System.Linq;
using WindowsControlLibrary.Belege;
using WährungsModul;
using FiBuModul.Base;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WaWi.Artikel.Rabatte
{
  /// <summary>
  /// Every value is one of the static instances below, and lookups by ID go through the base
  /// EnumWrapper.
  /// </summary>
  public class RabattTyp : WindowsControlLibrary.Base.EnumWrapper
  {
    /// <summary>
    /// The constructor is private, so the six static fields are the only instances that can exist.
    /// </summary>
    private RabattTyp(int id, string bez)
      : base(id, bez)
    {
    }

    /// <summary>
    /// This lookup is used by the RabattXML constructor to turn a stored integer back into an
    /// instance.
    /// </summary>
    public static RabattTyp GetByID(int val)
    {
      return (RabattTyp)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(RabattTyp), val);
    }

    public static RabattTyp[] GetValues()
    {
      return (RabattTyp[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(RabattTyp));
    }


    /// <summary>
    /// IDs 1 to 3 are the "bis" kinds and 4 to 6 the "ab" kinds. Their labels are translated once,
    /// when the type is initialized.
    /// </summary>
    public static readonly RabattTyp FestpreisBisMenge = new RabattTyp(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Festpreis bis"));
    public static readonly RabattTyp AufschlagFestBisMenge = new RabattTyp(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Aufschlag bis"));
    public static readonly RabattTyp AufschlagProzentBisMenge = new RabattTyp(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("Aufschlag % bis"));

    public static readonly RabattTyp FestpreisAbMenge = new RabattTyp(4, WindowsControlLibrary.Globalization.Sprachtools.Translate("Festpreis ab"));
    public static readonly RabattTyp NachlassFestAbMenge = new RabattTyp(5, WindowsControlLibrary.Globalization.Sprachtools.Translate("Nachlass ab"));
    public static readonly RabattTyp RabattAbMenge       = new RabattTyp(6, WindowsControlLibrary.Globalization.Sprachtools.Translate("Rabatt % ab"));
    

  }


  public class RabattXML
  {
    /// <summary>
    /// Names are upper-cased here once, so AddRabatt and the row-reading constructor use identical
    /// keys for the table and its columns.
    /// </summary>
    public static readonly string TableName = Fenvito.Dal.Schema.Tables.Rabatte.TableName.ToUpper();

    public static readonly string ColName_aBemerkung = Fenvito.Dal.Schema.Tables.Rabatte.aBemerkung.ColumnName.ToUpper();
    public static readonly string ColName_aKundenArtikelnummer = Fenvito.Dal.Schema.Tables.Rabatte.aKundenArtikelnummer.ColumnName.ToUpper();
    public static readonly string ColName_BelegNr = Fenvito.Dal.Schema.Tables.Rabatte.BelegNr.ColumnName.ToUpper();
    public static readonly string ColName_BelegTyp = Fenvito.Dal.Schema.Tables.Rabatte.BelegTyp.ColumnName.ToUpper();
    public static readonly string ColName_dateBis = Fenvito.Dal.Schema.Tables.Rabatte.dateBis.ColumnName.ToUpper();
    public static readonly string ColName_dateVon = Fenvito.Dal.Schema.Tables.Rabatte.dateVon.ColumnName.ToUpper();
    public static readonly string ColName_eRabattTyp = Fenvito.Dal.Schema.Tables.Rabatte.eRabattTyp.ColumnName.ToUpper();
    public static readonly string ColName_eWaWiBereich = Fenvito.Dal.Schema.Tables.Rabatte.eWaWiBereich.ColumnName.ToUpper();
    public static readonly string ColName_fpAbMenge = Fenvito.Dal.Schema.Tables.Rabatte.fpAbMenge.ColumnName.ToUpper();
    public static readonly string ColName_fpMinBestellwert = Fenvito.Dal.Schema.Tables.Rabatte.fpMinBestellwert.ColumnName.ToUpper();
    public static readonly string ColName_fpPL1 = Fenvito.Dal.Schema.Tables.Rabatte.fpPL1.ColumnName.ToUpper();
    public static readonly string ColName_fpPL2 = Fenvito.Dal.Schema.Tables.Rabatte.fpPL2.ColumnName.ToUpper();
    public static readonly string ColName_fpPL3 = Fenvito.Dal.Schema.Tables.Rabatte.fpPL3.ColumnName.ToUpper();
    public static readonly string ColName_fpPL4 = Fenvito.Dal.Schema.Tables.Rabatte.fpPL4.ColumnName.ToUpper();
    public static readonly string ColName_fpPL5 = Fenvito.Dal.Schema.Tables.Rabatte.fpPL5.ColumnName.ToUpper();
    public static readonly string ColName_fpPL6 = Fenvito.Dal.Schema.Tables.Rabatte.fpPL6.ColumnName.ToUpper();
    public static readonly string ColName_KalkulationsschemaID = Fenvito.Dal.Schema.Tables.Rabatte.KalkulationsschemaID.ColumnName.ToUpper();
    public static readonly string ColName_KundenID = Fenvito.Dal.Schema.Tables.Rabatte.KundenID.ColumnName.ToUpper();
    public static readonly string ColName_LieferantID = Fenvito.Dal.Schema.Tables.Rabatte.LieferantID.ColumnName.ToUpper();
    public static readonly string ColName_LieferantenartikelID = Fenvito.Dal.Schema.Tables.Rabatte.LieferantenartikelID.ColumnName.ToUpper();
    public static readonly string ColName_Lieferzeit = Fenvito.Dal.Schema.Tables.Rabatte.Lieferzeit.ColumnName.ToUpper();
    public static readonly string ColName_LieferzeitWE = Fenvito.Dal.Schema.Tables.Rabatte.LieferzeitWE.ColumnName.ToUpper();
    public static readonly string ColName_RabattID = Fenvito.Dal.Schema.Tables.Rabatte.RabattID.ColumnName.ToUpper();
    public static readonly string ColName_TechposID = Fenvito.Dal.Schema.Tables.Rabatte.TechposID.ColumnName.ToUpper();
    public static readonly string ColName_VariantenID = Fenvito.Dal.Schema.Tables.Rabatte.VariantenID.ColumnName.ToUpper();
    /// <summary>
    /// The currency column uses a fixed name instead of one taken from the schema.
    /// </summary>
    public static readonly string ColName_Waehrung = "_WAEHRUNG";

    

    /// <summary>
    /// Each public field mirrors one column. The only constructor overwrites all 26 of them from
    /// the row, so the initial values shown here never remain after construction.
    /// </summary>
    public BelegTyp BelegTyp;
    public Währung Waehrung;

    public DateTime dateBis = DateTime.MinValue;
    public DateTime dateVon = DateTime.MinValue;
    public WaWiBereich eWaWiBereich = WaWiBereich.Verkauf;
    public RabattTyp eRabattTyp = RabattTyp.FestpreisAbMenge;
    public decimal fpAbMenge = 0;
    public decimal fpMinBestellwert = 0;
    public decimal fpPL1 = 0;
    public decimal fpPL2 = 0;
    public decimal fpPL3 = 0;
    public decimal fpPL4 = 0;
    public decimal fpPL5 = 0;
    public decimal fpPL6 = 0;
    public decimal Lieferzeit = 0;
    public int KalkulationsschemaID = 0;
    public int KundenID;
    public int LieferantID = 0;
    public int LieferantenartikelID = 0;
    public int LieferzeitWE = 0;
    public int RabattID;
    public int TechposID;
    public int VariantenID;
    public long BelegNr = 0;
    public string aBemerkung = "";
    public string aKundenArtikelnummer = "";

    /// <summary>
    /// Reads row Index of a table built by AddRabatt. Each value is unboxed with a direct cast, so
    /// a column must hold exactly the type AddRabatt gave it (Int32, Int64, Decimal or String). A
    /// DBNull value or a different type makes the cast throw InvalidCastException.
    /// </summary>
    public RabattXML(System.Data.DataTable DT, int Index)
    {
      // Columns are looked up by name on every read, so their order in the table does not matter.
      RabattID = (int)DT.Rows[Index][DT.Columns[ColName_RabattID]];
      TechposID = (int)DT.Rows[Index][DT.Columns[ColName_TechposID]];
      VariantenID = (int)DT.Rows[Index][DT.Columns[ColName_VariantenID]];
      KundenID = (int)DT.Rows[Index][DT.Columns[ColName_KundenID]];
      LieferantID = (int)DT.Rows[Index][DT.Columns[ColName_LieferantID]];
      LieferantenartikelID = (int)DT.Rows[Index][DT.Columns[ColName_LieferantenartikelID]];
      Lieferzeit = (decimal)DT.Rows[Index][DT.Columns[ColName_Lieferzeit]];
      LieferzeitWE = (int)DT.Rows[Index][DT.Columns[ColName_LieferzeitWE]];
      fpPL1 = (decimal)DT.Rows[Index][DT.Columns[ColName_fpPL1]];
      fpPL2 = (decimal)DT.Rows[Index][DT.Columns[ColName_fpPL2]];
      fpPL3 = (decimal)DT.Rows[Index][DT.Columns[ColName_fpPL3]];
      fpPL4 = (decimal)DT.Rows[Index][DT.Columns[ColName_fpPL4]];
      fpPL5 = (decimal)DT.Rows[Index][DT.Columns[ColName_fpPL5]];
      fpPL6 = (decimal)DT.Rows[Index][DT.Columns[ColName_fpPL6]];
      fpAbMenge = (decimal)DT.Rows[Index][DT.Columns[ColName_fpAbMenge]];
      // Empty remarks arrive as "" because AddRabatt writes the remark as a string. A DBNull here
      // would make the string cast throw.
      aBemerkung = (string)DT.Rows[Index][DT.Columns[ColName_aBemerkung]];
      // The dates were stored as text by DbTools.DateTimeToDBValue. Convert.ToDateTime parses that
      // text back, so the format must be one it accepts.
      dateVon = System.Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateVon]]);
      dateBis = System.Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateBis]]);
      // Both wrapper types are resolved from the integer IDs that AddRabatt stored.
      eWaWiBereich = WaWiBereich.GetByID((int)DT.Rows[Index][DT.Columns[ColName_eWaWiBereich]]);
      eRabattTyp = RabattTyp.GetByID((int)DT.Rows[Index][DT.Columns[ColName_eRabattTyp]]);
      BelegNr = (long)DT.Rows[Index][DT.Columns[ColName_BelegNr]];
      // The stored Int32 is cast back into the BelegTyp enum.
      BelegTyp = (BelegTyp)(int)DT.Rows[Index][DT.Columns[ColName_BelegTyp]];
      KalkulationsschemaID = (int)DT.Rows[Index][DT.Columns[ColName_KalkulationsschemaID]];
      aKundenArtikelnummer = (string)DT.Rows[Index][DT.Columns[ColName_aKundenArtikelnummer]];
      // The column holds the text written from Rabatt.WährungID. Here it is looked up as a short
      // currency designation to load the Währung object.
      Waehrung = Währung.LoadByKurzbez((string)DT.Rows[Index][DT.Columns[ColName_Waehrung]], false);
      fpMinBestellwert = (decimal)DT.Rows[Index][DT.Columns[ColName_fpMinBestellwert]];
    }

    /// <summary>
    /// Appends one row describing Rabatt to the table named TableName in DS. If the table is
    /// missing, it is created first. For example, the first call on an empty DataSet creates the
    /// table with 26 columns and adds row one, and a second call finds that table and adds row two.
    /// </summary>
    public static void AddRabatt(System.Data.DataSet DS, Rabatt Rabatt)
    {
      System.Data.DataTable DT;
      System.Data.DataColumn colRabattID, colTechposID, colVariantenID, colKundenID, colLieferantID, colLieferantenartikelID, colLieferzeit, colLieferzeitWE, colfpPL1, colfpPL2, colfpPL3, colfpPL4, colfpPL5,
        colfpPL6, colfpAbMenge, colaBemerkung, coldateVon, coldateBis, coleWaWiBereich,
        coleRabattTyp, colBelegNr, colBelegTyp, colKalkulationsschemaID, colaKundenArtikelnummer, colWaehrung, colfpMinBestellwert;

      // An existing table is reused, and its columns are fetched by name so the new row matches
      // its schema.
      if (DS.Tables.Contains(TableName))
      {
        DT = DS.Tables[TableName];

        colRabattID = DT.Columns[ColName_RabattID];
        colTechposID = DT.Columns[ColName_TechposID];
        colVariantenID = DT.Columns[ColName_VariantenID];
        colKundenID = DT.Columns[ColName_KundenID];
        colLieferantID = DT.Columns[ColName_LieferantID];
        colLieferantenartikelID = DT.Columns[ColName_LieferantenartikelID];
        colLieferzeit = DT.Columns[ColName_Lieferzeit];
        colLieferzeitWE = DT.Columns[ColName_LieferzeitWE];
        colfpPL1 = DT.Columns[ColName_fpPL1];
        colfpPL2 = DT.Columns[ColName_fpPL2];
        colfpPL3 = DT.Columns[ColName_fpPL3];
        colfpPL4 = DT.Columns[ColName_fpPL4];
        colfpPL5 = DT.Columns[ColName_fpPL5];
        colfpPL6 = DT.Columns[ColName_fpPL6];
        colfpAbMenge = DT.Columns[ColName_fpAbMenge];
        colaBemerkung = DT.Columns[ColName_aBemerkung];
        coldateVon = DT.Columns[ColName_dateVon];
        coldateBis = DT.Columns[ColName_dateBis];
        coleWaWiBereich = DT.Columns[ColName_eWaWiBereich];
        coleRabattTyp = DT.Columns[ColName_eRabattTyp];
        colBelegNr = DT.Columns[ColName_BelegNr];
        colBelegTyp = DT.Columns[ColName_BelegTyp];
        colKalkulationsschemaID = DT.Columns[ColName_KalkulationsschemaID];
        colaKundenArtikelnummer = DT.Columns[ColName_aKundenArtikelnummer];
        colWaehrung = DT.Columns[ColName_Waehrung];
        colfpMinBestellwert = DT.Columns[ColName_fpMinBestellwert];
      }
      else
      {

        // The types given here are exactly the ones the row-reading constructor casts to, so
        // changing one means changing the matching cast there.
        DT = new System.Data.DataTable(TableName);
        colRabattID = DT.Columns.Add(ColName_RabattID, typeof(System.Int32));
        colTechposID = DT.Columns.Add(ColName_TechposID, typeof(System.Int32));
        colVariantenID = DT.Columns.Add(ColName_VariantenID, typeof(System.Int32));
        colKundenID = DT.Columns.Add(ColName_KundenID, typeof(System.Int32));
        colLieferantID = DT.Columns.Add(ColName_LieferantID, typeof(System.Int32));
        colLieferantenartikelID = DT.Columns.Add(ColName_LieferantenartikelID, typeof(System.Int32));
        colLieferzeit = DT.Columns.Add(ColName_Lieferzeit, typeof(System.Decimal));
        colLieferzeitWE = DT.Columns.Add(ColName_LieferzeitWE, typeof(System.Int32));
        colfpPL1 = DT.Columns.Add(ColName_fpPL1, typeof(System.Decimal));
        colfpPL2 = DT.Columns.Add(ColName_fpPL2, typeof(System.Decimal));
        colfpPL3 = DT.Columns.Add(ColName_fpPL3, typeof(System.Decimal));
        colfpPL4 = DT.Columns.Add(ColName_fpPL4, typeof(System.Decimal));
        colfpPL5 = DT.Columns.Add(ColName_fpPL5, typeof(System.Decimal));
        colfpPL6 = DT.Columns.Add(ColName_fpPL6, typeof(System.Decimal));
        colfpAbMenge = DT.Columns.Add(ColName_fpAbMenge, typeof(System.Decimal));
        colaBemerkung = DT.Columns.Add(ColName_aBemerkung, typeof(System.String));
        coldateVon = DT.Columns.Add(ColName_dateVon, typeof(System.String));
        coldateBis = DT.Columns.Add(ColName_dateBis, typeof(System.String));
        coleWaWiBereich = DT.Columns.Add(ColName_eWaWiBereich, typeof(System.Int32));
        coleRabattTyp = DT.Columns.Add(ColName_eRabattTyp, typeof(System.Int32));
        colBelegNr = DT.Columns.Add(ColName_BelegNr, typeof(System.Int64));
        colBelegTyp = DT.Columns.Add(ColName_BelegTyp, typeof(System.Int32));
        colKalkulationsschemaID = DT.Columns.Add(ColName_KalkulationsschemaID, typeof(System.Int32));
        colaKundenArtikelnummer = DT.Columns.Add(ColName_aKundenArtikelnummer, typeof(System.String));
        colWaehrung = DT.Columns.Add(ColName_Waehrung, typeof(System.String));
        colfpMinBestellwert = DT.Columns.Add(ColName_fpMinBestellwert, typeof(System.Decimal));

        // The table is added to the DataSet only after every column is defined.
        DS.Tables.Add(DT);
      }

      // NewRow gives a row with the table's schema, but the row only becomes part of the table
      // when Rows.Add is called below.
      System.Data.DataRow NewRow = DT.NewRow();

      NewRow[colRabattID] = Rabatt.ID;
      NewRow[colTechposID] = Rabatt.TechnologiePositionsID;
      // The variant column receives the article ID.
      NewRow[colVariantenID] = Rabatt.ArtikelID;
      NewRow[colKundenID] = Rabatt.KundenID;
      NewRow[colLieferantID] = Rabatt.LieferantID;
      NewRow[colLieferantenartikelID] = Rabatt.lieferantenartikelID;
      // A missing Lieferzeit is stored as value 0 with unit 0. A Lieferzeit without AktEinheit
      // keeps its Wert but gets unit 0.
      NewRow[colLieferzeit] = Rabatt.Lieferzeit == null ? 0 : Rabatt.Lieferzeit.Wert;
      NewRow[colLieferzeitWE] = Rabatt.Lieferzeit == null || Rabatt.Lieferzeit.AktEinheit == null ? 0 : Rabatt.Lieferzeit.AktEinheit.ID;
      // Price list positions 0 to 5 map to columns PL1 to PL6.
      NewRow[colfpPL1] = Rabatt.Preisliste[0];
      NewRow[colfpPL2] = Rabatt.Preisliste[1];
      NewRow[colfpPL3] = Rabatt.Preisliste[2];
      NewRow[colfpPL4] = Rabatt.Preisliste[3];
      NewRow[colfpPL5] = Rabatt.Preisliste[4];
      NewRow[colfpPL6] = Rabatt.Preisliste[5];
      NewRow[colfpAbMenge] = Rabatt.Menge;
      NewRow[colaBemerkung] = Rabatt.Bemerkung;
      // Null dates are stored as DateTime.MinValue, which matches the field defaults. Only the
      // date part is kept, so any time of day is dropped.
      NewRow[coldateVon] = Rabatt.DateVon == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Rabatt.DateVon.Date);
      NewRow[coldateBis] = Rabatt.DateBis == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Rabatt.DateBis.Date);
      NewRow[coleWaWiBereich] = Rabatt.WaWiBereich.ID;
      NewRow[coleRabattTyp] = Rabatt.RabattTyp.ID;
      // The BelegNr column receives PreisQuelle, and the BelegTyp column receives QuellBelegTyp as
      // an integer.
      NewRow[colBelegNr] = Rabatt.PreisQuelle;
      NewRow[colBelegTyp] = (int)Rabatt.QuellBelegTyp;
      NewRow[colKalkulationsschemaID] = Rabatt.KalkulationsschemaID;
      // A null customer article number is stored as "", so the constructor's string cast never
      // meets DBNull for this column.
      NewRow[colaKundenArtikelnummer] = Rabatt.KundenArtikelnummer == null ? "" : Rabatt.KundenArtikelnummer;
      NewRow[colWaehrung] = Rabatt.WährungID;
      NewRow[colfpMinBestellwert] = Rabatt.MindestBestellwert;

      // The row is added last, after every column has been filled.
      DT.Rows.Add(NewRow);
    }
  }
}
