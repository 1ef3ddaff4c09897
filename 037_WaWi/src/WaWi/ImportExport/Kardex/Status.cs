/*
 * Three states in order: begun, completed and aborted.
 */
namespace WaWi.ImportExport.Kardex
{
	public enum Status { Begonnen, Abgeschlossen, Abgebrochen }
}
