/*
 * Moves the bookkeeping setup from the old VAT rate to the new one. Callers set the old and new
 * tax-key IDs through write-only properties, which reject invalid IDs, and fill the public
 * account-number fields. Validieren then checks that the new key numbers are unused.
 * ÜbernehmenInFiBu creates or reuses the new accounts, copies the old keys into new ones at the
 * new rate, switches the FiBu parameters, re-points accounts and keeps the new keys in ssek and
 * ssvk. ÜbernehmenInArtikelstamm reads those fields, and VorlageBelegeUmstellen reads the keys now
 * stored in the FiBu parameters, so both must run after ÜbernehmenInFiBu.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
    public class Mehrwertsteuerumstellung
    {
        public static readonly DateTime Umstellungsdatum = new DateTime(2007, 1, 1);

        /// <summary>
        /// Both rates appear in the new account and key descriptions; NeuerSteuersatz is also
        /// written as the rate of the new keys.
        /// </summary>
        public static readonly decimal AlterSteuersatz = 16M;
        public static readonly decimal NeuerSteuersatz = 19M;

        /// <summary>
        /// Filled only through the write-only properties below; the Neu values become the new key
        /// numbers, and the others identify the existing keys to copy.
        /// </summary>
        private int stSchlEinkaufID, stSchlVerkaufID, stSchlEinkaufNeuID, stSchlVerkaufNeuID;

        /// <summary>
        /// Account numbers in old/new pairs. SachKontoÄndern gets each pair, and the Mehrwertsteuer
        /// pair is also matched in the UStVA assignment update.
        /// </summary>
        public int MehrwertsteuerAlt;
        public int MehrwertsteuerNeu;

        public int MehrwertsteuerNFAlt;
        public int MehrwertsteuerNFNeu;

        public int VorsteuerAlt;
        public int VorsteuerNeu;

        private Steuerschlüssel ssek, ssvk;
        public Mehrwertsteuerumstellung()
        {
        }

        /// <summary>
        /// Write-only: an ID that DatensatzToolkit.IsValidID rejects throws
        /// InvalidOperationException with a translated prompt and keeps the previous value.
        /// </summary>
        public int StSchlEinkaufID
        {
            set
            {
                if (!DatensatzToolkit.IsValidID(value))
                    throw new InvalidOperationException(Sprachtools.Translate("Bitte wählen Sie einen Steuerschlüssel aus!"));
                else
                    this.stSchlEinkaufID = value;
            }
        }

        public int StSchlVerkaufID
        {
            set
            {
                if (!DatensatzToolkit.IsValidID(value))
                    throw new InvalidOperationException(Sprachtools.Translate("Bitte wählen Sie einen Steuerschlüssel aus!"));
                else
                    this.stSchlVerkaufID = value;
            }
        }

        /// <summary>
        /// Uses the current database date's year for every year filter, so only this year's
        /// UStPositionen are touched.
        /// </summary>
        public void UpdateUstVaKontenzuordnung()
        {
            DB_Connection dbconn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            string commandstring = @"update ustvakontozuordnung kz,UStPositionen up, sachkonto sk_alt,ustvakontozuordnung kz2, UStPositionen up2, sachkonto sk_neu set kz.UStID=kz2.UStID where kz.UStID=up.UStID and kz.skID=sk_alt.SachKontoID and sk_alt.nummer=? and up.Jahr=? and up2.jahr=? and kz2.UStID=up2.UStID and kz2.skID=sk_neu.SachKontoID and sk_neu.nummer=?";

            // The ? placeholders are bound by position, so sk_alt.nummer receives
            // MehrwertsteuerAlt and sk_neu.nummer receives MehrwertsteuerNeu. Assignments of the
            // old account thus take the UStID held by the new account's assignment.
            dbconn.nonquery(commandstring, new Parameter("MehrwertsteuerNeu", this.MehrwertsteuerAlt), new Parameter("Jahr", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year), new Parameter("Jahr", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year), new Parameter("MehrwertsteuerAlt", this.MehrwertsteuerNeu));

            // Every assignment of account MehrwertsteuerNeu then moves to this year's
            // UStPositionen entry with Kennzahl 0, column 2 and row 28.
            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(@"update ustvakontozuordnung kz,UStPositionen oldUp,UStPositionen up, sachkonto sk set kz.UStID=up.UStID where kz.SkID=sk.sachkontoID and kz.UStID=oldup.UStID and up.Kennzahl=? and up.ustspalte=? and up.ustzeile=? and up.Jahr=? and sk.nummer=? and oldup.jahr=?", new Parameter("Kennzahl", 0), new Parameter("ustspalte", 2),
                new Parameter("ustzeile", 28), new Parameter("Jahr", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year), new Parameter("nummer", MehrwertsteuerNeu), new Parameter("Jahr", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year));
        }
        public int StSchlEinkaufNeuID
        {
            set
            {
                if (!DatensatzToolkit.IsValidID(value))
                    throw new InvalidOperationException(Sprachtools.Translate("Bitte wählen Sie einen Steuerschlüssel aus!"));
                else
                    this.stSchlEinkaufNeuID = value;
            }
        }

        public int StSchlVerkaufNeuID
        {
            set
            {
                if (!DatensatzToolkit.IsValidID(value))
                    throw new InvalidOperationException(Sprachtools.Translate("Bitte wählen Sie einen Steuerschlüssel aus!"));
                else
                    this.stSchlVerkaufNeuID = value;
            }
        }

        /// <summary>
        /// Load errors are swallowed, so a key that can't be loaded counts as free; a key that does
        /// load for either new number stops the switch with ZephirIllegalOperationException.
        /// </summary>
        public void Validieren()
        {
            Steuerschlüssel sk = null;
            try
            {
                sk = Steuerschlüssel.SteuerschlüsselLaden(Benutzerverwaltung.User.Current, this.stSchlEinkaufNeuID);
            }
            catch
            {
            }

            if (sk != null)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der neue Einkaufsschlüssel existiert bereits!"));

            try
            {
                sk = null;
                sk = Steuerschlüssel.SteuerschlüsselLaden(Benutzerverwaltung.User.Current, this.stSchlVerkaufNeuID);
            }
            catch
            {
            }

            if (sk != null)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der neue Verkaufsschlüssel existiert bereits!"));
        }

        /// <summary>
        /// Works through accounts, then keys, then parameters, since each new key needs the saved
        /// accounts and the parameters need the saved keys.
        /// </summary>
        public void ÜbernehmenInFiBu()
        {
            Steuerschlüssel alter_schlüsselek = new Steuerschlüssel(Benutzerverwaltung.User.Current, this.stSchlEinkaufID);
            Steuerschlüssel alter_schlüsselvk = new Steuerschlüssel(Benutzerverwaltung.User.Current, this.stSchlVerkaufID);

            // The not-yet-due VAT account is taken out of the UStVA, with row and column set to 0.
            SachKonto mehrwertSteuerNichtFällig = SachKontoÄndern(this.MehrwertsteuerNFNeu, this.MehrwertsteuerNFAlt);
            mehrwertSteuerNichtFällig.Bezeichnung = "Umsatzsteuer n. faellig " + FiBuModul.Mehrwertsteuerumstellung.AlterSteuersatz + "/" + FiBuModul.Mehrwertsteuerumstellung.NeuerSteuersatz + "%";
            mehrwertSteuerNichtFällig.UStVA = false;
            mehrwertSteuerNichtFällig.UStZeile = 0;
            mehrwertSteuerNichtFällig.UStSpalte = 0;
            mehrwertSteuerNichtFällig.Save();

            SachKonto mehrwertSteuer = SachKontoÄndern(this.MehrwertsteuerNeu, this.MehrwertsteuerAlt);
            mehrwertSteuer.Bezeichnung = "Mehrwertsteuer " + NeuerSteuersatz + "%";
            mehrwertSteuer.UStZeile = 27;
            mehrwertSteuer.UStSpalte = 2;
            mehrwertSteuer.Save();

            SachKonto vorsteuer = SachKontoÄndern(this.VorsteuerNeu, this.VorsteuerAlt);
            vorsteuer.Bezeichnung = "Vorsteuer " + NeuerSteuersatz + "%";
            vorsteuer.UStZeile = 54;
            vorsteuer.UStSpalte = 2;
            vorsteuer.Save();

            // Copied from the old key so its other settings carry over; only the number, rate,
            // account and description change.
            ssek = new Steuerschlüssel(alter_schlüsselek);
            ssek.StSchlNr = this.stSchlEinkaufNeuID;
            ssek.Steuersatz = FiBuModul.Mehrwertsteuerumstellung.NeuerSteuersatz;
            ssek.VstKonto = vorsteuer;
            ssek.Bezeichnung = "Vorsteuer " + NeuerSteuersatz + "%";
            ssek.Save();

            ssvk = new Steuerschlüssel(alter_schlüsselvk);
            ssvk.StSchlNr = this.stSchlVerkaufNeuID;
            ssvk.Steuersatz = FiBuModul.Mehrwertsteuerumstellung.NeuerSteuersatz;
            ssvk.MwStKonto = mehrwertSteuer;
            ssvk.MwStNFKonto = mehrwertSteuerNichtFällig;
            ssvk.Bezeichnung = "Umsatzsteuer " + NeuerSteuersatz + "%";
            ssvk.Save();

            // Edited between QueryEditmode and LeaveEditmode. After Save, the parameters name the
            // new keys and accounts, which VorlageBelegeUmstellen later reads.
            FiBuParameter fp = FiBuParameter.GetFibuParameter();
            fp.QueryEditmode();
            fp.SteuerschlüsselEinkauf = ssek;
            fp.SteuerschlüsselVerkauf = ssvk;
            fp.MwStkonto = mehrwertSteuer;
            fp.Vorsteuerkonto = vorsteuer;
            fp.Save();
            fp.LeaveEditmode();

            // Every account whose stschl still holds an old key ID now points at the matching new
            // key.
            Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("sachkonto", "stschl=" + alter_schlüsselek.ID,
                new Parameter("stschl", ssek.ID));
            Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("sachkonto", "stschl=" + alter_schlüsselvk.ID,
                new Parameter("stschl", ssvk.ID));
        }

        /// <summary>
        /// Re-points every Basisartikel row from the old purchase and sales key IDs to the new
        /// keys' IDs.
        /// </summary>
        public void ÜbernehmenInArtikelstamm()
        {
            // The IDs of the new key objects are passed as values. Both fields stay null
            // unless ÜbernehmenInFiBu has run first.
            Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("Basisartikel", "StSchlEkID=" + this.stSchlEinkaufID,
                new Parameter("StSchlEkID", ssek.ID));
            Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("Basisartikel", "StSchlVkID=" + this.stSchlVerkaufID,
                new Parameter("StSchlVkID", ssvk.ID));
        }

        /// <summary>
        /// Returns the account with the new number if it loads. On any load failure it copies the
        /// original and gives the copy the new number, e.g. 4000 copied from 3999. The result is
        /// not saved here, so callers must call Save. If the original can't be loaded either, that
        /// exception propagates.
        /// </summary>
        public static SachKonto SachKontoÄndern(int neueKtonummer, int original)
        {
            SachKonto sk;
            try
            {
                sk = SachKonto.SachKontoLaden(Benutzerverwaltung.User.Current, neueKtonummer);
            }
            catch
            {
                sk = new SachKonto(SachKonto.SachKontoLaden(Benutzerverwaltung.User.Current, original));
                sk.KontoNr = neueKtonummer;
            }
            return sk;
        }

        /// <summary>
        /// Loads the IDs of documents with the two BelegTyp values in the query. For each document,
        /// every article position gets the purchase or sales key from the FiBu parameters, passed
        /// through the document's SteuerschlüsselTest.
        /// </summary>
        public void VorlageBelegeUmstellen()
        {
            FiBuParameter fp = FiBuParameter.GetFibuParameter();
            EinkaufbelegTable eink= Tables.Einkaufbeleg;
            SelectQuery sel= new SelectQuery();
            sel.Select(eink.BelegID);
            sel.From(eink);
            sel.Where((eink.BelegTyp == -1073741814) | (eink.BelegTyp == -2147483638));

            System.Collections.IList blids = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw(sel.QueryString);

            // The foreach casts each raw value to int, so a value of another type throws
            // InvalidCastException.
            foreach (int belID in blids)
            {
                BelegeModul.IBeleg bl = BelegeModul.Belege.BelegLaden(belID);
                // Positions are saved one by one inside the document's edit mode, then the
                // document itself is saved before leaving it.
                bl.QueryEditmode();
                foreach (BelegeModul.IArtikelPosition p in bl.ArtikelPositionen)
                {
                    int stschl;
                    if (BelegeModul.BelegTypen.IsEinkaufbeleg(bl.BelegTyp))
                    {
                        stschl = fp.SteuerschlüsselEinkauf.ID;
                    }
                    else
                    {
                        stschl = fp.SteuerschlüsselVerkauf.ID;
                    }
                    p.Steuerschlüssel = bl.SteuerschlüsselTest(stschl);
                    p.Save();
                }
                bl.Save();
                bl.LeaveEditmode();
            }
        }
    }
}
