namespace Import {
    using WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;

    /// <summary>
    /// Klasse für Datenbankupdates.
    /// </summary>
    public sealed class ImportNachbearbeitung {
        /// <summary>
        /// Privater Konstruktor.
        /// </summary>
        private ImportNachbearbeitung() { }

        /// <summary>
        /// Aktualisert die Left-Right Values der übergebenen rootnode. Die kategorien_id der
        /// rootnodes bleibt identisch zum import.
        /// </summary>
        /// <param name="typ">root... -> Kategoriestruktur</param>
        public static void KategorienUpdate(WindowsControlLibrary.KategorienControls.KategorienTyp typ) {
            // Gives each node of this tree a provisional interval, e.g. kategorienID 5 gets lft 10
            // and rgt 11.
            string query = "update kategorien set lft = 2 * kategorienID, rgt = 2 * kategorienID + 1 where root=?";
            User.Current.Datenbankverbindung.nonquery(query, new Parameter("root", (int)typ));

            // @anz is the highest kategorienID in kategorien, not only this root, so the root interval may be
            // wider than the tree needs.
            User.Current.Datenbankverbindung.nonquery("set @anz = (select max(kategorienID)from kategorien);");

            // IDs up to 10 count as root nodes; with highest ID 30 the root spans lft 1 to rgt 62,
            // enclosing every child interval.
            query = "update kategorien k set lft=1, rgt = 2*@anz+2 where kategorienID<=10 and root=?";
            User.Current.Datenbankverbindung.nonquery(query, new Parameter("root", (int)typ));
        }
    }
}
