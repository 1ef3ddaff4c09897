namespace WaWi.Belege.Base
{
    using System;
    using System.Collections.Generic;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using FiBuModul.Steuerschlüssel;
    using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
    using FiBuModul.Zahlungsbedingungen;
    using WaWi.Belege.BaseGUI;
    using WaWi.Belege.Interfaces;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Misc;
    using WährungsModul;
    using WindowsControlLibrary.ZephirEinrichtung;

    public abstract class BelegExt
    {
        protected BelegDruckeinstellungen belegDruckeinstellungen;
        [NonSerialized] protected Preisbasis preisbasisÜberführung = Preisbasis.Automatisch;
        protected Währung währung;
        protected Geschäftspartner.Ansprechpartner.Ansprechpartner tempAnsprechpartner;
        protected decimal kurs;
        protected int belegID;
        protected int währungID;

        #region Properties
        public abstract Steuerschlüsselwrapper Steuerschlüssel { get; }

        public Geschäftspartner.Ansprechpartner.Ansprechpartner TempAnsprechpartner
        {
            get { return this.tempAnsprechpartner; }

            set { this.tempAnsprechpartner = value; }
        }

        public abstract Zahlungsbedingung Zahlungsbedingung { get; set; }

        public abstract ZephirDate BelegDatum { get; set; }

        public abstract BelegTyp BelegTyp { get; }

        public abstract BruttoNetto BruttoNetto { get; set; }

        public abstract decimal BelegRabatt { get; set; }

        public abstract decimal EnergiekostenZuschlag { get; set; }

        public abstract int NksBelegwährung { get; set; }

        public abstract decimal SteuerBetrag { get; }

        public bool DruckInBelegwährung
        {
            get { return ((this.belegDruckeinstellungen & BelegDruckeinstellungen.InBelegwährungDrucken) != 0); }
        }

        public virtual Währung Währung
        {
            set { }

            get
            {
                // Loaded only once on first access; after that the cached currency is returned
                // even if währungID changes.
                if (DatensatzToolkit.IsValidID(this.währungID) && this.währung == null)
                    {
                        this.währung = Währung.GetByID(this.währungID);
                    }

                return this.währung;
            }
        }

        /// <summary>
        /// Unit prices take whichever is greater: the document currency's decimals or the
        /// configured decimals for unit prices, which differ for sales documents.
        /// </summary>
        public int NksPreise
        {
            get
            {
                int nks;
                if (BelegTypen.IsVerkaufbeleg(this.BelegTyp))
                {
                    nks = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK;

                    // Die Empfängerwährung hat weniger Nachkommastellen.
                    if (this.NksBelegwährung < nks)
                    {
                        return nks;
                    }

                    return this.NksBelegwährung;
                }

                nks = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS;
                if (this.NksBelegwährung < nks)
                {
                    return nks;
                }

                return this.NksBelegwährung;
            }
        }

        public long ExtendedID
        {
            get
            {
                DateTime dt = this.BelegDatum.Date;
                // Packs the date as yyyyMMdd into the upper 32 bits and the ID into the lower
                // ones. Example: 2 Mar 2015 and ID 7 give (20150302 << 32) + 7. A negative ID
                // would borrow from the date part.
                return ((long)((dt.Year * 10000) + (dt.Month * 100) + dt.Day) << 32) + this.belegID;
            }
        }
        #endregion

        #region Methoden

        public abstract int StSchlIndex(FiBuModul.Steuerschlüssel.Steuerschlüssel SS);

        #region Umrechnung
        /// <summary>
        /// Divides by the rate when DruckInBelegwährung is off, and returns the value only rounded
        /// when it is on.
        /// </summary>
        public decimal BW_zu_GUI(decimal Wert, int AnzNKS, Währung Währung = null)
        {
            // Kurs in der Form Fremdwährung = Heimatwährung * Kurs
            decimal kurs;

            // Die GUI-Anzeige soll immer in derjenigen Währung erfolgen, von der der Benutzer Vorkommateingaben tätigt.
            // D.h. wenn Belegwährung = Fremdwährung ist, wird die Eingabe bzw. Ausgabe in Fremdwährung vorgenommen.
            // ist Belegwährung = Heimatwährung aber die Katalogartikelwährung (= Parameter Währung) = Fremdwährung
            // dann wird die Eingabe in Fremdwährung vorgenommen
            if (Währung == null)
            {
                // A rate of 0 counts as 1 so that no division by zero can occur; the value then
                // passes through unconverted.
                kurs = (this.kurs == decimal.Zero) ? decimal.One : this.kurs;
            }
            else if (Währung.ID == this.Währung.ID)
            {
                kurs = decimal.One;
            }
            else
            {
                kurs = (Währung.FremdwährungsKurs == decimal.Zero) ? decimal.One : Währung.FremdwährungsKurs;
            }

            if (!this.DruckInBelegwährung)
                {
                    return FMath.Round(Wert / kurs, AnzNKS);
                }

            return FMath.Round(Wert, AnzNKS);
        }

        /// <summary>
        /// The reverse of BW_zu_GUI: multiplies by the same rate when DruckInBelegwährung is off.
        /// </summary>
        public decimal GUI_zu_BW(decimal Wert, int AnzNKS, Währung Währung)
        {
            // Kurs in der Form Fremdwährung = Heimatwährung * Kurs
            decimal kurs;

            // Die GUI-Anzeige soll immer in derjenigen Währung erfolgen, von der der Benutzer Vorkommateingaben tätigt.
            // D.h. wenn Belegwährung = Fremdwährung ist, wird die Eingabe bzw. Ausgabe in Fremdwährung vorgenommen.
            // ist Belegwährung = Heimatwährung aber die Katalogartikelwährung (= Parameter Währung) = Fremdwährung
            // dann wird die Eingabe in Fremdwährung vorgenommen
            if (Währung == null)
            {
                kurs = this.kurs == decimal.Zero ? decimal.One : this.kurs;
            }
            else if (Währung.ID == this.Währung.ID)
            {
                kurs = decimal.One;
            }
            else
            {
                kurs = (Währung.FremdwährungsKurs == decimal.Zero) ? decimal.One : Währung.FremdwährungsKurs;
            }

            if (!this.DruckInBelegwährung)
                {
                    // Rounds with Math.Round, whereas the other branches use FMath.Round; the two
                    // may round midpoints differently.
                    return Math.Round(Wert * kurs, AnzNKS);
                }

            return FMath.Round(Wert, AnzNKS);
        }

        /// <summary>
        /// The branches are the reverse of BW_zu_GUI: the value is divided by the rate only when
        /// DruckInBelegwährung is on.
        /// </summary>
        public decimal GUI_zu_MW(decimal Wert, int AnzNKS, Währung Währung)
        {
            // Kurs in der Form Fremdwährung = Heimatwährung * Kurs
            decimal kurs;

            // Die GUI-Anzeige soll immer in derjenigen Währung erfolgen, von der der Benutzer Vorkommateingaben tätigt.
            // D.h. wenn Belegwährung = Fremdwährung ist, wird die Eingabe bzw. Ausgabe in Fremdwährung vorgenommen.
            // ist Belegwährung = Heimatwährung aber die Katalogartikelwährung (= Parameter Währung) = Fremdwährung
            // dann wird die Eingabe in Fremdwährung vorgenommen
            if (Währung == null)
            {
                kurs = this.kurs == decimal.Zero ? decimal.One : this.kurs;
            }
            else if (Währung.ID == this.Währung.ID)
            {
                kurs = decimal.One;
            }
            else
            {
                kurs = (Währung.FremdwährungsKurs == decimal.Zero) ? decimal.One : Währung.FremdwährungsKurs;
            }

            if (!this.DruckInBelegwährung)
                {
                    return FMath.Round(Wert, AnzNKS);
                }

            return FMath.Round(Wert / kurs, AnzNKS);
        }

        /// <param name="KatArtWährung">KatalogArtikelWährung</param>
        public decimal KAW_zu_GUI(decimal Wert, int AnzNKS, Währung KatArtWährung)
        {
            // Wenn die Belegwährung gleich der Katalogartikelwährung ist, kann die Wertumrechnung ignoriert werden
            if (this.Währung.ID == KatArtWährung.ID)
            {
                return this.BW_zu_GUI(Wert, AnzNKS, null);
            }

            // Das ist ein Evergreen: Wenn die Katalogartikelwährung Fremdwährung ist, der Benutzer aber die vorkommastellen
            // in Hauswährung eingeben will (was so ist...), wird erst in die Hauswährung umgewechselt, dann in Förderliche
            // Nachkommastellen umgewandelt und zu guter letzt in die Belegwährung umgewechselt
            if (this.DruckInBelegwährung)
                {
                    // Belegwährung = Fremdwährung
                    decimal hauswährungswert = this.Wert_BW2MW(Wert, 20, KatArtWährung);
                    return this.Wert_MW2BW(hauswährungswert, AnzNKS, null);
                }

            // Belegwährung = Hauswährung != Katalogartikelwährung != von daher Umrechnung auf Hauswährung
            return this.Wert_BW2MW(Wert, AnzNKS, KatArtWährung);
        }

        /// <param name="Währung">GUIWährung</param>
        public decimal MW_zu_GUI(decimal Wert, int AnzNKS, Währung Währung = null)
        {
            // Kurs in der Form Fremdwährung = Hauswährung * Kurs
            decimal kurs;

            // Die GUI-Anzeige soll immer in derjenigen Währung erfolgen, von der der Benutzer Vorkommateingaben tätigt.
            // D.h. wenn Belegwährung = Fremdwährung ist, wird die Eingabe bzw. Ausgabe in Fremdwährung vorgenommen.
            // ist Belegwährung = Heimatwährung aber die Katalogartikelwährung (= Parameter Währung) = Fremdwährung
            // dann wird die Eingabe in Fremdwährung vorgenommen
            if (Währung == null)
            {
                kurs = (this.kurs == decimal.Zero) ? decimal.One : this.kurs;
            }
            else if (Währung.ID == this.Währung.ID)
            {
                kurs = decimal.One;
            }
            else
            {
                kurs = (Währung.FremdwährungsKurs == decimal.Zero) ? decimal.One : Währung.FremdwährungsKurs;
            }

            if (!this.DruckInBelegwährung)
                {
                    return FMath.Round(Wert, AnzNKS);
                }

            return FMath.Round(Wert * kurs, AnzNKS);
        }
        #endregion

        protected void PositionsSummen_Helper(IList<IArtikelPosition> Positionen, ref BelegStatistik Stats)
        {
            int index;
            int nks = this.NksBelegwährung;

            Dictionary<decimal, decimal> dictSummenSkonto = new Dictionary<decimal, decimal>();
            Dictionary<decimal, decimal> dictSummenNormal = new Dictionary<decimal, decimal>();

            // BelegRabatt and EnergiekostenZuschlag are percentages: a discount of 10 gives 0.9
            // and a surcharge of 5 gives 1.05.
            decimal rabattfaktor = decimal.One - (this.BelegRabatt / 100);

            decimal energiefaktor = decimal.One + (this.EnergiekostenZuschlag / 100);
            decimal gesamtQuellensteuer = default(decimal);
            Stats.EkpTotal = default(decimal);
            // Only the tax amounts per key and the purchase total are reset here; the other totals
            // in Stats are added to and keep what the caller passed in.
            for (int i = 0; i < 3; i++)
            {
                Stats.StSchlSteuerBetrag[i] = default(decimal);
            }

            // Only normal positions count; alternative positions are left out of every total.
            foreach (IArtikelPosition pos in Positionen)
            {
                // Geh davon aus, dass wenn eine alternativ-Position nicht drinnen wäre
                // von einem API-Aufruf die normale Kalkulation nicht passt, da dann eine Selektion einer
                // normalen Position vorgenommen werden müsste. Das Problem habe ich mit der Methode
                // AlternativPositionenSortiert schon einmal behandelt.
                if (pos.AlternativPosition == AlternativPosition.Normal)
                {
                    // Divides by MengeProPreis with no guard, so a position whose MengeProPreis is
                    // 0 throws DivideByZeroException.
                    Stats.EkpTotal += (pos.Menge * pos.EKP) / pos.MengeProPreis;

                    // The index returned here indexes Steuerschlüssel and StSchlGesamtWert, which
                    // are expected to cover the three tax keys reset above.
                    index = StSchlIndex(pos.Steuerschlüssel);

                    Stats.StSchlGesamtWert[index] += pos.GesamtPreis;

                    // A key with no entry counts as a rate of 0, so such positions are grouped
                    // under a rate of 0.
                    decimal steuersatz = this.Steuerschlüssel[index] == null ? decimal.Zero : this.Steuerschlüssel[index].Steuersatz;

                    decimal gesamtPreisNetto = pos.GesamtPreisNetto;

                    // The three basis amounts are overwritten for every position, so after the
                    // loop they hold only the last normal position's values; the tax amounts below
                    // are running totals.
                    Stats.QStGewinnBasisBetrag = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(
                        pos.QStSchlüsselGewinn,
                        gesamtPreisNetto,
                        BruttoNetto.Netto,
                        this.BelegRabatt,
                        this.EnergiekostenZuschlag,
                        steuersatz,
                        nks);
                    Stats.QStMwStBasisBetrag = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(
                        pos.QStSchlüsselMwSt,
                        gesamtPreisNetto,
                        BruttoNetto.Netto,
                        this.BelegRabatt,
                        this.EnergiekostenZuschlag,
                        steuersatz,
                        nks);
                    Stats.QStGwStBasisBetrag = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(
                        pos.QStSchlüsselGwSt,
                        gesamtPreisNetto,
                        BruttoNetto.Netto,
                        this.BelegRabatt,
                        this.EnergiekostenZuschlag,
                        steuersatz,
                        nks);

                    decimal quellensteuerVorher = Stats.QStGewinnSteuerBetrag + Stats.QStMwStSteuerBetrag + Stats.QStGwStSteuerBetrag;
                    Stats.QStGewinnSteuerBetrag += QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(Stats.QStGewinnBasisBetrag, pos.QStSchlüsselGewinn);
                    Stats.QStMwStSteuerBetrag += QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(Stats.QStMwStBasisBetrag, pos.QStSchlüsselMwSt);
                    Stats.QStGwStSteuerBetrag += QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(Stats.QStGwStBasisBetrag, pos.QStSchlüsselGwSt);
                    // Each position adds only its own withholding taxes, taken as the growth of the
                    // running totals during this position.
                    gesamtQuellensteuer += FMath.Round(Stats.QStGewinnSteuerBetrag + Stats.QStMwStSteuerBetrag + Stats.QStGwStSteuerBetrag - quellensteuerVorher, nks);

                    // Totals are split by whether a position allows cash discount, and within each
                    // group by tax rate, so positions sharing a rate are summed before VAT or
                    // discount is rounded.
                    Dictionary<decimal, decimal> curDict = pos.Skontierbar ? dictSummenSkonto : dictSummenNormal;

                    // Document discount and energy surcharge apply as factors before grouping by
                    // tax rate. Example: price 200, 10 % discount and 5 % surcharge give 200 * 0.9
                    // * 1.05 = 189.00.
                    decimal calc = FMath.Round((pos.GesamtPreis * rabattfaktor) * energiefaktor, nks);

                    if (curDict.ContainsKey(steuersatz))
                        {
                            curDict[steuersatz] += calc;
                        }
                    else
                        {
                            curDict.Add(steuersatz, calc);
                        }
                }
            }

            // Die QSt_ Summen sind schon runden, damit dürfte gesamtQSt schon gerundet sein.
            // Wenn nicht, nochmal Runden
            Stats.Skontiert1 = -FMath.Round(gesamtQuellensteuer, nks);
            Stats.Skontiert2 = Stats.Skontiert1;

            if (dictSummenNormal.Count > 0)
            {
                this.StatsAktualisieren(dictSummenNormal, nks, ref Stats, false);
            }

            if (dictSummenSkonto.Count > 0)
            {
                this.StatsAktualisieren(dictSummenSkonto, nks, ref Stats, true);
            }
        }

        /// <summary>
        /// Turns the per-rate sums into gross values, cash discount amounts and VAT per key. Cash
        /// discount is computed only when Skontoberechnen is set, otherwise it stays 0 and the full
        /// value counts as discounted.
        /// </summary>
        private void StatsAktualisieren(Dictionary<decimal, decimal> dictSummen, int nks, ref BelegStatistik Stats, bool Skontoberechnen)
        {
            decimal wert;
            decimal wertDifferenz;

            foreach (decimal steuersatz in dictSummen.Keys)
            {
                // For net documents VAT is added and the rounded difference becomes the tax
                // amount; for gross documents the sum already includes VAT and no tax amount is
                // booked.
                if (this.BruttoNetto == BruttoNetto.Netto)
                {
                    decimal nettowert = dictSummen[steuersatz];

                    decimal bruttowert = FMath.Round(FMath.NettoSteuernAufschlagen(nettowert, steuersatz), nks);
                    wertDifferenz = bruttowert - nettowert;
                    wert = bruttowert;
                }
                else
                {
                    wertDifferenz = default(decimal);
                    wert = dictSummen[steuersatz];
                }

                // sehr obskur... andererseits aber ausgereift... wenn nicht berechnet werden soll, ist die Skontosumme halt = 0
                decimal skonto1 = default(decimal);
                decimal skonto2 = default(decimal);
                if (Skontoberechnen)
                {
                    // Both cash discount rates are applied to the same gross value, and each is
                    // rounded on its own for each tax rate.
                    skonto1 = FMath.Round(FMath.SkontoBerechnen(wert, this.Zahlungsbedingung.SkontoSatz), nks);
                    skonto2 = FMath.Round(FMath.SkontoBerechnen(wert, this.Zahlungsbedingung.SkontoSatz2), nks);
                }

                Stats.Skontobetrag1 += skonto1;
                Stats.Skontobetrag2 += skonto2;
                Stats.Skontiert1 += (wert - skonto1);
                Stats.Skontiert2 += (wert - skonto2);
                // The amount goes to the first key whose rate matches, so if two keys share a rate
                // the later one gets nothing. A rate that matches no key adds no tax amount.
                for (int i = 0; i < 3; i++)
                {
                    decimal stepSteuersatz = this.Steuerschlüssel[i] == null ? decimal.Zero : this.Steuerschlüssel[i].Steuersatz;
                    if (stepSteuersatz == steuersatz)
                    {
                        Stats.StSchlSteuerBetrag[i] += wertDifferenz;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Hauswährung -> Fremdwährung
        /// </summary>
        public decimal Wert_MW2BW(decimal Wert, int AnzNKS, Währung Währung)
        {
            decimal kurs;
            if (Währung == null)
            {
                kurs = (this.kurs == decimal.Zero) ? decimal.One : this.kurs;
            }
            else if (Währung.ID == this.Währung.ID)
            {
                kurs = decimal.One;
            }
            else
            {
                kurs = (Währung.FremdwährungsKurs == decimal.Zero) ? decimal.One : Währung.FremdwährungsKurs;
            }

            return FMath.Round(Wert * kurs, AnzNKS);
        }

        /// <summary>
        /// Fremdwährung -> Hauswährung
        /// </summary>
        public decimal Wert_BW2MW(decimal Wert, int AnzNKS, Währung Währung)
        {
            decimal kurs;
            if (Währung == null)
            {
                kurs = (this.kurs == decimal.Zero) ? decimal.One : this.kurs;
            }
            else if (Währung.ID == this.Währung.ID)
            {
                kurs = decimal.One;
            }
            else
            {
                kurs = (Währung.FremdwährungsKurs == decimal.Zero) ? decimal.One : Währung.FremdwährungsKurs;
            }

            return FMath.Round(Wert / kurs, AnzNKS);
        }

        #endregion
    }
}
