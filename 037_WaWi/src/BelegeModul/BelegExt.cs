using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WährungsModul;
using PersonalModul;
using KundenModul;

namespace BelegeModul
{
    /// <summary>
    /// The class converts amounts between the GUI, the document currency (BW), the home currency
    /// (MW) and a catalogue item's currency. Every method rounds its result to anzNKS decimal
    /// places.
    /// </summary>
    public abstract class BelegExt
    {

        // Die Währung des Belegs.
        protected int währungID;

        // der Kurs des Belegs.
        protected decimal kurs;

        /// <summary>
        /// The value 0 means no print flags are set, so by default amounts are not printed in the
        /// document currency.
        /// </summary>
        protected BelegDruckeinstellungen belegDruckeinstellungen = 0;

        protected PreisbasisEnum preisbasisÜberführung = PreisbasisEnum.Automatisch;

        /// <summary>
        /// Rechnet einen Geldbetrag, der in der vorgegenen Währung gegeben ist in die Mandantenwährung um.
        /// </summary>
        /// <param name="anzNKS">Anzahl der Kommastellen in der der Wert angegeben ist.</param>
        /// <returns>Der (gerundete) Wert in der Mandantenwährung</returns>
        public decimal GUI_zu_MW(decimal wert, int anzNKS, Währung währung)
        {
            // The rate is picked the same way in all six conversion methods. A null currency means
            // the document's own rate. A currency that differs from the document currency uses its
            // own rate. The document currency itself uses 1. A stored rate of 0 is treated as 1 so
            // that no division by zero can occur.
            decimal MWKurs;
            //Der verwendete Kurs abhängig von der MW und der WW:
            if (währung == null) //belegWährung gegeben, also umrechnung von Beleg in MW:
                MWKurs = (kurs == 0 ? 1 : kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            else if (währung.ID != this.Währung.ID)
            {
                // andererfalls darf kein extra Kurs angegeben werden:
                //das bedeutet, wir wollen von der Stichwährung für den Kurs der Haupwährung haben:
                //MW -> 1 / MWealWw (dort ist MW stichwährung
                MWKurs = (währung.Kurs == 0 ? 1 : währung.Kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            }
            else // belegW == mandantW (bw -> mW)
                MWKurs = 1;

            // The rate is applied only when printing in the document currency. Otherwise the GUI
            // already holds home-currency amounts and the value is only rounded. With rate 2, 10
            // becomes 5.
            if (DruckInBelegwährung)
                return FMath.Round(wert / MWKurs, anzNKS);
            else
                return FMath.Round(wert, anzNKS);
        }

        /// <summary>
        /// Rechnet einen Geldbetrag, der in der Mandantenwährung gegeben ist in die vorgegenen Währung um.
        /// </summary>
        /// <param name="anzNKS">Anzahl der Kommastellen in der der Wert angegeben ist.</param>
        /// <returns>Der (gerundete) Wert in der vorgegebenen Währung</returns>
        public decimal MW_zu_GUI(decimal wert, int anzNKS, Währung währung)
        {
            decimal MWKurs;
            //Der verwendete Kurs abhängig von der MW und der WW:
            if (währung == null) //beleg == belegWährung, also umrechnung von Beleg in MW:
                MWKurs = (kurs == 0 ? 1 : kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            else if (währung.ID != this.Währung.ID)
            {
                // andererfalls darf kein extra Kurs angegeben werden:
                //das bedeutet, wir wollen von der Stichwährung für den Kurs der Haupwährung haben:
                //MW -> 1 / MWealWw (dort ist MW stichwährung
                MWKurs = (währung.Kurs == 0 ? 1 : währung.Kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            }
            else // belegW == mandantW (bw -> mW)
                MWKurs = 1;

            // This is the inverse of GUI_zu_MW. With rate 2, 5 becomes 10 when printing in the
            // document currency. Otherwise the value is only rounded.
            if (DruckInBelegwährung)
                return FMath.Round(wert * MWKurs, anzNKS);
            else
                return FMath.Round(wert, anzNKS);
        }

        /// <summary>
        /// Rechnet einen Geldbetrag, der in der vorgegenen Währung gegeben ist in die Belegwährung um.
        /// </summary>
        /// <param name="wert">Der umzurechnende Wert</param>
        /// <param name="anzNKS">Anzahl der Kommastellen in der der Wert angegeben ist.</param>
        /// <param name="währung">Währung, in der der Wert gegeben ist</param>
        /// <returns>Der (gerundete) Wert in der Belegwährung</returns>
        public decimal GUI_zu_BW(decimal wert, int anzNKS, Währung währung)
        {
            decimal MWKurs;
            //Der verwendete Kurs abhängig von der MW und der WW:
            if (währung == null) //belegW =? mandantenW, also umrechnung von Mandanten- in Belegwährung:
                MWKurs = (kurs == 0 ? 1 : kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            else if (währung.ID != this.Währung.ID)
            {
                // andererfalls darf kein extra Kurs angegeben werden:
                MWKurs = (währung.Kurs == 0 ? 1 : währung.Kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            }
            else //beleg- und WWW gleich (MW -> BW)
                MWKurs = 1;

            // Here the flag works the other way round than in GUI_zu_MW. A GUI value already in
            // the document currency is returned rounded. Otherwise it is multiplied, so with rate
            // 2, 5 becomes 10.
            if (DruckInBelegwährung)
                return FMath.Round(wert, anzNKS);
            else
                return FMath.Round(wert * MWKurs, anzNKS);
        }

        /// <summary>
        /// Rechnet einen Geldbetrag, der in der der Belegwährung gegeben ist in die vorgegenen Währung um.
        /// </summary>
        /// <param name="wert">Der umzurechnende Wert</param>
        /// <param name="anzNKS">Anzahl der Kommastellen in der der Wert angegeben ist.</param>
        /// <param name="währung">Währung in die der Wert umzurechnen ist</param>
        /// <returns>Der (gerundete) Wert in der vorgegebenen Währung</returns>
        public decimal BW_zu_GUI(decimal wert, int anzNKS, Währung währung)
        {
            decimal MWKurs;
            //Der verwendete Kurs abhängig von der MW und der WW:
            if (währung == null) //beleg-WW == MW, also kalkulation von BW -> MW:
                MWKurs = (kurs == 0 ? 1 : kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            else if (währung.ID != this.Währung.ID)
            {
                // andererfalls darf kein extra Kurs angegeben werden:
                //das bedeutet, wir wollen von der Stichwährung für den Kurs der Haupwährung haben:
                //MW -> 1 / MWealWw (dort ist MW stichwährung
                MWKurs = (währung.Kurs == 0 ? 1 : währung.Kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            }
            else //beleg- und WWW gleich (MW -> BW)
                MWKurs = 1;

            // This is the inverse of GUI_zu_BW. Without the print flag the value is divided, so
            // with rate 2, 10 becomes 5.
            if (DruckInBelegwährung)
                return FMath.Round(wert, anzNKS);
            else
                return FMath.Round(wert / MWKurs, anzNKS);
        }

        /// <summary>
        /// Rechnet einen Geldbetrag, der in der Belegwährung gegeben ist in die Mandantenwährung um - Unabhängig von Druckeinstellungen in einem WinWerk-Formular
        /// </summary>
        /// <param name="wert">Der umzurechnende Wert</param>
        /// <param name="anzNKS">Anzahl der Kommastellen in der der Wert angegeben ist.</param>
        /// <param name="währung">Währung in die der Wert umzurechnen ist</param>
        /// <returns>Der (gerundete) Wert in der Mandantenwährung</returns>
        public decimal Wert_BW2MW(decimal wert, int anzNKS, Währung währung)
        {
            decimal MWKurs;
            //Der verwendete Kurs abhängig von der MW und der WW:
            if (währung == null) //beleg-WW == MW, also kalkulation von BW -> MW:
                MWKurs = (kurs == 0 ? 1 : kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            else if (währung.ID != this.Währung.ID)
            {
                // andererfalls darf kein extra Kurs angegeben werden:
                //das bedeutet, wir wollen von der Stichwährung für den Kurs der Haupwährung haben:
                //MW -> 1 / MWealWw (dort ist MW stichwährung
                MWKurs = (währung.Kurs == 0 ? 1 : währung.Kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            }
            else //beleg- und WWW gleich (MW -> BW)
                MWKurs = 1;

            // The conversion ignores the print settings and always divides by the rate, so with
            // rate 2, 10 becomes 5.
            return FMath.Round(wert / MWKurs, anzNKS);
        }

        /// <summary>
        /// Rechnet einen Geldbetrag, der in der Mandantenwährung gegeben ist in die Belegwährung um - Unabhängig von Druckeinstellungen in einem WinWerk-Formular
        /// </summary>
        /// <param name="wert">Der umzurechnende Wert</param>
        /// <param name="anzNKS">Anzahl der Kommastellen in der der Wert angegeben ist.</param>
        /// <param name="währung">Währung in die der Wert umzurechnen ist</param>
        /// <returns>Der (gerundete) Wert in der Belegwährung</returns>
        public decimal Wert_MW2BW(decimal wert, int anzNKS, Währung währung)
        {
            decimal MWKurs;
            //Der verwendete Kurs abhängig von der MW und der WW:
            if (währung == null) //beleg-WW == MW, also kalkulation von BW -> MW:
                MWKurs = (kurs == 0 ? 1 : kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            else if (währung.ID != this.Währung.ID)
            {
                // andererfalls darf kein extra Kurs angegeben werden:
                //das bedeutet, wir wollen von der Stichwährung für den Kurs der Haupwährung haben:
                //MW -> 1 / MWealWw (dort ist MW stichwährung
                MWKurs = (währung.Kurs == 0 ? 1 : währung.Kurs); //Wenn 0-Werte im Beleg lassen sich keine Kalkulationen machen! => 1
            }
            else //beleg- und WWW gleich (MW -> BW)
                MWKurs = 1;

            // The conversion ignores the print settings and always multiplies by the rate, so with
            // rate 2, 5 becomes 10.
            return FMath.Round(wert * MWKurs, anzNKS);
        }
        /// <summary>
        /// Gibt an, ob in der Belegwährung gedruckt werden soll.
        /// </summary>
        public bool DruckInBelegwährung
        {
            get
            {
                // This tests a single flag bit, so other print-setting bits can be combined with
                // it without affecting the result.
                return (belegDruckeinstellungen & BelegDruckeinstellungen.InBelegwährungDrucken) != 0;
            }
        }

        /// <summary>
        /// Rechnet einen Geldbetrag, der in der KatArtikelWährung gegeben ist in die vorgegenen Währung um.
        /// </summary>
        /// <param name="wert">Der umzurechnende Wert</param>
        /// <param name="anzNKS">Anzahl der Kommastellen in der der Wert angegeben ist.</param>
        /// <param name="KatArtWährung">Währung in die der Wert umzurechnen ist</param>
        /// <returns>Der gerundete Wert in der vorgegebenen Währung</returns>
        public decimal KAW_zu_GUI(decimal wert, int anzNKS, Währung KatArtWährung)
        {
            // The branch depends on whether the catalogue item's currency matches the document
            // currency. If it does, no foreign rate is involved and the plain document-currency
            // path is used.
            if (this.Währung.ID == KatArtWährung.ID)
            {
                return BW_zu_GUI(wert, anzNKS, null);
            }
            else
            {
                // When printing in the document currency, the amount goes from the item currency
                // through the home currency into the document currency, using first the item
                // currency's rate and then the document rate.
                if (DruckInBelegwährung)
                {
                    // MandantenKurs
                    decimal MW = Wert_BW2MW(wert, 20, KatArtWährung);

                    // Belegkurs
                    return Wert_MW2BW(MW, anzNKS, null);
                }
                else
                {
                    // When not printing in the document currency, the GUI shows home-currency
                    // amounts, so a single step from the item currency into the home currency is
                    // enough.
                    return Wert_BW2MW(wert, anzNKS, KatArtWährung);
                }
            }
        }

        public virtual Währung Währung
        {
            get
            {
                // The currency is loaded on first access and cached in the field. It is loaded
                // only for a valid ID while nothing is cached yet. For an invalid ID the result
                // stays null.
                if (DatensatzToolkit.IsValidID(währungID) && währung == null)
                {
                    währung = Währung.GetByID(währungID);
                }
                return währung;
            }
            set
            { }
        }

        /// <summary>
        /// Currency - do not write to directly
        /// </summary>
        protected Währung währung;

    }

}
