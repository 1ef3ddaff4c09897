namespace WaWi.Berichtsgenerator
{
    using Fenvito.Dal;
    using Fenvito.Dal.Schema;
    using DatabaseLibrary.Dal;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Berichtsgenerator;
    
    /// <summary>
    /// Klasse mit diversen Standard-Joins
    /// </summary>
    public sealed class StandardJoins
    {
        private StandardJoins()
        {
            
        }

        public static void StandardJoinsEinfügen(BenutzerReport Report, bool save)
        {
            if (save)
            {
                Report.Save();
            }

            if (Report.Modul == Modul.Artikel || Report.Modul == Modul.Mehrfachkalkulation)
            {
                #region Variantenstamm mit rein
                TableJoin varTableJoin = new TableJoin(Report);
                varTableJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Varianten).CreateAlias("var");
                Report.TableJoins.Add(varTableJoin);
                #endregion
                #region Basisartikel
                TableJoin baTableJoin = new TableJoin(Report);
                baTableJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Basisartikel).CreateAlias("ba");
                baTableJoin.JoinType = JoinType.InnerJoin;
                baTableJoin.JoinTabelle = varTableJoin;
                baTableJoin.JoinColumn = varTableJoin.GetBoundBenutzerlistenFeld(Tables.Varianten.BasisArtikelID);
                Report.TableJoins.Add(baTableJoin);
                #region Artikelkategorienzuordnung
                TableJoin akzTableJoin = new TableJoin(Report);
                akzTableJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Artikelkategorienzuordnung).CreateAlias("akz");
                akzTableJoin.JoinType = JoinType.LeftJoin;
                akzTableJoin.JoinTabelle = baTableJoin;
                akzTableJoin.JoinColumn = akzTableJoin.GetBoundBenutzerlistenFeld(Tables.Artikelkategorienzuordnung.BasisArtikelID);
                Report.TableJoins.Add(akzTableJoin);

                TableJoin katTableJoin = new TableJoin(Report);
                katTableJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("kat");
                katTableJoin.JoinType = JoinType.LeftJoin;
                katTableJoin.JoinTabelle = akzTableJoin;
                katTableJoin.JoinColumn = akzTableJoin.GetBoundBenutzerlistenFeld(Tables.Artikelkategorienzuordnung.KategorienID);
                Report.TableJoins.Add(katTableJoin);
                #endregion
                #region Kunden join auf Hersteller, Lieferant
                TableJoin bahTjoin = new TableJoin(Report);
                bahTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("he");
                bahTjoin.JoinType = JoinType.LeftJoin;
                bahTjoin.JoinTabelle = baTableJoin;
                bahTjoin.JoinColumn = baTableJoin.GetBoundBenutzerlistenFeld(Tables.Basisartikel.DefaultHerstellerID);
                Report.TableJoins.Add(bahTjoin);
                TableJoin balTjoin = new TableJoin(Report);
                balTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("li");
                balTjoin.JoinType = JoinType.LeftJoin;
                balTjoin.JoinTabelle = baTableJoin;
                balTjoin.JoinColumn = baTableJoin.GetBoundBenutzerlistenFeld(Tables.Basisartikel.DefaultLieferantID);
                Report.TableJoins.Add(balTjoin);
                #endregion
                #region Bilder
                TableJoin babjoin = new TableJoin(Report);
                babjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.BasisartikelBilder).CreateAlias("bab");
                babjoin.JoinType = JoinType.LeftJoin;
                babjoin.JoinTabelle = baTableJoin;
                babjoin.JoinColumn = babjoin.GetBoundBenutzerlistenFeld(Tables.BasisartikelBilder.BasisArtikelID);
                Report.TableJoins.Add(babjoin);
                #endregion
                #region Steuerschlüssel
                TableJoin stschlTJoin = new TableJoin(Report);
                stschlTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Steuerschluessel).CreateAlias("stschl");
                stschlTJoin.JoinType = JoinType.LeftJoin;
                stschlTJoin.JoinTabelle = baTableJoin;
                stschlTJoin.JoinColumn = baTableJoin.GetBoundBenutzerlistenFeld(Tables.Basisartikel.StSchlVkID);
                Report.TableJoins.Add(stschlTJoin);
                #endregion
                #region PPSEinheit
                TableJoin ppseinhTJoin = new TableJoin(Report);
                ppseinhTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Ppseinheit).CreateAlias("ppseinh");
                ppseinhTJoin.JoinType = JoinType.InnerJoin;
                ppseinhTJoin.JoinTabelle = baTableJoin;
                ppseinhTJoin.JoinColumn = baTableJoin.GetBoundBenutzerlistenFeld(Tables.Basisartikel.PPSEinheitID);
                Report.TableJoins.Add(ppseinhTJoin);
                #endregion
                #endregion
                #region Rabatte
                TableJoin rabTJoin = new TableJoin(Report);
                rabTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Rabatte).CreateAlias("rab");
                rabTJoin.JoinType = JoinType.LeftJoin;
                rabTJoin.JoinTabelle = varTableJoin;
                rabTJoin.JoinColumn = rabTJoin.GetBoundBenutzerlistenFeld(Tables.Rabatte.VariantenID);
                Report.TableJoins.Add(rabTJoin);
                #endregion
                #region Lageravbindungen
                #region Lagervarianten
                TableJoin lvvtjoin = new TableJoin(Report);
                lvvtjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagervariante).CreateAlias("lv");
                lvvtjoin.JoinType = JoinType.LeftJoin;
                lvvtjoin.JoinTabelle = varTableJoin;
                lvvtjoin.JoinColumn = lvvtjoin.GetBoundBenutzerlistenFeld(Tables.Lagervariante.VariantenID);
                Report.TableJoins.Add(lvvtjoin);
                #region Lagerplätze
                TableJoin lplztjoin = new TableJoin(Report);
                lplztjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagerplatz).CreateAlias("lpz");
                lplztjoin.JoinType = JoinType.LeftJoin;
                lplztjoin.JoinTabelle = lvvtjoin;
                lplztjoin.JoinColumn = lvvtjoin.GetBoundBenutzerlistenFeld(Tables.Lagervariante.LagerplatzID);
                Report.TableJoins.Add(lplztjoin);
                #region Lagerbereich
                TableJoin lberTJoin = new TableJoin(Report);
                lberTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagerbereich).CreateAlias("lb");
                lberTJoin.JoinType = JoinType.LeftJoin;
                lberTJoin.JoinTabelle = lplztjoin;
                lberTJoin.JoinColumn = lplztjoin.GetBoundBenutzerlistenFeld(Tables.Lagerplatz.LagerbereichID);
                Report.TableJoins.Add(lberTJoin);
                TableJoin lortjoin = new TableJoin(Report);
                lortjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagerort).CreateAlias("lo");
                lortjoin.JoinType = JoinType.LeftJoin;
                lortjoin.JoinTabelle = lberTJoin;
                lortjoin.JoinColumn = lberTJoin.GetBoundBenutzerlistenFeld(Tables.Lagerbereich.LagerOrtID);
                Report.TableJoins.Add(lortjoin);
                #endregion
                #region Lagereinrichtung
                TableJoin lagereinricht = new TableJoin(Report);
                lagereinricht.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagereinrichtung).CreateAlias("lagerein");
                lagereinricht.JoinType = JoinType.LeftJoin;
                lagereinricht.JoinTabelle = lplztjoin;
                lagereinricht.JoinColumn = lagereinricht.GetBoundBenutzerlistenFeld(Tables.Lagereinrichtung.StandardlagerID);
                Report.TableJoins.Add(lagereinricht);
                #endregion
                #endregion
                #endregion
                #region Lagereinzelobjekte
                TableJoin leotjoin = new TableJoin(Report);
                leotjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagereinzelobjekte).CreateAlias("lageinobj");
                leotjoin.JoinType = JoinType.LeftJoin;
                leotjoin.JoinTabelle = varTableJoin;
                leotjoin.JoinColumn = leotjoin.GetBoundBenutzerlistenFeld(Tables.Lagereinzelobjekte.VariantenID);
                Report.TableJoins.Add(leotjoin);
                #endregion
                #region Lagerplanung
                TableJoin lagplantjoin = new TableJoin(Report);
                lagplantjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagerplanung).CreateAlias("lagpl");
                lagplantjoin.JoinType = JoinType.LeftJoin;
                lagplantjoin.JoinTabelle = varTableJoin;
                lagplantjoin.JoinColumn = lagplantjoin.GetBoundBenutzerlistenFeld(Tables.Lagerplanung.VariantenID);
                Report.TableJoins.Add(lagplantjoin);
                #endregion
                #endregion
                #region Sprachtext
                TableJoin sprtxbaTjoin = new TableJoin(Report);
                sprtxbaTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Textzuordnung).CreateAlias("ltz");
                sprtxbaTjoin.JoinType = JoinType.LeftJoin;
                sprtxbaTjoin.JoinTabelle = baTableJoin;
                sprtxbaTjoin.JoinColumn = baTableJoin.GetBoundBenutzerlistenFeld(Tables.Basisartikel.LangbeschrID);
                Report.TableJoins.Add(sprtxbaTjoin);
                TableJoin sprba = new TableJoin(Report);
                sprba.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Sprachtext).CreateAlias("lt");
                sprba.JoinType = JoinType.LeftJoin;
                sprba.JoinTabelle = sprtxbaTjoin;
                sprba.JoinColumn = sprba.GetBoundBenutzerlistenFeld(Tables.Sprachtext.TexteID);
                Report.TableJoins.Add(sprba);
                #endregion
                #region Kurztext
                TableJoin kurztxbaTjoin = new TableJoin(Report);
                kurztxbaTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Textzuordnung).CreateAlias("ktz");
                kurztxbaTjoin.JoinType = JoinType.LeftJoin;
                kurztxbaTjoin.JoinTabelle = baTableJoin;
                kurztxbaTjoin.JoinColumn = baTableJoin.GetBoundBenutzerlistenFeld(Tables.Basisartikel.KurzBeschrID);
                Report.TableJoins.Add(kurztxbaTjoin);
                TableJoin kurztxt = new TableJoin(Report);
                kurztxt.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Sprachtext).CreateAlias("kt");
                kurztxt.JoinType = JoinType.LeftJoin;
                kurztxt.JoinTabelle = kurztxbaTjoin;
                kurztxt.JoinColumn = kurztxt.GetBoundBenutzerlistenFeld(Tables.Sprachtext.TexteID);
                Report.TableJoins.Add(kurztxt);
                #endregion
                #region Einkaufsfaktoren
                TableJoin ekf = new TableJoin(Report);
                ekf.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Einkauffaktor).CreateAlias("ekf");
                ekf.JoinType = JoinType.LeftJoin;
                ekf.JoinTabelle = baTableJoin;
                ekf.JoinColumn = baTableJoin.GetBoundBenutzerlistenFeld(Tables.Einkauffaktor.EKFaktorID);
                Report.TableJoins.Add(ekf);
                #endregion
            }
            else if (Report.Modul == Modul.Lieferantenkatalog)
            {
                #region Lieferantenartikel-Stamm

                TableJoin lasTJoin = new TableJoin(Report);
                lasTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lieferantenartikelstamm).CreateAlias("las");
                Report.TableJoins.Add(lasTJoin);
                #endregion
                #region Varianten
                TableJoin varTjoin = new TableJoin(Report);
                varTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Varianten).CreateAlias("var");
                varTjoin.JoinType = JoinType.InnerJoin;
                varTjoin.JoinTabelle = lasTJoin;
                varTjoin.JoinColumn = lasTJoin.GetBoundBenutzerlistenFeld(Tables.Lieferantenartikelstamm.VariantenID);
                Report.TableJoins.Add(varTjoin);
                #endregion
                #region Basisartikel

                TableJoin baTjoin = new TableJoin(Report);
                baTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Basisartikel).CreateAlias("ba");
                baTjoin.JoinType = JoinType.InnerJoin;
                baTjoin.JoinTabelle = varTjoin;
                baTjoin.JoinColumn = varTjoin.GetBoundBenutzerlistenFeld(Tables.Varianten.BasisArtikelID);
                Report.TableJoins.Add(baTjoin);
                #endregion
                #region Lieferant

                TableJoin bewTjoin = new TableJoin(Report);
                bewTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("katli");
                bewTjoin.JoinType = JoinType.InnerJoin;
                bewTjoin.JoinTabelle = lasTJoin;
                bewTjoin.JoinColumn = lasTJoin.GetBoundBenutzerlistenFeld(Tables.Lieferantenartikelstamm.LieferantID);
                Report.TableJoins.Add(bewTjoin);
                #endregion
                #region Artikelkategorienzuordnung

                TableJoin akzTjoin = new TableJoin(Report);
                akzTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Artikelkategorienzuordnung).CreateAlias("akz");
                akzTjoin.JoinType = JoinType.LeftJoin;
                akzTjoin.JoinTabelle = baTjoin;
                akzTjoin.JoinColumn = akzTjoin.GetBoundBenutzerlistenFeld(Tables.Artikelkategorienzuordnung.BasisArtikelID);
                Report.TableJoins.Add(akzTjoin);
                #endregion
                #region Kategorien

                TableJoin katTjoin = new TableJoin(Report);
                katTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("kat");
                katTjoin.JoinType = JoinType.LeftJoin;
                katTjoin.JoinTabelle = akzTjoin;
                katTjoin.JoinColumn = akzTjoin.GetBoundBenutzerlistenFeld(Tables.Artikelkategorienzuordnung.KategorienID);
                Report.TableJoins.Add(katTjoin);
                #endregion
                #region PPSEinheit

                TableJoin ppseinhTJoin = new TableJoin(Report);
                ppseinhTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Ppseinheit).CreateAlias("ppseinh");
                ppseinhTJoin.JoinType = JoinType.InnerJoin;
                ppseinhTJoin.JoinTabelle = baTjoin;
                ppseinhTJoin.JoinColumn = baTjoin.GetBoundBenutzerlistenFeld(Tables.Basisartikel.PPSEinheitID);
                Report.TableJoins.Add(ppseinhTJoin);

                #endregion
                #region Rabatte

                TableJoin rabTJoin = new TableJoin(Report);
                rabTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Rabatte).CreateAlias("rab");
                rabTJoin.JoinType = JoinType.LeftJoin;
                rabTJoin.JoinTabelle = lasTJoin;
                rabTJoin.JoinColumn = rabTJoin.GetBoundBenutzerlistenFeld(Tables.Rabatte.LieferantenartikelID);
                Report.TableJoins.Add(rabTJoin);
                #endregion
            }
            else if (Report.Modul == Modul.Kunden || Report.Modul == Modul.Lieferanten)
            {
                TableJoin kundenTableJoin = new TableJoin(Report);
                kundenTableJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("k");
                Report.TableJoins.Add(kundenTableJoin);
                #region Anschrift
                TableJoin from_KundenTo_Anschrift = new TableJoin(Report);
                from_KundenTo_Anschrift.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anschrift).CreateAlias("a");
                from_KundenTo_Anschrift.JoinType = JoinType.LeftJoin;
                from_KundenTo_Anschrift.JoinTabelle = kundenTableJoin;
                from_KundenTo_Anschrift.JoinColumn = kundenTableJoin.GetBoundBenutzerlistenFeld(Tables.Kunden.AnschriftID);
                Report.TableJoins.Add(from_KundenTo_Anschrift);
                #endregion
                #region Ansprechpartner
                TableJoin from_KundenTo_Ansprechpartner = new TableJoin(Report);
                from_KundenTo_Ansprechpartner.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Ansprechpartner).CreateAlias("ap");
                from_KundenTo_Ansprechpartner.JoinType = JoinType.LeftJoin;
                from_KundenTo_Ansprechpartner.JoinTabelle = kundenTableJoin;
                from_KundenTo_Ansprechpartner.JoinColumn = from_KundenTo_Ansprechpartner.GetBoundBenutzerlistenFeld(Tables.Ansprechpartner.KundenID);
                Report.TableJoins.Add(from_KundenTo_Ansprechpartner);
                #endregion
                #region Anschrift zum Ansprechpartner
                TableJoin from_ansprTo_Anschrift = new TableJoin(Report);
                from_ansprTo_Anschrift.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anschrift).CreateAlias("aa");
                from_ansprTo_Anschrift.JoinType = JoinType.LeftJoin;
                from_ansprTo_Anschrift.JoinTabelle = from_KundenTo_Ansprechpartner;
                from_ansprTo_Anschrift.JoinColumn = from_KundenTo_Ansprechpartner.GetBoundBenutzerlistenFeld(Tables.Ansprechpartner.AnschriftID);
                Report.TableJoins.Add(from_ansprTo_Anschrift);
                #endregion
                #region Kundenkategorien
                TableJoin from_KundenTo_KundenKAT = new TableJoin(Report);
                from_KundenTo_KundenKAT.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kundenkategorienzuordnung).CreateAlias("agz");
                from_KundenTo_KundenKAT.JoinType = JoinType.LeftJoin;
                from_KundenTo_KundenKAT.JoinTabelle = kundenTableJoin;
                from_KundenTo_KundenKAT.JoinColumn = from_KundenTo_KundenKAT.GetBoundBenutzerlistenFeld(Tables.Kundenkategorienzuordnung.KundenID);
                Report.TableJoins.Add(from_KundenTo_KundenKAT);

                TableJoin KategorienTable = new TableJoin(Report);
                KategorienTable.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("kat");
                KategorienTable.JoinType = JoinType.LeftJoin;
                KategorienTable.JoinTabelle = from_KundenTo_KundenKAT;
                KategorienTable.JoinColumn = from_KundenTo_KundenKAT.GetBoundBenutzerlistenFeld(Tables.Kundenkategorienzuordnung.KategorienID);
                Report.TableJoins.Add(KategorienTable);


                #endregion
                #region Ansprechpartnerkategorien
                TableJoin from_ansprechpartnerto_Ansprechpartnerkat = new TableJoin(Report);
                from_ansprechpartnerto_Ansprechpartnerkat.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Ansprechpartnerkategorienzuordnung).CreateAlias("apkz");
                from_ansprechpartnerto_Ansprechpartnerkat.JoinType = JoinType.LeftJoin;
                from_ansprechpartnerto_Ansprechpartnerkat.JoinTabelle = from_KundenTo_Ansprechpartner;
                from_ansprechpartnerto_Ansprechpartnerkat.JoinColumn = from_ansprechpartnerto_Ansprechpartnerkat.GetBoundBenutzerlistenFeld(Tables.Ansprechpartnerkategorienzuordnung.AnspID);
                Report.TableJoins.Add(from_ansprechpartnerto_Ansprechpartnerkat);

                TableJoin from_Apkz_to_Kategorien = new TableJoin(Report);
                from_Apkz_to_Kategorien.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("akat");
                from_Apkz_to_Kategorien.JoinType = JoinType.LeftJoin;
                from_Apkz_to_Kategorien.JoinTabelle = from_ansprechpartnerto_Ansprechpartnerkat;
                from_Apkz_to_Kategorien.JoinColumn = from_ansprechpartnerto_Ansprechpartnerkat.GetBoundBenutzerlistenFeld(Tables.Ansprechpartnerkategorienzuordnung.KategorienID);
                Report.TableJoins.Add(from_Apkz_to_Kategorien);
                #endregion
                #region Anrede
                TableJoin from_KundenTo_Anrede = new TableJoin(Report);
                from_KundenTo_Anrede.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anrede).CreateAlias("aanr");
                from_KundenTo_Anrede.JoinType = JoinType.LeftJoin;
                from_KundenTo_Anrede.JoinTabelle = from_KundenTo_Ansprechpartner;
                from_KundenTo_Anrede.JoinColumn = from_KundenTo_Ansprechpartner.GetBoundBenutzerlistenFeld(Tables.Ansprechpartner.AnredeID);
                Report.TableJoins.Add(from_KundenTo_Anrede);
                #endregion
                #region Titel
                TableJoin from_KundenTo_Titel = new TableJoin(Report);
                from_KundenTo_Titel.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Titel).CreateAlias("atit");
                from_KundenTo_Titel.JoinType = JoinType.LeftJoin;
                from_KundenTo_Titel.JoinTabelle = from_KundenTo_Ansprechpartner;
                from_KundenTo_Titel.JoinColumn = from_KundenTo_Ansprechpartner.GetBoundBenutzerlistenFeld(Tables.Ansprechpartner.TitelID);
                Report.TableJoins.Add(from_KundenTo_Titel);
                #endregion

                #region Land
                TableJoin from_AnschriftTo_Land = new TableJoin(Report);
                from_AnschriftTo_Land.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Land).CreateAlias("l");
                from_AnschriftTo_Land.JoinType = JoinType.LeftJoin;
                from_AnschriftTo_Land.JoinTabelle = from_KundenTo_Anschrift;
                from_AnschriftTo_Land.JoinColumn = from_KundenTo_Anschrift.GetBoundBenutzerlistenFeld(Tables.Anschrift.LandID);
                Report.TableJoins.Add(from_AnschriftTo_Land);
                #endregion
            }
            else if (Report.Modul == Modul.Einkaufsbelege || Report.Modul == Modul.Verkaufsbelege || Report.Modul == Modul.GDPdUBelege)
            {
                #region Belege
                TableJoin bTjoin = new TableJoin(Report);
                bTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Einkaufbeleg).CreateAlias("b");
                Report.TableJoins.Add(bTjoin);
                #endregion
                #region Kunden
                TableJoin KundenTjoin = new TableJoin(Report);
                KundenTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("k");
                KundenTjoin.JoinType = JoinType.InnerJoin;
                KundenTjoin.JoinTabelle = bTjoin;
                KundenTjoin.JoinColumn = bTjoin.GetBoundBenutzerlistenFeld(Tables.Einkaufbeleg.GeschaeftspartnerID);
                Report.TableJoins.Add(KundenTjoin);
                #endregion
                #region Anschrift

                TableJoin AnschriftJoin = new TableJoin(Report);
                AnschriftJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anschrift).CreateAlias("a");
                AnschriftJoin.JoinType = JoinType.InnerJoin;
                AnschriftJoin.JoinTabelle = bTjoin;
                AnschriftJoin.JoinColumn = bTjoin.GetBoundBenutzerlistenFeld(Tables.Einkaufbeleg.AnschriftID);
                Report.TableJoins.Add(AnschriftJoin);
                #endregion
                #region Artikelpositionen

                TableJoin bapjoin = new TableJoin(Report);
                bapjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Bestellungartikelpositionen).CreateAlias("bap");
                bapjoin.JoinType = JoinType.InnerJoin;
                bapjoin.JoinTabelle = bTjoin;
                bapjoin.JoinColumn = bapjoin.GetBoundBenutzerlistenFeld(Tables.Bestellungartikelpositionen.BestellungID);
                Report.TableJoins.Add(bapjoin);
                #endregion
                #region Einkaufartikelpositionen

                TableJoin apjoin = new TableJoin(Report);
                apjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Einkaufartikelpositionen).CreateAlias("eap");
                apjoin.JoinType = JoinType.LeftJoin;
                apjoin.JoinTabelle = bapjoin;
                apjoin.JoinColumn = apjoin.GetBoundBenutzerlistenFeld(Tables.Einkaufartikelpositionen.BestellungArtikelPositionenID);
                Report.TableJoins.Add(apjoin);
                #endregion
                #region Angebotablehnung-Grund

                TableJoin aagTJoin = new TableJoin(Report);
                aagTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Angebotablehnungsgrund).CreateAlias("aag");
                aagTJoin.JoinType = JoinType.LeftJoin;
                aagTJoin.JoinTabelle = bTjoin;
                aagTJoin.JoinColumn = bTjoin.GetBoundBenutzerlistenFeld(Tables.Einkaufbeleg.AngebotAblehnungsgrundID);
                Report.TableJoins.Add(aagTJoin);
                #endregion
                #region User
                TableJoin UserTjoin = new TableJoin(Report);
                UserTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.User).CreateAlias("u");
                UserTjoin.JoinType = JoinType.InnerJoin;
                UserTjoin.JoinTabelle = bTjoin;
                UserTjoin.JoinColumn = bTjoin.GetBoundBenutzerlistenFeld(Tables.Einkaufbeleg.BearbeiterID);
                Report.TableJoins.Add(UserTjoin);

                TableJoin BereicheJoin = new TableJoin(Report);
                BereicheJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Bereiche).CreateAlias("ber");
                BereicheJoin.JoinType = JoinType.LeftJoin;
                BereicheJoin.JoinTabelle = UserTjoin;
                BereicheJoin.JoinColumn = UserTjoin.GetBoundBenutzerlistenFeld(Tables.User.BereicheID);
                Report.TableJoins.Add(BereicheJoin);

                TableJoin BereicheAnschriftJoin = new TableJoin(Report);
                BereicheAnschriftJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anschrift).CreateAlias("a2");
                BereicheAnschriftJoin.JoinType = JoinType.LeftJoin;
                BereicheAnschriftJoin.JoinTabelle = BereicheJoin;
                BereicheAnschriftJoin.JoinColumn = BereicheJoin.GetBoundBenutzerlistenFeld(Tables.Bereiche.AnschriftID);
                Report.TableJoins.Add(BereicheAnschriftJoin);
                #endregion
                if (Report.Modul != Modul.Einkaufsbelege)
                {
                    #region Vertreter1

                    TableJoin V1Join = new TableJoin(Report);
                    V1Join.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Vertreter).CreateAlias("v1");
                    V1Join.JoinType = JoinType.LeftJoin;
                    V1Join.JoinTabelle = bapjoin;
                    V1Join.JoinColumn = bapjoin.GetBoundBenutzerlistenFeld(Tables.Bestellungartikelpositionen.VertreterID1);
                    Report.TableJoins.Add(V1Join);
                    #endregion
                    #region Vertreter2
                    TableJoin V2Join = new TableJoin(Report);
                    V2Join.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Vertreter).CreateAlias("v2");
                    V2Join.JoinType = JoinType.LeftJoin;
                    V2Join.JoinTabelle = bapjoin;
                    V2Join.JoinColumn = bapjoin.GetBoundBenutzerlistenFeld(Tables.Bestellungartikelpositionen.VertreterID2);
                    Report.TableJoins.Add(V2Join);
                    #endregion
                }
            }
            else if (Report.Modul == Modul.Buchungen || Report.Modul == Modul.GDPdUBuchungen)
            {
                TableJoin bvjoin = new TableJoin(Report);
                bvjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Buchungsvorgang).CreateAlias("bv");
                Report.TableJoins.Add(bvjoin);

                TableJoin bajoin = new TableJoin(Report);
                bajoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Buchung).CreateAlias("b");
                bajoin.JoinType = JoinType.InnerJoin;
                bajoin.JoinTabelle = bvjoin;
                bajoin.JoinColumn = bvjoin.GetBoundBenutzerlistenFeld(Tables.Buchungsvorgang.BuchungID);
                Report.TableJoins.Add(bajoin);

                TableJoin periodejoin = new TableJoin(Report);
                periodejoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Buchungsperiode).CreateAlias("bp");
                periodejoin.JoinType = JoinType.LeftJoin;
                periodejoin.JoinTabelle = bajoin;
                periodejoin.JoinColumn = bajoin.GetBoundBenutzerlistenFeld(Tables.Buchung.PeriodeID);
                Report.TableJoins.Add(periodejoin);

                #region Steuerschlüssel
                TableJoin stschlTJoin = new TableJoin(Report);
                stschlTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Steuerschluessel).CreateAlias("stschl");
                stschlTJoin.JoinType = JoinType.LeftJoin;
                stschlTJoin.JoinTabelle = bvjoin;
                stschlTJoin.JoinColumn = bvjoin.GetBoundBenutzerlistenFeld(Tables.Buchungsvorgang.SteuerschluesselID);
                Report.TableJoins.Add(stschlTJoin);
                #endregion
            }
            else if (Report.Modul == Modul.Produktion)
            {
                TableJoin VarTjoin = new TableJoin(Report);
                VarTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Varianten).CreateAlias("var");
                Report.TableJoins.Add(VarTjoin);

                TableJoin BaTjoin = new TableJoin(Report);
                BaTjoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Basisartikel).CreateAlias("ba");
                BaTjoin.JoinType = JoinType.InnerJoin;
                BaTjoin.JoinTabelle = VarTjoin;
                BaTjoin.JoinColumn = VarTjoin.GetBoundBenutzerlistenFeld(Tables.Varianten.BasisArtikelID);
                Report.TableJoins.Add(BaTjoin);

                TableJoin TechPosMatZuordTJoin = new TableJoin(Report);
                TechPosMatZuordTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Techposmatzuordnung).CreateAlias("tpmz");
                TechPosMatZuordTJoin.JoinType = JoinType.InnerJoin;
                TechPosMatZuordTJoin.JoinTabelle = VarTjoin;
                TechPosMatZuordTJoin.JoinColumn = TechPosMatZuordTJoin.GetBoundBenutzerlistenFeld(Tables.Techposmatzuordnung.VariantenID);
                Report.TableJoins.Add(TechPosMatZuordTJoin);

                TableJoin TechPosTJoin = new TableJoin(Report);
                TechPosTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Techposition).CreateAlias("tp");
                TechPosTJoin.JoinType = JoinType.InnerJoin;
                TechPosTJoin.JoinTabelle = TechPosMatZuordTJoin;
                TechPosTJoin.JoinColumn = TechPosMatZuordTJoin.GetBoundBenutzerlistenFeld(Tables.Techposmatzuordnung.TechPosID);
                Report.TableJoins.Add(TechPosTJoin);

                TableJoin TechTJoin = new TableJoin(Report);
                TechTJoin.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Technologie).CreateAlias("t");
                TechTJoin.JoinType = JoinType.InnerJoin;
                TechTJoin.JoinTabelle = TechPosTJoin;
                TechTJoin.JoinColumn = TechPosTJoin.GetBoundBenutzerlistenFeld(Tables.Techposition.TechnologieID);
                Report.TableJoins.Add(TechTJoin);
            }

            if (save)
            {
                foreach (TableJoin tj in Report.TableJoins)
                {
                    tj.Save();
                }
            }
        }

    }
}
