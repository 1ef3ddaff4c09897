/*
 * Delegate signature for events passing the sender and GebindePositionsEventArgs.
 */
namespace WaWi.Artikel.Gebindeverwaltung
{
    public delegate void GebindePositionsEventHandler(object sender, GebindePositionsEventArgs args);
}
