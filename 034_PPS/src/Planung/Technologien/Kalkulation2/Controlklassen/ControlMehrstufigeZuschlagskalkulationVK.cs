/*
 * For every technology position with a nonzero variable or fixed quantity, this builds one
 * AG_mit_Technologiedaten record and stores the finished list on kalkulation.Technologiegrößen.
 * Positions that allow only in-house work get material needs priced by quantity tier, plus hours
 * and wages per single worker and per personnel pool or group. Positions that allow external work
 * get the lowest applicable tiered fixed price instead. The multiplier from MengenVerrechner
 * drives every per-run figure. Material positions with a null quantity are changed in place to
 * zero, so the method also writes into the technology it reads.
 */
using PPS.Ressourcen.Mitarbeiter;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.PositionenUndCollections;
using System.Windows.Forms;
using System.Data.SqlClient;
using DatabaseLibrary;
using WindowsControlLibrary;
using PersonalModul;
using ArtikelModul;
using ArtikelModul.Rabatte;
using FiBuModul;
using PPS.Planung;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;
using ProjektModul;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace PPS.Planung.Technologien.Kalkulation2.Controlklassen
{
	/// <summary>
	/// Stellt eine Schnittstelle stellt zwischen der fachlichen und fachlich-technischen Komponente bereit.
	/// </summary>
	public class ControlMehrstufigeZuschlagskalkulationVK
	{
		/// <summary>
		/// Ermittlung aller notwendigen Werte aus SEK, um die Kalkulation ausführen zu können.
		/// </summary>
		public void GetZuschlagsgrundlagenSEK(MehrstufigeZuschlagskalkulationVK kalkulation, Technologie technolgie)
		{
			//ANH-1813 Liste für die Technologiegrößen
			Technologiegrößen technologiegrößen = new Technologiegrößen();
			// These are declared outside the loop and reset for each position.
			decimal MengeAuftragDurchLosgröße=0;
			decimal mengeVarBenötigt=0;
			decimal mengeFixBenötigt=0;
            // Each qualifying position adds exactly one record, so the result keeps the order of
            // technolgie.Positioncollection.
            foreach(TechnologiePosition position in technolgie.Positioncollection)
            {
				//wenn ein AG variable oder fixe Mengen hat, dann an der Kalkulation teilnehmen
				if(position.MengeVar!=0 || position.MengeFix!=0)
                {
					//neues Objekt, dass nur die für die Kalkulation wichtigen Dinge aus der AGDatensicht enthält.
					AG_mit_Technologiedaten ag_mit_technologiedaten = new AG_mit_Technologiedaten();
					// Without this reset, a position that skips the in-house branch would store
					// the previous position's order-per-lot value and quantities.
					MengeAuftragDurchLosgröße=0;
					mengeVarBenötigt=0;
					mengeFixBenötigt=0;
					//Materialdaten des aktuellen AG
					Arbeitsgang ag = position.Arbeitsgang;                            
					//Collection für Materialien pro AG
					MaterialCollectionProAG materialCollectionProAG = new MaterialCollectionProAG();
					//Collection für Fertigungsdaten pro AG
					FertigungsCollectionProAG fertigungsCollectionProAG = new FertigungsCollectionProAG();
					//Collection für Lohnpooldaten pro AG
					LohnPoolCollectionProAG lohnPoolCollectionProAG = new LohnPoolCollectionProAG();
                            
					// Scrap data is read for every qualifying position, including external-only
					// ones, so Eigenleistung and its AusschussObjekt must be non-null or a
					// NullReferenceException is thrown.
					WertEinheit AusschussFix = position.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
					decimal AusschussQuote = position.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;
					// The returned value is the multiplier for every per-run figure below
					// (variable material, processing time, external quantity); fixed material and
					// setup time are counted once per position and are not multiplied by it.
					decimal AnzahlDurchlauefe = MengenVerrechner.ArbeitsgangSollMengeBerechnen(technolgie.Losgröße, kalkulation.MengeAb, position.BearbeitungsMenge, position.BenötigteMenge, position.MengeFix, AusschussFix, AusschussQuote, true);

					// Both flags start false, so a position allowing neither kind of work is still
					// recorded, with both flags false and empty collections.
					bool EigenleistungFlag=false;
					bool FremdleistungFlag=false;
					//FertigungsAg handelt es sich um einen Eigenleistungs-AG?
					if(position.CanEigenleistung==true && position.CanFremdleistung==false)
					{
						// This branch is reached only when external work is not allowed; a
						// position allowing both goes to the external branch alone and gets no
						// material or labour data.
						EigenleistungFlag=true;
                                    
						//MengeAuftragDurchLosgröße=kalkulation.MengeAb/Losgröße
						MengeAuftragDurchLosgröße = WertEinheit.Dividieren(kalkulation.MengeAb, technolgie.Losgröße, false, false);
						//benötigte variable Mengen
						mengeVarBenötigt = position.MengeVar;
						//benötigte fixe Mengen
						mengeFixBenötigt = position.MengeFix;
                                
						//Materialdatencollection durchlaufen.
						decimal AnzahlArbeitsgange=0;
						WertEinheit mengevar_WE=null;
						WertEinheit mengefix_WE=null;
						// A material counts if at least one of its quantities is set; one with
						// both quantities null adds no MaterialDaten.
						foreach(MaterialPosition mp in position.MaterialCollection)
						{
							//MengeVar Material

							if(mp.GetMengeVar()!=null || mp.MengeFix!=null)
							{
								//ArtikelBasisDaten
								BasisArtikel basisartikel =mp.Artikel.BasisArtikel;				

								decimal ekPreisBasisArtikel;
								//Laden des entprechenden Preises für die Kalkulation.
								ekPreisBasisArtikel = mp.Artikel.EKP  *(1/basisartikel.FaktorEkZuVK)/ basisartikel.EKMenge;
								//in PPS-Einh

								decimal preisInPPS = ekPreisBasisArtikel/basisartikel.FaktorVkZuPPS;

								// A missing quantity becomes zero in the PPS unit and is written
								// back into the MaterialPosition, so afterwards both quantities of
								// every counted material are non-null.
								if(mp.GetMengeVar()==null)
								{
									mp.MengeVar=new WertEinheit(0,basisartikel.PPSEinheit);
								}

								// Both quantities are converted to the article's PPS unit so they
								// can be added and priced in one unit.
								WertEinheit MengeMengeVar=mp.GetMengeVar().GetConverted(basisartikel.PPSEinheit);

								if(mp.MengeFix==null)
								{
									mp.MengeFix=new WertEinheit(0,basisartikel.PPSEinheit);
								}							

								WertEinheit MengeMengeFix=mp.MengeFix.GetConverted(basisartikel.PPSEinheit);

								// Need = runs × variable quantity + fixed quantity, e.g. 4 × 2.5 +
								// 3 = 13 PPS units.
								WertEinheit MaterialBenoetigt=AnzahlDurchlauefe*MengeMengeVar + MengeMengeFix;

								//dieser Wert wird zur Preisermittlung herangezogen
								//Umrechnung nach VK (Staffelpreise)
								decimal MaterialBenoetigt_VKEinheit=MaterialBenoetigt.Wert/basisartikel.FaktorVkZuPPS;
								//Umrechnung nch EK
								decimal MaterialBenoetigt_EKEinheit=MaterialBenoetigt_VKEinheit/basisartikel.FaktorEkZuVK;

								//Laden der Einkaufsstaffelpreise
								Artikel artikel = Artikel.Load(mp.Artikel.ID);

								// The tier price is looked up for the need in purchase units: the
								// PPS amount is divided by FaktorVkZuPPS, then by FaktorEkZuVK,
								// e.g. 13 PPS with factors 1 and 2 becomes 6.5.
								Rabatt colEKRabatt = artikel.GetEinkaufspreisFürMenge(MaterialBenoetigt_EKEinheit);
               

								//Rkalk. weil MaterialBenoetigt.Wert in PPS ist
								decimal EKRabattFestpreisInPPSProMass = colEKRabatt.Wert*(1/basisartikel.FaktorEkZuVK)/basisartikel.EKMenge;
								//Umrechnung nach VK für PPS-Menge.
								decimal verrechnungspreisInPPS = EKRabattFestpreisInPPSProMass/basisartikel.FaktorVkZuPPS;


								//real. EK-Preis für diese Menge
								decimal EK = MaterialBenoetigt.Wert* verrechnungspreisInPPS;
								//Wert merken.
								AnzahlArbeitsgange = AnzahlDurchlauefe;
								mengevar_WE = MengeMengeVar;
								mengefix_WE = MengeMengeFix;
                                        
                                
                                
								// Einzelpreis is the tier price brought back to one PPS unit (Wert
								// × 1/FaktorEkZuVK / EKMenge / FaktorVkZuPPS), and DecBetrag is
								// need × that price; e.g. tier price 10 with factors 2, 5 and 1
								// gives 1 per unit, so 13 units cost 13.
								MaterialDaten m_daten = new MaterialDaten();
								m_daten.MatID=basisartikel.ArtikelID;
								m_daten.StrMatBezeichnung=mp.Bezeichnung;
								m_daten.WertEinh=MaterialBenoetigt;
								m_daten.Einzelpreis=verrechnungspreisInPPS;
								// Every material of the position stores the same run count,
								// AnzahlDurchlauefe.
								m_daten.AnzahlArbeitsgänge=AnzahlArbeitsgange;
								m_daten.DecBetrag=EK;

								if(mengevar_WE!=null)
								{
									m_daten.MengeVar = mengevar_WE;
								}

								if(mengefix_WE!=null)
								{
									m_daten.MengeFix = mengefix_WE;
								}

								//...und in die Collection stecken
								materialCollectionProAG.Add(m_daten);
							}

                                    
						}//end foreach
                                
						//////////////////////////Berechnung Fertigungsmaterial/////////////////////////////////

						decimal ArbeitsgängeFert = 0;
						WertEinheit Bearbeitungszeit = null;
						WertEinheit Rüstzeit = null;
						// Bearbeitungszeit and Rüstzeit are declared outside the resource loop and
						// reset for each resource.
						decimal Lohnminutensatz=0;
						// AnzahlArbeitsgangeLP and dummyLohnminutensatz are not reset per
						// resource, so each keeps its value from an earlier resource until it is
						// reassigned.
						decimal AnzahlArbeitsgangeLP=0;
						decimal dummyLohnminutensatz=0;
                                
                                
						// Resources are sorted by StrukturTyp: single workers become
						// FertigungsDaten, personnel pools and groups become LohnPoolDaten, and
						// any other type adds nothing.
						foreach(EigenleistungRessourcen eigenres in ag.Eigenleistung.Ressourcen)
						{
							// The reset keeps a resource with only one role from inheriting the
							// other time from the previous resource.
							Bearbeitungszeit = null;
							Rüstzeit = null;
							if(eigenres.Ressource.StrukturTyp==WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft)
							{
                                        
                                        
								//Mitarbeiterwerte
								int MitarbeiterID = ((Arbeitskraft)eigenres.Ressource).Personal.ID; 
								string StrMitarbeiterName = eigenres.Ressource.Bezeichnung; 
								ArbeitsgängeFert = AnzahlDurchlauefe;
								// The stored rate is always KostenTSminLohn, even for a setup-only
								// worker whose cost is computed with KostenTAmin.
								Lohnminutensatz=eigenres.KostenTSminLohn;
                                        
								// If the worker is neither Einrichter nor Bearbeiter, hours and
								// wage stay null and the record is still added.
								WertEinheit ArbeitsstundenGesamt = null;
								WertEinheit GesamtkostenMitarbeiter = null;
                                        
								// All times are first converted to the unit with ID 12. With both
								// roles, time = TA + TSLohn × runs and cost = TA × KostenTAmin +
								// TSLohn × KostenTSminLohn × runs; e.g. TA 30, TSLohn 5, 4 runs
								// and rates 1 and 2 give a time total of 50 and a cost of 30 + 40
								// = 70.
								if(eigenres.Einrichter && eigenres.Bearbeiter)
								{                                    
									Bearbeitungszeit = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12));
									Rüstzeit = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12));
                                            
									WertEinheit dummyA = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12));
									WertEinheit dummyA1 = (position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12))) * AnzahlDurchlauefe;
									ArbeitsstundenGesamt = dummyA + dummyA1;
                                            
									WertEinheit dummyB = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12)) * eigenres.KostenTAmin;
									WertEinheit dummyB1 = (position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12))) * eigenres.KostenTSminLohn;
									WertEinheit dummyB2 = (dummyB1) * AnzahlDurchlauefe;
									GesamtkostenMitarbeiter = dummyB + dummyB2;
								}
								else if(eigenres.Einrichter)
								{
									// For setup only, time and cost come from TA alone,
									// independent of the run count, and Bearbeitungszeit stays
									// null.
									Rüstzeit = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12));

									ArbeitsstundenGesamt = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12));

									GesamtkostenMitarbeiter = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12))*eigenres.KostenTAmin;

								}
								else if(eigenres.Bearbeiter)
								{
									// For processing only, TSLohn is multiplied by the run count
									// for both time and cost, and Rüstzeit stays null.
									Bearbeitungszeit = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12));

									ArbeitsstundenGesamt = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12))*AnzahlDurchlauefe;

									WertEinheit dummyB = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12))*eigenres.KostenTSminLohn;
									GesamtkostenMitarbeiter = dummyB*AnzahlDurchlauefe;
								}
                                        
								FertigungsDaten f_daten = new FertigungsDaten();
                                        
								f_daten.MitarbeiterID=MitarbeiterID;
								f_daten.StrMitarbeiterName=StrMitarbeiterName;
								// Hours and wage already include the run multiplier wherever the
								// role applies it.
								f_daten.ArbeitsStunden=ArbeitsstundenGesamt;
								f_daten.Lohn=GesamtkostenMitarbeiter;
								f_daten.LohnMinutenSatz=Lohnminutensatz;
								f_daten.AnzahlArbeitsgänge=ArbeitsgängeFert;
								f_daten.Bearbeitungszeit=Bearbeitungszeit;
								f_daten.Rüstzeit=Rüstzeit;

								//...und in die Collection stecken
								fertigungsCollectionProAG.Add(f_daten);
                                        
							}// end if Mitarbeiter

							if(eigenres.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Personalpool
								|| eigenres.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Personengruppe)
							{
								//Lohnpoolwerte
								int LohnpoolID = ((IDatabaseRow)eigenres.Ressource).ID;
								string StrLohnPoolName = eigenres.Ressource.Bezeichnung;
								// AnzahlRessourcen multiplies time and wage for pools and groups
								// alike, but only pools store it as the employee count; groups
								// store their member count instead.
								int AnzahlEingesetzteMitarbeiter = eigenres.AnzahlRessourcen;
								AnzahlArbeitsgangeLP = AnzahlDurchlauefe;
                                        
								if(eigenres.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Personengruppe)
								{
									// For a Gespann, the group rate is split over its members,
									// e.g. 3 over 4 members gives 0.75; an empty member list makes
									// the decimal division throw DivideByZeroException. A Team
									// uses the full rate.
									if(((ArbeitskraftGruppe)eigenres.Ressource).SpStatus==SpezifikationStatus.Gespann)
									{
										dummyLohnminutensatz = eigenres.KostenTSminLohn/((ArbeitskraftGruppe)eigenres.Ressource).ArbeitskraftListe.Count;
									}
									else if(((ArbeitskraftGruppe)eigenres.Ressource).SpStatus==SpezifikationStatus.Team)
									{
										dummyLohnminutensatz = eigenres.KostenTSminLohn;
									}
								}
								else
								{
									dummyLohnminutensatz = eigenres.KostenTSminLohn;
								}

								WertEinheit ArbeitsstundenGesamtFert=null;
								WertEinheit LohnGesamtFert = null;


								// With both roles, time = (TA + TSLohn × runs) × AnzahlRessourcen,
								// and the same rate is used for setup and processing; e.g. TA 30,
								// TSLohn 5, 4 runs, rate 0.75 and 2 resources give a time of 100
								// and a wage of 45 + 30 = 75.
								if(eigenres.Einrichter && eigenres.Bearbeiter)
								{
									Bearbeitungszeit = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12));
									Rüstzeit = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12));

									WertEinheit dummyA = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12)) * eigenres.AnzahlRessourcen;
									WertEinheit dummyA1 = (position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12)) * AnzahlDurchlauefe) * eigenres.AnzahlRessourcen;
									ArbeitsstundenGesamtFert = dummyA + dummyA1;

									WertEinheit dummyB = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12)) * dummyLohnminutensatz * eigenres.AnzahlRessourcen;
									WertEinheit dummyB1 = (position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12)) * dummyLohnminutensatz * eigenres.AnzahlRessourcen);
									WertEinheit dummyB2 = (dummyB1)*AnzahlDurchlauefe;
									LohnGesamtFert = dummyB + dummyB2;
								}
								else if(eigenres.Einrichter)
								{
									// For setup only, the value is TA × AnzahlRessourcen, with no
									// run multiplier.
									Rüstzeit = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12));
									ArbeitsstundenGesamtFert = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12))*eigenres.AnzahlRessourcen;

									LohnGesamtFert = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.GetConverted(EinheitenTabelle.GetEinheitByID(12))*dummyLohnminutensatz*eigenres.AnzahlRessourcen;
								}
								else if(eigenres.Bearbeiter)
								{
									// For processing only, the value is TSLohn × runs ×
									// AnzahlRessourcen for both time and wage.
									Bearbeitungszeit = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12));

									ArbeitsstundenGesamtFert = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12))*AnzahlDurchlauefe*eigenres.AnzahlRessourcen;

									WertEinheit dummyB = position.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(EinheitenTabelle.GetEinheitByID(12))*dummyLohnminutensatz*eigenres.AnzahlRessourcen;
									LohnGesamtFert = dummyB*AnzahlDurchlauefe;
								}                                        

								//neues Lohnpoolobjekt anlegen
								LohnPoolDaten l_daten = new LohnPoolDaten();                                		
								l_daten.LohnpoolID = LohnpoolID;
								l_daten.StrLohnPoolName = StrLohnPoolName;                                		                                
								l_daten.ArbeitsStunden = ArbeitsstundenGesamtFert;
								l_daten.Lohn = LohnGesamtFert;                                        
								l_daten.LohnMinutenSatz=dummyLohnminutensatz;                                        
								l_daten.AnzahlArbeitsgänge=AnzahlArbeitsgangeLP;

								// Times not set by a role stay null from the reset at the top of
								// the loop.
								l_daten.Rüstzeit=Rüstzeit;
								l_daten.Bearbeitungszeit = Bearbeitungszeit;

								// Pools keep the planned AnzahlRessourcen; a group whose status is
								// neither Team nor Gespann gets no PoolTyp here.
								if(eigenres.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Personalpool)
								{
									l_daten.AnzahlEingesetzteMitarbeiter= AnzahlEingesetzteMitarbeiter;

									l_daten.PoolTyp=poolTyp.Personalpool;
								}
								else if(eigenres.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Personengruppe)
								{
									l_daten.AnzahlEingesetzteMitarbeiter = ((ArbeitskraftGruppe)eigenres.Ressource).ArbeitskraftListe.Count;

									if(((ArbeitskraftGruppe)eigenres.Ressource).SpStatus==SpezifikationStatus.Team)
									{
										l_daten.PoolTyp=poolTyp.Team;
									}
									if(((ArbeitskraftGruppe)eigenres.Ressource).SpStatus==SpezifikationStatus.Gespann)
									{
										l_daten.PoolTyp=poolTyp.Gespann;
									}
								}

								//...und in die Collection stecken
								lohnPoolCollectionProAG.Add(l_daten);
                                        
							}
						}//end Foreach
					}//end If position.CanEigenleistung==true && position.CanFremdleistung==false

					// For a position without external work these stay null and 0 and are stored
					// that way, so the record's two WertEinheit properties become null, replacing
					// the instances its constructor made.
					WertEinheit mengeFremdfertigungGesamt =null;
					WertEinheit mengeFremdfertigung =null;
					WertEinheit ausbringmengeProAG =null;
					decimal preisFremdleistungGesamt=0;
					decimal preisFremdleistung =0;
					if(position.CanFremdleistung)
					{
						// External quantity = BearbeitungsMenge × runs, converted to the PPS unit
						// of the external article; e.g. 50 per run over 4 runs gives 200.
						FremdleistungFlag=true;
                                
						//Nominalwert
						mengeFremdfertigungGesamt = 
							position.BearbeitungsMenge * AnzahlDurchlauefe;
						//In PPS konvertieren, wenn nötig
						BasisArtikel basisfremdleistung = ag.FremdleistungArtikel.BasisArtikel;
						//Artikelmenge in PPS
						mengeFremdfertigung =  mengeFremdfertigungGesamt.GetConverted(basisfremdleistung.PPSEinheit);
						//Ausbringmenge in PPS
						ausbringmengeProAG = position.BearbeitungsMenge.GetConverted(basisfremdleistung.PPSEinheit);

						//1. in VK-Einheit umrechnen
						decimal mengeFremdfertigung_VKEinheit=mengeFremdfertigung.Wert/basisfremdleistung.FaktorVkZuPPS;
						//2. in EK-Einheit umrechnen
						decimal mengeFremdfertigung_EKEinheit=mengeFremdfertigung_VKEinheit/basisfremdleistung.FaktorEkZuVK;

						//alle EK-Staffelpreise für den Artikel holen
						RabattCollection collpreiseFremdleistung = RabattCollection.EinkaufArtikelStaffelpreise(ag.FremdleistungArtikel);

						//festPreis=mind. = int.maxvalue
						decimal festPreis=int.MaxValue;                                

						// Only valid tiers of type FestpreisAbMenge (tier quantity ≤ need in EK
						// units) or FestpreisBisMenge (tier quantity ≥ need) compete, and the
						// lowest Wert wins; e.g. a need of 100 with tiers 'ab 50: 8', 'ab 200: 6'
						// and 'bis 150: 9' picks 8.
						foreach (Rabatt rabatt in collpreiseFremdleistung.Rabatte)
						{
							// Tiers failing IsGültig, and tiers of any other RabattTyp, are
							// ignored.
							if(rabatt.IsGültig())
							{
								//wenn der Preis auch gültig ist und gleich oder größer der angegeben Menge ist und
								//und die Menge nachweislich mit dem Preis harmoniert
								if(rabatt.RabattTyp==RabattTyp.FestpreisAbMenge
									&& rabatt.Menge <= mengeFremdfertigung_EKEinheit
									&& rabatt.Wert < festPreis)
								{
									//neuen festPreis
									festPreis=rabatt.Wert;
								}
								//Bis max. Menge
								if(rabatt.RabattTyp==RabattTyp.FestpreisBisMenge
									&& rabatt.Menge >= mengeFremdfertigung_EKEinheit
									&& rabatt.Wert < festPreis)
								{
									//neuen festPreis
									festPreis=rabatt.Wert;	
								}
							}
						}
						//in PPS (alle EK-staffelpreise kommen immer in VK-Einheiten an)
						decimal festPreisInPPSProMass = festPreis/basisfremdleistung.EKMenge * (1/basisfremdleistung.FaktorEkZuVK);
                                
						//in VK-Einh, weil PPS Menge_in_pps sind
						decimal festPreisVK = festPreisInPPSProMass/basisfremdleistung.FaktorVkZuPPS;

						//1.Preis, der die Staffelmenge berät (in PPS)
						preisFremdleistung=festPreisVK;
						//2.Gesamtfremd
						preisFremdleistungGesamt =  festPreisVK * (mengeFremdfertigung.Wert);
					}


                            
                            
					//Daten für eine AG-Position dem CollectionMember übergeben
                            
					ag_mit_technologiedaten.MaterialCollectionProAG=materialCollectionProAG;
					// The collections are assigned even when empty, so every record carries
					// non-null, possibly empty, collections.
					ag_mit_technologiedaten.FertigungsCollectionProAG=fertigungsCollectionProAG;
					ag_mit_technologiedaten.LohnPoolCollectionProAG=lohnPoolCollectionProAG;

					// ArbeitsgangID receives the position's PosID, not an ID of the Arbeitsgang
					// object.
					ag_mit_technologiedaten.ArbeitsgangID = position.PosID;
					ag_mit_technologiedaten.StrArbeitsgangBezeichnung = position.Arbeitsgang.Bezeichnung;
					ag_mit_technologiedaten.MengeAuftragDurchLosgröße=MengeAuftragDurchLosgröße;
					ag_mit_technologiedaten.MengeVarBenötigteStück=mengeVarBenötigt;
					ag_mit_technologiedaten.MengeFixGesamt=mengeFixBenötigt;
					ag_mit_technologiedaten.Eigengefertigt=EigenleistungFlag;
					ag_mit_technologiedaten.AnzahlDurchläufe=AnzahlDurchlauefe;
					ag_mit_technologiedaten.Fremdgefertigt=FremdleistungFlag;
					ag_mit_technologiedaten.AusbringmengeProAG=ausbringmengeProAG;
					// This receives the total converted to PPS units, not the unconverted product
					// computed first.
					ag_mit_technologiedaten.MengeFremdfertigungGesamt=mengeFremdfertigung;
					ag_mit_technologiedaten.PreisFremdleistung=preisFremdleistung;
					ag_mit_technologiedaten.PreisFremdleistungGesamt=preisFremdleistungGesamt;

					//die Größen mit den berechneten Technologiedaten in die Collection packen.
					technologiegrößen.Add(ag_mit_technologiedaten);
				}//end if(position.MengeVar!=0 || position.MengeFix!=0)
			}//end foreach
			// This replaces any earlier list on the calculation; with no qualifying positions it
			// is set to an empty list.
			kalkulation.Technologiegrößen=technologiegrößen;
		}//end methode
	}//end klasse
}//end namespace
