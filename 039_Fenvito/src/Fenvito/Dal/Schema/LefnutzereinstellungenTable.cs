/*
 * Maps the lefnutzereinstellungen table under a given alias, with one readonly TableColumn per
 * column; unlike the keyed tables nearby, its constructor sets neither primaryKey nor autoInc.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LefnutzereinstellungenTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn UserID;
        public readonly DatabaseLibrary.Dal.TableColumn Warnmeldungen;
        public readonly DatabaseLibrary.Dal.TableColumn Anzeigeoptionen;
        public readonly DatabaseLibrary.Dal.TableColumn Scroll;

        public LefnutzereinstellungenTable(string alias) : base("lefnutzereinstellungen", alias)
        {
            UserID = new DatabaseLibrary.Dal.TableColumn(this, "UserID");

            // These strings are lower-case while their fields are capitalised; the string passed
            // here, not the field name, is what each column receives.
            Warnmeldungen = new DatabaseLibrary.Dal.TableColumn(this, "warnmeldungen");
            Anzeigeoptionen = new DatabaseLibrary.Dal.TableColumn(this, "anzeigeoptionen");
            Scroll = new DatabaseLibrary.Dal.TableColumn(this, "scroll");
        }
    }
}
