/*
 * Describes the messwert table as six column objects. MesswertID is the auto-increment primary
 * key, and the alias is passed to the Table base class.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Messwert  ***/
    public sealed class MesswertTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn MesswertID;
        public readonly DatabaseLibrary.Dal.TableColumn StichprobenID;
        public readonly DatabaseLibrary.Dal.TableColumn aNummer;
        public readonly DatabaseLibrary.Dal.TableColumn fpIstVar;
        public readonly DatabaseLibrary.Dal.TableColumn aIstAttr;
        public readonly DatabaseLibrary.Dal.TableColumn eErgebnis;

        public MesswertTable(String alias) : base("messwert", alias)
        {
            // Both MesswertID and StichprobenID have column strings starting lower-case,
            // "messwertID" and "stichprobenID", unlike their field names.
            MesswertID = new DatabaseLibrary.Dal.TableColumn(this, "messwertID");
            primaryKey = MesswertID;
            autoInc = true;
            StichprobenID = new DatabaseLibrary.Dal.TableColumn(this, "stichprobenID");
            aNummer = new DatabaseLibrary.Dal.TableColumn(this, "aNummer");
            fpIstVar = new DatabaseLibrary.Dal.TableColumn(this, "fpIstVar");
            aIstAttr = new DatabaseLibrary.Dal.TableColumn(this, "aIstAttr");
            eErgebnis = new DatabaseLibrary.Dal.TableColumn(this, "eErgebnis");
        }
    }
}
