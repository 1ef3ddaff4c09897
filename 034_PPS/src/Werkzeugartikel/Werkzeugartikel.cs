/*
 * Links tool records to article master data through the tool's ID held on an article variant.
 * BasisArtikelAnlegen builds a base article from a tool's fields without calling Save.
 * BasisArtikelMitWerkzeugAbgleichen copies a tool's name, matchcode and number onto an existing
 * base article and saves it. HasWerkzeugVariantenZuO counts the variants that carry the tool's ID.
 * LoadBasisArtikelByWerkzeug checks that count first and then loads the base article through one
 * referencing variant.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WindowsControlLibrary.Belege;
using AnlagenBuchhaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

using PPS.Ressourcen.Werkzeug;

namespace PPS.Werkzeugartikel
{
    public class Werkzeugartikel
    {

        /// <summary>
        /// Erstellt für den Datensatz des Werkzeugs einen Basisartikel
        /// einen Basisartikel.
        /// </summary>
        /// <returns>BasisArtikel</returns>
        /// <exception cref="System.ApplicationException">Es existierte bereits 
        /// ein Werkzeugartikel mit dieser Nummer</exception>
        public static BasisArtikel BasisArtikelAnlegen(Werkzeug werkzeug)
        {
            // A ZephirDuplicateEntryException raised anywhere while building the article becomes a
            // translated ApplicationException; any other exception is rethrown.
            try
            {
                var ba = new BasisArtikel(User.Current);

                ba.Matchcode = werkzeug.MatchCode;
                ba.DefaultVariante.Bezeichnung = werkzeug.Bezeichnung;
                ba.BruttoNetto = BruttoNetto.Netto;
                ba.DefaultVariante.GültigAb = werkzeug.GültigVon;
                ba.DefaultVariante.GültigBis = werkzeug.GültigBis;

                // Stores the tool's ID on the default variant; the queries below find this link
                // through varianten.WerkzeugID.
                ba.DefaultVariante.SaveWerkzeugID(werkzeug.ID);
                ba.PPSEinheit = EinheitenTabelle.GetEinheitByID(32); //Einheit.Stück in der Ms_PPS_range Tabelles ist ID 32
                ba.Version = werkzeug.Version.ToString();
                ba.Bestandführung = true;
                ba.ArtikelTyp = ArtikelTyp.Werkzeugartikel;

                ba.UpdateWerkzeug = false;

                // The tool's number is overwritten only when the default variant already has a
                // non-empty article number; with an empty number the tool keeps its own.
                if (ba.DefaultVariante.Artikelnummer != "")
                {
                    werkzeug.Nummer = ba.DefaultVariante.Artikelnummer;
                }

                return ba;
            }
            catch (ZephirDuplicateEntryException)
            {
                throw new ApplicationException(
                    Sprachtools.Translate(
                        "Zu dieser Nummer existiert bereits ein Datensatz eines Werkzeugartikels!\n" +
                        "Bitte wählen Sie eine andere Nummer aus!"));
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Passt den Basisartikel eines Werkzeugs ab.
        /// </summary>
        public static void BasisArtikelMitWerkzeugAbgleichen(BasisArtikel ba, Werkzeug werkzeug)
        {
            // Copies the tool's values onto the base article and saves at once. UpdateTechnologie
            // is set to false before Save.
            ba.DefaultVariante.Bezeichnung = werkzeug.Bezeichnung;
            ba.Matchcode = werkzeug.MatchCode;
            // Here the tool's number is written onto the article, the opposite direction to
            // BasisArtikelAnlegen.
            ba.DefaultVariante.Artikelnummer = werkzeug.Nummer;
            ba.UpdateTechnologie = false;
            ba.Save();
        }

        public static bool HasWerkzeugVariantenZuO(Werkzeug werkzeug)
        {
            // A null tool counts as unreferenced, and no query is sent.
            if (werkzeug == null)
                return false;

            // The JOIN also requires a matching werkzeug row, so a variant pointing to a missing
            // tool ID is not counted; the ? placeholder is bound to the WerkzeugID parameter.
            string strSql = "SELECT COUNT(*) FROM varianten v " +
                "JOIN werkzeug wz ON v.WerkzeugID = wz.WerkzeugID " +
                "WHERE v.WerkzeugID = ? ";
            DatabaseLibrary.Parameter[] para = new DatabaseLibrary.Parameter[]
				{ new DatabaseLibrary.Parameter("WerkzeugID", werkzeug.ID) };

            // Any count above zero, for example 1 or 3, means at least one variant references the
            // tool.
            int c = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(strSql, para));

            return c > 0;
        }

        public static WaWi.Artikel.Artikelstamm.BasisArtikel LoadBasisArtikelByWerkzeug(Werkzeug werkzeug)
        {
            // A null tool is rejected here, before any query, so the checks below can rely on
            // werkzeug.ID.
            if (werkzeug == null)
                throw new ApplicationException(Sprachtools.Translate("Werkzeug nicht initialisiert!"));

            // Guards the scalar query below so that it is never run for a tool that no variant
            // references.
            if (!HasWerkzeugVariantenZuO(werkzeug))
                throw new ApplicationException(Sprachtools.Translate("Werkzeug wird nicht von einem Basisartikel referenziert!"));

            string strSql = "SELECT v.variantenID FROM varianten v " +
                "JOIN werkzeug wz ON v.WerkzeugID = wz.WerkzeugID " +
                "WHERE v.WerkzeugID = ? ";
            DatabaseLibrary.Parameter[] para = new DatabaseLibrary.Parameter[]
				{ new DatabaseLibrary.Parameter("WerkzeugID", werkzeug.ID) };

            // The first column of the result is converted to the variant ID.
            int VarianteID = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar(strSql, para));

            // Loads the article for that variant and returns its base article.
            return (WaWi.Artikel.Artikelstamm.Artikel.Load(VarianteID)).BasisArtikel;
        }
    }
}
