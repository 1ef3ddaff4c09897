/*
 * Enum with six members numbered 1 to 6, because Material starts at 1.
 */
namespace PPS.Planung.Technologien.Kalkulation
{
    public enum KalkLVIKennzeichen { Material = 1, Fertigung, Arbeitsgang, Maschine, Verwaltung, Vertrieb };
}
