/*
 * Stores and looks up withholding-tax restriction rows, each linking a key type and a
 * customer/supplier tax-rule pair to a withholding-tax key, and computes the base and tax amount
 * for such keys. An instance holds one row of the steuerrestriktionen table: the SchlüsselArt
 * constructor prepares a new row that Speichern inserts, while the ID constructor loads an
 * existing row at once through Laden so that Speichern updates it. The static methods need no
 * instance. QuellensteuerschlüsselAusgabe picks the key for a document line in order of article,
 * restriction and FiBu setup, and BasisbetragAusgeben and Steuerbetragausgeben then turn an amount
 * into the withholding tax.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Misc;

namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
    /// <summary>
    /// Steuerrestriktion für die Bestimmung der Quellensteuerschlüssel
    /// </summary>
    public class QuellenSteuerschlüsselRestriktion
    {
        /// <summary>
        /// Datenbankverbindung
        /// </summary>
        private DB_Connection dbConn;

        /// <summary>
        /// Neuer Datensatz
        /// </summary>
        public bool isnew;

        /// <summary>
        /// QST Befreiung für den GP
        /// </summary>
        private bool qStBefreitLieferant;

        /// <summary>
        /// Quellensteuerschlüssel
        /// </summary>
        private Steuerschlüssel qstschlüssel;

        /// <summary>
        /// Steuerschlüssel-ID
        /// </summary>
        private int qstschlüsselID;

        /// <summary>
        /// Steuerrestriktions-ID
        /// </summary>
        private int steuerrestriktionID;

        /// <summary>
        /// SteuerregelungKunde
        /// </summary>
        private Steuerregelung steuerregelungKunde;

        /// <summary>
        /// Steuerregelung Lieferant
        /// </summary>
        private Steuerregelung steuerregelungLieferant;

        /// <summary>
        /// Schlüsselart
        /// </summary>
        private SchlüsselArt schlüsselart;

        /// <summary>
        /// Initialisierung eines neuen QuellenSteuerschlüsselRestriktion Objektes
        /// </summary>
        /// <param name="Art">Schlüsselart</param>
        public QuellenSteuerschlüsselRestriktion(SchlüsselArt Art)
        {
            // The connection is taken from the current user when the object is built, so every
            // later load, insert, update and delete of this instance runs on that connection.
            dbConn = User.Current.Datenbankverbindung;
            schlüsselart = Art;
            // The row ID stays 0 until Einfügen replaces it with the ID that InsertValues_ID
            // returns. Both tax rules must be set before Speichern, because the insert reads their
            // ID.
            isnew = true;
        }

        /// <summary>
        /// Initialisierung eines neuen QuellenSteuerschlüsselRestriktion Objektes
        /// </summary>
        /// <param name="id">SteuerrestriktionenID</param>
        public QuellenSteuerschlüsselRestriktion(int id)
        {
            dbConn = User.Current.Datenbankverbindung;
            // isnew keeps its default of false here, so a later Speichern updates this row instead
            // of inserting a new one.
            steuerrestriktionID = id;
            // Laden throws an ApplicationException if no row has this ID, so a constructed object
            // always holds loaded values.
            Laden();
        }

        #region Eigenschaften

        /// <summary>
        /// Gibt an ob der GP von der Quellensteuer befreit ist.
        /// </summary>
        public bool QStBefreitLieferant
        {
            get { return qStBefreitLieferant; }
            set { qStBefreitLieferant = value; }
        }

        /// <summary>
        /// QuellenSteuerschlüsselID
        /// </summary>
        public Steuerschlüssel Qstschlüssel
        {
            get
            {
                // When the ID is accepted as valid, the key is loaded again on every get, so a key
                // object assigned through the setter is replaced by a freshly loaded one.
                // Otherwise the stored field is returned as it is, which is null when nothing was
                // assigned.
                if (qstschlüsselID.IsValidID())
                {
                    qstschlüssel = Steuerschlüssel.LoadSpeicherobjekt(qstschlüsselID);
                }
                return qstschlüssel;
            }
            set
            {
                // A null key is kept as ID 0, and the getter's validity check uses that ID to tell
                // whether a key is assigned.
                qstschlüsselID = value == null ? 0 : value.ID;
                qstschlüssel = value;
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return steuerrestriktionID; }
            set { steuerrestriktionID = value; }
        }

        /// <summary>
        /// Gibt die QST ID zurück
        /// </summary>
        public int QstschlüsselID
        {
            get { return qstschlüsselID; }
        }

        /// <summary>
        /// Steuerregelung der Gegenpartei.
        /// </summary>
        public Steuerregelung SteuerregelungKunde
        {
            get { return steuerregelungKunde; }
            set { steuerregelungKunde = value; }
        }

        /// <summary>
        /// Steuerregelung des Eigenen Mandanten.
        /// </summary>
        public Steuerregelung SteuerregelungLieferant
        {
            get { return steuerregelungLieferant; }
            set { steuerregelungLieferant = value; }
        }

        /// <summary>
        /// Schlüsselart
        /// </summary>
        public SchlüsselArt Schlüsselart
        {
            get { return schlüsselart; }
            set { schlüsselart = value; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Fügt einen neuen Datensatz in die Tabelle Steuerrestriktion ein
        /// </summary>
        private void Einfügen()
        {
            try
            {
                dbConn.BeginTransaction();
                // The returned ID overwrites steuerrestriktionID, so after a successful insert the
                // object refers to the new row.
                steuerrestriktionID = dbConn.InsertValues_ID("steuerrestriktionen",
                                                           new Parameter("SteuerrestriktionenID", steuerrestriktionID),
                                                           new Parameter("bQStBefreitLieferant", qStBefreitLieferant),
                                                           new Parameter("QStSchlID", DB_Connection.NullsafeInt(qstschlüsselID)),
                                                           new Parameter("eSteuerregelungKunde", steuerregelungKunde.ID),
                                                           new Parameter("eSteuerregelungLieferant", steuerregelungLieferant.ID), new Parameter("eSchluesselart", schlüsselart));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                // Any failure, including a null tax rule, rolls back the transaction and becomes
                // one translated ApplicationException. The original exception is not passed on.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Einfügen in die Tabelle Steuerrestriktion aufgetreten."));
            }
        }

        /// <summary>
        /// Gibt es die Steuerrestriktion bereits.
        /// </summary>
        /// <param name="SteuerregelungLieferant"></param>
        /// <param name="SteuerregelungKunde"></param>
        /// <returns></returns>
        public bool ExistiertDuplikat(Steuerregelung SteuerregelungLieferant, Steuerregelung SteuerregelungKunde)
        {
            // The key type comes from this instance's Schlüsselart property, while the two tax
            // rules come from the parameters. The query does not exclude this instance's own row.
            string q = "SELECT * FROM steuerrestriktionen WHERE eSchluesselart = " + Schlüsselart.ID + " AND " +
                "eSteuerregelungKunde = " + SteuerregelungKunde.ID + " AND " +
                "eSteuerregelungLieferant = " + SteuerregelungLieferant.ID;
            // A non-null scalar means at least one matching row exists. An empty result gives null
            // and so false.
            if (dbConn.getScalar(q) != null)
                return true;
            return false;
        }

        /// <summary>
        /// Läd die Steuerrestriktion.
        /// </summary>
        public void Laden()
        {
            try
            {
                // The row is selected by the current steuerrestriktionID, so ID must be set before
                // calling Laden on an existing object.
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from steuerrestriktionen where SteuerrestriktionenID=" + steuerrestriktionID))
                {
                    // A missing row throws here. The catch below replaces that exception with one
                    // that has the same message text.
                    if (!reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Steuerrestriktion #{0} aufgetreten.", steuerrestriktionID));
                    qStBefreitLieferant = reader.GetBoolean("bQStBefreitLieferant");
                    // The key column may be empty. The nullsafe read turns that into the integer
                    // ID kept in qstschlüsselID, which the Qstschlüssel getter then loads on
                    // demand.
                    qstschlüsselID = reader.GetNullsafeInt("QStSchlID");
                    steuerregelungKunde = Steuerregelung.GetByID(reader.GetInt32("eSteuerregelungKunde"));
                    steuerregelungLieferant = Steuerregelung.GetByID(reader.GetInt32("eSteuerregelungLieferant"));
                    schlüsselart = SchlüsselArt.GetByID(reader.GetInt32("eSchluesselart"));
                }
            }
            catch (Exception ex)
            {
                // Every failure while reading, including an unknown enum ID or a missing column,
                // is reported with the same message and the row number.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Steuerrestriktion #{0} aufgetreten.", steuerrestriktionID));
            }
        }

        /// <summary>
        /// Steuerrestriktion löschen
        /// </summary>
        public void Löschen()
        {
            try
            {
                dbConn.BeginTransaction();
                // Only the database row is deleted. The object keeps its ID and values afterwards.
                dbConn.nonquery("delete from steuerrestriktionen where SteuerrestriktionenID=" + steuerrestriktionID);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Steuerrestriktion #{0} aufgetreten.", steuerrestriktionID));
            }
        }

        /// <summary>
        /// Update erzeugen
        /// </summary>
        public void Speichern()
        {
            try
            {
                // isnew chooses between insert and update. It is true only for objects from the
                // SchlüsselArt constructor until their first successful save.
                if (isnew)
                {
                    Einfügen();
                    // Cleared only after Einfügen returns without throwing, so a failed insert can
                    // be retried by calling Speichern again.
                    isnew = false;
                }
                else
                {
                    // The update writes every stored column of the row with the same values an
                    // insert would use, except the row ID, which serves as the WHERE condition.
                    dbConn.BeginTransaction();
                    dbConn.UpdateValues("steuerrestriktionen", "SteuerrestriktionenID = " + steuerrestriktionID,
                                          new Parameter("bQStBefreitLieferant", qStBefreitLieferant),
                                          new Parameter("QStSchlID", DB_Connection.NullsafeInt(qstschlüsselID)),
                                          new Parameter("eSteuerregelungKunde", steuerregelungKunde.ID),
                                          new Parameter("eSteuerregelungLieferant", steuerregelungLieferant.ID), new Parameter("eSchluesselart", schlüsselart));
                    dbConn.Commit();
                }
            }
            catch (Exception ex)
            {
                // Rollback also runs when Einfügen failed, and Einfügen has already rolled back
                // its own transaction in that case.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Update der Steuerrestriktion #{0} aufgetreten.", steuerrestriktionID));
            }
        }

        /// <summary>
        /// Gibt den Basisbetrag des Belegs aus
        /// </summary>
        /// <param name="Quellensteuerschlüssel"></param>
        /// <param name="Grundbetrag">Der Grundbetrag</param>
        /// <param name="BruttoNetto">Brutto/ Netto</param>
        /// <param name="Rabatt">Der Rabattsatz</param>
        /// <param name="Zuschlag">Der Zuschlagsatz</param>
        /// <param name="steuersatz">Der Steuersatz</param>
        /// <param name="NKS">Nachkommastelle</param>
        /// <returns>Der Basisbetrag,</returns>
        public static decimal BasisbetragAusgeben(Steuerschlüssel Quellensteuerschlüssel, decimal Grundbetrag, BruttoNetto BruttoNetto, decimal Rabatt, decimal Zuschlag,
            decimal steuersatz, int NKS)
        {
            // Without a key there is no base amount. Returning 0 lets Steuerbetragausgeben see a
            // zero base with a null key.
            if (Quellensteuerschlüssel == null)
                return 0;
            decimal basis = 0;
            decimal netto = 0;
            decimal brutto = 0;
            // Discount and surcharge are percentages applied one after the other. Example:
            // Grundbetrag 100, Rabatt 10, Zuschlag 5 gives 100 * 0.9 * 1.05 = 94.5.
            basis = Grundbetrag * (1 - Rabatt / 100) * (1 + Zuschlag / 100);
            // The adjusted amount is taken as net or gross according to BruttoNetto, and only the
            // other side is calculated with the tax rate and rounded to NKS decimals.
            if (BruttoNetto == BruttoNetto.Netto)
            {
                netto = basis;
                brutto = FMath.Round(basis.NettoSteuernAufschlagen(steuersatz), NKS);
            }
            else
            {
                brutto = basis;
                netto = FMath.Round(basis.BruttoSteuernAbschlagen(steuersatz), NKS);
            }
            // The key's Berechnungsbasis picks net, gross or the tax difference. Example: netto
            // 94.5 and brutto 112.46 give 17.96 for Steuerbetrag.
            if (Quellensteuerschlüssel.Berechnungsbasis == Berechnungsbasis.Nettobetrag)
                basis = netto;
            else if (Quellensteuerschlüssel.Berechnungsbasis == Berechnungsbasis.Bruttobetrag)
                basis = brutto;
            else if (Quellensteuerschlüssel.Berechnungsbasis == Berechnungsbasis.Steuerbetrag)
                basis = brutto - netto;
            // For any other Berechnungsbasis value, the unrounded amount after discount and
            // surcharge is returned.
            return basis;
        }

        /// <summary>
        /// Gibt den Basisbetrag des Belegs manuell aus
        /// </summary>
        /// <param name="Grundbetrag">Der Grundbetrag</param>
        /// <param name="steuersatz">Der Steuersatz</param>
        /// <param name="NKS">Nachkommastelle</param>
        /// <returns>Der Basisbetrag,</returns>
        public static decimal BasisbetragAusgebenManuell(decimal Grundbetrag, decimal steuersatz, int NKS)
        {
            // The manual variant treats Grundbetrag as gross and returns the rounded amount after
            // taking off the tax. Discount, surcharge and the key's Berechnungsbasis play no part.
            return FMath.Round(Grundbetrag.BruttoSteuernAbschlagen(steuersatz), NKS);
        }

        /// <summary>
        /// Gibt den Guellensteuerbetrag zurück.
        /// </summary>
        /// <param name="Basisbetrag"></param>
        /// <param name="QStSchlüssel"></param>
        /// <returns></returns>
        public static decimal Steuerbetragausgeben(decimal Basisbetrag, Steuerschlüssel QStSchlüssel)
        {
            // A missing key means no withholding tax, not an error.
            if (QStSchlüssel == null)
                return 0;

            // The minimum test multiplies the base by the key's factor before comparing it with
            // MinBetrag. Example: base 400, factor 1, MinBetrag 500 gives 400 < 500, so the result
            // stays 0.
            decimal Steuerbetrag = 0;

            // Wenn der minimale Betrag noch nicht erreicht ist, entfällt die Steuer.
            if ((Basisbetrag * QStSchlüssel.MinBetragsFaktor) < QStSchlüssel.MinBetrag)
            {
                return Steuerbetrag;
            }

            // Steuersatz is a percentage, and the rounding uses the decimal places of the FiBu
            // parameters, not a caller value. Example: base 1000 at 2.5 gives 25.
            Steuerbetrag = FMath.Round(Basisbetrag * (QStSchlüssel.Steuersatz / 100), FiBuParameter.GetFibuParameter().NachkommaStelle);
            // The cap is applied after rounding. Example: 25 with MaxBetrag 20 returns 20.
            if (Steuerbetrag > QStSchlüssel.MaxBetrag)
            {
                Steuerbetrag = QStSchlüssel.MaxBetrag;
            }
            return Steuerbetrag;
        }

        /// <summary>
        /// Gibt den Guellensteuerbetrag zurück.
        /// </summary>
        /// <param name="Basisbetrag"></param>
        /// <param name="steuersatz"></param>
        /// <returns></returns>
        public static decimal SteuerbetragausgebenManuell(decimal Basisbetrag, decimal steuersatz)
        {
            // Same percentage and rounding as Steuerbetragausgeben, but with no minimum test and
            // no cap.
            return FMath.Round(Basisbetrag * (steuersatz / 100), FiBuParameter.GetFibuParameter().NachkommaStelle);
        }

        /// <summary>
        /// Steuerrestriktion der Art ausgeben
        /// </summary>
        /// <param name="Schlüsselart"></param>
        /// <returns></returns>
        public static List<QuellenSteuerschlüsselRestriktion> SteuerrestriktionenLaden(SchlüsselArt Schlüsselart)
        {
            // Works on the current user's connection, which the ID constructor below also uses for
            // each item.
            DB_Connection dbConn = User.Current.Datenbankverbindung;
            List<QuellenSteuerschlüsselRestriktion> liste = new List<QuellenSteuerschlüsselRestriktion>();
            try
            {
                // Only the IDs are read here. Each full row is loaded by the constructor inside
                // the loop, which runs one more query per row.
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT SteuerrestriktionenID FROM steuerrestriktionen WHERE eSchluesselart =" + Schlüsselart.ID))
                {
                    while (reader.Read())
                    {
                        // The ID constructor calls Laden, so a row that cannot be loaded stops the
                        // whole list.
                        QuellenSteuerschlüsselRestriktion restr = new QuellenSteuerschlüsselRestriktion(reader.GetInt32("SteuerrestriktionenID"));
                        liste.Add(restr);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from this query or from loading a single row, is reported as one
                // generic message and no partial list is returned.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Steuerrestriktion ist aufgetreten."));
            }
            return liste;
        }

        /// <summary>
        /// Gibt die Quellensteuerschlüssel ID basierend auf der Restriktion aus
        /// </summary>
        /// <param name="SchlüsselArt"></param>
        /// <param name="Geschäftspartner">Gegenpartei</param>
        /// <param name="BasisArtikel">BasisArtikel der Position</param>
        /// <param name="Verkauf"></param>
        /// <param name="fibuParameter"></param>
        /// <param name="OrtsnameGP">Ortsbezeichnung GP der gegenpartei</param>
        /// <param name="OrtsnameNiederlassung">Ortsbezeichnung GP der Niederlassung</param>
        /// <param name="OrtsnameMaster">Ortsbezeichnung Master der gewählten Restriktion</param>
        /// <returns>ID des Quellensteuerschlüssels</returns>
        public static Steuerschlüssel QuellensteuerschlüsselAusgabe(SchlüsselArt SchlüsselArt, IGeschäftspartner Geschäftspartner, IBasisArtikel BasisArtikel, bool Verkauf, FiBuParameter fibuParameter, string OrtsnameGP, string OrtsnameNiederlassung, string OrtsnameMaster)
        {
            // The method returns null whenever no key applies. Every early return below hands back
            // this still-null variable.
            Steuerschlüssel schlüssel = null;
            User user = User.Current;
            DB_Connection dbConn = user.Datenbankverbindung;
            Mandant mandant = user.Mandant;
            Steuerregelung regelungKunde, regelungLieferant;
            SteuerzahlerTyp zahlerkunde, zahlerlieferant;
            bool ok = false;
            int qstschlID = 0;
            string ortsname = "";
            Steuerschlüssel QStGewinnNatPerson = null;
            Steuerschlüssel QStGewinnJurPerson = null;

            // The profit-tax branch first checks the partner's exemption and then takes the keys
            // stored on the article for natural and legal persons. Those article keys are used
            // further down before the restriction key.
            if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerGewinn.ID)
            {
                // The exemption flags are indexed by the key type ID minus Quellensteuerindex. An
                // exemption counts only for purchases, so on a sale the key is still determined.
                if(Geschäftspartner.QStBefreiungsliste[SchlüsselArt.QuellensteuerGewinn.ID - SchlüsselArt.Quellensteuerindex] && !Verkauf)
                {
                    return schlüssel;
                }

                // Without an article both article keys stay null, and the profit-tax choice falls
                // back to the restriction or the FiBu default.
                if (BasisArtikel != null)
                {
                    QStGewinnNatPerson = BasisArtikel.QStGewinnNatPerson;
                    QStGewinnJurPerson = BasisArtikel.QStGewinnJurPerson;
                }
            }

            // Same purchase-only exemption check as for profit tax, here for the VAT withholding
            // type.
            if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerMwSt.ID && Geschäftspartner.QStBefreiungsliste[SchlüsselArt.QuellensteuerMwSt.ID - SchlüsselArt.Quellensteuerindex] && !Verkauf)
            {
                return schlüssel;
            }

            if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerGwSt.ID && Geschäftspartner.QStBefreiungsliste[SchlüsselArt.QuellensteuerGwSt.ID - SchlüsselArt.Quellensteuerindex] && !Verkauf)
            {
                return schlüssel;
            }

            // A taxpayer type of Sonstige on either the client or the partner side means no key,
            // whatever type is requested.
            if (mandant.SteuerzahlerTyp == SteuerzahlerTyp.Sonstige || Geschäftspartner.SteuerzahlerTyp == SteuerzahlerTyp.Sonstige)
                return schlüssel;


            // Support #1554
            // Eigenschaften des GP und Mandant zuweisen
            // Hier ist es nun nicht mehr so entscheidend ob es ein Verkauf (=Zugang) oder ein Einkauf (=Abgang) ist
            // da beide auf der gleichen Datenbasis (Mandant & GP) basieren
            if (Verkauf)
            {
                // On a sale the partner is the customer and the client is the supplier. The
                // purchase branch swaps both the tax rules and the taxpayer types.
                regelungKunde = Geschäftspartner.Steuerregelung;
                regelungLieferant = mandant.Steuerregelung;

                zahlerkunde = Geschäftspartner.SteuerzahlerTyp;
                zahlerlieferant = mandant.SteuerzahlerTyp;
            }
            else
            {
                // On a purchase zahlerkunde is the client's taxpayer type, which the profit-tax
                // choice below reads again directly from the client.
                regelungKunde = mandant.Steuerregelung;
                regelungLieferant = Geschäftspartner.Steuerregelung;

                zahlerkunde = mandant.SteuerzahlerTyp;
                zahlerlieferant = Geschäftspartner.SteuerzahlerTyp;
            }
            //---Ende #1554---

            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT QStSchlID FROM steuerrestriktionen WHERE eSchluesselart = " + SchlüsselArt.ID + " AND " +
                "eSteuerregelungKunde = " + regelungKunde.ID + " AND " +
                "eSteuerregelungLieferant = " + regelungLieferant.ID + " AND " +
                "bQStBefreitLieferant =  0"))
            {
                // Only restriction rows for a supplier without exemption are read. If several rows
                // match, the key ID of the last row read wins.
                while (reader.Read())
                {
                    // An empty key column still sets ok, so a matching row without a key continues
                    // to the article and FiBu fallbacks instead of returning null here.
                    qstschlID = reader.GetNullsafeInt("QStSchlID");
                    ok = true;
                }
            }

            // Without a matching restriction row no key is returned, even when the article or the
            // FiBu setup has one.
            if (!ok)
            {
                return schlüssel;
            }

            // For the trade-tax type a place name decides the key: first the article's key for
            // that place, then the restriction key, then the FiBu default.
            if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerGwSt.ID)
            {
                // A place from the master always wins over the document and branch places.
                if (string.IsNullOrEmpty(OrtsnameMaster))
                {
                    if (BasisArtikel != null) 
                    {
                        // Services use the partner's place on a sale and the branch's place on a
                        // purchase. Goods use the reverse. Example: a service sold takes
                        // OrtsnameGP.
                        if (BasisArtikel.Dienstleistung)
                        {
                            if (Verkauf)
                            {
                                ortsname = OrtsnameGP;
                            }
                            else
                            {
                                ortsname = OrtsnameNiederlassung;
                            }
                        }
                        else
                        {
                            if (Verkauf)
                            {
                                ortsname = OrtsnameNiederlassung;
                            }
                            else
                            {
                                ortsname = OrtsnameGP;
                            }
                        }
                    }                    
                }
                else
                {
                    // With a master place, ortsname is filled even without an article.
                    ortsname = OrtsnameMaster;
                }

                //Regelung OrtskennzeichnungErmittlung
                string standardOrt1 = "Barranquilla";
                // These three names and the place names passed in are compared as plain strings,
                // so spelling and accents must match exactly.
                string standardOrt2 = "Bogotá, D.C.";
                string standardOrt3 = "Cali";
                // The place check below runs only when both sides use the general tax rule. With
                // any other rule pair the lookup goes on for any place.
                if (regelungLieferant == Steuerregelung.AllgemeineRegelung && regelungKunde == Steuerregelung.AllgemeineRegelung)
                {
                    // Returns no key when a chosen place is known and is not one of the three
                    // standard places, or when no place was chosen, there is no article, both
                    // branch and partner places are given and neither is a standard place.
                    if (!string.IsNullOrEmpty(ortsname) && (ortsname != standardOrt1 && ortsname != standardOrt2 && ortsname != standardOrt3)
                        || (string.IsNullOrEmpty(ortsname) && (!string.IsNullOrEmpty(OrtsnameNiederlassung) & !string.IsNullOrEmpty(OrtsnameGP)) && BasisArtikel == null && OrtsnameGP != standardOrt1 && OrtsnameGP != standardOrt2 && OrtsnameGP != standardOrt3 && OrtsnameNiederlassung != standardOrt1 && OrtsnameNiederlassung != standardOrt2 && OrtsnameNiederlassung != standardOrt3))
                    {
                        // This null ends the search at once, so neither the restriction key nor
                        // the FiBu default is used.
                        return null;
                    }
                }

                // This lookup reads BasisArtikel.ID. A non-empty place is reached without an
                // article only through OrtsnameMaster, so in that case the lookup is skipped.
                if (!string.IsNullOrEmpty(ortsname) && BasisArtikel != null)
                {
                    // Finds the key mapped to this article whose place has the chosen name and
                    // whose SKR number matches the FiBu parameters. Single quotes in the name are
                    // doubled for the SQL literal.
                    string query = $"SELECT DISTINCT qaz.QStID " +
                        $" FROM qstartikelzuordnung qaz" +
                        $" JOIN steuerschluessel ss ON " +
                        $" qaz.QStID = ss.SteuerschluesselID " +
                        $" WHERE qaz.BasisArtikelID = {BasisArtikel.ID}" +
                        $" AND ss.OrtID IN (SELECT OrtID FROM ort WHERE aOrt = '{ortsname.Replace("'", "''")}') " +
                        $" AND ss.SKRNummer ={fibuParameter.SKR.ID}";
                    // Only the first value is used if several keys match.
                    object id = dbConn.getScalar(query);
                    if (id != null)
                    {
                        // The key is built from the ID with the current user and returned without
                        // the master-place comparison that the restriction key gets below.
                        schlüssel = new Steuerschlüssel(user, (int)id);
                        return schlüssel;
                    }
                    else
                    {
                        // The message only informs the user. The search then goes on with the
                        // restriction key and the FiBu default.
                        MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Dem Artikel ist kein QuellensteuerschlüsselGwSt für den Ort {0} zugeordnet. Es wird in der Restriktion oder in der FiBu-Einrichtung nach dem passenden Quellensteuerschlüssel gesucht.", ortsname), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (BasisArtikel != null)
                {
                    // Shown when an article exists but no place could be chosen, before falling
                    // back to the restriction key.
                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Im Belegkopf, in der Belegposition oder in der Niederlassung des Bearbeiters fehlt die Ortsbezeichnung. Es wird in der Restriktion oder in der FiBu-Einrichtung nach dem passenden Quellensteuerschlüssel GwSt gesucht."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            // Hier wird nun geschaut, ob ein QSt beim Produkt hinterlegt ist. 
            // Wenn ja, dann wird dase verwendet, wenn nein wird das verwendet, was bei der 
            // Restriktion hinterlegt ist
            if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerGewinn.ID)
            {
                // Article keys are tried only for the profit-tax type, and only if the article
                // gave at least one.
                if (QStGewinnNatPerson != null || QStGewinnJurPerson != null)
                {
                    // A sale compares the customer's taxpayer type, which is the partner's. A
                    // purchase compares the client's taxpayer type.
                    if (Verkauf)
                    {
                        if (zahlerkunde.ID == SteuerzahlerTyp.NatürlichePerson.ID && QStGewinnNatPerson != null)
                            schlüssel = QStGewinnNatPerson;
                        else if (zahlerkunde.ID == SteuerzahlerTyp.JuristischePerson.ID && QStGewinnJurPerson != null)
                            schlüssel = QStGewinnJurPerson;
                        if (schlüssel != null)
                            return schlüssel;
                    }
                    else
                    {
                        // Lieferant = BeleglieferantSteuerzahlerTyp (MandantSteuerzahlerTyp)
                        if (mandant.SteuerzahlerTyp.ID == SteuerzahlerTyp.NatürlichePerson.ID && QStGewinnNatPerson != null)
                            schlüssel = QStGewinnNatPerson;
                        else if (mandant.SteuerzahlerTyp.ID == SteuerzahlerTyp.JuristischePerson.ID && QStGewinnJurPerson != null)
                            schlüssel = QStGewinnJurPerson;
                        // If the article has no key for the matching person type, the search goes
                        // on with the restriction key.
                        if (schlüssel != null)
                            return schlüssel;
                    }
                }
            }
            // A restriction key is used whenever its ID is valid. From here on no FiBu default is
            // tried, even when the key is dropped below.
            if (qstschlID.IsValidID())
            {
                schlüssel = new Steuerschlüssel(user, qstschlID);
                // For trade tax with a master place, a key whose place name differs is dropped, so
                // the method returns null. Example: master place A and key place B give null.
                if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerGwSt.ID && !string.IsNullOrEmpty(OrtsnameMaster) && (OrtsnameMaster != schlüssel.Ortsbezeichnung))
                {
                    schlüssel = null;
                }
                return schlüssel;
            }

            // The FiBu defaults are reached only when the restriction row has no usable key ID.
            // Each supported type has its own default.
            if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerGewinn.ID)
            {
                schlüssel = fibuParameter.QStschlüsselGewinn;
            }
            else if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerMwSt.ID)
            {
                schlüssel = fibuParameter.QStschlüsselMwSt;
            }
            else if (SchlüsselArt.ID == SchlüsselArt.QuellensteuerGwSt.ID)
            {
                // The trade-tax default is used only without a master place or when its place name
                // equals the master place. Otherwise the result stays null.
                if (string.IsNullOrEmpty(OrtsnameMaster) || (OrtsnameMaster == fibuParameter.QStschlüsselGwSt.Ortsbezeichnung))
                {
                    schlüssel = fibuParameter.QStschlüsselGwSt;
                }
            }
            // Any key type other than the three withholding types reaches this point with null.
            return schlüssel;
        }

        #endregion
    }
}
