using System;
using System.Windows.Forms;
using WindowsControlLibrary;


namespace Benutzerimport.Base
{
	/// <summary>
	/// Schnittstelle für das Profil; speichert das übergebene Profil als Profildatei oder liest es aus einer Profildatei ein
	/// </summary>
	public class Profildatei
	{
        /// <summary>
        /// This stays null when no profile was passed; ProfildateiGenerieren then returns false and
        /// writes nothing.
        /// </summary>
        private Basis basis;

		/// <summary>
		/// Konstruktor zum Einlesen einer Profildatei
		/// </summary>
        public Profildatei()
        {
        }
        
        /// <summary>
        /// Konstruktor für die Ausgabe des übergebenen Profils als Profildatei
        /// </summary>
        /// <param name="profil">auszugebendes Profil</param>
        public Profildatei(Profil profil)
        {
            if (profil != null)
            {
                basis = new Basis(profil, false);
                basis.Profil = profil;
            }
        }

		/// <summary>
		/// Methode erstellt die auszugebende Profil-Datei
		/// </summary>
		/// <returns>gibt true zurück wenn das generieren erfolgreich war, sonst false</returns>
        public bool ProfildateiGenerieren(string pfad, string Lizenzschlüssel)
        {
            if (basis != null)
            {
                Dialoge.Ladebalken ladebalken = new Benutzerimport.Dialoge.Ladebalken();
                ladebalken.Show();

                ProfildateiGenerator generator = new ProfildateiGenerator(pfad);

                ladebalken.Inkrementieren(2, "Profildatei erzeugen");
                generator.ProfildateiErzeugen(basis.Profil, Lizenzschlüssel);

                int index = 0;
                // index is the zero-based position of each script in the file.
                foreach (ImportSkript s in basis.Profil.Skripte)
                {
                    ladebalken.Inkrementieren(basis.Profil.Skripte.Count, "Skripte übertragen");
                    generator.SkriptÜbergeben(s, index);
                    index++;
                }

                // After the loop index equals the number of scripts, e.g. three scripts are
                // written as 0, 1, 2 and Ende gets 3.
                generator.Ende(index);
                ladebalken.Close();
                return true;
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// Methode erstellt aus einer Datei (Pfad) die entsprechenden Profil-Objekte in einem Profil-Objekt
		/// </summary>
		/// <returns>gibt das neue erstellte Profil-Objekt zurück</returns>
		public Profil ProfildateiImportieren(string pfad)
		{
            // Loading does not use basis, so it works with the parameterless constructor.
            ProfildateiLoader Loader = new ProfildateiLoader(pfad);
            return Loader.ProfildateiAuslesen();
		}

	}
}
