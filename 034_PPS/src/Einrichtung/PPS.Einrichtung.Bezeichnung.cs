/*
 * Pairs calculation-schema and auto-completion-strategy enum values with display labels so they
 * can be offered as selectable items. Each wrapper's ToString returns its label, while Schema or
 * Strategie yields the enum value behind it. GetValues builds a new list on each call, and the
 * labels are computed at that moment, so a list already built keeps the labels it was created
 * with.
 */
using System.Collections.Generic;
using WindowsControlLibrary.Globalization;

namespace PPS.Einrichtung
{
    public class PPSEinrichtungKalkSchemaWrapper
    {
        private string text;
        private PPSEinrichtungKalkSchema schema;
        public PPSEinrichtungKalkSchema Schema { get { return schema; } }

        /// <summary>
        /// Private, so GetValues is the only way to get instances, which limits them to the eight
        /// schemas listed there.
        /// </summary>
        private PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema schema, string text)
        {
            this.text = text;
            this.schema = schema;
        }

        /// <summary>
        /// Returns the stored label rather than the enum name, so any list control that renders
        /// items through ToString shows the label.
        /// </summary>
        public override string ToString() { return text; }

        /// <summary>
        /// The list order here is the order a consumer sees. Each label comes from
        /// KalkulationsSchemaBezeichnung for the same schema value it is paired with.
        /// </summary>
        public static List<PPSEinrichtungKalkSchemaWrapper> GetValues()
        {
            return new List<PPSEinrichtungKalkSchemaWrapper>(8)
            {
                new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.EKP, PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKP)),
                new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.EKPManuell, PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKPManuell)),
                new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.EKPDurchschnitt, PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKPDurchschnitt)),
                new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.FesterAnbieter, PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.FesterAnbieter)),
                new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.BilligsterAnbieter, PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.BilligsterAnbieter)),
                new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.Hauptlieferant, PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.Hauptlieferant)),
                new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.Lagerdurchschnitt, PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.Lagerdurchschnitt)),
                new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.MinimaleLieferzeit, PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.MinimaleLieferzeit))
            };
        }
    }

    public class PPSEinrichtungFerigstellenStrategieWrapper
    {
        /// <summary>
        /// Public and writable, unlike the schema wrapper's label, so a caller can replace it after
        /// construction, and ToString then returns the new text.
        /// </summary>
        public string text;
        private AutoFertistellenStrategie strategie;
        public AutoFertistellenStrategie Strategie { get { return strategie; } }

        public override string ToString() { return text; }

        /// <summary>
        /// Public, so callers can pair any strategy with any label outside the GetValues set.
        /// </summary>
        public PPSEinrichtungFerigstellenStrategieWrapper(AutoFertistellenStrategie strategie, string text)
        {
            this.text = text;
            this.strategie = strategie;
        }

        /// <summary>
        /// The order is MANUELL, GESAMT_GUTMENGE, GUTMENGE, SOLLMENGE. Each label is passed through
        /// Sprachtools.Translate when this method runs.
        /// </summary>
        public static List<PPSEinrichtungFerigstellenStrategieWrapper> GetValues()
        {
            return new List<PPSEinrichtungFerigstellenStrategieWrapper>(3)
            {
                new PPSEinrichtungFerigstellenStrategieWrapper(AutoFertistellenStrategie.MANUELL, Sprachtools.Translate("Manuell")),
                new PPSEinrichtungFerigstellenStrategieWrapper(AutoFertistellenStrategie.GESAMT_GUTMENGE, Sprachtools.Translate("Gesamt- und Gutmenge")),
                new PPSEinrichtungFerigstellenStrategieWrapper(AutoFertistellenStrategie.GUTMENGE, Sprachtools.Translate("Gutmenge")),
                new PPSEinrichtungFerigstellenStrategieWrapper(AutoFertistellenStrategie.SOLLMENGE, Sprachtools.Translate("Sollmenge"))
            };
        }
    }
}
