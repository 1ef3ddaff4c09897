using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FibuparameterTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>FiBuParameterID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FiBuParameterID;
        /// <summary>
        /// References the column named <strong><em>bKSTRechnung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bKSTRechnung;
        /// <summary>
        /// References the column named <strong><em>bKTRRechnung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bKTRRechnung;
        /// <summary>
        /// References the column named <strong><em>eDatevSchnittstelle</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eDatevSchnittstelle;
        /// <summary>
        /// References the column named <strong><em>eMaske</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eMaske;
        /// <summary>
        /// References the column named <strong><em>eAufteilung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eAufteilung;
        /// <summary>
        /// References the column named <strong><em>Nachkomma</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Nachkomma;
        /// <summary>
        /// References the column named <strong><em>eUSTVoranmeldung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eUSTVoranmeldung;
        /// <summary>
        /// References the column named <strong><em>eSKR</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eSKR;
        /// <summary>
        /// References the column named <strong><em>KontoErloese</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoErloese;
        /// <summary>
        /// References the column named <strong><em>KontoForderungen</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoForderungen;
        /// <summary>
        /// References the column named <strong><em>KontoHauptkasse</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoHauptkasse;
        /// <summary>
        /// References the column named <strong><em>KontoKasse</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoKasse;
        /// <summary>
        /// References the column named <strong><em>KontoKosten</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoKosten;
        /// <summary>
        /// References the column named <strong><em>KontoKuSkonti</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoKuSkonti;
        /// <summary>
        /// References the column named <strong><em>KontoKuSkontiService</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoKuSkontiService;
        /// <summary>
        /// References the column named <strong><em>KontoLiSkonti</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoLiSkonti;
        /// <summary>
        /// References the column named <strong><em>KontoMwSt</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoMwSt;
        /// <summary>
        /// References the column named <strong><em>KontoMwStService</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoMwStService;
        /// <summary>
        /// References the column named <strong><em>KontoPosten</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoPosten;
        /// <summary>
        /// References the column named <strong><em>KontoVerbindlichkeiten</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoVerbindlichkeiten;
        /// <summary>
        /// References the column named <strong><em>KontoVorsteuer</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoVorsteuer;
        /// <summary>
        /// References the column named <strong><em>KontoVorsteuerService</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoVorsteuerService;
        /// <summary>
        /// References the column named <strong><em>KontoSaldenvortragKu</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoSaldenvortragKu;
        /// <summary>
        /// References the column named <strong><em>KontoSaldenvortragLi</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoSaldenvortragLi;
        /// <summary>
        /// References the column named <strong><em>KontoSaldenvortragSK</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoSaldenvortragSK;
        /// <summary>
        /// References the column named <strong><em>KontoErtraegeKursdiff</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoErtraegeKursdiff;
        /// <summary>
        /// References the column named <strong><em>KontoAufwendungenKursdiff</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoAufwendungenKursdiff;
        /// <summary>
        /// References the column named <strong><em>dateFristSetzung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn dateFristSetzung;
        /// <summary>
        /// References the column named <strong><em>fpMinBetrag</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn fpMinBetrag;
        /// <summary>
        /// References the column named <strong><em>MaxMahnStufe</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn MaxMahnStufe;
        /// <summary>
        /// References the column named <strong><em>ZinsenMahnStufe</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn ZinsenMahnStufe;
        /// <summary>
        /// References the column named <strong><em>MahnRhythmus</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn MahnRhythmus;
        /// <summary>
        /// References the column named <strong><em>Zahlungsfrist</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Zahlungsfrist;
        /// <summary>
        /// References the column named <strong><em>bSollbesteuerung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bSollbesteuerung;
        /// <summary>
        /// References the column named <strong><em>eBuchungPeriodik</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eBuchungPeriodik;
        /// <summary>
        /// References the column named <strong><em>bBelegeEinzeln</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bBelegeEinzeln;
        /// <summary>
        /// References the column named <strong><em>StSchlVerkaufID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn StSchlVerkaufID;
        /// <summary>
        /// References the column named <strong><em>StSchlEinkaufID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn StSchlEinkaufID;
        /// <summary>
        /// References the column named <strong><em>GeschaeftsJahrID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn GeschaeftsJahrID;
        /// <summary>
        /// References the column named <strong><em>eKennzeichen</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eKennzeichen;
        /// <summary>
        /// References the column named <strong><em>VersionHash</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn VersionHash;
        /// <summary>
        /// References the column named <strong><em>bNullBelegeVerbuchen</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bNullBelegeVerbuchen;
        /// <summary>
        /// References the column named <strong><em>eKontonummern</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eKontonummern;
        /// <summary>
        /// References the column named <strong><em>bEingerichtet</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bEingerichtet;
        /// <summary>
        /// References the column named <strong><em>KreditlimitJahre</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KreditlimitJahre;
        /// <summary>
        /// References the column named <strong><em>dateStartFiBu</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn dateStartFiBu;
        /// <summary>
        /// References the column named <strong><em>ZMOption</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn ZMOption;
        /// <summary>
        /// References the column named <strong><em>KontoQStGwStVerkauf</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoQStGwStVerkauf;
        /// <summary>
        /// References the column named <strong><em>KontoQStGewinnVerkauf</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoQStGewinnVerkauf;
        /// <summary>
        /// References the column named <strong><em>KontoQStGewinnEinkauf</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoQStGewinnEinkauf;
        /// <summary>
        /// References the column named <strong><em>KontoQStMwStVerkauf</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoQStMwStVerkauf;
        /// <summary>
        /// References the column named <strong><em>KontoQStMwStEinkauf</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoQStMwStEinkauf;
        /// <summary>
        /// References the column named <strong><em>KontoQStGwStEinkauf</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoQStGwStEinkauf;
        /// <summary>
        /// References the column named <strong><em>QStSchlMwStID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn QStSchlMwStID;
        /// <summary>
        /// References the column named <strong><em>QStSchlGewinnID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn QStSchlGewinnID;
        /// <summary>
        /// References the column named <strong><em>QStSchlGwStID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn QStSchlGwStID;
        /// <summary>
        /// References the column named <strong><em>ePeriodenintervallQSt</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn ePeriodenintervallQSt;
        /// <summary>
        /// References the column named <strong><em>KontoTransitKasse</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoTransitKasse;
        /// <summary>
        /// References the column named <strong><em>KontoPostenKasse</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoPostenKasse;
        /// <summary>
        /// References the column named <strong><em>bVorsteuervortrag</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bVorsteuervortrag;
        /// <summary>
        /// References the column named <strong><em>fpVorsteuervortragBetrag</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn fpVorsteuervortragBetrag;

        /// <summary>
        /// Maps the fibuparameter table under the given alias. The database column names are passed
        /// as literal strings, so renaming a C# field leaves the SQL unchanged, but editing a
        /// string changes which column is read or written.
        /// </summary>
        public FibuparameterTable(string alias) : base(@"fibuparameter", alias)
        {
            // The key column must be created before it is assigned to primaryKey. Assigning the
            // field any earlier would store null, because readonly fields are still unset at that
            // point.
            FiBuParameterID = new TableColumn(this, @"FiBuParameterID");
            primaryKey = FiBuParameterID;
            // autoInc is set together with the key. Tables below whose key comes from another
            // table (UserID, fertigungsauftragid, FAPID) leave it unset.
            autoInc = true;
            // The remaining columns carry no key role. Their order here only needs to match
            // nothing else in this class, because each field is bound by name.
            bKSTRechnung = new TableColumn(this, @"bKSTRechnung");
            bKTRRechnung = new TableColumn(this, @"bKTRRechnung");
            eDatevSchnittstelle = new TableColumn(this, @"eDatevSchnittstelle");
            eMaske = new TableColumn(this, @"eMaske");
            eAufteilung = new TableColumn(this, @"eAufteilung");
            Nachkomma = new TableColumn(this, @"Nachkomma");
            eUSTVoranmeldung = new TableColumn(this, @"eUSTVoranmeldung");
            eSKR = new TableColumn(this, @"eSKR");
            KontoErloese = new TableColumn(this, @"KontoErloese");
            KontoForderungen = new TableColumn(this, @"KontoForderungen");
            KontoHauptkasse = new TableColumn(this, @"KontoHauptkasse");
            KontoKasse = new TableColumn(this, @"KontoKasse");
            KontoKosten = new TableColumn(this, @"KontoKosten");
            KontoKuSkonti = new TableColumn(this, @"KontoKuSkonti");
            KontoKuSkontiService = new TableColumn(this, @"KontoKuSkontiService");
            KontoLiSkonti = new TableColumn(this, @"KontoLiSkonti");
            KontoMwSt = new TableColumn(this, @"KontoMwSt");
            KontoMwStService = new TableColumn(this, @"KontoMwStService");
            KontoPosten = new TableColumn(this, @"KontoPosten");
            KontoVerbindlichkeiten = new TableColumn(this, @"KontoVerbindlichkeiten");
            KontoVorsteuer = new TableColumn(this, @"KontoVorsteuer");
            KontoVorsteuerService = new TableColumn(this, @"KontoVorsteuerService");
            KontoSaldenvortragKu = new TableColumn(this, @"KontoSaldenvortragKu");
            KontoSaldenvortragLi = new TableColumn(this, @"KontoSaldenvortragLi");
            KontoSaldenvortragSK = new TableColumn(this, @"KontoSaldenvortragSK");
            KontoErtraegeKursdiff = new TableColumn(this, @"KontoErtraegeKursdiff");
            KontoAufwendungenKursdiff = new TableColumn(this, @"KontoAufwendungenKursdiff");
            dateFristSetzung = new TableColumn(this, @"dateFristSetzung");
            fpMinBetrag = new TableColumn(this, @"fpMinBetrag");
            MaxMahnStufe = new TableColumn(this, @"MaxMahnStufe");
            ZinsenMahnStufe = new TableColumn(this, @"ZinsenMahnStufe");
            MahnRhythmus = new TableColumn(this, @"MahnRhythmus");
            Zahlungsfrist = new TableColumn(this, @"Zahlungsfrist");
            bSollbesteuerung = new TableColumn(this, @"bSollbesteuerung");
            eBuchungPeriodik = new TableColumn(this, @"eBuchungPeriodik");
            bBelegeEinzeln = new TableColumn(this, @"bBelegeEinzeln");
            StSchlVerkaufID = new TableColumn(this, @"StSchlVerkaufID");
            StSchlEinkaufID = new TableColumn(this, @"StSchlEinkaufID");
            GeschaeftsJahrID = new TableColumn(this, @"GeschaeftsJahrID");
            eKennzeichen = new TableColumn(this, @"eKennzeichen");
            // VersionHash also appears in the finanzaemter and flsplantafel maps under the same
            // column name.
            VersionHash = new TableColumn(this, @"VersionHash");
            bNullBelegeVerbuchen = new TableColumn(this, @"bNullBelegeVerbuchen");
            eKontonummern = new TableColumn(this, @"eKontonummern");
            bEingerichtet = new TableColumn(this, @"bEingerichtet");
            KreditlimitJahre = new TableColumn(this, @"KreditlimitJahre");
            dateStartFiBu = new TableColumn(this, @"dateStartFiBu");
            ZMOption = new TableColumn(this, @"ZMOption");
            KontoQStGwStVerkauf = new TableColumn(this, @"KontoQStGwStVerkauf");
            KontoQStGewinnVerkauf = new TableColumn(this, @"KontoQStGewinnVerkauf");
            KontoQStGewinnEinkauf = new TableColumn(this, @"KontoQStGewinnEinkauf");
            KontoQStMwStVerkauf = new TableColumn(this, @"KontoQStMwStVerkauf");
            KontoQStMwStEinkauf = new TableColumn(this, @"KontoQStMwStEinkauf");
            KontoQStGwStEinkauf = new TableColumn(this, @"KontoQStGwStEinkauf");
            QStSchlMwStID = new TableColumn(this, @"QStSchlMwStID");
            QStSchlGewinnID = new TableColumn(this, @"QStSchlGewinnID");
            QStSchlGwStID = new TableColumn(this, @"QStSchlGwStID");
            ePeriodenintervallQSt = new TableColumn(this, @"ePeriodenintervallQSt");
            KontoTransitKasse = new TableColumn(this, @"KontoTransitKasse");
            KontoPostenKasse = new TableColumn(this, @"KontoPostenKasse");
            bVorsteuervortrag = new TableColumn(this, @"bVorsteuervortrag");
            // Every readonly field must be assigned in this constructor. A field declared above
            // but not set here stays null for the whole lifetime of the object.
            fpVorsteuervortragBetrag = new TableColumn(this, @"fpVorsteuervortragBetrag");
        }
    }
}
