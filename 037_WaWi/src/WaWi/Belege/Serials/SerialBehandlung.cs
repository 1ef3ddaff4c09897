/*
 * Handling modes for Chargen, serials and Zeichnungsnummern; only SerialBehandlung adds Manuell,
 * and shared members have equal numeric values.
 */
namespace WaWi.Belege.Serials
{
    public enum ChargenBehandlung
    {
        Keine,
        Ja,
        EingabeErzwingen
    }

    public enum SerialBehandlung
    {
        Keine,
        Ja,
        EingabeErzwingen,
        Manuell
    }

    public enum ZeichnungsnummerBehandlung
    {
        Keine,
        Ja,
        EingabeErzwingen
    }
}
