using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using DatabaseLibrary;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Kundenkatalog;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Allgemein;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WaWi.Stückliste;
using WaWi.Artikel.Artikelstamm;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using ProjektModul;
using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using System.Runtime.CompilerServices;

namespace WaWi.Belege.Base
{
    /// <summary>
    ///     Super Position
    /// </summary>
    /// <remarks>
    ///     Mit einem SuperPosition-Objekt <see cref="SuperPosition" /> kann man bei Erzeugung
    ///     eines neuen FolgeBeleges, für ArtikelPositionen eines Vorgängerbeleges statt einzelner - mit
    ///     deren Aufträge - gemeinsame Aufträge in der FolgeArtikelposition erzeugen.
    ///     So kann man ArtikelPositionen, die möglicherwweise über unterschiedliche EInzelPreise & -/oder Lagerführungs-
    ///     und/oder Serial- & Chargen-Nr. Behandlungs-Verfahren - bei einer Artikelnummer oder auch bei Unterschiedlichen
    ///     Artikelnummern verfügen - auf Basis von identischen Artikelnummern, identischen Einzelpreisen, Lieferanten der
    ///     Vorgängerpositionen -/oder Auftragsbezogenen und als gleichartig anzusehenden Leistungen bzw. auch Serien- und
    ///     Chargen-Nummern  - zu einer einzelnen FolgeArtikelPosition zusammenfassen.
    /// </remarks>
    public class SuperPosition : FolgeArtikelPosition, IDisposable
    {
        #region statische Felder

        /// <summary>
        /// Objekt zum Sperren (<see cref="lock"/>) des Zugriffs auf die <see cref="counter"/>-Variable.
        /// </summary>
        private static readonly object locker;

        /// <summary>
        /// Enthält den letzten Wert der nächsten ID um <see cref="counter"/>.
        /// </summary>
        private static int counter;

        /// <summary>
        /// Statische Eigenschaftsinformationen von <see cref="FolgeArtikelPosition"/>.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> dictPropInfos;
        #endregion statische Felder

        #region private Felder

        /// <summary>
        /// ID diese Instanz. Die ID kann also nur durch den Konstruktor gesetzt werden (<see cref="Init"/>).
        /// </summary>
        private int id;

        private bool markiert;

        private IBeleg beleg_;

        private FolgeArtikelPosition position_;

        /// <summary>
        /// Cachet die Int32-Werte, des entsprechenden Eigenschaftsnamens als Key.
        /// </summary>
        private ZDictionary<string, int?> dictPropValuesInt32;

        /// <summary>
        /// Cachet die Object-Werte, des entsprechenden Eigenschaftsnamens als Key.
        /// </summary>
        private ZDictionary<string, object> dictPropValuesObject;

        /// <summary>
        /// Cachet die Decimal-Werte, des entsprechenden Eigenschaftsnamens als Key.
        /// </summary>
        private ZDictionary<string, decimal> dictPropValuesDecimal;

        #endregion private Felder

        #region readonly Felder

        /// <summary>
        /// Dictionary, dessen Value ein <see cref="FolgeArtikelPosition"/>-Objekt ist, welches von dieser
        /// Instanz repräsentiert wird. Der Key ist die ID dieser <see cref="FolgeArtikelPosition"/>.
        /// </summary>
        private readonly ZDictionary<int, FolgeArtikelPosition> positionen;
        #endregion readonly Felder

        #region nur statische Methoden

        /// <summary>
        /// Initialisiert die halbstatischen Felder. Nur einmalig beim ersten Konstruktoraufruf.
        /// </summary>
        static SuperPosition()
        {
            locker = new object();
            counter = 0;

            dictPropInfos = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] info = typeof(FolgeArtikelPosition).GetProperties( );

            foreach( PropertyInfo pi in info )
            {
                dictPropInfos.Add(pi.Name, pi);
            }
        }
        #endregion nur statische Methoden

        /// <summary>
        /// Konstruktor zum Erstellen einer <see cref="SuperPosition"/> Instanz.
        /// </summary>
        /// <param name="Fap">1. erste <see cref="FolgeArtikelPosition"/> die in dem Dictionary hinzugefügt wird.</param>
        public SuperPosition( FolgeArtikelPosition Fap )
        {
            Init( );

            positionen = new ZDictionary<int, FolgeArtikelPosition>( );
            positionen.Add(Fap.ID, Fap);

            Fap.GehörtZuSuperPosition = this;
            Fap.SuperPosTag = SuperPosTagEnum.SuperPos;
        }

        /// <summary>
        /// Konstruktor zum Erstellen einer <see cref="SuperPosition"/>-Instanz.
        /// </summary>
        /// <param name="Liste">Eine Auflistung von FolgeArtikelpositionen.</param>
        public SuperPosition( IEnumerable<FolgeArtikelPosition> Liste )
        {
            Init( );

            positionen = new ZDictionary<int, FolgeArtikelPosition>( );

            foreach( FolgeArtikelPosition Fap in Liste )
            {
                positionen.Add(Fap.ID, Fap);
                Fap.GehörtZuSuperPosition = this;
                Fap.SuperPosTag = SuperPosTagEnum.SuperPos;
            }
        }

        public override ArtikelDruckAnsicht ArtikelDruckAnsicht
        {
            get { return First?.ArtikelDruckAnsicht ?? ArtikelDruckAnsicht.Keine; }
        }

        public override AlternativPosition AlternativPosition
        {
            get { return First?.AlternativPosition ?? AlternativPosition.Normal; }
        }

        public override IArtikelPosition VorgängerPosition
        {
            get { return First?.VorgängerPosition; }
        }

        public override PositionsTyp PositionsTyp
        {
            get { return First?.PositionsTyp ?? PositionsTyp.SuperPos; }
        }

        public override IBeleg Beleg
        {
            // The document is cached on first access and only cleared by ResetAllValues. With no
            // items it stays null, and it is looked up again on the next call.
            get { return beleg_ ?? (beleg_ = First?.Beleg); }
        }

        public override SerienNrVerw SerienNrVerw
        {
            get { return First?.SerienNrVerw ?? SerienNrVerw.Keine; }
        }

        public override SerienNrVerw SerienNrVerwOhneArtikelLaden
        {
            get { return First?.SerienNrVerwOhneArtikelLaden ?? SerienNrVerw.Keine; }
            set { if( First != null ) First.SerienNrVerwOhneArtikelLaden = value; }
        }

        public override ChargenNrVerw ChargenNrVerw
        {
            get { return First?.ChargenNrVerw ?? ChargenNrVerw.Keine; }
        }

        public override ChargenNrVerw ChargenNrVerwOhneArtikelLaden
        {
            get { return First?.ChargenNrVerwOhneArtikelLaden ?? ChargenNrVerw.Keine; }
        }

        public override ZeichnungsNrVerw ZeichnungsNrVerw

        {
            get { return First?.ZeichnungsNrVerw ?? ZeichnungsNrVerw.Keine; }
        }

        public override SerialBehandlung SerialBehandlung
        {
            get { return First?.SerialBehandlung ?? SerialBehandlung.Keine; }
        }

        public override ChargenBehandlung ChargenBehandlung
        {
            get { return First?.ChargenBehandlung ?? ChargenBehandlung.Keine; }
        }

        public override ZeichnungsnummerBehandlung ZeichnungsnummerBehandlung
        {
            get { return First?.ZeichnungsnummerBehandlung ?? ZeichnungsnummerBehandlung.Keine; }
        }

        public override DatabaseLibrary.Base.IDatensatz LagerführungsDatensatz
        {
            get { return First?.LagerführungsDatensatz; }
        }

        public override WaWi.Artikel.Artikelstamm.Artikel Artikel
        {
            get { return First?.Artikel; }
        }

        public override BasisArtikel BasisArtikel
        {
            get { return First?.BasisArtikel; }
        }

        public override VDAverwendungsschlüssel VDAverwSchl
        {
            get { return First?.VDAverwSchl ?? VDAverwendungsschlüssel.Serie; }
        }

        public override WaWiEinheit WaWiEinheit
        {
            get { return First?.WaWiEinheit ?? WaWiEinheit.StandardEinheit; }
        }

        public override ReadOnlyCollection<Lagerplanung> Lagerplanungen
        {
            get { return First?.Lagerplanungen; }
        }

        public override PositionsTyp Positionstyp
        {
            get { return First?.Positionstyp ?? PositionsTyp.SuperPos; }
        }

        public override BasisArtikelPosition BestellungsPosition
        {
            get { return First?.BestellungsPosition; }
        }

        public override ZephirReadOnlyCollection EinzelObjekte
        {
            get { return First?.EinzelObjekte; }
        }

        public override IKontoInterface FiBuKonto
        {
            get { return First?.FiBuKonto; }
        }

        public override IKontoInterface Sammelkonto
        {
            get { return First?.Sammelkonto; }
        }

        public override IKontoInterface SammelkontoEK
        {
            get { return First?.SammelkontoEK; }
        }

        public override IKontoInterface SammelkontoVK
        {
            get { return First?.SammelkontoVK; }
        }

        public override ExportType StücklistenImportType
        {
            get { return First?.StücklistenImportType ?? ExportType.Standard; }
        }

        public override Vertreter Vertreter1
        {
            get { return First?.Vertreter1; }
        }

        public override Vertreter Vertreter2
        {
            get { return First?.Vertreter2; }
        }

        public override WaWi.Stückliste.Stückliste Stückliste
        {
            get { return First?.Stückliste; }
        }

        public override Kundenkatalog Kundenartikel
        {
            get { return First?.Kundenartikel; }
        }

        public override Lieferantenkatalog Lieferantenartikel
        {
            get { return First?.Lieferantenartikel; }
        }

        public override WertEinheit Gewicht
        {
            get { return First?.Gewicht; }
        }

        public override LagerPlatz Ausgangslager
        {
            get { return First?.Ausgangslager; }
        }

        public override LagerPlatz ZielLager
        {
            get { return First?.ZielLager; }
        }

        public override ZephirDate bestFälligkeitsDatum
        {
            get { return First?.bestFälligkeitsDatum; }
        }

        public override ZephirDate FälligkeitsDatum
        {
            get { return First?.FälligkeitsDatum; }
        }

        public override ZephirDate FälligkeitsDatum2
        {
            get { return First?.FälligkeitsDatum2; }
        }

        public override ZephirDate MappedLieferfrist
        {
            get { return First?.MappedLieferfrist; }
        }

        public override Lieferanschrift Lieferanschrift
        {
            get { return First?.Lieferanschrift; }
        }

        public override WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner
        {
            get { return First?.ZugeordneterGeschäftspartner; }
        }

        public override ProjektModul.Projekt Projekt
        {
            get { return First?.Projekt; }
        }

        public override Kostenstelle Kostenstelle
        {
            get { return First?.Kostenstelle; }
        }

        public override Kostenstelle Kostenträger
        {
            get { return First?.Kostenträger; }
        }

        public override Steuerschlüssel QStSchlüsselGewinn
        {
            get { return First?.QStSchlüsselGewinn; }
        }

        public override Steuerschlüssel QStSchlüsselGwSt
        {
            get { return First?.QStSchlüsselGwSt; }
        }

        public override Steuerschlüssel QStSchlüsselMwSt
        {
            get { return First?.QStSchlüsselMwSt; }
        }

        public override Steuerschlüssel Steuerschlüssel
        {
            get { return First?.Steuerschlüssel; }
        }

        public override bool BelegGeladen
        {
            get { return First_B( ); ; }
        }

        public override bool Bestandsführung
        {
            get { return First_B( ); }
        }

        public override bool bEkVkEinheitenUnterschiedlich
        {
            get { return First_B( ); }
        }

        public override bool bFaktorLagerZuEk
        {
            get { return First_B( ); }
        }

        public override bool bLieferantenartikelMitBasisartikelVerkauf
        {
            get { return First_B( ); }
        }

        public override bool bVerkaufseinheitAusgewählt
        {
            get { return First_B( ); }
        }

        public override bool Direktlieferung
        {
            get { return First_B( ); }
        }

        public override bool Einkaufbedarfsliste
        {
            get { return First_B( ); }
        }

        public override bool EinkaufKonsignation
        {
            get { return First_B( ); }
        }

        public override bool EinlagerungErzeugen
        {
            get { return First_B( ); }
        }

        public override bool HatFolgeposition
        {
            get { return First_B( ); }
        }

        public override bool IstFix
        {
            get { return First_B( ); }
        }

        public override bool IstRetourePos
        {
            get { return First_B( ); }
        }

        public override bool KonditionsArtikel
        {
            get { return First_B( ); }
        }

        public override bool Lagerbebucht
        {
            get { return First_B( ); }
        }

        public override bool LebenslaufErzeugen
        {
            get { return First_B( ); }
        }

        public override bool Markiert
        {
            get { return markiert; }
            set { markiert = value; }
        }

        public override bool PositionReservieren
        {
            get { return First_B( ); }
        }

        public override bool PositionsCache
        {
            get { return First_B( ); }
        }

        public override bool Provisionierbar
        {
            get { return First_B( ); }
        }

        public override bool RohstoffpreisAbfragen
        {
            get { return First_B( ); }
        }

        public override bool RüstscheinErzeugen
        {
            get { return First_B( ); }
        }

        public override bool Skontierbar
        {
            get { return First_B( ); }
        }

        public override bool TeilabrufZulässig
        {
            get { return First?.TeilabrufZulässig ?? false; }
        }

        public override bool VerkaufKonsignation
        {
            get { return First_B( ); }
        }

        /// <summary>
        /// Gibt immer <see langword="false"/> zurück.
        /// </summary>
        public override bool WirdGelöscht
        {
            // A group is never reported as being deleted; Delete removes its items individually.
            get { return false; }
        }

        public override byte TeilsummenZugehörigkeit
        {
            get { return First == null ? (byte)0 : First.TeilsummenZugehörigkeit; }
        }

        /// <summary>
        /// Reading this property sums the items' Ab2ReMenge. Setting it only writes the decimal
        /// cache, so the items are not changed and the next read ignores the stored value.
        /// </summary>
        public override decimal Ab2ReMenge
        {
            get { return SumDecimal( ); }
            set { SetCachedDecimal(value); }
        }

        public override decimal AbgerufeneMenge
        {
            get { return SumDecimal( ); }
        }

        public override decimal AbschlagsMenge
        {
            get { return SumDecimal( ); }
        }

        public override decimal EinheitUmrechnungsFaktorZurAnzeige
        {
            get { return First_D( ); }
        }

        public override decimal EinheitUmrechnungsFaktorZurBerechnung
        {
            get { return First_D( ); }
        }

        public override decimal EinzelNettoEKP
        {
            get { return First_D( ); }
        }

        public override decimal EinzelPreis
        {
            get { return First_D( ); }
        }

        public override decimal EinzelPreisBrutto
        {
            get { return First_D( ); }
        }

        public override decimal EinzelPreisInEinkaufsEinheit
        {
            get { return First_D( ); }
        }

        public override decimal EinzelPreisInEinkaufsEinheitBrutto
        {
            get { return First_D( ); }
        }

        public override decimal EinzelPreisInEinkaufsEinheitNetto
        {
            get { return First_D( ); }
        }

        public override decimal EinzelPreisNetto
        {
            get { return First_D( ); }
        }

        public override decimal EinzelPreisNettoNachRabatt
        {
            get { return First_D( ); }
        }

        public override decimal EKP
        {
            get { return First_D( ); }
        }

        public override decimal FaktorEkZuLagerZurAnzeige
        {
            get { return First_D( ); }
        }

        public override decimal FaktorEkZuLagerZurBerechnung
        {
            get { return First_D( ); }
        }

        public override decimal GesamtPreis
        {
            get { return SumDecimal( ); }
        }

        public override decimal GesamtPreisBrutto
        {
            get { return SumDecimal( ); }
        }

        public override decimal GesamtPreisNetto
        {
            get { return SumDecimal( ); }
        }

        public override decimal InRechnung
        {
            get { return SumDecimal( ); }
        }

        public override decimal Lieferantenrabatt
        {
            get { return First_D( ); }
        }

        public override decimal Marge
        {
            get { return SumDecimal( ); }
        }

        public override decimal MaxMenge
        {
            get { return First_D( ); }
        }

        public override decimal Menge
        {
            get { return SumDecimal( ); }
        }

        public override decimal PosMengeImHB
        {
            get { return SumDecimal( ); }
        }

        public override decimal MengeProPreis
        {
            // MengeProPreis falls back to 1 when there are no items, so a division by it cannot be
            // a division by zero.
            get { return First_D(1); }
        }

        public override decimal QStGesamtBetrag
        {
            get { return First_D( ); }
        }

        public override decimal QStGewinnBetrag
        {
            // QStGewinnBetrag falls back to 0 when the group is empty.
            get { return First_D( ); }
        }

        public override decimal QStGwStBetrag
        {
            get { return First_D( ); }
        }

        public override decimal QStMwStBetrag
        {
            get { return First_D( ); }
        }

        public override decimal Rabatt
        {
            get { return First_D( ); }
        }

        public override decimal RabattAbsolutEinzelPreis
        {
            get { return First_D( ); }
        }

        public override decimal RabattAbsolutGesamtPreis
        {
            get { return First_D( ); }
        }

        public override decimal RetoureMenge
        {
            get { return SumDecimal( ); }
        }

        public override decimal Rohertrag
        {
            get { return SumDecimal( ); }
        }

        public override decimal RundungsMengeEkZuLagerRückgerechnet
        {
            get { return First_D( ); }
        }

        public override decimal Steuerbetrag
        {
            get { return SumDecimal( ); }
        }

        public override decimal LS2ABR2SRE_Rest
        {
            get
            {
                decimal res;

                // The rest is worked out from the group's summed values. Example: InRechnung 10
                // and Ab2ReMenge 4 give a rest of 6. It is 0 when neither LS2ABR nor ABR2SRE is
                // set.
                if(LS2ABR)
                {
                    res = InRechnung - Ab2ReMenge;
                }
                else
                {
                    if(ABR2SRE)
                    {
                        res = Menge - InRechnung;
                    }
                    else
                    {
                        res = 0;
                    }
                }

                return res;
            }
        }

        public override decimal TempÜberführungsMenge
        {
            get { return SumDecimal( ); ; }
            set
            {
                decimal reststück = value;

                foreach( FolgeArtikelPosition pos in positionen.GetValues( ) )
                {
                    // Each item is handed its own open rest (Menge - Ab2ReMenge), limited to what
                    // is still left of the value. A value of zero clears every item. Example: items
                    // with Menge 5 and 3, Ab2ReMenge 2 and 0, value 4 → the items get 3 and 1.
                    decimal menge = value == 0 ? 0 : pos.Menge - pos.Ab2ReMenge;
                    if((value > 0) && (menge > reststück))
                        menge = Math.Max(reststück, 0);
                    if((value < 0) && (menge < reststück))
                        menge = Math.Min(reststück, 0);
                    pos.TempÜberführungsMenge = menge;

                    // reststück counts down by the quantity handed to each item. The two checks
                    // below only decide whether to go on to the next item, and the loop visits
                    // every item either way.
                    reststück = reststück - menge;

                    if((value > 0) && (reststück < 0))
                        continue;

                    if((value < 0) && (reststück > 0))
                        continue;
                }
            }
        }

        public override decimal VKpreis
        {
            get { return First_D( ); }
        }

        public override decimal ZuÜberführendeSeriennummern
        {
            get { return First_D( ); }
        }

        public override int ArtikelID
        {
            get { return First_I( ); }
        }

        public override int BelegID
        {
            get { return First_I( ); }
        }

        public override int BelegPosition
        {
            // Reading returns the first item's position, and writing sets the same position on
            // every item so the group keeps one place in the document.
            get { return First_I( ); }
            set
            {
                foreach( FolgeArtikelPosition pos in positionen.Values )
                {
                    pos.BelegPosition = value;
                }
            }
        }

        public override int BestellungsPositionID
        {
            get { return First_I( ); }
        }

        public override int DirektlieferungsAuftragsPositionID
        {
            get { return First_I( ); }
        }

        public override int FolgeverarbeitungsParentID
        {
            get { return First_I( ); }
        }

        public override int FremdleistungFlag
        {
            get { return First_I( ); }
        }

        /// <summary>
        /// This returns the group's own negative ID, not an item's ID, so callers can tell a group
        /// apart from its items.
        /// </summary>
        public override int ID
        {
            get { return id; }
        }

        public override int KundenArtikelstammID
        {
            get { return First_I( ); }
        }

        public override int LieferantenartikelID
        {
            get { return First_I( ); ; }
        }

        public override int OrtID
        {
            get { return First_I( ); }
        }

        public override int StücklistenImportObjekte
        {
            get { return First_I( ); }
        }

        public override int VertreterAnteil2
        {
            get { return First_I( ); }
        }

        public override int VorgängerBelegID
        {
            get { return First_I( ); }
        }

        public override int VorgängerPositionID
        {
            get { return First_I( ); }
        }

        public override string Artikelbezeichnung2Sprachvariante
        {
            get { return First_S( ); }
        }

        public override string ArtikelbezeichnungSprachvariante
        {
            get { return First_S( ); }
        }

        public override string ArtikelNummer
        {
            get { return First_S( ); }
        }

        public override string ArtikelNummer2
        {
            get { return First_S( ); }
        }

        public override string BelegPositionsNummer
        {
            get { return First_S( ); }
        }

        public override string BelegPositionsNummerAlternativ
        {
            get { return First_S( ); }
        }

        public override string BelegPositionsNummerAngezeigt
        {
            get { return First_S( ); }
        }

        public override string Bestellnummer
        {
            get { return First_S( ); }
        }

        public override string Bezeichnung1
        {
            get { return First_S( ); }
        }

        public override string Bezeichnung2
        {
            get { return First_S( ); }
        }

        public override string EinheitBezeichnung
        {
            get { return First_S( ); }
        }

        public override string FLNotiz
        {
            get { return First_S( ); }
        }

        public override string Kundenartikelnummer
        {
            get { return First_S( ); }
        }

        public override string KundenPositionsNummer
        {
            get { return First_S( ); }
        }

        public override string KurzText
        {
            get { return First_S( ); }
        }

        public override string LagerKunde
        {
            get { return First_S( ); }
        }

        public override string LangText
        {
            get { return First_S( ); }
        }

        public override string Notizen
        {
            get { return First_S( ); }
        }

        public override string QuellBelegIdOhneQuellbeleg
        {
            get { return First_S( ); }
        }

        public override string OrtName
        {
            get { return First_S( ); }
        }

        public override string Version
        {
            get { return First_S( ); }
        }

        public override string ZeichenKunde
        {
            get { return First_S( ); }
        }

        public override string Zeichnungsnummer
        {
            get { return First_S( ); }
        }

        public override int VerknuepftePositionID
        {
            get { return First_I( ); }
        }

        public override IArtikelPosition VerknuepftePosition
        {
            get { return First?.VerknuepftePosition; }
        }

        /// <summary>
        /// Initialisiert diese Instanz.
        /// </summary>
        private void Init( )
        {
            lock( locker )
            {
                // IDs count down below zero (-1, -2, …), so a combined line never shares an ID
                // with a stored item, whose IDs are presumably positive; the lock keeps two
                // threads from drawing the same value.
                id = --counter;
            }
            dictPropValuesInt32 = new ZDictionary<string, int?>( );
            dictPropValuesObject = new ZDictionary<string, object>( );
            dictPropValuesDecimal = new ZDictionary<string, decimal>( );
        }

        /// <summary>
        /// Gibt an ob dieses Objekt sich auflösen lässt.
        /// </summary>
        public bool Auflösen
        {
            // True for zero or one item, meaning the group no longer combines anything.
            get { return positionen.Count < 2; }
        }

        /// <summary>
        /// Fügt dieser Instanz ein FolgeArtikelPosition-Objekt hinzu.
        /// </summary>
        /// <param name="Fap">Ein <see cref="FolgeArtikelPosition"/>-Objekt.</param>
        /// <returns>Gibt <see langword="true"/> zurück wenn der Wert im Dictionary aufgenommen wird, ansonsten
        /// <see langword="false"/>.</returns>
        public bool Add( FolgeArtikelPosition Fap )
        {
            // A group can never contain another group, and an ID that is already present is
            // rejected, so every item appears only once.
            if( Fap == null || Fap is SuperPosition || positionen.ContainsKey(Fap.ID) )
                return false;

            // The items' back reference is set before the caches are cleared. Unlike the
            // constructors, this leaves SuperPosTag as it was.
            Fap.GehörtZuSuperPosition = this;
            positionen.Add(Fap.ID, Fap);

            ResetAllValues( );

            return true;
        }

        /// <summary>
        /// Fügt dieser Instanz ein Liste vom FolgeArtikelPosition-Liste hinzu.
        /// </summary>
        /// <param name="Liste">Eine Liste von <see cref="FolgeArtikelPosition"/>-Objekten.</param>
        /// <returns>Gibt <see langword="true"/> zurück wenn mindestens ein Wert im Dictionary aufgenommen wird,
        /// ansonsten <see langword="false"/>.</returns>
        public bool Add( List<FolgeArtikelPosition> Liste )
        {
            bool Added = false;

            if( Liste == null || Liste.Count <= 0 )
                return Added;

            foreach( FolgeArtikelPosition pos in Liste )
            {
                // pos.ID is read here before the null check below, so a null entry in the list
                // throws a NullReferenceException instead of being skipped.
                if( positionen.ContainsKey(pos.ID) )
                    continue;
                if( pos == null || pos is SuperPosition || positionen.ContainsKey(pos.ID) )
                    continue;
                // Items added through the list overload are tagged PartOfSuperPos, while items
                // passed to the constructors are tagged SuperPos.
                pos.SuperPosTag = SuperPosTagEnum.PartOfSuperPos;
                pos.GehörtZuSuperPosition = this;
                // This check cannot be reached, because the condition above already skips groups.
                if( pos is SuperPosition )
                    throw new ArgumentException( "SuperPos -> SuperPos" );

                positionen.Add(pos.ID, pos);
                Added = true;
            }

            // The caches are cleared even when nothing was added.
            ResetAllValues( );

            return Added;
        }

        /// <summary>
        /// Entfernt dieser Instanz ein FolgeArtikelPosition-Objekt.
        /// </summary>
        /// <param name="FapID">Die ID der <see cref="FolgeArtikelPosition"/>, das entfernt werden soll.</param>
        /// <returns>Gibt <see langword="true"/> zurück wenn der Wert im Dictionary entfernt wird, ansonsten
        /// <see langword="false"/>.</returns>
        public bool Remove( int FapID )
        {
            if( positionen.ContainsKey(FapID) )
            {
                // The caches are cleared before the item is taken out; because First reads the
                // dictionary again, no stale first item survives the removal.
                ResetAllValues( );

                FolgeArtikelPosition Fap = positionen[FapID];
                Fap.GehörtZuSuperPosition = null;
                Fap.SuperPosTag = SuperPosTagEnum.Standard;

                return positionen.Remove(FapID);
            }
            else
                return false;
        }

        /// <summary>
        /// Entfernt dieser Instanz ein FolgeArtikelPosition-Objekt.
        /// </summary>
        /// <param name="Fap">Ein <see cref="FolgeArtikelPosition"/>-Objekt.</param>
        /// <returns>Gibt <see langword="true"/> zurück wenn der Wert im Dictionary entfernt wird, ansonsten
        /// <see langword="false"/>.</returns>
        public bool Remove( FolgeArtikelPosition Fap )
        {
            if( Fap != null && positionen.ContainsKey(Fap.ID) )
            {
                ResetAllValues( );

                Fap.GehörtZuSuperPosition = null;
                Fap.SuperPosTag = SuperPosTagEnum.Standard;

                return positionen.Remove(Fap.ID);
            }
            else
                return false;
        }

        /// <summary>
        /// Löscht alle Verweißungen der <see cref="FolgeArtikelPosition"/>-Objekte in die <see cref="positionen"/>
        /// und löscht aus dem Inhalt der <see cref="positionen"/>.
        /// </summary>
        public void Recyler( )
        {
            ResetAllValues( );

            // The items' GehörtZuSuperPosition and SuperPosTag values are cleared before the
            // dictionary is emptied.
            foreach( FolgeArtikelPosition pos in positionen.Values )
            {
                pos.GehörtZuSuperPosition = null;
                pos.SuperPosTag = SuperPosTagEnum.Standard;
            }
            positionen.Clear( );
        }

        /// <summary>
        /// Gibt an, wie viele Werte im Dictionary sind.
        /// </summary>
        public int Count
        {
            get { return positionen.Count; }
        }

        /// <summary>
        /// Entfernt einen Wert aus der einem der Caches, anhand des Eigeschaftsnamens als Key aus dem Dictionary <see cref="dictPropValuesDecimal"/> oder
        /// <see cref="dictPropValuesObject"/> oder <see cref="dictPropValuesInt32"/>.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft, wessen Wert zuvor schon im Dictionary eingetragen wurde. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        public void ResetValue( [CallerMemberName] string PropName = "" )
        {
            // A name is removed from only the first cache that holds it; if the same name is in
            // more than one cache, the entries in the later caches remain.
            if( dictPropValuesDecimal.ContainsKey(PropName) )
            {
                dictPropValuesDecimal.Remove(PropName);
            }
            else
            if( dictPropValuesObject.ContainsKey(PropName) )
            {
                dictPropValuesObject.Remove(PropName);
            }
            else
            if( dictPropValuesInt32.ContainsKey(PropName) )
            {
                dictPropValuesInt32.Remove(PropName);
            }
        }

        /// <summary>
        /// Leert alle Caches.
        /// </summary>
        public void ResetAllValues( )
        {
            beleg_ = null;
            position_ = null;

            dictPropValuesInt32.Clear( );
            dictPropValuesObject.Clear( );
            dictPropValuesDecimal.Clear( );
        }

        /// <summary>
        /// Summiert den Wert der <see cref="FolgeArtikelPosition"/>-Objekte anhand der Eigeschaftsnamen, muss Datentyp
        /// <see cref="decimal"/> entsprechen und fügt diesen Wert im Cache/Dictionary <see cref="dictPropValuesDecimal"/> in den entsprechenden Eintrag ein.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt die Summe der <see cref="FolgeArtikelPosition"/>-Objektwerte zurück.</returns>
        private decimal SumDecimal( [CallerMemberName] string PropName = "" )
        {
            // With no items the sum below is 0, because Enumerable.Sum over an empty sequence
            // returns zero.
            dictPropValuesDecimal.TryGetValue(PropName, out decimal res);

            // The value read from the cache just above is always replaced by a fresh sum over all
            // items, so the decimal cache is written but never read here. The property name is the
            // caller's name and must exist on FolgeArtikelPosition with type decimal, otherwise
            // the dictionary lookup or the cast throws.
            res = positionen.Values.Sum(pos => (decimal)dictPropInfos[PropName].GetValue(pos));

            dictPropValuesDecimal.Add_Update(PropName, res);

            return res;
        }

        /// <summary>
        /// Wählt entweder das erste <see cref="FolgeArtikelPosition"/>- Objekt der Auflistung von <see cref="positionen"/> aus,
        /// wenn es vorhanden ist, und holt den eigeschaftswert anhand der Eigenschaftsnamen, muss Datentyp <see cref="bool"/> entsprechen.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt <see langword="true"/> oder <see langword="false"/> zurück, abhängig ob das erste <see cref="FolgeArtikelPosition"/>-Objekt
        /// gefunden wird und die entsprechenden Eigeschaft haben true.</returns>
        private bool First_B( [CallerMemberName] string PropName = "" )
        {
            FolgeArtikelPosition Fap = First;
            // An empty group yields false for every bool property read through this helper.
            return Fap != null && (bool)dictPropInfos[PropName].GetValue(Fap);
        }

        /// <summary>
        /// Wählt entweder das erste <see cref="FolgeArtikelPosition"/>- Objekt der Auflistung von <see cref="positionen"/> aus,
        /// wenn es vorhanden ist, und holt den eigeschaftswert anhand der Eigenschaftsnamen, muss Datentyp <see cref="string"/> entsprechen.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt einen String-Wert zurück, wenn das erste <see cref="FolgeArtikelPosition"/>-Objekt
        /// gefunden wird und entsprechenden Eigeschaftswert hat.</returns>
        private string First_S( [CallerMemberName] string PropName = "" )
        {
            FolgeArtikelPosition Fap = First;

            // An empty group yields an empty string; an item's own null value is passed through
            // unchanged.
            return Fap != null ? (string)dictPropInfos[PropName].GetValue(Fap) : "";
        }

        /// <summary>
        /// Wählt entweder das erste <see cref="FolgeArtikelPosition"/>- Objekt der Auflistung von <see cref="positionen"/> aus,
        /// wenn es vorhanden ist, und holt den eigeschaftswert anhand der Eigenschaftsnamen, muss Datentyp <see cref="decimal"/> entsprechen.
        /// </summary>
        /// <param name="Value">Wert wenn das Objekt hat oder nicht gefunden wird. (Optional: Keine standardmäßige Vorbelegung)</param>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt einen decimal-Wert zurück, wenn das erste <see cref="FolgeArtikelPosition"/>-Objekt
        /// gefunden wird, ansonsten die in <paramref name="Value"/> angegeben ist.</returns>
        private decimal First_D( decimal Value = 0, [CallerMemberName] string PropName = "" )
        {
            FolgeArtikelPosition Fap = First;

            return Fap != null ? (decimal)dictPropInfos[PropName].GetValue(Fap) : Value;
        }

        /// <summary>
        /// Wählt entweder das erste <see cref="FolgeArtikelPosition"/>- Objekt der Auflistung von <see cref="positionen"/> aus,
        /// wenn es vorhanden ist, und holt den eigeschaftswert anhand der Eigenschaftsnamen, muss Datentyp <see cref="int"/> entsprechen.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt eine int-Wert zurück, wenn das erste <see cref="FolgeArtikelPosition"/>-Objekt
        /// gefunden wird.</returns>
        private int First_I( [CallerMemberName] string PropName = "" )
        {
            FolgeArtikelPosition Fap = First;

            return Fap != null ? (int)dictPropInfos[PropName].GetValue(Fap) : 0;
        }

        /// <summary>
        /// Anfrage nach dem ersten <see cref="FolgeArtikelPosition"/>-Objekt aus der Auflistung von <see cref="positionen"/>.
        /// </summary>
        internal FolgeArtikelPosition First
        {
            get
            {
                // When an item is cached, this returns the current first value of the dictionary,
                // not the cached item. After ResetAllValues the next branch caches the first item
                // again.
                if( position_ != null )
                {
                    // positionen.Values.First() throws if the dictionary is empty, so position_
                    // must be cleared whenever the last item is removed; Remove, Recyler and
                    // Delete do this through ResetAllValues.
                    return positionen.Values.First( );
                }
                else
                if( positionen.Values.Count > 0 )
                {
                    if(position_ == null)
                    {
                        position_ = positionen.Values.First( );
                    }
                    return position_;
                }

                // An empty group yields null, which is why every forwarding property uses "?." and
                // a fallback value.
                return null;
            }
        }

        /// <summary>
        /// Setzt die Parameter für die Gebindepostion, die Informationen greift von den angegebenen <paramref name="GebindePosition"/> ab
        /// und von der <see cref="Gebindedefinition"/> ab.
        /// </summary>
        /// <param name="GebindePosition">Primäres <see cref="FolgeArtikelPosition"/>-Objekt für die Informationsabfrage an den Providen.</param>
        /// <param name="gebdef">Ein <see cref="Gebindedefinition"/>-Objekt für Informationsabfrage an den Providen.</param>
        public override void SetzeParameterFürGebindePosition( IArtikelPosition GebindePosition, Gebindedefinition gebdef )
        {
            First?.SetzeParameterFürGebindePosition(GebindePosition, gebdef);
        }

        public override int[] ConstraintFeAuftragBelegZuordnungIDs( )
        {
            return First?.ConstraintFeAuftragBelegZuordnungIDs( );
        }

        public override int ConstraintFremdleistungID( )
        {
            return First?.ConstraintFremdleistungID( ) ?? 0;
        }

        public override int ConstraintPreisanfrageFremdleistungID( )
        {
            return First?.ConstraintPreisanfrageFremdleistungID( ) ?? 0;
        }

        public override void Delete( bool Bestandzurücksetzen, bool DeletingBeleg, bool IgnorePPScontraints )
        {
            // The items are copied into an array first because an item's Delete may change this
            // group's dictionary while the loop runs.
            FolgeArtikelPosition [] folgeposarr = new FolgeArtikelPosition [positionen.Count];

            positionen.Values.CopyTo(folgeposarr, 0);

            for(int i = 0; i < folgeposarr.Length; i++)
            {
                folgeposarr [i].Delete(Bestandzurücksetzen, DeletingBeleg, IgnorePPScontraints);
            }

            // The cache is cleared after the dictionary is emptied, so First cannot hand back an
            // item that was deleted.
            positionen.Clear( );
            ResetAllValues( );
        }

        public void Dispose( )
        {
            base.Dispose( );
        }

        public override void GetVorgängerPositionID( out int HauptBelegPositionID, out int FolgeBelegPositionID )
        {
            // A group reports no predecessor; the item predecessors are available through
            // VorgängerPosition and VorgängerPositionID, which come from the first item.
            HauptBelegPositionID = 0;
            FolgeBelegPositionID = 0;
        }

        public override void Lagerplanung_buchen( bool Planung )
        {
        }

        public override void QuickSave( QuickSaveEnumPos [] Param, Token Token )
        {
            foreach( FolgeArtikelPosition folgepos in positionen.Values )
            {
                // Only items that were given a transfer quantity are saved, so the
                // TempÜberführungsMenge setter must run before QuickSave.
                if( folgepos.TempÜberführungsMenge != 0 )
                    folgepos.QuickSave(Param, Token);
            }
        }

        public override void Reload( )
        {
        }

        public override void SaveTexte( bool NurSprachVarianten, bool BelegVersionErhöhen )
        {
        }

        public override void SetPosition( bool BelegversionErhöhen )
        {
            foreach( FolgeArtikelPosition pos in positionen.Values )
            {
                pos.SetPosition(BelegversionErhöhen);
            }
        }

        public override void Sync_mit_BelegController( IDataReaderEx RD )
        {
            First?.Sync_mit_BelegController(RD);
        }

        public override string [] VorgängerBelegPosInfo( )
        {
            return First?.VorgängerBelegPosInfo( );
        }

        public override bool Vorgangabgeschlossen( )
        {
            return First?.Vorgangabgeschlossen( ) ?? false;
        }

        /// <summary>
        /// Looks up the service date for a predecessor item by walking VorgaengerPositionID across
        /// purchase item lines. The first linked document of the delivery type (or the return
        /// delivery type, for returns) supplies its dateAusgang.
        /// </summary>
        public static ZephirDate LeistungsdatumFiltern( BelegTyp Belegtyp, int VorgängerpositionID, bool Konsignation )
        {
            ZephirDate ret = null;

            bool Einkaufsbeleg = BelegTypen.IsEinkaufbeleg(Belegtyp);
            bool Gutschriftbeleg = BelegTypen.IsGutschriftbeleg(Belegtyp);

            string sql = "";
            sql = "SELECT ";
            // Credit-note documents follow up to five levels and also join the order document
            // (ebr). When that order is a return, only return deliveries on the first two levels
            // count.
            if(Gutschriftbeleg)
            {
                int BelegTypEKLAnKonsi = Konsignation ? (int)BelegTyp.KonsiEKL : (int)BelegTyp.EKL;
                int BelegTypAbAnKonsi = Konsignation ? (int)BelegTyp.KonsiAB : (int)BelegTyp.AB;

                int Belegtypliefer = Einkaufsbeleg ? BelegTypEKLAnKonsi : BelegTypAbAnKonsi;

                int Belegtypretour = Einkaufsbeleg ? (int)BelegTyp.EKR : (int)BelegTyp.VKR;

                int Belegtypretourliefer = Einkaufsbeleg ? (int)BelegTyp.EKRL : (int)BelegTyp.VKRL;

                sql += " IF(ebr.Belegtyp = " + Belegtypretour + ", " +

                       "IF(eb1.Belegtyp IS NOT NULL AND eb1.BelegTyp = " + Belegtypretourliefer + ", eb1.dateAusgang, " +
                       "IF(eb2.Belegtyp IS NOT NULL AND eb2.BelegTyp = " + Belegtypretourliefer + ", eb2.dateAusgang, NULL)), " +

                       "IF(eb1.Belegtyp IS NOT NULL AND eb1.BelegTyp = " + Belegtypliefer + ", eb1.dateAusgang, " +
                       "IF(eb2.Belegtyp IS NOT NULL AND eb2.BelegTyp = " + Belegtypliefer + ", eb2.dateAusgang, " +
                       "IF(eb3.Belegtyp IS NOT NULL AND eb3.BelegTyp = " + Belegtypliefer + ", eb3.dateAusgang, " +
                       "IF(eb4.Belegtyp IS NOT NULL AND eb4.BelegTyp = " + Belegtypliefer + ", eb4.dateAusgang, " +
                       "IF(eb5.Belegtyp IS NOT NULL AND eb5.BelegTyp = " + Belegtypliefer + ", eb5.dateAusgang, NULL)))))) AS Leistungsdatum";
            }
            else
            {
                int BelegTypEKLAnKonsi = Konsignation ? (int)BelegTyp.KonsiEKL : (int)BelegTyp.EKL;
                int BelegTypAbAnKonsi = Konsignation ? (int)BelegTyp.KonsiAB : (int)BelegTyp.AB;

                int BelegTypLiefer = Einkaufsbeleg ? BelegTypEKLAnKonsi : BelegTypAbAnKonsi;

                sql += " IF(eb1.Belegtyp IS NOT NULL AND eb1.BelegTyp = " + BelegTypLiefer + ", eb1.dateAusgang, " +
                       "IF(eb2.Belegtyp IS NOT NULL AND eb2.BelegTyp = " + BelegTypLiefer + ", eb2.dateAusgang, " +
                       (Einkaufsbeleg ? " IF(eb3.Belegtyp IS NOT NULL AND eb3.BelegTyp = " + BelegTypEKLAnKonsi + ", eb3.dateAusgang, NULL)" : "NULL") + ")) AS Leistungsdatum";
            }
            sql += " FROM einkaufartikelpositionen eap1" +
                   " LEFT JOIN einkaufbeleg eb1 " +
                   " ON eap1.BelegID = eb1.BelegID" +

                   " LEFT JOIN einkaufartikelpositionen eap2 " +
                   " ON eap1.VorgaengerPositionID = eap2.EinkaufArtikelPositionenID" +
                   " LEFT JOIN einkaufbeleg eb2" +
                   " ON eap2.BelegID = eb2.BelegID" +

                   (Einkaufsbeleg || Gutschriftbeleg ?
                   " LEFT JOIN einkaufartikelpositionen eap3 " +
                   " ON eap2.VorgaengerPositionID = eap3.EinkaufArtikelPositionenID" +
                   " LEFT JOIN einkaufbeleg eb3" +
                   " ON eap3.BelegID = eb3.BelegID" : "") +

                   (Gutschriftbeleg ?
                   " LEFT JOIN einkaufartikelpositionen eap4 " +
                   " ON eap3.VorgaengerPositionID = eap4.EinkaufArtikelPositionenID" +
                   " LEFT JOIN einkaufbeleg eb4" +
                   " ON eap4.BelegID = eb4.BelegID" +

                   " LEFT JOIN einkaufartikelpositionen eap5 " +
                   " ON eap4.VorgaengerPositionID = eap5.EinkaufArtikelPositionenID" +
                   " LEFT JOIN einkaufbeleg eb5 " +
                   " ON eap5.BelegID = eb5.BelegID" : "") +

                   (Gutschriftbeleg ?
                   " LEFT JOIN bestellungartikelpositionen bap" +
                   " ON eap1.BestellungArtikelPositionenID = bap.BestellungArtikelPositionenID" +

                   " LEFT JOIN einkaufbeleg ebr " +
                   " ON bap.bestellungid = ebr.belegid" : "") +

                   " WHERE eap1.EinkaufArtikelPositionenID = " + VorgängerpositionID;

            using( DataReaderEx RD = (User.Current.Datenbankverbindung ).getResultReaderEx(sql) )
            {
                // With no matching row the method returns null; a row whose CASE chain found
                // nothing gives whatever GetZephirDate returns for NULL.
                if( RD.Read( ) )
                {
                    ret = RD.GetZephirDate("Leistungsdatum");
                }
            }

            return ret;
        }

        private string Proper( string PropName )
        {
            // Removes a leading "Get" or "Set" from the caller's name. Example:
            // GetPositionsCollection becomes "PositionsCollection". This lets getter and setter
            // methods share one cache key.
            if( PropName != null && ( PropName.StartsWith("Get") || PropName.StartsWith("Set")))
                return PropName.Substring(3);

            return PropName ?? "";
        }

        /// <summary>
        /// Holt sich den Wert decimal vom entsprechenden Name aus dem Cache.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt einen Wert aus dem Cache zurück, wenn der bis dahin eingetragen wurde,
        /// ansonsten <see cref="decimal.Zero"/>.</returns>
        private decimal GetCachedDecimal( [CallerMemberName] string PropName = "" )
        {
            if( !dictPropValuesDecimal.TryGetValue(Proper(PropName), out decimal res) )
                return 0m;

            return res;
        }

        /// <summary>
        /// Holt sich den Wert object vom entsprechenden Name aus dem Cache.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt einen Wert aus dem Cache zurück, wenn der bis dahin eingetragen wurde,
        /// ansonsten <see langword="null"/>.</returns>
        private object GetCachedObject( [CallerMemberName] string PropName = "" )
        {
            if( !dictPropValuesObject.TryGetValue(Proper(PropName), out object res) )
                return null;

            return res;
        }

        /// <summary>
        /// Trägt einen Wert decimal vom entsprechenden Name in den Cache ein.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt einen <see langword="false"/> bzw. <see langword="true"/> zurück, ob der neue Wert
        /// im Cache eingetragen wird oder schon vordürher mit <paramref name="PropName"/> eingetragen wurde.</returns>
        private bool SetCachedDecimal( decimal Value, [CallerMemberName] string PropName = "" )
        {
            var Proper = this.Proper(PropName);

            if( dictPropValuesDecimal.ContainsKey(Proper) )
            {
                dictPropValuesDecimal [Proper] = Value;
                return true;
            }

            dictPropValuesDecimal.Add(Proper, Value);
            return false;
        }

        /// <summary>
        /// Trägt einen Wert object vom entsprechenden Name in den Cache ein.
        /// </summary>
        /// <param name="PropName">Name der Eigenschaft. (Optional: <see cref="CallerMemberNameAttribute"/>)</param>
        /// <returns>Gibt einen <see langword="false"/> bzw. <see langword="true"/> zurück, ob der neue Wert
        /// im Cache eingetragen wird oder schon vordürher mit <paramref name="PropName"/> eingetragen wurde.</returns>
        private bool SetCachedObject( object Value, [CallerMemberName] string PropName = "" )
        {
            var Proper = this.Proper(PropName);

            if( dictPropValuesObject.ContainsKey(Proper) )
            {
                dictPropValuesObject [Proper] = Value;
                return true;
            }

            dictPropValuesObject.Add(Proper, Value);
            return false;
        }

        public PositionsCollection GetPositionsCollection( )
        {
            // The lookup key and the store key are the same, because both pass the method name
            // through Proper. The collection stays cached until ResetAllValues runs, so it always
            // reflects the items present at the last reset.
            if( !(GetCachedObject( nameof(GetPositionsCollection)) is PositionsCollection res) )
            {
                // Beleg is taken from the first item and cached in beleg_.
                res = new PositionsCollection(Beleg, out ArtikelPositionsCollection _);

                foreach( FolgeArtikelPosition item in positionen.Values )
                {
                    res.Add(item);
                }

                SetCachedObject(res);
            }

            return res;
        }

        /// <summary>
        /// The position follows the dictionary's enumeration order, the same order First uses; it
        /// returns -1 for null or an unknown item.
        /// </summary>
        public int IndexOf( FolgeArtikelPosition Pos )
        {
            if( Pos != null )
            {
                int i = 0;

                foreach( FolgeArtikelPosition fap in positionen.Values )
                {
                    if( fap.ID == Pos.ID )
                        return i;

                    ++i;
                }
            }

            return -1;
        }
    }
}
