using AsciiImport.Dialoge;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace AsciiImport.Base
{
    /// <summary>
    /// Verwaltet eine Profildatei
    /// </summary>
    public class Profildatei
    {
        private readonly Basis basis;

        #region Konstruktoren und Destruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der Profildatei-Klasse.
        /// </summary>
        public Profildatei()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der Profildatei-Klasse.
        /// </summary>
        /// <param name="Profil">Enthält das Profil</param>
        public Profildatei(Profil Profil)
        {
            if (Profil != null)
            {
                basis = new Basis(Profil, false) {Profil = Profil};
            }
        }

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Generiert eine Profildatei
        /// </summary>
        /// <param name="Pfad">Enthält den Pfad zur Profildatei</param>
        /// <param name="Lizenzschlüssel">Entählt den Lizenzschlüssel der zum Aktivieren des Profils benötigt wird</param>
        public bool ProfildateiGenerieren(string Pfad, string Lizenzschlüssel)
        {
            if (basis != null)
            {
                Ladebalken lb = new Ladebalken();
                lb.Show();
                ProfildateiGenerator pdatei = new ProfildateiGenerator(Pfad);
                lb.Inkrementieren(2, Sprachtools.Translate("Profildatei erzeugen"));
                pdatei.ProfildateiErzeugen(basis.Profil, Lizenzschlüssel);
                int index = 0;
                foreach (var skript in basis.Profil.Skripte)
                {
                    lb.Inkrementieren(basis.Profil.Skripte.Count, Sprachtools.Translate("Skripte übertragen"));
                    pdatei.SkriptÜbergeben(skript, index);
                    index++;
                }
                pdatei.Ende(index);
                lb.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Liest eine Profildatei aus
        /// </summary>
        /// <param name="Pfad">Enthält den Pfad zur Profildatei</param>
        public Profil ProfildateiImportieren(string Pfad)
        {
            ProfildateiLoader pdatei = new ProfildateiLoader(Pfad);
            return pdatei.ProfildateiAuslesen();
        }

        #endregion
    }
}
