/*
 * Two kinds, User (value 0, the default) and System (value 1).
 */
namespace PPS.Planung.Technologien.Verantwortungsbereich
{
    public enum ArtAngelegtVerantwortungsBereich
    {
        User,
        System,
    }
}
