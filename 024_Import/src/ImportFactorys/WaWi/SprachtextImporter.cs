/*
 * Adds a text in one language to a text assignment, turning it into RTF first. If a row already
 * exists for the assignment and language, the new RTF is joined to the stored text and written
 * back. Otherwise the assignment row is created when it is missing and a new language row is
 * inserted. Calling it twice with the same text therefore stores the text twice.
 */
using System;
using System.Data;
using System.Text;
using WaWi.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Import.ImportFactorys.WaWi
{
    class SprachtextImporter
    {
        public static void Hinzufügen(int TextZuoID, int Sprachid, String Text)
        {
            {
                // An ID of 0 is treated as no target, so nothing is written.
                if (TextZuoID == 0 || Sprachid == 0)
                    return;
                string TXT = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(Text);
                using (DatabaseLibrary.IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT atext FROM sprachtext WHERE texteid=" + TextZuoID.ToString() + " AND sprachid=" + Sprachid.ToString(), new DatabaseLibrary.Parameter[] { }))
                {
                    if (dr.Read())
                    {
                        WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE sprachtext SET atext='" + DatabaseLibrary.DbTools.Escape(WindowsControlLibrary.Misc.Converter.ConcatRtf(dr.GetString("atext"), TXT)) + "' WHERE texteid=" + TextZuoID.ToString() + " AND sprachid=" + Sprachid.ToString(), new DatabaseLibrary.Parameter[] { });
                    }
                    else
                    {
                        using (DatabaseLibrary.IDataReaderEx drx = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT textzuordnungid FROM textzuordnung WHERE textzuordnungid=" + TextZuoID.ToString(), new DatabaseLibrary.Parameter[] { }))
                        {
                            // The textzuordnung row is created before the sprachtext insert so
                            // that the new text always has a matching assignment ID.
                            if (!drx.Read())
                            {
                                User.Current.Datenbankverbindung.nonquery("INSERT INTO textzuordnung (textzuordnungid) VALUES (" + TextZuoID.ToString() + ")", new DatabaseLibrary.Parameter[] { });
                            }
                        }
                        User.Current.Datenbankverbindung.nonquery("INSERT INTO sprachtext (texteid,sprachid,atext)VALUES (" + TextZuoID.ToString() + "," + Sprachid.ToString() + ",'" + DatabaseLibrary.DbTools.Escape(TXT) + "')", new DatabaseLibrary.Parameter[] { });
                    }
                }
            }
        }
    }
}
