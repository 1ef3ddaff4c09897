/*
 * Reconciliation kinds, persisted as integer etyp in mydatabestandsabgleichlog.
 */
namespace DrataLio
{
    public enum Bestandsabgleichsart
    { 
      /// <summary>
      /// Values run 0 to 3, so reordering changes stored meanings.
      /// </summary>
      ZephirImportManuell,      
      ZephirImportAutomatisch,
      ZephirExportManuell,
      ZephirExportAutomatisch,
       
    }
}
