/*
 * Wraps one material line of a technology position as a typed view over a ZephirDataRow, reading
 * and writing its columns through properties. A position comes into being in one of two ways. Most
 * constructors add a new row to the technology position's material table and register this object
 * in it. The ZephirDataRow constructor wraps an existing row and fills missing quantities from the
 * article's PPS unit. UpdateMaterialPosition and InitArtikel overwrite the row from another
 * source, AddiereArtikelMenge accumulates parts-list quantities with a reference factor, and the
 * article is loaded lazily and cached until VariantenID changes.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using ArtikelModul;
using GeschäftspartnerModul;
using LieferantenModul;
using WindowsControlLibrary.SpecialControls.Einheiten;
using StücklistenModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace PPS.Planung.Technologien
{
    public class MaterialPosition : MatZuordnungBase
    {
        public bool VonAG
        {
            get
            {
                return zdr.GetBoolean("vonAG");
            }
            set
            {
                zdr["vonAG"] = value;
            }
        }

        public override string Nummer
        {
            get
            {
                return Artikel.Artikelnummer;
            }
        }

        /// <summary>
        /// Direct-article lines print "*" in place of the loaded article's number.
        /// </summary>
        public string PrintNummer
        {
            get
            {
                return IsDirektArtikel ? "*" : Nummer;
            }
        }

        public override string Bezeichnung
        {
            get
            {
                return Artikel.Bezeichnung;
            }
        }

        /// <summary>
        /// A non-empty direct-article text wins over the article's own name; the getter trims, so a
        /// whitespace-only stored value counts as empty here.
        /// </summary>
        public string PrintBezeichnung
        {
            get
            {
                return DirektArtikelBezeichnung.Length > 0 ? DirektArtikelBezeichnung : Bezeichnung;
            }
        }

        public override int VariantenID
        {
            get
            {
                return zdr.GetInt32("VariantenID");
            }
            set
            {
                zdr["VariantenID"] = value;
                // Drops the cached article so the next Artikel read loads the new variant; without
                // this the previously loaded article would keep being returned.
                artikel = null;
            }
        }

        /// <summary>
        /// Supplies the base class with the same lazily loaded and cached article as Artikel.
        /// </summary>
        protected override Artikel thisArtikel
        {
            get
            {
                return Artikel;
            }
        }

        /// <summary>
        /// Ordering lead time of the article, falling back to zero in the standard time unit when
        /// Artikel is null.
        /// </summary>
        public WertEinheit OffsetBestellung
        {
            get
            {
                if (Artikel != null)
                {
                    return Artikel.VorlaufBestellung;
                }
                else
                {
                    return new WertEinheit(0.0M, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Zeit));
                }
            }
        }

        /// <summary>
        /// Cache for Artikel, cleared by the VariantenID setter.
        /// </summary>
        private Artikel artikel;
        /// <summary>
        /// Loads the article on first access and caches it; a VariantenID of 0 loads article ID 1
        /// instead.
        /// </summary>
        public Artikel Artikel
        {
            get
            {
                if (artikel == null)
                {
                    if (VariantenID != 0)
                    {
                        return artikel = Artikel.Load(VariantenID);
                    }
                    else
                    {
                        return artikel = Artikel.Load(1);
                    }
                }
                else
                {
                    return artikel;
                }
            }
        }

        public decimal MaterialFaktor
        {
            get
            {
                return (decimal)zdr["fpMaterialFaktor"];
            }
            set
            {
                // Zero is accepted; only negative factors are rejected with a translated
                // ArgumentException, leaving the column unchanged.
                if (value >= 0)
                {
                    zdr["fpMaterialFaktor"] = value;
                }
                else
                {
                    throw new ArgumentException(Sprachtools.Translate("Negative Werte beim MaterialFaktor sind nicht zulässig."));
                }
            }
        }

        public override bool IsDirektArtikel
        {
            get
            {
                return zdr.GetBoolean("bDirektArtikel");
            }
            set
            {
                // Stored as 1 or 0, while the getter reads it back as a bool.
                zdr["bDirektArtikel"] = value ? 1 : 0;
            }
        }

        public string DirektArtikelBezeichnung
        {
            get
            {
                return zdr.GetString("aArtikelBezeichnung").Trim();
            }
            set
            {
                // Emptiness is checked before trimming, so only the exact empty string is
                // rejected; MaterialPositionDatenobjekt substitutes "." to keep this exception
                // from being raised.
                if (value != string.Empty)
                {
                    zdr["aArtikelBezeichnung"] = value.Trim();
                }
                else
                {
                    throw new ArgumentException(Sprachtools.Translate("Leerstring als Direktartikelbezeichnung nicht zulässig."));
                }
            }
        }

        /// <summary>
        /// Raw supplier ID without the threshold that Lieferant applies;
        /// MaterialPositionDatenobjekt copies it through this property unchanged.
        /// </summary>
        internal int LieferantID
        {
            get
            {
                return zdr.GetInt32("LieferantID");
            }
            set
            {
                zdr["LieferantID"] = value;
            }
        }

        public Lieferant Lieferant
        {
            get
            {
                int id = zdr.GetInt32("LieferantID");
                // IDs of 2 or less, including the 0 written for no supplier, yield null, the same
                // threshold ValidLieferant uses.
                if (id > 2)
                {
                    return Lieferant.GetLieferant(id);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value != null)
                {
                    zdr["LieferantID"] = value.ID;
                }
                else
                {
                    // Null stores 0, which the getter maps back to null.
                    zdr["LieferantID"] = 0;
                }
            }
        }

        public decimal EKP
        {
            get
            {
                return zdr.GetDecimal("fpEKP");
            }
            set
            {
                zdr["fpEKP"] = value;
            }
        }

        /// <summary>
        /// Reads the lead time from a value and a unit column and repairs the unit. Unit ID 0, an
        /// ID the unit table fails on (any exception), or a unit outside the time category all fall
        /// back to unit ID 14. For example, value 5 with stored unit 0 returns 5 in unit 14.
        /// </summary>
        public WertEinheit Lieferzeit
        {
            get
            {
                decimal wert = zdr.GetDecimal("fpLieferzeit");
                int id = zdr.GetInt32("fpLieferzeitWE");
                if (id == 0)
                {
                    id = 14;
                }
                else
                {
                    try
                    {
                        Einheit e = EinheitenTabelle.GetEinheitByID(id);
                        if (e.Kategorie != EinheitKategorie.Zeit)
                        {
                            id = 14;
                        }
                    }
                    catch
                    {
                        id = 14;
                    }
                }
                return WertEinheit.GetWertEinheit(wert, id);
            }
            set
            {
                // Null clears both columns; the 0 unit is then replaced by 14 on the next read.
                if (value != null)
                {
                    zdr["fpLieferzeit"] = value.Wert;
                    zdr["fpLieferzeitWE"] = value.AktEinheit.ID;
                }
                else
                {
                    zdr["fpLieferzeit"] = 0;
                    zdr["fpLieferzeitWE"] = 0;
                }
            }
        }

        /// <summary>
        /// Creates a fresh row for the given variant in the technology position's material table,
        /// with zero quantities in unit 32, no supplier, no direct text and no storage place.
        /// </summary>
        public MaterialPosition(TechnologiePosition techPos, int variantenID) : base(null)
        {
            zdr = techPos.MaterialCollection.Table.AddDataRow();
            // Registers this object in the row's object column; zdr must be assigned before any
            // property setter runs, since every setter writes into it.
            zdr[zdr.ObjektIndex] = this;
            VariantenID = variantenID;
            TechPosID = techPos.PosID;
            ObertechnologieID = techPos.ParentTechnologieID;
            zdr["fpMengeFix"] = 0;
            zdr["fpMengeFixWE"] = 32;
            zdr["fpMengeVar"] = 0;
            zdr["fpMengeVarWE"] = 32;
            zdr["bEigenfertigung"] = 0;
            zdr["bLagerentnahme"] = 0;
            zdr["fpMaterialFaktor"] = 0.0;
            OptionalSelected = OptionalSelected.NonOptional;
            MaterialBaugruppenBezug = Enumerations.MatBgBezug.BezugAufAusbringgröße;
            Bemerkung = "";
            zdr["bDirektArtikel"] = 0;
            zdr["aArtikelbezeichnung"] = "";
            zdr["LieferantID"] = 0;
            zdr["fpLieferzeit"] = 0;
            zdr["fpLieferzeitWE"] = EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Zeit).ID;
            zdr["fpEKP"] = 0;
            zdr["fpEntnommen"] = 0;
            // Takes the unit just written to fpMengeVarWE, so the withdrawn quantity starts in the
            // same unit as the variable quantity.
            zdr["fpEntnommenWE"] = zdr.GetNullsafeInt("fpMengeVarWE");
            zdr["bKundenbeistellung"] = 0;
            zdr["LagerPlatzID"] = DBNull.Value;
        }

        /// <summary>
        /// Creates a new row filled from a work-step material entry; an optional entry starts as
        /// optional but not selected, and the withdrawn quantity starts at 0 in the
        /// variable-quantity unit.
        /// </summary>
        public MaterialPosition(TechnologiePosition techPos, Arbeitsgänge.EigenleistungMaterial elm) : base(null)
        {
            zdr = techPos.MaterialCollection.Table.AddDataRow();
            zdr[zdr.ObjektIndex] = this;
            VariantenID = elm.VariantenID;
            TechPosID = techPos.PosID;
            ObertechnologieID = techPos.ParentTechnologieID;
            zdr["fpMengeFix"] = elm.MengeFix.Wert;
            zdr["fpMengeFixWE"] = elm.MengeFix.AktEinheit.ID;
            zdr["fpMengeVar"] = elm.MengeVar.Wert;
            zdr["fpMengeVarWE"] = elm.MengeVar.AktEinheit.ID;
            zdr["bEigenfertigung"] = 0;
            zdr["bLagerentnahme"] = 0;
            zdr["fpMaterialFaktor"] = elm.MaterialFaktor;
            OptionalSelected = elm.IsOptional ? OptionalSelected.OptionalAndNonSelected : OptionalSelected.NonOptional;
            MaterialBaugruppenBezug = elm.MaterialBezug;
            // A null remark is stored as an empty string.
            Bemerkung = elm.Bemerkung == null ? "" : elm.Bemerkung;
            zdr["bDirektArtikel"] = elm.IsDirektArtikel ? 1 : 0;
            zdr["aArtikelbezeichnung"] = elm.DirektArtikelBezeichnung;
            zdr["LieferantID"] = elm.Lieferant != null ? elm.Lieferant.ID : 0;
            zdr["fpLieferzeit"] = elm.Lieferzeit.Wert;
            zdr["fpLieferzeitWE"] = elm.Lieferzeit.AktEinheit.ID;
            zdr["fpEKP"] = elm.EKP;
            zdr["fpEntnommen"] = 0;
            zdr["fpEntnommenWE"] = elm.MengeVar.AktEinheit.ID;
            zdr["bKundenbeistellung"] = elm.IsKundenbeistellung ? 1 : 0;
            // A storage place ID of 0 is stored as DBNull, not as 0.
            if (elm.LagerplatzID == 0)
            {
                zdr["LagerPlatzID"] = DBNull.Value;
            }
            else
            {
                zdr["LagerPlatzID"] = elm.LagerplatzID;
            }

        }

        /// <summary>
        /// Overwrites an existing row from a work-step material entry, leaving TechPosID and
        /// ObertechnologieID untouched and keeping the withdrawn quantity instead of resetting it.
        /// </summary>
        public void UpdateMaterialPosition(Arbeitsgänge.EigenleistungMaterial elm)
        {
            // Setting VariantenID first also clears the cached article.
            VariantenID = elm.VariantenID;
            zdr["fpMengeFix"] = elm.MengeFix.Wert;
            zdr["fpMengeFixWE"] = elm.MengeFix.AktEinheit.ID;
            zdr["fpMengeVar"] = elm.MengeVar.Wert;
            zdr["fpMengeVarWE"] = elm.MengeVar.AktEinheit.ID;
            zdr["bEigenfertigung"] = 0;
            zdr["bLagerentnahme"] = 0;
            zdr["fpMaterialFaktor"] = elm.MaterialFaktor;
            OptionalSelected = elm.IsOptional ? OptionalSelected.OptionalAndNonSelected : OptionalSelected.NonOptional;
            MaterialBaugruppenBezug = elm.MaterialBezug;
            Bemerkung = elm.Bemerkung;
            zdr["bDirektArtikel"] = elm.IsDirektArtikel ? 1 : 0;
            zdr["aArtikelbezeichnung"] = elm.DirektArtikelBezeichnung;
            zdr["LieferantID"] = elm.Lieferant != null ? elm.Lieferant.ID : 0;
            zdr["fpLieferzeit"] = elm.Lieferzeit.Wert;
            zdr["fpLieferzeitWE"] = elm.Lieferzeit.AktEinheit.ID;
            zdr["fpEKP"] = elm.EKP;
            try
            {
                // Converts the quantity already withdrawn into the new variable-quantity unit; if
                // reading or converting throws, the withdrawn amount is reset to 0 in the new
                // unit.
                WertEinheit we = EntnommeneMenge;
                we.ConvertTo(elm.MengeVar.AktEinheit);
                EntnommeneMenge = we;
            }
            catch
            {
                zdr["fpEntnommen"] = 0;
                zdr["fpEntnommenWE"] = elm.MengeVar.AktEinheit.ID;
            }
            zdr["bKundenbeistellung"] = elm.IsKundenbeistellung ? 1 : 0;
            if (elm.LagerplatzID == 0)
            {
                zdr["LagerPlatzID"] = DBNull.Value;
            }
            else
            {
                zdr["LagerPlatzID"] = elm.LagerplatzID;
            }
        }

        /// <summary>
        /// Each read builds a fresh snapshot of all values; assigning a snapshot writes it back,
        /// and assigning null does nothing.
        /// </summary>
        public MaterialPositionDatenobjekt DatenObjekt
        {
            get
            {
                return MaterialPositionDatenobjekt.GetMatPosDatenobjekt(this);
            }
            set
            {
                if (value != null)
                {
                    value.SetValuesTo(this);
                }
            }
        }

        /// <summary>
        /// Wraps a row already present in the table. If a variant is set, a missing fixed or
        /// variable quantity is given the PPS unit of the variant's base article, read from the
        /// database.
        /// </summary>
        public MaterialPosition(ZephirDataRow zdr) : base(zdr) 
        {
            // es könnte sein dass die MengenAngaben fehlen,
            // dann versuchen aus der tatsächlichen ppsEinheit des Artikels zu bestimmen
            if (VariantenID != 0)
            {
                string queryEinheit = "SELECT ba.ppseinheitID FROM varianten v JOIN basisartikel ba ON v.BasisartikelID = ba.BasisartikelID WHERE v.variantenid = " + VariantenID;
                if (MengeFix == null)
                {
                    using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(queryEinheit))
                    {
                        if (r.Read())
                        {
                            MengeFix = new WertEinheit(EinheitenTabelle.GetEinheitByID(r.GetInt32("ppseinheitID")));
                        }
                    }
                }
                // Each missing quantity runs the query on its own, so a query returning no row
                // leaves that quantity as it was.
                if (GetMengeVar() == null)
                {
                    using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(queryEinheit))
                    {
                        if (r.Read())
                        {
                            // The variable value becomes 1 when the fixed value is 0 and 0
                            // otherwise; for example, a freshly filled fixed quantity of 0 yields
                            // a variable quantity of 1 in the article unit.
                            this.zdr["fpMengeVar"] = MengeFix.Wert != 0 ? 0 : 1;
                            this.zdr["fpMengeVarWE"] = r.GetInt32("ppseinheitID");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies an existing position into a new row of techPos's material table, taking
        /// ObertechnologieID from technologieID rather than from techPos and carrying over the
        /// withdrawn quantity.
        /// </summary>
        public MaterialPosition(TechnologiePosition techPos, int technologieID, MaterialPosition oldPos) : base(null)
        {
            zdr = techPos.MaterialCollection.Table.AddDataRow();
            zdr[zdr.ObjektIndex] = this;
            TechPosID = techPos.PosID;
            VariantenID = oldPos.VariantenID;
            ObertechnologieID = technologieID;
            MengeFix = oldPos.MengeFix;
            MengeVar = oldPos.GetMengeVar();
            OptionalSelected = oldPos.OptionalSelected;
            MaterialBaugruppenBezug = oldPos.MaterialBaugruppenBezug;
            Bemerkung = oldPos.Bemerkung;
            zdr["bEigenfertigung"] = 0;
            zdr["bLagerentnahme"] = 0;
            zdr["fpMaterialFaktor"] = oldPos.MaterialFaktor;
            zdr["bDirektArtikel"] = oldPos.IsDirektArtikel;
            zdr["aArtikelbezeichnung"] = oldPos.DirektArtikelBezeichnung;
            zdr["LieferantID"] = oldPos.Lieferant != null ? oldPos.Lieferant.ID : 0;
            zdr["fpLieferzeit"] = oldPos.Lieferzeit.Wert;
            zdr["fpLieferzeitWE"] = oldPos.Lieferzeit.AktEinheit.ID;
            zdr["fpEKP"] = oldPos.EKP;
            zdr["fpEntnommen"] = oldPos.EntnommeneMenge.Wert;
            zdr["fpEntnommenWE"] = oldPos.EntnommeneMenge.AktEinheit.ID;
            zdr["bKundenbeistellung"] = oldPos.IsKundenbeistellung ? 1 : 0;
            // Copies the raw column value, so a DBNull storage place stays DBNull instead of
            // becoming 0.
            zdr["LagerPlatzID"] = oldPos.zdr["LagerPlatzID"];
        }

        /// <summary>
        /// Löscht die MaterialPosition aus der Datenbank.
        /// </summary>
        public void Delete()
        {
            zdr.Delete();
        }

        /// <summary>
        /// Builds a plain data record for the base class with TechnologieID 0 and IstTechPosition
        /// false; direct articles report their own text as Bezeichnung.
        /// </summary>
        public override MatZuordnungBaseDaten GetMatZuordnungBaseDaten()
        {
            MatZuordnungBaseDaten mz = new MatZuordnungBaseDaten();
            mz.TechPosMatZuordungID = MatZuOrdnungID;
            mz.EKP = EKP;
            mz.Lieferzeit = Lieferzeit;
            mz.TechnologieID = 0;
            mz.VariantenID = VariantenID;
            mz.IstTechPosition = false;
            mz.Bezeichnung = IsDirektArtikel ? DirektArtikelBezeichnung : Bezeichnung;
            mz.Bemerkung = Bemerkung;
            mz.MengeFix = MengeFix;
            mz.MengeVar = MengeVar;
            mz.Bezug = MaterialBaugruppenBezug;
            mz.OberTechnologieID = ObertechnologieID;
            mz.IsKundenbeistellung = IsKundenbeistellung;
            mz.LagerplatzID = LagerplatzID;

            return mz;
        }

        /// <summary>
        /// Prefixes "OPTIONAL, " for both optional states and formats both quantities with the
        /// decimal count from the PPS configuration, for example format "n3" for a setting of 3.
        /// </summary>
        public override string ToString()
        {
            string result = "";
            if (OptionalSelected == OptionalSelected.OptionalAndNonSelected || OptionalSelected == OptionalSelected.OptionalAndSelected)
            {
                result += "OPTIONAL, ";
            }
            result += "variable Menge: " + GetMengeVar().ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; fixe Menge: " + MengeFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
            return result;
        }

        /// <summary>
        /// Prüft ob der angegebene Lieferant gültig ist.
        /// </summary>
        /// <param name="lieferant">Der zu prüfende Lieferant</param>
        /// <returns>True wenn der Lieferant gültig ist, ansonsten false.</returns>
        public static bool ValidLieferant(Lieferant lieferant)
        {
            // IDs 0, 1 and 2 count as invalid, the same threshold the Lieferant getter applies.
            return lieferant != null && lieferant.ID > 2;
        }

        /// <summary>
        /// prüft ob der angegebene Artikel gültig ist.
        /// </summary>
        /// <param name="artikel">Der zu prüfende Artikel</param>
        /// <returns>True wenn der Artikel gültig ist, ansonsten false.</returns>
        public static bool ValidArtikel(Artikel artikel)
        {
            // IDs of 2 or less count as invalid.
            return artikel != null && artikel.ID > 2;
        }

        /// <summary>
        /// Addiert eine ArtikelMenge zu der Materialposition hinzu.
        /// Ggf wird mit einem Bezugsfaktor multipliziert.
        /// </summary>
        /// <param name="am">Die zu addierende ArtikelMenge</param>
        /// <param name="bezug">Der Bauteilbezug der Stückliste/Artikelmenge</param>
        /// <param name="ausbringAG">Die Ausbringmenge des Arbeitsganges</param>
        /// <param name="optional">Ist die Stücklistenposition an der hinzugefügt wird optional.</param>
        /// <returns>true wenn erfolgreich</returns>
        public bool AddiereArtikelMenge(ArtikelMenge am, Enumerations.MatBgBezug bezug, decimal ausbringAG, bool optional, out string meldung)
        {
            // Starts empty, so a plain successful addition returns no message.
            meldung = "";
            // Both customer-supply checks run before any quantity changes, so a mismatch leaves
            // the position untouched.
            if (!IsKundenbeistellung && am.IstKundenbeistellung)
            {
                meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste Kundenbeistellung") + "\r\n";
                return false;
            }
            if (IsKundenbeistellung && !am.IstKundenbeistellung)
            {
                meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste keine Kundenbeistellung") + "\r\n";
                return false;
            }

            try
            {
                // The factor changes only when the reference bases differ and ausbringAG is
                // positive. With the position based on output size and ausbringAG 4, the factor is
                // 0.25, so 8 added units become 2. With the other basis it is 4, so 8 become 32.
                // Equal bases or ausbringAG 0 keep 1.
                decimal faktor = 1;
                // bezugsfaktor ggf bilden
                if (bezug != MaterialBaugruppenBezug && ausbringAG > 0)
                {
                    if (MaterialBaugruppenBezug == Enumerations.MatBgBezug.BezugAufAusbringgröße)
                    {
                        // Faktor aufheben
                        faktor /= ausbringAG;
                    }
                    else
                    {
                        // Faktor anwenden
                        faktor = ausbringAG;
                    }
                }

                // If the unit cannot be converted, the + throws and the catch reports a wrong
                // unit. Both sums are computed before either quantity is assigned.
                var neueMengeVar = MengeVar + am.MengeVarPPS * faktor;
                var neueMengeFix = MengeFix + am.MengeFixPPS * faktor;
                MengeVar = neueMengeVar;
                MengeFix = neueMengeFix;
            }
            catch
            {
                meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: falsche Einheit") + "\r\n";
                return false;
            }

            // After success the message only reports the optional state and does not change the
            // return value.
            if (OptionalSelected == OptionalSelected.OptionalAndNonSelected)
            {
                meldung = am.Meldungspräfix + Sprachtools.Translate("Optionale Materialposition (nicht ausgewählt) geändert") + "\r\n";
            }
            else if (OptionalSelected == OptionalSelected.OptionalAndSelected)
            {
                meldung = am.Meldungspräfix + Sprachtools.Translate("Optionale Materialposition (ausgewählt) geändert") + "\r\n";
            }
            else if (optional)
            {
                // Reached only for a non-optional position when the parts-list line is optional.
                meldung = am.Meldungspräfix + Sprachtools.Translate("Geänderte Materialposition is nicht optional") + "\r\n";
            }

            return true;
        }

        /// <summary>
        /// Initialisiert die Materialposition vollständig mit der Artikelmenge und den angegebenen Stücklistenwerten.
        /// </summary>
        /// <param name="am">Die Artikelmenge mit denen die Materialposition initialisiert werden soll.</param>
        /// <param name="bezug">Der Bezug der Materialposition</param>
        /// <param name="optional">Die optionale Angabe der Materialposition</param>
        public void InitArtikel(ArtikelMenge am, Enumerations.MatBgBezug bezug, bool optional)
        {
            // Resets the line to the article of am, with material factor 0 and both quantities
            // zero in am's PPS unit.
            Artikel a = am.Artikel;

            VariantenID = a.ID;
            // The article name as direct text keeps the field non-empty; an empty name would make
            // the setter throw.
            DirektArtikelBezeichnung = a.Bezeichnung;
            // Only variant 1 marks the line as a direct article.
            IsDirektArtikel = VariantenID == 1;
            Lieferzeit = a.VorlaufBestellung;
            Lieferant = a.BasisArtikel.Lieferant;
            EKP = a.EKP;
            MaterialFaktor = 0;
            // The optional case is set as selected, otherwise the line becomes non-optional.
            if (optional)
            {
                OptionalSelected = OptionalSelected.OptionalAndSelected;
            }
            else
            {
                OptionalSelected = OptionalSelected.NonOptional;
            }
            MaterialBaugruppenBezug = bezug;
            // Both quantities are zeroed in the same PPS unit, so later additions through
            // AddiereArtikelMenge add onto that unit.
            MengeVar = new WertEinheit(0, am.EinheitPPS);
            MengeFix = new WertEinheit(0, am.EinheitPPS);
        }

    }
}
