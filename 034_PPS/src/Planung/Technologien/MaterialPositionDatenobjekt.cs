/*
 * Holds a plain copy of a MaterialPosition's values in public fields, so they can be kept and
 * later written back. The constructor is private, so GetMatPosDatenobjekt, reached through
 * MaterialPosition.DatenObjekt, is the only way to create one. SetValuesTo writes every field back
 * through the position's setters.
 */
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using ArtikelModul;
using GeschäftspartnerModul;
using LieferantenModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien
{
    public class MaterialPositionDatenobjekt
    {
        public int VariantenID;
        public WertEinheit MengeFix;
        public WertEinheit MengeVar;
        public WertEinheit EntnommeneMenge;
        public decimal MaterialFaktor;
        public OptionalSelected OptionalSelected;
        public Enumerations.MatBgBezug MaterialBaugruppenBezug;
        public string DirektArtikelBezeichnung;
        public string Bemerkung;
        public bool IsDirektArtikel;
        public int LieferantID;
        public WertEinheit Lieferzeit;
        public decimal EKP;
        public bool IsKundenbeistellung;
        public int LagerplatzID;

        private MaterialPositionDatenobjekt()
        {
        }

        internal static MaterialPositionDatenobjekt GetMatPosDatenobjekt(MaterialPosition tpmz)
        {
            MaterialPositionDatenobjekt result = new MaterialPositionDatenobjekt();
            result.VariantenID = tpmz.VariantenID;
            result.MengeFix = tpmz.MengeFix;
            result.MengeVar = tpmz.MengeVar;
            result.EntnommeneMenge = tpmz.EntnommeneMenge;
            result.MaterialFaktor = tpmz.MaterialFaktor;
            result.OptionalSelected = tpmz.OptionalSelected;
            result.MaterialBaugruppenBezug = tpmz.MaterialBaugruppenBezug;
            // An empty direct-article text becomes ".", so writing the snapshot back later does
            // not hit the setter's empty-string exception.
            result.DirektArtikelBezeichnung = tpmz.DirektArtikelBezeichnung != string.Empty ? tpmz.DirektArtikelBezeichnung : ".";
            result.Bemerkung = tpmz.Bemerkung;
            result.IsDirektArtikel = tpmz.IsDirektArtikel;
            result.LieferantID = tpmz.LieferantID;
            result.Lieferzeit = tpmz.Lieferzeit;
            result.EKP = tpmz.EKP;
            result.IsKundenbeistellung = tpmz.IsKundenbeistellung;
            result.LagerplatzID = tpmz.LagerplatzID;
            return result;
        }

        internal void SetValuesTo(MaterialPosition tpmz)
        {
            // VariantenID is written first, which also clears the position's cached article.
            tpmz.VariantenID = VariantenID;
            tpmz.MengeFix = MengeFix;
            tpmz.MengeVar = MengeVar;
            tpmz.EntnommeneMenge = EntnommeneMenge;
            // Goes through the checked setter, so a negative factor set on the snapshot throws
            // here and stops the remaining assignments.
            tpmz.MaterialFaktor = MaterialFaktor;
            tpmz.OptionalSelected = OptionalSelected;
            tpmz.MaterialBaugruppenBezug = MaterialBaugruppenBezug;
            // Repeats the "." substitution in case the field was emptied after the snapshot was
            // taken, since the MaterialPosition setter rejects an empty string.
            tpmz.DirektArtikelBezeichnung = DirektArtikelBezeichnung != string.Empty ? DirektArtikelBezeichnung : ".";
            tpmz.Bemerkung = Bemerkung;
            tpmz.IsDirektArtikel = IsDirektArtikel;
            // Uses the raw supplier ID, so an ID that the Lieferant getter would report as null is
            // restored unchanged.
            tpmz.LieferantID = LieferantID;
            tpmz.Lieferzeit = Lieferzeit;
            tpmz.IsKundenbeistellung = IsKundenbeistellung;
            tpmz.LagerplatzID = LagerplatzID;
            tpmz.EKP = EKP;
        }
    }
}
