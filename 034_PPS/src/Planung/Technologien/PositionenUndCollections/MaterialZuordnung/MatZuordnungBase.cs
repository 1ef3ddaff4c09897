/*
 * Wraps one material assignment record of a technology position in a data row and exposes its
 * columns as typed properties, so derived classes only supply the article, variant, number and
 * name. Setters write straight into the row, and Update hands the changes to the row's table.
 * GetMengeVar computes the material quantity from the chosen reference basis, the number of
 * operation runs and an optional rounding factor. The stock methods resolve a storage location
 * through a fixed chain of fallbacks. MatZuordnungBaseDaten loads the same columns read-only from
 * the database by ID.
 */
namespace PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung
{
 using System;
 using System.Data;
 using System.Text;
 using DatabaseLibrary;
 using PPS.Enumerations;
 using PPS.Planung.Arbeitsgänge;
 using PPS.Planung.Arbeitsgänge.Interface;
 using PPS.Planung.Technologien;
 using WaWi.Artikel.Artikelstamm;
 using WaWi.Artikel.Lagerverwaltung;
 using WindowsControlLibrary.Base;
 using WindowsControlLibrary.Globalization;
 using WindowsControlLibrary.Misc;
 using WindowsControlLibrary.SpecialControls.Einheiten;
 using Array = System.Array;
 using DBNull = System.DBNull;
 using WE = WindowsControlLibrary.Misc.WE;
 using WWArtikel = WaWi.Artikel.Artikelstamm.Artikel;

 public abstract class MatZuordnungBase : IFolgeartikelZuordnung
 {
  /// <summary>
  /// Backing row for every property; it is replaced through Row, and only IsNew checks it for null.
  /// </summary>
  protected ZephirDataRow zdr;

  public MatZuordnungBase( ZephirDataRow zdr )
  {
   this.zdr = zdr;
  }

  public abstract string Nummer
  {
   get;
  }

  public abstract string Bezeichnung
  {
   get;
  }

  public abstract bool IsDirektArtikel
  {
   get;
   set;
  }

  public ZephirDataRow Row
  {
   get => zdr;
   set => zdr = value;
  }

  /// <summary>
  /// Always zero for material assignments.
  /// </summary>
  public int EigenleistungID => 0;

  /// <summary>
  /// The lot-size reference is never exposed or stored: reading maps it to the output-size
  /// reference, and writing it stores the output-size ID instead.
  /// </summary>
  public MatBgBezug MaterialBaugruppenBezug
  {
   get
   {
    MatBgBezug bg = MatBgBezug.GetByID( zdr.GetInt32( "eBezug" ) );
    if( bg.ID == MatBgBezug.BezugAufLosgröße.ID )
     return MatBgBezug.BezugAufAusbringgröße;
    return bg;
   }
   set
   {
    if( value.ID == MatBgBezug.BezugAufLosgröße.ID )
     zdr[ "eBezug" ] = MatBgBezug.BezugAufAusbringgröße.ID;
    else
     zdr[ "eBezug" ] = value.ID;
   }
  }

  public string Bemerkung
  {
   get => zdr.GetString( "aBemerkung" );
   set => zdr[ "aBemerkung" ] = value;
  }

  public OptionalSelected OptionalSelected
  {
   get => (OptionalSelected)zdr.GetInt32( "eOptionalSelected" );
   set => zdr[ "eOptionalSelected" ] = value;
  }

  /// <summary>
  /// Only the "optional and not selected" state counts as optional; "optional and selected" does
  /// not.
  /// </summary>
  public bool IsOptional => OptionalSelected == OptionalSelected.OptionalAndNonSelected;

  public bool IsKundenbeistellung
  {
   // Stored as 1 or 0; any other stored value reads as false.
   get => zdr.GetInt16( "bKundenbeistellung" ) == 1;
   set => zdr[ "bKundenbeistellung" ] = value ? 1 : 0;
  }

  public int PosNum
  {
   get => zdr.GetNullsafeInt( "posnum" );
   set => zdr[ "posnum" ] = value;
  }

  public bool IsNew
  {
   get
   {
    if( zdr == null )
     throw new InvalidOperationException( Sprachtools.Translate( "DataRow nicht zugewiesen." ) );

    return zdr.IsNew;
   }
  }

  public int TechPosID
  {
   get => zdr.GetInt32( "TechPosID" );
   set => zdr[ "TechPosID" ] = value;
  }

  public int LagerplatzID
  {
   get => zdr.GetNullsafeInt( "LagerplatzID" );
   set
   {
    // Zero or a negative ID clears the column to DBNull, so "no location" is kept as NULL rather
    // than as a value.
    if( value > 0 )
     zdr[ "LagerplatzID" ] = value;
    else
     zdr[ "LagerplatzID" ] = DBNull.Value;
   }
  }

  public WertEinheit MengeFix
  {
   get => WE.GetWertEinheit( zdr, "fpMengeFix" );
   set
   {
    // A null value is ignored and keeps the previous quantity and unit.
    if( value != null )
    {
     zdr[ "fpMengeFix" ] = value.Wert;
     zdr[ "fpMengeFixWE" ] = value.AktEinheit.ID;
    }
   }
  }

  public WertEinheit GetMengeVar()
  {
   return WE.GetWertEinheit( zdr, "fpMengeVar" );
  }

  public int LagerplatzIDVerifizieren()
  {
   // The stored location is kept when it is set up for this variant with the stock type that
   // matches the customer-supply flag; otherwise the fallbacks below decide.
   if( !LagerVariante.LagerEingerichtet( VariantenID, LagerplatzID, IsKundenbeistellung == true ? LagerTyp.Kundenbeistelllager : LagerTyp.Normal ) )
   {
    if( IsKundenbeistellung == true )
     return Lager.GetKundenbeistellLager().DefaultLagerPlatz.ID;
    // The default place of the supplier consignment store is kept as it is, even when it is not
    // set up for the variant.
    if( LagerManager.Get_LagerDefaultPlatz( LagerTyp.Lieferantenkonsignationslager ).ID == LagerplatzID )
     return LagerplatzID;
    else if( Artikel != null && Artikel.DefaultLager != null )
     return Artikel.DefaultLager.ID;
    // Last resort when nothing else applies: the place of the configured standard store.
    return LagerEinrichtung.GetEinrichtung().Standardlager.ID;
   }
   return LagerplatzID;
  }

  /// <summary>
  /// A location ID of zero skips the lookup and goes straight to the fallbacks; as in
  /// LagerplatzIDVerifizieren, Artikel may be null here.
  /// </summary>
  public LagerBereich GetLagerBereich()
  {
   LagerBereich lp = ( LagerplatzID == 0 ) ? null : LagerManager.GetLagerBereichByLagerplatzID( LagerplatzID );
   if( lp != null )
    return lp;
   if( IsKundenbeistellung == true )
    return Lager.GetKundenbeistellLager();
   if( Artikel != null && Artikel.DefaultLager != null )
    return Artikel.DefaultLager.LagerBereich;
   return LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich;
  }

  public abstract MatZuordnungBaseDaten GetMatZuordnungBaseDaten();

  public abstract int VariantenID { get; set; }
  public abstract WWArtikel Artikel { get; }

  public bool Lagerführung
  {
   get
   {
    // Any exception, such as a null article or base article, yields false.
    try
    {
     return ( Artikel.BasisArtikel.Bestandführung );
    }
    catch
    {
     return false;
    }
   }
  }

  /// <summary>
  /// Returns null without a technology position; unknown reference bases throw.
  /// </summary>
  public WertEinheit GetMengeVar(TechnologiePosition techPos, Decimal agDurchführungen )
  {
   if( techPos == null )
    return null;
   Technologie technologie = techPos.Technologie;
   if( MaterialBaugruppenBezug == MatBgBezug.BezugAufLosgröße )
   {
    WertEinheit mengeBezug = agDurchführungen * WE.GetWertEinheit( zdr, "fpMengeVar" );
    // A nonzero factor rounds the quantity up to a multiple of the factor, in the quantity's unit.
    // With factor 5: 3 becomes 5, 10 stays 10, 12 becomes 15.
    if( ( decimal )zdr[ "fpMaterialFaktor" ] != 0.0m )
    {
     WertEinheit materialFaktor = new WertEinheit( ( decimal )zdr[ "fpMaterialFaktor" ], mengeBezug.AktEinheit );
     if( mengeBezug.Wert < materialFaktor.Wert )
     {
      mengeBezug = materialFaktor;
     }
     else
     {
      decimal rest = materialFaktor.Wert;
      // Adds the factor step by step until it reaches the quantity, so the loop runs about
      // quantity/factor times.
      while( mengeBezug.Wert > rest )
       rest += materialFaktor.Wert;

      mengeBezug.Wert = rest;
     }
     return mengeBezug;
    }
    else
     return agDurchführungen * WE.GetWertEinheit( zdr, "fpMengeVar" );
   }
   else if( MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße )
   {
    // Output-size basis: runs times variable quantity times the position's processing quantity,
    // e.g. 2 × 1.5 × 10 = 30.
    WertEinheit ato = agDurchführungen * WE.GetWertEinheit( zdr, "fpMengeVar" ) * techPos.BearbeitungsMenge.Wert;
    if( ( decimal )zdr[ "fpMaterialFaktor" ] != 0.0m )
    {
     WertEinheit materialFaktor = new WertEinheit( ( decimal )zdr[ "fpMaterialFaktor" ], ato.AktEinheit );
     if( ato.Wert < materialFaktor.Wert )
     {
      ato = materialFaktor;
     }
     else
     {
      decimal rest = materialFaktor.Wert;
      while( ato.Wert > rest )
       rest += materialFaktor.Wert;

      ato.Wert = rest;
     }
     return ato;
    }
    else
     return agDurchführungen * WE.GetWertEinheit( zdr, "fpMengeVar" ) * techPos.BearbeitungsMenge.Wert;
   }
   else if( MaterialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen )
   {
    // Run basis: the variable part scales with the runs and the fixed part does not. With 4 runs,
    // position variable 2, position fixed 3 and material quantity 1.5, this gives 4 × 2 × 1.5 + 3
    // × 1.5 = 16.5.
    WertEinheit ato = ( agDurchführungen * techPos.MengeVar * WE.GetWertEinheit( zdr, "fpMengeVar" ) + techPos.MengeFix * WE.GetWertEinheit( zdr, "fpMengeVar" ) );
    if( ( decimal )zdr[ "fpMaterialFaktor" ] != 0.0m )
    {
     WertEinheit materialFaktor = new WertEinheit( ( decimal )zdr[ "fpMaterialFaktor" ], ato.AktEinheit );
     if( ato.Wert < materialFaktor.Wert )
     {
      ato = materialFaktor;
     }
     else
     {
      decimal rest = materialFaktor.Wert;
      while( ato.Wert > rest )
       rest += materialFaktor.Wert;

      ato.Wert = rest;
     }
     return ato;
    }
    else
     return ( agDurchführungen * techPos.MengeVar * WE.GetWertEinheit( zdr, "fpMengeVar" ) + techPos.MengeFix * WE.GetWertEinheit( zdr, "fpMengeVar" ) );
   }
   else
    throw new ApplicationException( Sprachtools.Translate( "Unbekannter Material- bzw. Baugruppenbezug" ) );
  }

  public WertEinheit MengeVar
  {
   // Builds the value directly from the two columns, with the unit looked up by its ID.
   get => new WertEinheit( zdr.GetDecimal( "fpMengeVar" ), EinheitenTabelle.GetEinheitByID( zdr.GetInt16( "fpMengeVarWE" ) ) );
   set
   {
    if( value != null )
    {
     zdr[ "fpMengeVar" ] = value.Wert;
     zdr[ "fpMengeVarWE" ] = value.AktEinheit.ID;
    }
   }
  }

  public int ObertechnologieID
  {
   get => zdr.GetInt32( "ObertechnologieID" );
   set => zdr[ "ObertechnologieID" ] = value;
  }

  public int MatZuOrdnungID => zdr.GetInt32( "TechPosMatZuordnungID" );

  /// <summary>
  /// Accumulated quantities live only in memory: they are never written to the row and are null
  /// until a caller sets them.
  /// </summary>
  WertEinheit tmpVarKumuliert;
  WertEinheit tmpKumuliert;
  WertEinheit tmpEntnommen;

  public WertEinheit MengeVarKummuliert
  {
   get => tmpVarKumuliert;
   set => tmpVarKumuliert = value;
  }

  public WertEinheit MengeKummuliert
  {
   get => tmpKumuliert;
   set => tmpKumuliert = value;
  }

  public WertEinheit EntnommenKummuliert
  {
   get => tmpEntnommen;
   set => tmpEntnommen = value;
  }

  public WertEinheit EntnommeneMenge
  {
   get
   {
    decimal wert = zdr.GetDecimal( "fpEntnommen" );
    int einheitID = zdr.GetInt32( "fpEntnommenWE" );
    // Unit ID 0 is read as the standard quantity unit, so a stored 0 reads back as zero in that
    // unit.
    if( einheitID == 0 )
     einheitID = EinheitenTabelle.GetStandardEinheit( EinheitKategorie.Menge ).ID;
    return WertEinheit.GetWertEinheit( wert, einheitID );
   }
   set
   {
    if( value != null )
    {
     zdr[ "fpEntnommen" ] = value.Wert;
     zdr[ "fpEntnommenWE" ] = value.AktEinheit.ID;
    }
    else
    {
     // Null resets both value and unit to 0, which the getter reads as zero in the standard
     // quantity unit.
     zdr[ "fpEntnommen" ] = 0;
     zdr[ "fpEntnommenWE" ] = 0;
    }
   }
  }

  public virtual void Update()
  {
   // Writing goes through the row's table; only changes made to the row before this call are
   // saved.
   zdr.Table.Update();
  }
 }

 /// <summary>
 /// Plain read-only snapshot of one assignment record. It does not hold a row, so changing its
 /// fields does not change the database.
 /// </summary>
 public class MatZuordnungBaseDaten
 {
  public int TechPosMatZuordungID;
  public decimal EKP;
  public WertEinheit Lieferzeit;
  public int LieferantenID;
  public int TechnologieID;
  public int VariantenID;
  public bool IstTechPosition;
  public string Bezeichnung;
  public string Bemerkung;
  public WertEinheit MengeFix;
  public WertEinheit MengeVar;
  public MatBgBezug Bezug;
  public int OberTechnologieID;
  public bool IsKundenbeistellung;
  public int LagerplatzID;

  /// <summary>
  /// Returns null when no record has the ID; the reader is closed before returning.
  /// </summary>
  public static MatZuordnungBaseDaten Load(int id)
  {
   IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx( "SELECT * FROM techposmatzuordnung WHERE techposmatzuordnungid = " + id.ToString() );
   try
   {
   if( !reader.Read() )
    return null;
   MatZuordnungBaseDaten daten = new MatZuordnungBaseDaten();
   daten.TechPosMatZuordungID = id;
   daten.EKP = reader.GetDecimal( "fpEKP" );
   daten.Lieferzeit = WE.GetWertEinheit( reader, "fpLieferzeit" );
   daten.TechnologieID = reader.GetNullsafeInt( "TechnologieID" );
   daten.VariantenID = reader.GetNullsafeInt( "VariantenID" );
   // A record without a variant counts as a technology position rather than an article.
   daten.IstTechPosition = daten.VariantenID == 0;
   daten.Bezeichnung = reader.GetNullsafeString( "aArtikelbezeichnung" );
   daten.Bemerkung = reader.GetNullsafeString( "aBemerkung" );
   daten.MengeFix = WindowsControlLibrary.Misc.WE.GetWertEinheit( reader, "fpMengeFix" );
   daten.MengeVar = WE.GetWertEinheit( reader, "fpMengeVar" );
   // Unlike the row property, the stored reference basis is taken as read, so the lot-size basis
   // can appear here.
   daten.Bezug = MatBgBezug.GetByID( reader.GetInt32( "eBezug" ) );
   daten.OberTechnologieID = reader.GetNullsafeInt( "ObertechnologieID" );
   daten.IsKundenbeistellung = reader.GetInt16( "bKundenbeistellung" ) == 1;
   daten.LagerplatzID = reader.GetNullsafeInt( "LagerPlatzID" );
   return daten;
   }
   finally
   {
    reader.Close();
   }
  }
 }
}
