/*
 * Fills a report's join list with a fixed, module-specific tree of table joins for the report
 * builder. The single static method picks one branch by the report's Modul and, for that branch,
 * creates TableJoin objects bound to the report. Each join gets a table with a short alias, a join
 * type, the already-built join it hangs from, and the column that links the two. Joins are
 * appended to report.TableJoins parent first. When asked to, the method saves the report before
 * building and saves every join in the list afterwards.
 */
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Berichtsgenerator;

namespace Fenvito.Berichtsgenerator
{
    /// <summary>
    /// Holds no state; only the static method below does any work, and every call works only on the
    /// report passed in.
    /// </summary>
    public sealed class StandardJoins
    {
        /// <summary>
        /// The private constructor means the class is never instantiated, so callers always use the
        /// static method.
        /// </summary>
        private StandardJoins() { }

        /// <summary>
        /// Nothing checks report.TableJoins for joins already present, so each call appends another
        /// full set. For example, calling it twice on an Artikel report leaves two copies of the 22
        /// Artikel joins in the list. A Modul that matches none of the branches adds nothing. With
        /// save set, it still saves whatever joins the list already held.
        /// </summary>
        public static void StandardJoinsEinfügen(BenutzerReport report, bool save)
        {
            // The report is saved before any join is created. Every TableJoin below is constructed
            // against this report, so the report is persisted ahead of the joins saved in the loop
            // at the end.
            if (save)
                report.Save();
                        
            ////-------------------------------- Artikelsuche ------------------------------------
            if (report.Modul == Modul.Artikel || report.Modul == Modul.Mehrfachkalkulation) 
            {
                // ------------ Variante

                TableJoin joinVariante = new TableJoin(report);

                // The first join of a branch is the root. It gets only a table and alias, with no
                // JoinType, JoinTabelle or JoinColumn, and every other join in the branch links
                // back to it directly or through a chain.
                joinVariante.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Varianten).CreateAlias("var");
                // Each join is added only after the join it names as JoinTabelle, so parents
                // always come before their children in report.TableJoins.
                report.TableJoins.Add(joinVariante);

                // ------------ Basisartikel

                TableJoin joinBasisartikel = new TableJoin(report);

                // Article and Mehrfachkalkulation reports share this same join tree.
                joinBasisartikel.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Basisartikel).CreateAlias("ba");
                // An inner join here drops any variant whose base article cannot be matched, so
                // the report only lists variants that have one.
                joinBasisartikel.JoinType = JoinType.InnerJoin;
                joinBasisartikel.JoinTabelle = joinVariante;
                // The link field is taken from the join whose table holds the key column. The
                // variant stores the key of its base article, so the field comes from the parent
                // join.
                joinBasisartikel.JoinColumn = joinVariante.GetBoundBenutzerlistenFeld(Tables.Varianten.BasisArtikelID);
                report.TableJoins.Add(joinBasisartikel);

                // ------------ Artikelkategorienzuordnungen

                TableJoin joinArtikelkategorienzuordnungen = new TableJoin(report);

                joinArtikelkategorienzuordnungen.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Artikelkategorienzuordnung).CreateAlias("akz");
                joinArtikelkategorienzuordnungen.JoinType = JoinType.LeftJoin;
                joinArtikelkategorienzuordnungen.JoinTabelle = joinBasisartikel;
                // Here the key column lives on the child table, which stores the base article key.
                // So the field is taken from the new join itself, not from its parent. Which join
                // supplies GetBoundBenutzerlistenFeld follows where the key column sits.
                joinArtikelkategorienzuordnungen.JoinColumn = joinArtikelkategorienzuordnungen.GetBoundBenutzerlistenFeld(Tables.Artikelkategorienzuordnung.BasisArtikelID);
                report.TableJoins.Add(joinArtikelkategorienzuordnungen);

                // ------------ Kategorien

                TableJoin joinKategorien = new TableJoin(report);

                // Categories are reached only through the assignment join, two steps below the
                // base article. Both steps are left joins, so articles without any category still
                // appear.
                joinKategorien.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("kat");
                joinKategorien.JoinType = JoinType.LeftJoin;
                joinKategorien.JoinTabelle = joinArtikelkategorienzuordnungen;
                // The category key is read from the assignment join, the table that holds it, not
                // from the new category join.
                joinKategorien.JoinColumn = joinArtikelkategorienzuordnungen.GetBoundBenutzerlistenFeld(Tables.Artikelkategorienzuordnung.KategorienID);
                report.TableJoins.Add(joinKategorien);

                // ------------ Kunden / Lieferanten 

                TableJoin joinKundenHersteller = new TableJoin(report);

                // Kunden is joined twice from the base article, once per default partner key, so
                // each instance needs its own alias ("he" here, "li" below) to keep the two sets
                // of columns apart.
                joinKundenHersteller.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("he");
                joinKundenHersteller.JoinType = JoinType.LeftJoin;
                joinKundenHersteller.JoinTabelle = joinBasisartikel;
                joinKundenHersteller.JoinColumn = joinBasisartikel.GetBoundBenutzerlistenFeld(Tables.Basisartikel.DefaultHerstellerID);
                report.TableJoins.Add(joinKundenHersteller);

                // ------------ Kunden / Lieferanten2

                TableJoin joinKundenLieferant = new TableJoin(report);

                // Same table as the previous join, with a different alias and linked through the
                // default supplier key instead of the default manufacturer key.
                joinKundenLieferant.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("li");
                joinKundenLieferant.JoinType = JoinType.LeftJoin;
                joinKundenLieferant.JoinTabelle = joinBasisartikel;
                joinKundenLieferant.JoinColumn = joinBasisartikel.GetBoundBenutzerlistenFeld(Tables.Basisartikel.DefaultLieferantID);
                report.TableJoins.Add(joinKundenLieferant);

                //// ------------ Basisartikelbilder

                TableJoin joinBasisartikelBilder = new TableJoin(report);

                // The image table carries the base article key itself, so its link field comes
                // from this join.
                joinBasisartikelBilder.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.BasisartikelBilder).CreateAlias("bab");
                joinBasisartikelBilder.JoinType = JoinType.LeftJoin;
                joinBasisartikelBilder.JoinTabelle = joinBasisartikel;
                joinBasisartikelBilder.JoinColumn = joinBasisartikelBilder.GetBoundBenutzerlistenFeld(Tables.BasisartikelBilder.BasisArtikelID);
                report.TableJoins.Add(joinBasisartikelBilder);

                //// ------------ Steuerschluessel

                TableJoin joinSteuerschluessel = new TableJoin(report);

                // The alias "stschl" is reused in the Buchungen branch. That causes no clash,
                // because only one branch runs per call.
                joinSteuerschluessel.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Steuerschluessel).CreateAlias("stschl");
                joinSteuerschluessel.JoinType = JoinType.LeftJoin;
                joinSteuerschluessel.JoinTabelle = joinBasisartikel;
                joinSteuerschluessel.JoinColumn = joinBasisartikel.GetBoundBenutzerlistenFeld(Tables.Basisartikel.StSchlVkID);
                report.TableJoins.Add(joinSteuerschluessel);

                // ------------ Ppseinheit

                TableJoin joinPpseinheit = new TableJoin(report);

                // Unlike the surrounding left joins, this is an inner join. Articles whose base
                // article has no matching Ppseinheit row are left out of the report.
                joinPpseinheit.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Ppseinheit).CreateAlias("ppseinh");
                joinPpseinheit.JoinType = JoinType.InnerJoin;
                joinPpseinheit.JoinTabelle = joinBasisartikel;
                joinPpseinheit.JoinColumn = joinBasisartikel.GetBoundBenutzerlistenFeld(Tables.Basisartikel.PPSEinheitID);
                report.TableJoins.Add(joinPpseinheit);

                // ------------ Rabatte

                TableJoin joinRabatte = new TableJoin(report);

                // Rabatte hangs from the variant, not from the base article, and is matched
                // through its own VariantenID column. The Lieferantenkatalog branch instead links
                // it through LieferantenartikelID.
                joinRabatte.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Rabatte).CreateAlias("rab");
                joinRabatte.JoinType = JoinType.LeftJoin;
                joinRabatte.JoinTabelle = joinVariante;
                joinRabatte.JoinColumn = joinRabatte.GetBoundBenutzerlistenFeld(Tables.Rabatte.VariantenID);
                report.TableJoins.Add(joinRabatte);

                // ------------ Lagervariante

                TableJoin joinLagervariante = new TableJoin(report);

                // The Lagervariante join starts a chain that runs through Lagerbereich to
                // Lagereinrichtung. Each step is a left join, so a variant with no storage data
                // still keeps its row.
                joinLagervariante.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagervariante).CreateAlias("lv");
                joinLagervariante.JoinType = JoinType.LeftJoin;
                joinLagervariante.JoinTabelle = joinVariante;
                joinLagervariante.JoinColumn = joinLagervariante.GetBoundBenutzerlistenFeld(Tables.Lagervariante.VariantenID);
                report.TableJoins.Add(joinLagervariante);

                // ------------ Lagerbereich

                TableJoin joinLagerbereich = new TableJoin(report);

                joinLagerbereich.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagerbereich).CreateAlias("lb");
                joinLagerbereich.JoinType = JoinType.LeftJoin;
                joinLagerbereich.JoinTabelle = joinLagervariante;
                // The storage area link reads LagerplatzID from the Lagervariante join, the table
                // holding that key.
                joinLagerbereich.JoinColumn = joinLagervariante.GetBoundBenutzerlistenFeld(Tables.Lagervariante.LagerplatzID);
                report.TableJoins.Add(joinLagerbereich);

                // ------------ Lagereinrichtung

                TableJoin joinLagereinrichtung = new TableJoin(report);

                // This join's parent is Lagerbereich, but its link field StandardlagerID is taken
                // from the Lagereinrichtung table itself.
                joinLagereinrichtung.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagereinrichtung).CreateAlias("lagerein");
                joinLagereinrichtung.JoinType = JoinType.LeftJoin;
                joinLagereinrichtung.JoinTabelle = joinLagerbereich;
                joinLagereinrichtung.JoinColumn = joinLagereinrichtung.GetBoundBenutzerlistenFeld(Tables.Lagereinrichtung.StandardlagerID);
                report.TableJoins.Add(joinLagereinrichtung);

                // ------------ Lagereinzelobjekte

                TableJoin joinLagereinzelobjekte = new TableJoin(report);

                // Lagereinzelobjekte and Lagerplanung both hang directly from the variant and are
                // matched by their own VariantenID columns.
                joinLagereinzelobjekte.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagereinzelobjekte).CreateAlias("lageinobj");
                joinLagereinzelobjekte.JoinType = JoinType.LeftJoin;
                joinLagereinzelobjekte.JoinTabelle = joinVariante;
                joinLagereinzelobjekte.JoinColumn = joinLagereinzelobjekte.GetBoundBenutzerlistenFeld(Tables.Lagereinzelobjekte.VariantenID);
                report.TableJoins.Add(joinLagereinzelobjekte);

                // ------------ Lagerplanung

                TableJoin joinLagerplanung = new TableJoin(report);

                joinLagerplanung.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lagerplanung).CreateAlias("lagpl");
                joinLagerplanung.JoinType = JoinType.LeftJoin;
                joinLagerplanung.JoinTabelle = joinVariante;
                joinLagerplanung.JoinColumn = joinLagerplanung.GetBoundBenutzerlistenFeld(Tables.Lagerplanung.VariantenID);
                report.TableJoins.Add(joinLagerplanung);

                // ------------ Textzuordnung

                TableJoin joinLangbeschr = new TableJoin(report);

                // Textzuordnung and Sprachtext each appear twice. One pair ("ltz"/"lt") follows
                // the base article's LangbeschrID, the other ("ktz"/"kt") follows KurzBeschrID,
                // and distinct aliases keep the two chains apart.
                joinLangbeschr.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Textzuordnung).CreateAlias("ltz");
                joinLangbeschr.JoinType = JoinType.LeftJoin;
                joinLangbeschr.JoinTabelle = joinBasisartikel;
                joinLangbeschr.JoinColumn = joinBasisartikel.GetBoundBenutzerlistenFeld(Tables.Basisartikel.LangbeschrID);
                report.TableJoins.Add(joinLangbeschr);

                // ------------ Sprachtext

                TableJoin joinSprLBeschr = new TableJoin(report);

                // The text row is matched through its own TexteID column and hangs from the
                // long-description assignment join, not from the base article.
                joinSprLBeschr.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Sprachtext).CreateAlias("lt");
                joinSprLBeschr.JoinType = JoinType.LeftJoin;
                joinSprLBeschr.JoinTabelle = joinLangbeschr;
                joinSprLBeschr.JoinColumn = joinSprLBeschr.GetBoundBenutzerlistenFeld(Tables.Sprachtext.TexteID);
                report.TableJoins.Add(joinSprLBeschr);

                // ------------ Textzuordnung

                TableJoin joinKurzBeschr = new TableJoin(report);

                // Second use of Textzuordnung, linked through the base article's KurzBeschrID.
                joinKurzBeschr.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Textzuordnung).CreateAlias("ktz");
                joinKurzBeschr.JoinType = JoinType.LeftJoin;
                joinKurzBeschr.JoinTabelle = joinBasisartikel;
                joinKurzBeschr.JoinColumn = joinBasisartikel.GetBoundBenutzerlistenFeld(Tables.Basisartikel.KurzBeschrID);
                report.TableJoins.Add(joinKurzBeschr);

                // ------------ Sprachtext

                TableJoin joinSprKBeschr = new TableJoin(report);

                // Hangs from the short-description assignment join. Its TexteID is read from this
                // join's Sprachtext table, the same way as the "lt" join.
                joinSprKBeschr.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Sprachtext).CreateAlias("kt");
                joinSprKBeschr.JoinType = JoinType.LeftJoin;
                joinSprKBeschr.JoinTabelle = joinKurzBeschr;
                joinSprKBeschr.JoinColumn = joinSprKBeschr.GetBoundBenutzerlistenFeld(Tables.Sprachtext.TexteID);
                report.TableJoins.Add(joinSprKBeschr);

                //EK-Faktor
                TableJoin joinEKFaktor = new TableJoin(report);

                // Last join of the article branch, hanging from the base article with a left join.
                joinEKFaktor.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Einkauffaktor).CreateAlias("ekf");
                joinEKFaktor.JoinType = JoinType.LeftJoin;
                joinEKFaktor.JoinTabelle = joinBasisartikel;
                joinEKFaktor.JoinColumn = joinBasisartikel.GetBoundBenutzerlistenFeld(Tables.Einkauffaktor.EKFaktorID);
                report.TableJoins.Add(joinEKFaktor);

            }
            //-------------------------------- Lieferantenkatalogsuche ------------------------------------
            else if (report.Modul == Modul.Lieferantenkatalog)
            {

                // ------------ Lieferantenartikelstamm

                TableJoin joinLieferantenartikelstamm = new TableJoin(report);
    
                // Root of the supplier catalogue branch. Here the catalogue entry, not the
                // variant, is the starting table.
                joinLieferantenartikelstamm.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Lieferantenartikelstamm).CreateAlias("las");
                report.TableJoins.Add(joinLieferantenartikelstamm);

                // ------------ Varianten

                TableJoin joinVariante = new TableJoin(report);

                // The variant is reached from the catalogue entry through its VariantenID. The
                // inner join drops catalogue entries that point to no variant.
                joinVariante.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Varianten).CreateAlias("var");
                joinVariante.JoinType = JoinType.InnerJoin;
                joinVariante.JoinTabelle = joinLieferantenartikelstamm;
                joinVariante.JoinColumn = joinLieferantenartikelstamm.GetBoundBenutzerlistenFeld(Tables.Lieferantenartikelstamm.VariantenID);
                report.TableJoins.Add(joinVariante);

                // ------------ Basisartikel

                TableJoin joinBasisartikel = new TableJoin(report);

                // The base article follows the same variant-to-base-article link as in the article
                // branch. Here it sits one level deeper, below the catalogue entry.
                joinBasisartikel.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Basisartikel).CreateAlias("ba");
                joinBasisartikel.JoinType = JoinType.InnerJoin;
                joinBasisartikel.JoinTabelle = joinVariante;
                joinBasisartikel.JoinColumn = joinVariante.GetBoundBenutzerlistenFeld(Tables.Varianten.BasisArtikelID);
                report.TableJoins.Add(joinBasisartikel);

                //// ------------ Lieferanten

                TableJoin joinKundenLieferant = new TableJoin(report);

                // The supplier is joined with the alias "katli" through the catalogue entry's
                // LieferantID. The inner join keeps only entries whose supplier exists in Kunden.
                joinKundenLieferant.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("katli");
                joinKundenLieferant.JoinType = JoinType.InnerJoin;
                joinKundenLieferant.JoinTabelle = joinLieferantenartikelstamm;
                joinKundenLieferant.JoinColumn = joinLieferantenartikelstamm.GetBoundBenutzerlistenFeld(Tables.Lieferantenartikelstamm.LieferantID);
                report.TableJoins.Add(joinKundenLieferant);

                // ------------ Artikelkategorienzuordnungen

                TableJoin joinArtikelkategorienzuordnungen = new TableJoin(report);

                // The category chain matches the article branch, hanging from the base article
                // through the assignment table's own key.
                joinArtikelkategorienzuordnungen.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Artikelkategorienzuordnung).CreateAlias("akz");
                joinArtikelkategorienzuordnungen.JoinType = JoinType.LeftJoin;
                joinArtikelkategorienzuordnungen.JoinTabelle = joinBasisartikel;
                joinArtikelkategorienzuordnungen.JoinColumn = joinArtikelkategorienzuordnungen.GetBoundBenutzerlistenFeld(Tables.Artikelkategorienzuordnung.BasisArtikelID);
                report.TableJoins.Add(joinArtikelkategorienzuordnungen);

                // ------------ Kategorien

                TableJoin joinKategorien = new TableJoin(report);

                joinKategorien.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("kat");
                joinKategorien.JoinType = JoinType.LeftJoin;
                joinKategorien.JoinTabelle = joinArtikelkategorienzuordnungen;
                joinKategorien.JoinColumn = joinArtikelkategorienzuordnungen.GetBoundBenutzerlistenFeld(Tables.Artikelkategorienzuordnung.KategorienID);
                report.TableJoins.Add(joinKategorien);

                //// ------------ Ppseinheit

                TableJoin joinPpseinheit = new TableJoin(report);

                // As in the article branch, an inner join. Catalogue entries whose base article
                // has no matching Ppseinheit are excluded.
                joinPpseinheit.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Ppseinheit).CreateAlias("ppseinh");
                joinPpseinheit.JoinType = JoinType.InnerJoin;
                joinPpseinheit.JoinTabelle = joinBasisartikel;
                joinPpseinheit.JoinColumn = joinBasisartikel.GetBoundBenutzerlistenFeld(Tables.Basisartikel.PPSEinheitID);
                report.TableJoins.Add(joinPpseinheit);

                // ------------ Rabatte

                TableJoin joinRabatte = new TableJoin(report);

                // Rabatte is matched here by LieferantenartikelID against the catalogue entry. In
                // the article branch it is matched by VariantenID against the variant.
                joinRabatte.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Rabatte).CreateAlias("rab");
                joinRabatte.JoinType = JoinType.LeftJoin;
                joinRabatte.JoinTabelle = joinLieferantenartikelstamm;
                joinRabatte.JoinColumn = joinRabatte.GetBoundBenutzerlistenFeld(Tables.Rabatte.LieferantenartikelID);
                report.TableJoins.Add(joinRabatte);
            }
            //-------------------------------- Kundensuche ------------------------------------
            else if (report.Modul == Modul.Kunden || report.Modul == Modul.Lieferanten)
            {
                // ------------ Kunden

                TableJoin joinKunden = new TableJoin(report);

                // One branch serves both the Kunden and the Lieferanten module, and both start
                // from the Kunden table with alias "k".
                joinKunden.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("k");
                report.TableJoins.Add(joinKunden);

                // ------------ Anschrift

                TableJoin joinAnschrift = new TableJoin(report);

                // The customer's own address, linked through the key stored on the customer. Land
                // below hangs from this join, not from the contact's address.
                joinAnschrift.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anschrift).CreateAlias("a");
                joinAnschrift.JoinType = JoinType.LeftJoin;
                joinAnschrift.JoinTabelle = joinKunden;
                joinAnschrift.JoinColumn = joinKunden.GetBoundBenutzerlistenFeld(Tables.Kunden.AnschriftID);
                report.TableJoins.Add(joinAnschrift);

                // ------------ Ansprechpartner

                TableJoin joinAnsprechpartner = new TableJoin(report);

                // The contact table holds the customer key, so the link field comes from this
                // join. A customer with three contacts appears once per contact in the joined
                // rows.
                joinAnsprechpartner.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Ansprechpartner).CreateAlias("ap");
                joinAnsprechpartner.JoinType = JoinType.LeftJoin;
                joinAnsprechpartner.JoinTabelle = joinKunden;
                joinAnsprechpartner.JoinColumn = joinAnsprechpartner.GetBoundBenutzerlistenFeld(Tables.Ansprechpartner.KundenID);
                report.TableJoins.Add(joinAnsprechpartner);


                // ------------ Anschrift (Ansprechpartner)

                TableJoin joinAnschriftAnsprechpartner = new TableJoin(report);

                // Anschrift is joined a second time, as "aa", for the contact's own address. It is
                // linked through the contact join's AnschriftID.
                joinAnschriftAnsprechpartner.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anschrift).CreateAlias("aa");
                joinAnschriftAnsprechpartner.JoinType = JoinType.LeftJoin;
                joinAnschriftAnsprechpartner.JoinTabelle = joinAnsprechpartner;
                joinAnschriftAnsprechpartner.JoinColumn = joinAnsprechpartner.GetBoundBenutzerlistenFeld(Tables.Ansprechpartner.AnschriftID);
                report.TableJoins.Add(joinAnschriftAnsprechpartner);

                // ------------ Kundenkategorienzuordnungen

                TableJoin joinKundenkategorienzuordnungen = new TableJoin(report);

                // Customer categories are matched through the assignment table's own customer key.
                // Combined with the contact join, a customer with 2 contacts and 3 category
                // assignments yields 2 × 3 = 6 joined rows.
                joinKundenkategorienzuordnungen.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kundenkategorienzuordnung).CreateAlias("agz");
                joinKundenkategorienzuordnungen.JoinType = JoinType.LeftJoin;
                joinKundenkategorienzuordnungen.JoinTabelle = joinKunden;
                joinKundenkategorienzuordnungen.JoinColumn = joinKundenkategorienzuordnungen.GetBoundBenutzerlistenFeld(Tables.Kundenkategorienzuordnung.KundenID);
                report.TableJoins.Add(joinKundenkategorienzuordnungen);

                // ------------ Kategorien

                TableJoin joinKategorien = new TableJoin(report);

                // The customer categories use alias "kat". The contact categories below reuse the
                // Kategorien table as "akat".
                joinKategorien.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("kat");
                joinKategorien.JoinType = JoinType.LeftJoin;
                joinKategorien.JoinTabelle = joinKundenkategorienzuordnungen;
                joinKategorien.JoinColumn = joinKundenkategorienzuordnungen.GetBoundBenutzerlistenFeld(Tables.Kundenkategorienzuordnung.KategorienID);
                report.TableJoins.Add(joinKategorien);

                // ------------ Ansprechpartnerkategorienzuordnungen

                TableJoin joinAnspKategorienzuordnungen = new TableJoin(report);

                // The contact categories run through a separate assignment table that hangs from
                // the contact join.
                joinAnspKategorienzuordnungen.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Ansprechpartnerkategorienzuordnung).CreateAlias("apkz");
                joinAnspKategorienzuordnungen.JoinType = JoinType.LeftJoin;
                joinAnspKategorienzuordnungen.JoinTabelle = joinAnsprechpartner;
                // The contact key AnspID sits on the assignment table, so the field comes from
                // this join, not from the contact join.
                joinAnspKategorienzuordnungen .JoinColumn =
                    joinAnspKategorienzuordnungen.GetBoundBenutzerlistenFeld(Tables.Ansprechpartnerkategorienzuordnung.AnspID);
                report.TableJoins.Add(joinAnspKategorienzuordnungen);
              
                // ------------ Kategorien2

                TableJoin joinAnspKategorien = new TableJoin(report);

                // The category key is read from the contact assignment join, which is this join's
                // parent.
                joinAnspKategorien.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("akat");
                joinAnspKategorien.JoinType = JoinType.LeftJoin;
                joinAnspKategorien.JoinTabelle = joinAnspKategorienzuordnungen;
                joinAnspKategorien.JoinColumn = joinAnspKategorienzuordnungen.GetBoundBenutzerlistenFeld(Tables.Ansprechpartnerkategorienzuordnung.KategorienID);
                report.TableJoins.Add(joinAnspKategorien);

                // ------------ Anrede (Ansprechpartner)

                TableJoin joinAnsprechpartnerAnrede = new TableJoin(report);

                // Anrede and Titel both hang from the contact join and use keys stored on the
                // contact row.
                joinAnsprechpartnerAnrede.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anrede).CreateAlias("aanr");
                joinAnsprechpartnerAnrede.JoinType = JoinType.LeftJoin;
                joinAnsprechpartnerAnrede.JoinTabelle = joinAnsprechpartner;
                joinAnsprechpartnerAnrede.JoinColumn = joinAnsprechpartner.GetBoundBenutzerlistenFeld(Tables.Ansprechpartner.AnredeID);
                report.TableJoins.Add(joinAnsprechpartnerAnrede);

                // ------------ Titel (Ansprechpartner)

                TableJoin joinAnsprechpartnerTitel = new TableJoin(report);

                joinAnsprechpartnerTitel.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Titel).CreateAlias("atit");
                joinAnsprechpartnerTitel.JoinType = JoinType.LeftJoin;
                joinAnsprechpartnerTitel.JoinTabelle = joinAnsprechpartner;
                joinAnsprechpartnerTitel.JoinColumn = joinAnsprechpartner.GetBoundBenutzerlistenFeld(Tables.Ansprechpartner.TitelID);
                report.TableJoins.Add(joinAnsprechpartnerTitel);

                //// ------------ Land

                TableJoin joinLand = new TableJoin(report);

                // The country is resolved only for the customer address "a". The contact address
                // "aa" gets no country join.
                joinLand.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Land).CreateAlias("l");
                joinLand.JoinType = JoinType.LeftJoin;
                joinLand.JoinTabelle = joinAnschrift;
                joinLand.JoinColumn = joinAnschrift.GetBoundBenutzerlistenFeld(Tables.Anschrift.LandID);
                report.TableJoins.Add(joinLand);

            }
            //-------------------------------- Belegsuche ------------------------------------
            else if (report.Modul == Modul.Einkaufsbelege || report.Modul == Modul.Verkaufsbelege || report.Modul == Modul.GDPdUBelege)
            {

                // ------------ Beleg

                TableJoin joinBeleg = new TableJoin(report);

                // All three document modules use Einkaufbeleg as the root table, with alias "b".
                // Buchungen also uses "b", but only one branch runs per call.
                joinBeleg.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Einkaufbeleg).CreateAlias("b");
                report.TableJoins.Add(joinBeleg);

                // ------------ Kunden

                TableJoin joinKunden = new TableJoin(report);
                // The business partner and the address both hang directly from the document, each
                // through a key stored on it.
                joinKunden.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("k");
                joinKunden.JoinType = JoinType.LeftJoin;
                joinKunden.JoinTabelle = joinBeleg;
                joinKunden.JoinColumn = joinBeleg.GetBoundBenutzerlistenFeld(Tables.Einkaufbeleg.GeschaeftspartnerID);
                report.TableJoins.Add(joinKunden);

                // ------------ Anschrift

                TableJoin joinAnschrift = new TableJoin(report);

                joinAnschrift.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anschrift).CreateAlias("a");
                joinAnschrift.JoinType = JoinType.LeftJoin;
                joinAnschrift.JoinTabelle = joinBeleg;
                joinAnschrift.JoinColumn = joinBeleg.GetBoundBenutzerlistenFeld(Tables.Einkaufbeleg.AnschriftID);
                report.TableJoins.Add(joinAnschrift);

                //// ------------ Belegpositionen

                TableJoin joinBelegpositionen = new TableJoin(report);

                // The position table holds the document key BestellungID, so its link field comes
                // from this join. A document with several positions yields one row per position.
                joinBelegpositionen.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Bestellungartikelpositionen).CreateAlias("bap");
                joinBelegpositionen.JoinType = JoinType.LeftJoin;
                joinBelegpositionen.JoinTabelle = joinBeleg;
                joinBelegpositionen.JoinColumn = joinBelegpositionen.GetBoundBenutzerlistenFeld(Tables.Bestellungartikelpositionen.BestellungID);
                report.TableJoins.Add(joinBelegpositionen);

                //// ------------ Einkaufartikelpositionen

                TableJoin joinEinkaufartikelpositionen = new TableJoin(report);

                // The purchase position rows hang from the general position join, not from the
                // document, and are matched through their own BestellungArtikelPositionenID.
                joinEinkaufartikelpositionen.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Einkaufartikelpositionen).CreateAlias("eap");
                joinEinkaufartikelpositionen.JoinType = JoinType.LeftJoin;
                joinEinkaufartikelpositionen.JoinTabelle = joinBelegpositionen;
                joinEinkaufartikelpositionen.JoinColumn = joinEinkaufartikelpositionen.GetBoundBenutzerlistenFeld(Tables.Einkaufartikelpositionen.BestellungArtikelPositionenID);
                report.TableJoins.Add(joinEinkaufartikelpositionen);

                // ------------ Angebotablehnungsgrund

                TableJoin joinAngebotablehnungsgrund = new TableJoin(report);

                // The reason key AngebotAblehnungsgrundID is stored on the document row, so the
                // field comes from the document join.
                joinAngebotablehnungsgrund.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Angebotablehnungsgrund).CreateAlias("aag");
                joinAngebotablehnungsgrund.JoinType = JoinType.LeftJoin;
                joinAngebotablehnungsgrund.JoinTabelle = joinBeleg;
                joinAngebotablehnungsgrund.JoinColumn = joinBeleg.GetBoundBenutzerlistenFeld(Tables.Einkaufbeleg.AngebotAblehnungsgrundID);
                report.TableJoins.Add(joinAngebotablehnungsgrund);

                // The Vertreter joins are added for Verkaufsbelege and GDPdUBelege and left out
                // for Einkaufsbelege.
                if (report.Modul != Modul.Einkaufsbelege)
                {

                    // ------------ Vertreter 1 aus der Positionstabelle

                    TableJoin joinVertreter1 = new TableJoin(report);

                    // Vertreter is joined twice from the position join, once per stored key, under
                    // the separate aliases "v1" and "v2".
                    joinVertreter1.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Vertreter).CreateAlias("v1");
                    joinVertreter1.JoinType = JoinType.LeftJoin;
                    joinVertreter1.JoinTabelle = joinBelegpositionen;
                    joinVertreter1.JoinColumn = joinBelegpositionen.GetBoundBenutzerlistenFeld(Tables.Bestellungartikelpositionen.VertreterID1);
                    report.TableJoins.Add(joinVertreter1);

                    // ------------ Vertreter 2 aus der Positionstabelle

                    TableJoin joinVertreter2 = new TableJoin(report);

                    // Same table as "v1", linked through the position's second Vertreter key.
                    joinVertreter2.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Vertreter).CreateAlias("v2");
                    joinVertreter2.JoinType = JoinType.LeftJoin;
                    joinVertreter2.JoinTabelle = joinBelegpositionen;
                    joinVertreter2.JoinColumn = joinBelegpositionen.GetBoundBenutzerlistenFeld(Tables.Bestellungartikelpositionen.VertreterID2);
                    report.TableJoins.Add(joinVertreter2);
                }

            }
            //-------------------------------- Buchungssuche ------------------------------------
            else if (report.Modul == Modul.Buchungen || report.Modul == Modul.GDPdUBuchungen)
            {

                // ------------ Buchungsvorgang

                TableJoin joinBuchungsvorgang = new TableJoin(report);

                // Both booking modules start from Buchungsvorgang with alias "bv".
                joinBuchungsvorgang.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Buchungsvorgang).CreateAlias("bv");
                report.TableJoins.Add(joinBuchungsvorgang);

                // ------------ Buchung

                TableJoin joinBuchungen = new TableJoin(report);
                // An inner join from the transaction through its BuchungID. Transactions without a
                // matching Buchung drop out of the report.
                joinBuchungen.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Buchung).CreateAlias("b");
                joinBuchungen.JoinType = JoinType.InnerJoin;
                joinBuchungen.JoinTabelle = joinBuchungsvorgang;
                joinBuchungen.JoinColumn = joinBuchungsvorgang.GetBoundBenutzerlistenFeld(Tables.Buchungsvorgang.BuchungID);
                report.TableJoins.Add(joinBuchungen);

                // ------------ Buchungsperiode

                TableJoin joinBuchungsHeiode = new TableJoin(report);

                // The period hangs from the Buchung join, not from the transaction, using the
                // PeriodeID on the booking.
                joinBuchungsHeiode.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Buchungsperiode).CreateAlias("bp");
                joinBuchungsHeiode.JoinType = JoinType.LeftJoin;
                joinBuchungsHeiode.JoinTabelle = joinBuchungen;
                joinBuchungsHeiode.JoinColumn = joinBuchungen.GetBoundBenutzerlistenFeld(Tables.Buchung.PeriodeID);
                report.TableJoins.Add(joinBuchungsHeiode);

                // ------------ Steuerschluessel

                TableJoin joinSteuerschluessel = new TableJoin(report);

                // In this branch the tax key is reached from the transaction's SteuerschluesselID.
                // In the article branch it comes from the base article.
                joinSteuerschluessel.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Steuerschluessel).CreateAlias("stschl");
                joinSteuerschluessel.JoinType = JoinType.LeftJoin;
                joinSteuerschluessel.JoinTabelle = joinBuchungsvorgang;
                joinSteuerschluessel.JoinColumn = joinBuchungsvorgang.GetBoundBenutzerlistenFeld(Tables.Buchungsvorgang.SteuerschluesselID);
                report.TableJoins.Add(joinSteuerschluessel);
            }
            //-------------------------------- Produktion ------------------------------------
            else if (report.Modul == Modul.Produktion)
            {
                // ------------ Variante

                TableJoin joinVariante = new TableJoin(report);

                // The production branch starts from the variant like the article branch. Every
                // join in it is an inner join.
                joinVariante.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Varianten).CreateAlias("var");
                report.TableJoins.Add(joinVariante);

                // ------------ Basisartikel

                TableJoin joinBasisartikel = new TableJoin(report);

                joinBasisartikel.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Basisartikel).CreateAlias("ba");
                joinBasisartikel.JoinType = JoinType.InnerJoin;
                joinBasisartikel.JoinTabelle = joinVariante;
                joinBasisartikel.JoinColumn = joinVariante.GetBoundBenutzerlistenFeld(Tables.Varianten.BasisArtikelID);
                report.TableJoins.Add(joinBasisartikel);

                // ------------ TechPosMatZuordnung

                TableJoin joinTechPosMatZuordnung = new TableJoin(report);

                // The assignment table holds the variant key. Because the join is inner, variants
                // with no Techposmatzuordnung row are left out of the production report.
                joinTechPosMatZuordnung.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Techposmatzuordnung).CreateAlias("tpmz");
                joinTechPosMatZuordnung.JoinType = JoinType.InnerJoin;
                joinTechPosMatZuordnung.JoinTabelle = joinVariante;
                joinTechPosMatZuordnung.JoinColumn = joinTechPosMatZuordnung.GetBoundBenutzerlistenFeld(Tables.Techposmatzuordnung.VariantenID);
                report.TableJoins.Add(joinTechPosMatZuordnung);

                // ------------ TechPosition

                TableJoin joinTechPosition = new TableJoin(report);

                // Techposition is reached through the assignment join's TechPosID.
                joinTechPosition.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Techposition).CreateAlias("tp");
                joinTechPosition.JoinType = JoinType.InnerJoin;
                joinTechPosition.JoinTabelle = joinTechPosMatZuordnung;
                joinTechPosition.JoinColumn = joinTechPosMatZuordnung.GetBoundBenutzerlistenFeld(Tables.Techposmatzuordnung.TechPosID);
                report.TableJoins.Add(joinTechPosition);

                // ------------ Technologie

                TableJoin joinTechnologie = new TableJoin(report);

                // Technologie sits at the end of the chain variant, assignment, position,
                // technology. A missing link at any step removes the row.
                joinTechnologie.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Technologie).CreateAlias("t");
                joinTechnologie.JoinType = JoinType.InnerJoin;
                joinTechnologie.JoinTabelle = joinTechPosition;
                joinTechnologie.JoinColumn = joinTechPosition.GetBoundBenutzerlistenFeld(Tables.Techposition.TechnologieID);
                report.TableJoins.Add(joinTechnologie);
            }
            //--------------------------------------------------------------------------------------
            if (save)
            {
                // The loop runs over the whole list, so joins that were in report.TableJoins
                // before this call are saved again along with the new ones. When save is false,
                // the new joins exist only in memory.
                foreach (TableJoin tj in report.TableJoins)
                {
                    // Each join is saved only after the report and after every join has been
                    // added.
                    tj.Save();
                }
            }
        }
    }
}
