/*
 * Checks whether the data an import depends on is already in place, and warns about each piece
 * that is missing. CheckOfFailure looks for files by name prefix in the directory given to the
 * string constructor and leaves a count in the public level field for the caller to compare. Check
 * reads "1" flags from the Import registry key opened by the parameterless constructor and returns
 * true only when every prerequisite of the named import is present. Both reset level to zero
 * first, and each missing item shows its own warning box, so one call can raise several messages.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PrinoZa
{
    public class Exceptions
    {
        /// <summary>
        /// Set by CheckOfFailure and compared against the recognized import names there.
        /// </summary>
        string name;
        /// <summary>
        /// Assigned only by the string constructor; an instance built without arguments has no
        /// directory for CheckOfFailure.
        /// </summary>
        string pfad;
        /// <summary>
        /// Running count of prerequisites found by the last CheckOfFailure or Check call; callers
        /// of CheckOfFailure read it afterwards, because that method returns nothing.
        /// </summary>
        public int level;
        /// <summary>
        /// Assigned only by the parameterless constructor, so on an instance built with a path it
        /// stays null and FlagSet reports every flag as unset.
        /// </summary>
        RegistryKey key;

        /// <summary>
        /// Prepares an instance for the file-based CheckOfFailure.
        /// </summary>
        public Exceptions(string Pfad)
        {
            pfad = Pfad;
        }

        /// <summary>
        /// Prepares an instance for the registry-based Check.
        /// </summary>
        public Exceptions()
        {
            // OpenSubKey returns null when the key does not exist, and every flag lookup in Check
            // then counts as not set. The key is opened read-only.
            key = Registry.CurrentUser.OpenSubKey(User.Current.RegistryBasePath + "\\Import");
        }

        /// <summary>
        /// Any name not listed below leaves level at 0. The full count per name is:
        /// Belege_BelegPosition 9, Artikelstamm 5, Kundenstamm 3, Lieferantenstamm 2,
        /// Stücklisten_StücklistenPositionen 2, Personalstamm 1, Steuerschlüssel 1. A caller
        /// detects a complete set by comparing level with that number.
        /// </summary>
        public void CheckOfFailure(string Name)
        {
            name = Name;
            level = 0;

            if (name == "Belege_BelegPosition")
            {
                // The wildcard matches by prefix, so any file whose name starts with
                // Steuerschlüssel counts, whatever its extension. pfad must name an existing
                // directory, or GetFiles throws.
                string[] strings = Directory.GetFiles(pfad, "Steuerschlüssel*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Steuerschlüssel vorhanden"), Sprachtools.Translate("Belegimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Zahlungsbedingung*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Zahlungsbedingung vorhanden"), Sprachtools.Translate("Belegimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Personal*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Personalstamm vorhanden"), Sprachtools.Translate("Belegimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Kostenstelle*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Kostenstelle vorhanden"), Sprachtools.Translate("Belegimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Kunden*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Kundenstamm vorhanden"), Sprachtools.Translate("Belegimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Lieferanten*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Lieferantenstamm vorhanden"), Sprachtools.Translate("Belegimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Sachkontenstamm*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Sachkontenstamm vorhanden"), Sprachtools.Translate("Belegimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Prefix matching means a file named, for example, Artikelkatalog.txt also
                // satisfies this check.
                strings = Directory.GetFiles(pfad, "Artikel*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Artikelstamm vorhanden"), Sprachtools.Translate("Belegimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // This point is added without any file check. With all eight files present, level
                // ends at 9; with one missing, it ends at 8 and one warning has been shown.
                level++;
            }

            if (name == "Artikelstamm")
            {
                string[] strings = Directory.GetFiles(pfad, "Steuerschlüssel*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Steuerschlüssel vorhanden"), Sprachtools.Translate("Artikelimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Kostenstelle*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Kostenstelle vorhanden"), Sprachtools.Translate("Artikelimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Sachkontenstamm*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Sachkontenstamm vorhanden"), Sprachtools.Translate("Artikelimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // This point is also added without a check, between the Sachkontenstamm and
                // Lieferanten lookups. With all four files present, level reaches 5.
                level++;

                strings = Directory.GetFiles(pfad, "Lieferanten*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Lieferantenstamm vorhanden"), Sprachtools.Translate("Artikelimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


            if (name == "Kundenstamm")
            {
                string[] strings = Directory.GetFiles(pfad, "Zahlungsbedingung*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Zahlungsbedingungen vorhanden"), Sprachtools.Translate("Kundenimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Personal*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Personalstamm vorhanden"), Sprachtools.Translate("Kundenimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Unconditional point, so the full count is 3 and a single missing file leaves 2.
                level++;
            }

            // A single lookup, so level is either 1 or 0 with a warning.
            if (name == "Personalstamm")
            {
                string[] strings = Directory.GetFiles(pfad, "Kostenstelle*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Kostenstelle vorhanden"), Sprachtools.Translate("Personalimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (name == "Lieferantenstamm")
            {
                string[] strings = Directory.GetFiles(pfad, "Zahlungsbedingung*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Zahlungsbedingung vorhanden"), Sprachtools.Translate("Lieferantenimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Unconditional point on top of the one lookup, for a full count of 2.
                level++;
            }

            // There is no unconditional point here, so both files are needed to reach 2.
            if (name == "Stücklisten_StücklistenPositionen")
            {
                string[] strings = Directory.GetFiles(pfad, "Steuerschlüssel*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Steuerschlüssel vorhanden"), Sprachtools.Translate("Stücklistenimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                strings = Directory.GetFiles(pfad, "Artikel*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Artikelstamm vorhanden"), Sprachtools.Translate("Stücklistenimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // A single lookup, so the full count is 1.
            if (name == "Steuerschlüssel")
            {
                string[] strings = Directory.GetFiles(pfad, "Sachkontenstamm*");
                if (strings.Length != 0)
                    level++;
                else
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Sachkontenstamm vorhanden"), Sprachtools.Translate("Steuerschlüsselimport!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Each named case calls one helper per prerequisite, and each helper either adds one to
        /// level or warns. The result is true only when level equals the number of helpers called.
        /// An unknown name falls through to the end and returns false without any message.
        /// </summary>
        public bool Check(string name)
        {
            level = 0;
            
            // This case uses its own flag and never touches level.
            if (name == "Einrichten")
            {
                // A missing key or value counts as not set, so the message is shown and false is
                // returned. The same applies to every helper below.
                if (FlagSet("Einrichten"))
                    return true;
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Sie müssen zuerst den Import einrichten"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // All ten helpers run even after earlier ones fail. For example, with two flags
            // missing the user sees two warnings, level stops at 8 and the method returns false.
            if (name == "Belege")
            {
                this.Lieferant();
                this.Personal();
                Sachkonten();
                this.Kostenstelle();
                this.Zahlungsbedingung();
                this.Artikel();
                // This helper reads the value named Stueckliste.
                this.Stuecklisten();
                this.Kunden();
                this.Steuerschluessel();
                // This helper reads the value named Zusatztexte.
                this.PosTexte();
                if (level == 10)
                    return true;
                return false;
            }

            if (name == "Artikelstamm")
            {
                this.Steuerschluessel();
                this.Kostenstelle();
                this.Sachkonten();
                this.Lieferant();
                this.PosTexte();
                if (level == 5)
                    return true;
                return false;
            }

            if (name == "Kundenstamm")
            {
                this.Zahlungsbedingung();
                this.Personal();
                this.PosTexte();
                if (level == 3)
                    return true;
                return false;
            }

            if (name == "Personalstamm")
            {
                this.Kostenstelle();
                if (level == 1)
                    return true;
                return false;
            }

            if (name == "Lieferantenstamm")
            {
                this.Zahlungsbedingung();
                this.PosTexte();
                if (level == 2)
                    return true;
                return false;
            }

            if (name == "Stücklisten")
            {
                this.Steuerschluessel();
                this.Artikel();
                if (level == 2)
                    return true;
                return false;
            }

            // No helper runs, so level stays 0 and this case always returns true.
            if (name == "Steuerschlüssel")
            {
                if (level == 0)
                    return true;
                return false;
            }

            // This case and Lieferantenpreise below make the same single check of the Lieferanten
            // flag.
            if (name == "Artikelkatalog")
            {
                this.Lieferant();
                if (level == 1)
                    return true;
                return false;
            }

            if (name == "Lieferantenpreise")
            {
                this.Lieferant();
                if (level == 1)
                    return true;
                return false;
            }

            if (name == "Kundenpreise")
            {
                this.Kunden();
                if (level == 1)
                    return true;
                return false;
            }

            // Needs the Kunden, Lieferanten and Sachkonten flags, so the full count is 3.
            if (name == "OffenePosten")
            {
                this.Kunden();
                this.Lieferant();
                this.Sachkonten();
                if (level == 3)
                    return true;
                return false;
            }

            // This is reached only when name matches none of the cases above. It is the only place
            // the registry key is closed.
            key.Close();
            return false;
        }

        /// <summary>
        /// Each helper from here on reads one registry value through FlagSet. It adds one to level
        /// when the value is set, and otherwise shows a warning under the Achtung! caption. Value
        /// names do not always match method names, for example Zahlungsbed, Steuerschluessel,
        /// Stueckliste and Zusatztexte.
        /// </summary>
        private void Kunden()
        {
            if (FlagSet("Kunden"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Kundenstamm vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// This helper reads the value named Zahlungsbed.
        /// </summary>
        private void Zahlungsbedingung()
        {
            if (FlagSet("Zahlungsbed"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Zahlungsbedingung vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Kostenstelle()
        {
            if (FlagSet("Kostenstelle"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Kostenstelle vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Steuerschluessel()
        {
            if (FlagSet("Steuerschluessel"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Steuerschlüssel vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Personal()
        {
            if (FlagSet("Personal"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Personalstamm vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Lieferant()
        {
            if (FlagSet("Lieferanten"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Lieferantenstamm vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Sachkonten()
        {
            if (FlagSet("Sachkonten"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Sachkontenstamm vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Artikel()
        {
            if (FlagSet("Artikel"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Kein Artikelstamm vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Stuecklisten()
        {
            if (FlagSet("Stueckliste"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Stücklisten vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void PosTexte()
        {
            if (FlagSet("Zusatztexte"))
                this.level++;
            else
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Keine Positionstexte vorhanden"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Convert.ToString turns a missing value (null) into an empty string, so the value counts
        /// as set only when its text is exactly "1". A string "1" and a DWORD 1 both qualify;
        /// "true", "01" or 2 do not.
        /// </summary>
        private bool FlagSet(string valueName)
        {
            return key != null && System.Convert.ToString(key.GetValue(valueName)) == "1";
        }

        /// <summary>
        /// Only shows the stop message. It changes no state, so the caller must abort the import
        /// itself.
        /// </summary>
        public void NoFileFound()
        {
            MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Die Transferdatei konnte nicht gefunden werden. Import wurde abgebrochen!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
    }
}
