/*
 * Holds the value side of a document article position: plain accessors over backing fields, plus
 * derived prices, quantities and conversion factors that depend on the owning document (beleg),
 * the article, the supplier catalogue article and the purchase factor object ekf. The ekf object
 * holds price quantity, display and calculation factors, unit ID and direction flag, and setters
 * replace it through EinkaufsFaktor.GetEinkaufsFaktor instead of changing it. The EinzelPreis and
 * Rabatt setters recompute the cached VKpreis, and several setters write a change entry to
 * beleg.History. Most derived getters dereference beleg, so they need a loaded document (see
 * BelegGeladen). HatFolgeposition and HatHauptbelegFolgeposition query the database for follow-up
 * positions.
 */
using WindowsControlLibrary;
using System;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Lagerverwaltung;
using DatabaseLibrary.Base;
using FiBuModul.Base;

namespace WaWi.Belege.Base
{
    /// <summary>
    /// Basisklasse für Artikelpositionen im Warenwirtschaftssystem.
    /// </summary>
    public partial class BasisArtikelPosition :  IArtikelPosition
	{
		/// <summary>
		/// Lazily resolves the sales collective account and keeps it in step with sammelkontoVKID.
		/// A stored nonzero ID is loaded as a Sachkonto. With ID 0, the Forderungenkonto from the
		/// FiBu parameters is used and its ID is stored. A cached object whose ID field is still 0
		/// copies its ID into the field.
		/// </summary>
		public IKontoInterface SammelkontoVK
		{
			get
			{
                if (sammelkontoVK == null)
                {
                    if (sammelkontoVKID != 0)
                        sammelkontoVK = KontoFactory.CreateKonto(user, sammelkontoVKID, KontoArt.Sachkonto);
                    else
                    {
                        sammelkontoVK = fibuParameter.Forderungenkonto;
                        sammelkontoVKID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(sammelkontoVK);
                    }
                }
                else if (sammelkontoVKID == 0)
                {
                    sammelkontoVKID = sammelkontoVK.ID;
                }

                return sammelkontoVK;
            }
			// A non-null account stores its ID and is logged in the document history. Null sets
			// the ID to 0, so the next read falls back to the Forderungenkonto.
			set
			{
				sammelkontoVK = value;
				if (sammelkontoVK != null)
				{
					sammelkontoVKID = sammelkontoVK.ID;
					beleg.History.LogItemGeändert(Sprachtools.Translate("ArtikelpositionssammelVKkonto"), value.ToString());
				}
				else
				{
					sammelkontoVKID = 0;
				}
			}
		}

        public byte TeilsummenZugehörigkeit
        {
            get => teilsummenZugehörigkeit;
            set => teilsummenZugehörigkeit = value;
        }

		/// <summary>
		/// True when the purchase and sales units differ. This is evaluated only in purchase
		/// documents, or once per setting of verkaufsbelegberücksichtigen. A supplier catalogue
		/// article's WaWi unit is compared with the base article's sales unit; without one, the
		/// base article's purchase and sales units are compared.
		/// </summary>
		public bool bEkVkEinheitenUnterschiedlich
		{
			get
			{
				if(beleg != null && BasisArtikel != null)
				{
					if(BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) || verkaufsbelegberücksichtigen)
					{
						// Reading the flag consumes it, so in a sales document the next read
						// returns false unless the flag is set again. Any getter that reads this
						// property, such as bVerkaufseinheitAusgewählt, also consumes it.
						verkaufsbelegberücksichtigen = false;
						BasisArtikel basisArtikel  = this.Artikel.BasisArtikel;
						WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog katalogartikel = this.Lieferantenartikel;
						if (katalogartikel != null)
						{
							return !(katalogartikel.WaWiEinheit.ID == basisArtikel.VkEinheit.ID);
						}
						else
						{
							return !(basisArtikel.EkEinheit.ID == basisArtikel.VkEinheit.ID);
						}
					}
				}
				return false;
			}
		}

		public bool BelegGeladen
		{
			get
			{
				return this.beleg != null;
			}
		}

		/// <summary>
		/// Stücklisten-null positions always count as stock-managed. Other positions follow the
		/// base article's flag and are false without an article.
		/// </summary>
		public bool Bestandsführung
		{
            get
			{
                if (PositionsTyp == PositionsTyp.StücklistenNullpositionsTyp)
                    return true;
                else
                    return Artikel != null && artikel.BasisArtikel.Bestandführung;
            }
		}

		/// <summary>
		/// The setter builds a new ekf with the same quantity, display factor and unit and the new
		/// direction, and does so only when the direction actually changes.
		/// </summary>
		public bool bFaktorLagerZuEk
		{
			get
			{
				return ekf.bFaktorLagerZuEk;
			}
			set
			{
				if(ekf.bFaktorLagerZuEk != value)
				{
					ekf = EinkaufsFaktor.GetEinkaufsFaktor(ekf.EKMenge, ekf.FaktorEkZuLagerZurAnzeige, ekf.EkEinheitID, value);
				}
			}
		}

		public bool bLieferantenartikelMitBasisartikelVerkauf
		{
			get
			{
				return this.beleg != null && this.Lieferantenartikel != null && this.Artikel != null && this.Artikel.BasisArtikel != null && BelegTypen.IsVerkaufbeleg(this.beleg.BelegTyp);
			}
		}

		/// <summary>
		/// True when the position is priced in the base article's sales unit: the units differ (or
		/// a supplier article is sold in a sales document) and the current ekf unit equals that
		/// sales unit. The price and quantity conversions below branch on this.
		/// </summary>
		public bool bVerkaufseinheitAusgewählt
		{
			get
			{
				return (this.bEkVkEinheitenUnterschiedlich || bLieferantenartikelMitBasisartikelVerkauf) && ekf.EkEinheit.ID == this.BasisArtikel.VkEinheit.ID;
			}
		}

		public bool Deleted
		{
			get
			{
				return this.deleted;
			}
			set
			{
				this.deleted = value;
			}
		}

		public bool Direktlieferung
		{
			get
			{
				return this.direktlieferung;
			}
			set
			{
				this.direktlieferung = value;
			}
		}

		public bool Einkaufbedarfsliste
		{
			get
			{
				return this.einkaufbedarfsliste;
			}
			set
			{
				this.einkaufbedarfsliste = value;
			}
		}

		public bool EinkaufKonsignation
		{
			get
			{
				return this.einkaufkonsignation;
			}
			set
			{
				this.einkaufkonsignation = value;
			}
		}

		public bool EinlagerungErzeugen
		{
			get
			{
				return this.einlagerungErzeugen;
			}
		}

		/// <summary>
		/// Checks in memory first. A position qualifies if part of it was already called off, or if
		/// it has an invoiced quantity outside return documents and travel cost positions. Only
		/// then does the database decide: the result is true if a purchase position references this
		/// ID as BestellungArtikelPositionenID. The id field is read directly, so the ID property's
		/// exception is not raised here.
		/// </summary>
		public bool HatFolgeposition
		{
			get
			{
                // When abgerufeneMenge is nonzero, the || short-circuits, so beleg is only
                // dereferenced when nothing was called off.
                bool hatFolgePosition = this.abgerufeneMenge != 0M || (this.InRechnung != 0M && !BelegTypen.IsRetourebelegEK(beleg.BelegTyp) && !BelegTypen.IsRetourebelegVK(beleg.BelegTyp) && positionsTyp != PositionsTyp.Reisekosten && positionsTyp != PositionsTyp.Reisepauschale);
				if (hatFolgePosition)
				{
					DatabaseLibrary.IDatabaseConnection dbConn = this.dbConn;
					string text = "SELECT EinkaufArtikelPositionenID FROM einkaufartikelpositionen WHERE BestellungArtikelPositionenID=";					
					text = text + this.id.ToString() + " LIMIT 1";
					return dbConn.getScalar(text, new Parameter[0]) != null;
				}
				return hatFolgePosition;
			}
		}

		/// <summary>
		/// Always queries for an order position whose predecessor is this position and whose
		/// eFolgeverarbeitungsTyp is null or 0. The result is true if at least one such row exists.
		/// </summary>
		public bool HatHauptbelegFolgeposition
		{
			get
			{
				IDatabaseConnection dbConn = this.dbConn;
				object scalar = dbConn.getScalar(String.Format("SELECT BestellungartikelpositionenID FROM bestellungartikelpositionen WHERE VorgaengerartikelpositionenID={0} AND IFNULL(eFolgeverarbeitungsTyp,0)=0 LIMIT 1", this.id), new Parameter[0]);
				return scalar != null;
			}
		}

		public bool IstFix
		{
			get
			{
				return this.istFix;
			}
			set
			{
				this.istFix = value;
			}
		}

		public bool IstRetourePos
		{
			get
			{
				return this.istRetourePos;
			}
			set
			{
				this.istRetourePos = value;
			}
		}

		/// <summary>
		/// Plain article positions report that they are not a super position and belong to none.
		/// Values assigned to GehörtZuSuperPosition, LebenslaufErzeugen and SuperPosTag are
		/// discarded.
		/// </summary>
		public bool IstSuperPosition
		{
			get
			{
				return false;
			}
		}

		public SuperPosition GehörtZuSuperPosition
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public bool KonditionsArtikel
		{
			get
			{
				return this.konditionsArtikel;
			}
			set
			{
				this.konditionsArtikel = value;
			}
		}

		public bool Lagerbebucht
		{
			get
			{
				return this.lagerbebucht;
			}
		}

		public bool LebenslaufErzeugen
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

        public bool Markiert
		{
			get
			{
                return markiert;
			}
			set
			{
                markiert = value;
			}
		}

        public bool PositionReservieren
		{
			get
			{
				return positionReservieren;
			}
			set
			{
				positionReservieren = value;
			}
		}

        public bool PositionsCache
		{
			get
			{
                return positionsCache;
			}
			set
			{
                positionsCache = value;
			}
		}

		public bool Provisionierbar
		{
			get
			{
                return provisionierbar;
			}
			set
			{
                provisionierbar = value;
			}
		}

		public bool RohstoffpreisAbfragen
		{
			get
			{
				return this.rohstoffpreisAbfragen;
			}
			set
			{
				this.rohstoffpreisAbfragen = value;
			}
		}

		public bool RüstscheinErzeugen
		{
			get
			{
				return this.rüstscheinErzeugen;
			}
		}

		public bool Skontierbar
		{
			get
			{
				return this.skontierbar;
			}
			set
			{
				this.skontierbar = value;
			}
		}

		public SuperPosTagEnum SuperPosTag
		{
			get
			{
				return SuperPosTagEnum.Standard;
			}
			set
			{
			}
		}

        /// <summary>
        /// A partial call-off is allowed unless the position carries a valid Stückliste ID whose
        /// Stückliste uses serial numbers. The short-circuit avoids loading the Stückliste when the
        /// ID is invalid.
        /// </summary>
        public bool TeilabrufZulässig
		{
			get
			{
                return !DatensatzToolkit.IsValidID(this.stücklisteID) || !this.Stückliste.HatSeriennummernführung;
            }
		}

		public bool VerkaufKonsignation
		{
			get
			{
				return this.verkaufkonsignation;
			}
			set
			{
				this.verkaufkonsignation = value;
			}
		}

		public bool WirdGelöscht
		{
			get
			{
				return wirdGelöscht;
			}
		}

		/// <summary>
		/// Travel cost positions in an invoice, and travel flat-rate positions in a credit note or
		/// in a return delivery note without storage creation, count their full Menge as called
		/// off. Because &amp;&amp; binds tighter than ||, !einlagerungErzeugen applies only to the
		/// return delivery note. Example: a Reisekosten position with Menge 3 in a Rechnung reports
		/// 3 whatever is stored. Without a document, the type is Unspecified and the stored value
		/// is returned.
		/// </summary>
		public decimal AbgerufeneMenge
		{
			get
			{
                BelegTyp belegTyp = this.beleg == null ? BelegTyp.Unspecified : this.beleg.BelegTyp;
                if ((this.PositionsTyp == PositionsTyp.Reisekosten && belegTyp == BelegTyp.Rechnung) ||
                        (this.PositionsTyp == PositionsTyp.Reisepauschale && (belegTyp == BelegTyp.Gutschrift || belegTyp == BelegTyp.Retourelieferschein && !einlagerungErzeugen)) )
					return this.Menge;
				else
					return this.abgerufeneMenge;
			}
			set
			{
				this.abgerufeneMenge = value;
			}
		}

		public decimal AbschlagsMenge
		{
			get
			{
				return this.abschlagsMenge;
			}
			set
			{
				this.abschlagsMenge = value;
			}
		}

		/// <summary>
		/// Alias for EinheitUmrechnungsFaktorZurAnzeige in both directions.
		/// </summary>
		public decimal EinheitUmrechnungsFaktor
		{
			get
			{
                return EinheitUmrechnungsFaktorZurAnzeige;
			}
			set
			{
				this.EinheitUmrechnungsFaktorZurAnzeige = value;
			}
		}

		/// <summary>
		/// In a purchase document where the sales unit is selected and a supplier article is set,
		/// the display and calculation factors swap roles; in all other cases this returns the
		/// display factor. The setter compares with and replaces ekf's display factor, keeping
		/// quantity, unit and direction.
		/// </summary>
		public decimal EinheitUmrechnungsFaktorZurAnzeige
		{
			get
			{
                if (!BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) || !bVerkaufseinheitAusgewählt || lieferantenartikel == null)
                    return ekf.FaktorEkZuLagerZurAnzeige;
                else
                    return ekf.FaktorEkZuLagerZurBerechnung;
            }
			set
			{
                if (ekf.FaktorEkZuLagerZurAnzeige != value)
                {
                    ekf = EinkaufsFaktor.GetEinkaufsFaktor(ekf.EKMenge, value, ekf.EkEinheitID,ekf.bFaktorLagerZuEk);
                }
            }
		}

		/// <summary>
		/// Mirror of EinheitUmrechnungsFaktorZurAnzeige: it returns the calculation factor except
		/// in the swapped purchase/sales-unit case. Both getters read Beleg.BelegTyp, so they need
		/// a loaded document.
		/// </summary>
		public decimal EinheitUmrechnungsFaktorZurBerechnung
		{
			get
			{
				if (!BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) || !bVerkaufseinheitAusgewählt || lieferantenartikel == null)
					return ekf.FaktorEkZuLagerZurBerechnung;
				else
					return ekf.FaktorEkZuLagerZurAnzeige;
			}
		}

		/// <summary>
		/// Starts from the net unit price in the purchase unit and multiplies by the price quantity
		/// when the sales unit is selected. With a supplier article linked to a base article, it
		/// then rescales from the supplier's price quantity and factor to the base article's.
		/// Example: 10 / MengeProPreis 1 / supplier factor 12 × base factor 1 × EKMenge 1 =
		/// 0.8333…. A zero supplier price quantity or factor raises DivideByZeroException.
		/// </summary>
		public decimal EinzelNettoEKP
		{
			get
			{
				decimal einzelPreisInEinkaufsEinheitNetto = this.EinzelPreisInEinkaufsEinheitNetto;
				if (bVerkaufseinheitAusgewählt)
				{
					einzelPreisInEinkaufsEinheitNetto *= this.MengeProPreis;
				}
				if (Lieferantenartikel != null && Lieferantenartikel.Artikel != null && Lieferantenartikel.Artikel.BasisArtikel != null)
				{
					einzelPreisInEinkaufsEinheitNetto = einzelPreisInEinkaufsEinheitNetto / Lieferantenartikel.MengeProPreis / Lieferantenartikel.FaktorEkZuLagerZurBerechnung * BasisArtikel.FaktorEkZuLagerZurBerechnung * BasisArtikel.EKMenge;
				}
				return einzelPreisInEinkaufsEinheitNetto;
			}
		}

		public decimal EinzelPreis
		{
			get
			{
				return this.einzelPreis;
			}
			set
			{
				// The comparison uses the rounded value, so an input that only differs beyond six
				// decimals leaves no history entry.
				if (FMath.Round(value, 6) != this.einzelPreis)
				{
					this.beleg.History.LogItemGeändert(Sprachtools.Translate("Artikelpositionseinzelpreis"), value.ToString());
				}
				// The price is stored with six decimals (12.3456789 becomes 12.345679),
				// independent of the document's NksPreise.
				this.einzelPreis = FMath.Round(value, 6);
				// Recomputes the discounted unit sales price for quantity 1 and price quantity 1.
				// The discount applies only without an article or when the base article allows a
				// position discount.
				this.VKpreis = Belege.PositionsGesamtpreisBerechnen(this.einzelPreis, 1M, 1M, (this.Artikel == null || this.BasisArtikel.PositionsRabatt) ? this.rabatt : 0M, this.beleg.NksPreise, this.bVerkaufseinheitAusgewählt);
			}
		}

		/// <summary>
		/// In a gross document the stored price is already gross. Otherwise tax at the tax key's
		/// rate is added (rate 0 without a key) and the result is rounded to the document's price
		/// decimals.
		/// </summary>
		public decimal EinzelPreisBrutto
		{
			get
			{
				if (this.beleg.BruttoNetto == BruttoNetto.Brutto)
				{
					return this.EinzelPreis;
				}
				return FMath.Round(FMath.NettoSteuernAufschlagen(this.EinzelPreis, (this.Steuerschlüssel == null) ? 0M : this.Steuerschlüssel.Steuersatz), this.beleg.NksPreise);
			}
		}

		/// <summary>
		/// Converts the unit price to the purchase unit with the calculation factor only when the
		/// sales unit is selected. It rounds to the quantity-decimals setting MengenAngabenMaxNKS,
		/// not to the price decimals.
		/// </summary>
		public decimal EinzelPreisInEinkaufsEinheit
		{
			get
			{
				return Math.Round(bVerkaufseinheitAusgewählt ? EinzelPreis * EinheitUmrechnungsFaktorZurBerechnung : EinzelPreis, einr.MengenAngabenMaxNKS);
			}
		}

		/// <summary>
		/// Same conversion and rounding as EinzelPreisInEinkaufsEinheit, starting from the gross
		/// unit price.
		/// </summary>
		public decimal EinzelPreisInEinkaufsEinheitBrutto
		{
			get
			{
				decimal einzelPreisBrutto = EinzelPreisBrutto;
				if (bVerkaufseinheitAusgewählt)
				{
					einzelPreisBrutto *= EinheitUmrechnungsFaktorZurBerechnung;
				}
				return Math.Round(einzelPreisBrutto, einr.MengenAngabenMaxNKS);
			}
		}

		/// <summary>
		/// Same conversion and rounding as EinzelPreisInEinkaufsEinheit, starting from the net unit
		/// price.
		/// </summary>
		public decimal EinzelPreisInEinkaufsEinheitNetto
		{
			get
			{
				decimal einzelPreisNetto = EinzelPreisNetto;
				if (bVerkaufseinheitAusgewählt)
				{
					einzelPreisNetto *= EinheitUmrechnungsFaktorZurBerechnung;
				}
				return Math.Round(einzelPreisNetto, einr.MengenAngabenMaxNKS);
			}
		}

		/// <summary>
		/// Mirror of EinzelPreisBrutto: a net document returns the stored price, otherwise tax is
		/// removed and the result is rounded to NksPreise.
		/// </summary>
		public decimal EinzelPreisNetto
		{
			get
			{
				if (this.beleg.BruttoNetto == BruttoNetto.Netto)
				{
					return this.EinzelPreis;
				}
				return FMath.Round(FMath.BruttoSteuernAbschlagen(this.EinzelPreis, (this.Steuerschlüssel == null) ? 0M : this.Steuerschlüssel.Steuersatz), this.beleg.NksPreise);
			}
		}

        /// <summary>
        /// Liefert den Nettoeinzelpreis der Position nach Abzug des Rabatts
        /// </summary>
        public decimal EinzelPreisNettoNachRabatt
        {
            // Rabatt is a percentage and the result is not rounded. Example: net 100 with Rabatt
            // 15 gives 100 − 15 = 85.
            get
            {
                return EinzelPreisNetto - (EinzelPreisNetto * (this.Rabatt / 100));
            }
        }

        public decimal EKP
		{
			get
			{
				return this.ekp;
			}
			set
			{
				// Every assigned purchase price is rounded to the document's price decimals, so
				// Beleg must be loaded.
				this.ekp = FMath.Round(value, this.Beleg.NksPreise);
			}
		}

		/// <summary>
		/// Takes the factor from the supplier article for ArtikelPosition. For BasisArtikelPosition
		/// in a purchase document whose article ID is above 1, it takes the base article's factor.
		/// All other cases give 1. These values come from the article data, not from ekf.
		/// </summary>
		public decimal FaktorEkZuLagerZurAnzeige
		{
			get
			{
				if (this.positionsTyp == PositionsTyp.ArtikelPosition && this.Lieferantenartikel != null)
				{
					return this.lieferantenartikel.FaktorEkZuLagerZurAnzeige;
				}
				if (this.positionsTyp == PositionsTyp.BasisArtikelPosition && this.Artikel != null && this.Artikel.ID > 1 && BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp))
				{
					return this.BasisArtikel.FaktorEkZuLagerZurAnzeige;
				}
				return 1M;
			}
		}

		/// <summary>
		/// Same selection as FaktorEkZuLagerZurAnzeige, returning the calculation factor.
		/// </summary>
		public decimal FaktorEkZuLagerZurBerechnung
		{
			get
			{
				if (this.positionsTyp == PositionsTyp.ArtikelPosition && this.Lieferantenartikel != null)
				{
					return this.lieferantenartikel.FaktorEkZuLagerZurBerechnung;
				}
				if (this.positionsTyp == PositionsTyp.BasisArtikelPosition && this.Artikel != null && this.artikel.ID > 1 && BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp))
				{
					return this.BasisArtikel.FaktorEkZuLagerZurBerechnung;
				}
				return 1M;
			}
		}

		/// <summary>
		/// VKpreis already includes the position discount, so discount 0 is passed here. Menge is
		/// priced per MengeProPreis and rounded to the document-currency decimals.
		/// </summary>
		public decimal GesamtPreis
		{
			get
			{
				return Belege.PositionsGesamtpreisBerechnen(this.VKpreis, this.MengeProPreis, this.Menge, 0M, this.beleg.NksBelegwährung, bVerkaufseinheitAusgewählt);
			}
		}

		private decimal GesamtEKP
		{
			get
			{
				// When priced in the sales unit (except a supplier article in a sales document),
				// Menge is converted to purchase units first. Example: Menge 24 with factor 12
				// becomes 2. A zero factor raises DivideByZeroException.
				return FMath.Round(Belege.GesamtEkpBerechnen(EKP, bVerkaufseinheitAusgewählt && !bLieferantenartikelMitBasisartikelVerkauf ? Menge / EinheitUmrechnungsFaktorZurBerechnung : Menge, MengeProPreis));
			}
		}

		/// <summary>
		/// Gross and net totals follow the same rule as the unit prices, but round to
		/// NksBelegwährung instead of NksPreise.
		/// </summary>
		public decimal GesamtPreisBrutto
		{
			get
			{
				if (this.beleg.BruttoNetto == BruttoNetto.Brutto)
				{
					return this.GesamtPreis;
				}
				return FMath.Round(FMath.NettoSteuernAufschlagen(this.GesamtPreis, (this.Steuerschlüssel == null) ? 0M : this.Steuerschlüssel.Steuersatz), this.beleg.NksBelegwährung);
			}
		}

		public decimal GesamtPreisNetto
		{
			get
			{
				if (this.beleg.BruttoNetto == BruttoNetto.Netto)
				{
					return this.GesamtPreis;
				}
				return FMath.Round(FMath.BruttoSteuernAbschlagen(this.GesamtPreis, (this.Steuerschlüssel == null) ? 0M : this.Steuerschlüssel.Steuersatz), this.beleg.NksBelegwährung);
			}
		}

		public decimal InRechnung
		{
			get
			{
				// Travel cost and travel flat-rate positions report their full quantity as
				// invoiced.
				if (this.positionsTyp == PositionsTyp.Reisekosten || this.positionsTyp == PositionsTyp.Reisepauschale)
				{
					return this.menge;
				}
				return this.inRechnung;
			}
			set
			{
				this.inRechnung = value;
			}
		}

		public decimal Lieferantenrabatt
		{
            get
			{
				return this.lieferantenrabatt;
			}
            set
            {
				// Only a changed discount is logged, but the value is always assigned.
				if(value != lieferantenrabatt)
                {
					beleg.History.LogItemGeändert(Sprachtools.Translate("Lieferantenrabatt"), value.ToString());
                }

				lieferantenrabatt = value;
            }
		}


		public decimal Marge
		{
			get
			{
				// The net total is converted with Wert_BW2MW before being compared with GesamtEKP.
				// This is the same conversion that Rohertrag uses when the document is not printed
				// in its own currency.
				return FMath.Round(FMath.Marge(this.GesamtEKP, this.beleg.Wert_BW2MW(this.GesamtPreisNetto, 10, null)));
			}
		}

		/// <summary>
		/// MaxMenge and Menge read and write the same menge field.
		/// </summary>
		public decimal MaxMenge
		{
			get
			{
				return this.menge;
			}
			set
			{
				this.menge = value;
			}
		}

		public decimal Menge
		{
			get
			{
				return this.menge;
			}
			set
			{
				this.menge = value;
			}
		}

		public decimal PosMengeImHB
		{
			get
			{
				// Reads the same menge field as Menge.
				return this.menge;
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		/// <summary>
		/// The price quantity lives in ekf.EKMenge. A changed value rebuilds ekf. In purchase
		/// documents the display factor, unit and direction are kept. Elsewhere the factor becomes
		/// 1, the unit becomes the position's WaWi unit and the direction flag false.
		/// </summary>
		public decimal MengeProPreis
		{
			get
			{
				return this.ekf.EKMenge;
			}
			set
			{
				if (this.ekf.EKMenge != value)
				{
					this.ekf = (BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp) ? EinkaufsFaktor.GetEinkaufsFaktor(value, this.ekf.FaktorEkZuLagerZurAnzeige, this.ekf.EkEinheitID, this.ekf.bFaktorLagerZuEk) : EinkaufsFaktor.GetEinkaufsFaktor(value, 1M, this.WaWiEinheit.Einheit.ID, false));
				}
			}
		}

		public decimal QStGesamtBetrag
		{
			get
			{
				// Sum of the three stored source-tax amounts for profit, trade tax and VAT.
				return this.qStGewinnBetrag + this.qStGwStBetrag + this.qStMwStBetrag;
			}
		}

		public decimal QStGewinnBetrag
		{
			get
			{
				return this.qStGewinnBetrag;
			}
			set
			{
				this.qStGewinnBetrag = value;
			}
		}

		public decimal QStGwStBetrag
		{
			get
			{
				return this.qStGwStBetrag;
			}
			set
			{
				this.qStGwStBetrag = value;
			}
		}

		public decimal QStMwStBetrag
		{
			get
			{
				return this.qStMwStBetrag;
			}
			set
			{
				this.qStMwStBetrag = value;
			}
		}

        public decimal Rabatt
		{
			get
			{
                return rabatt;
			}
			set
			{
				// Only a changed discount is logged. VKpreis is recomputed on every assignment,
				// with the same article rule as the EinzelPreis setter.
				if (value != rabatt)
				{
					beleg.History.LogItemGeändert(Sprachtools.Translate("Artikelpositionsrabatt"), value.ToString());
				}
                rabatt = value;
                VKpreis = Belege.PositionsGesamtpreisBerechnen(einzelPreis, 1M,1M, (this.Artikel == null || BasisArtikel.PositionsRabatt) ? rabatt : 0M, beleg.NksPreise, this.bVerkaufseinheitAusgewählt);
            }
		}

		public decimal RabattAbsolutEinzelPreis
		{
			get
			{
                // Absolute discount per unit from the net unit price. Example: net 50 with Rabatt
                // 10 gives 5. The total variant multiplies by Menge without the price quantity and
                // without rounding.
                return EinzelPreisNetto*(this.Rabatt/100);
			}
		}

		public decimal RabattAbsolutGesamtPreis
		{
			get
			{
                return this.RabattAbsolutEinzelPreis * this.Menge;
			}
		}

		public decimal RetoureMenge
		{
			get
			{
				return this.retoureMenge;
			}
			set
			{
				this.retoureMenge = value;
			}
		}

		/// <summary>
		/// The net total, reduced by the document discount and raised by the energy surcharge, is
		/// compared with GesamtEKP. Example: 100 × (1 − 10/100) × (1 + 5/100) = 94.5, minus
		/// GesamtEKP. Without printing in document currency, the sales side is converted with
		/// Wert_BW2MW. Otherwise Rohertrag_BW keeps the sales side and converts GesamtEKP with
		/// Wert_MW2BW instead.
		/// </summary>
		public decimal Rohertrag
		{
			get
			{
				if (!this.beleg.DruckInBelegwährung)
				{
					return this.beleg.Wert_BW2MW(this.GesamtPreisNetto * (1M - this.beleg.BelegRabatt / 100M) * (1M + this.beleg.EnergiekostenZuschlag / 100M), 10, null) - this.GesamtEKP;
				}
				return this.Rohertrag_BW;
			}
		}

		private decimal Rohertrag_BW
		{
			get
			{
				return this.GesamtPreisNetto * (1M - this.beleg.BelegRabatt / 100M) * (1M + this.beleg.EnergiekostenZuschlag / 100M) - this.beleg.Wert_MW2BW(this.GesamtEKP, 10, null);
			}
		}

		public decimal RundungsMengeEkZuLagerRückgerechnet
		{
			get
			{
                // Passes the serial-number transfer quantity from ZuÜberführendeSeriennummern to
                // the toolkit together with this position.
                return WaWi.Belege.Base.PositionsToolkit.RundungsMengeEkZuLagerKorrigiert(this, ZuÜberführendeSeriennummern, true, false);
			}
		}

		public decimal Steuerbetrag
		{
			get
			{
				return this.GesamtPreisBrutto - this.GesamtPreisNetto;
			}
		}

        /// <summary>
        /// User Frontend for the actual Delivery demand set
        /// </summary>
        public decimal TempÜberführungsMenge
        {
            // DemandTeilabrufMenge runs before the value is stored, so if it throws, the previous
            // temporary quantity remains.
            get => tempÜberführungsMenge;
            set
            {
                DemandTeilabrufMenge(value);
                tempÜberführungsMenge = value;
            }
        }

        public decimal ÜberführbareMenge
		{
			get
			{
				// Uses the AbgerufeneMenge property, so travel positions matching its rules report
				// 0 transferable.
				return this.menge - this.AbgerufeneMenge;
			}
		}

		public decimal VKpreis
		{
			get
			{
				// Lazily computes the discounted price when none is cached but a unit price
				// exists. A 100 percent discount is excluded, so such a position keeps its zero
				// without recalculating on each read.
				if(this.vkpreis == 0M && this.einzelPreis != 0M && this.rabatt != 100M)
				{
					
					this.vkpreis = Belege.PositionsGesamtpreisBerechnen(this.einzelPreis, 1M, 1M, (this.Artikel == null || this.BasisArtikel.PositionsRabatt) ? this.rabatt : 0M, this.beleg.NksPreise, this.bVerkaufseinheitAusgewählt);
				}
				return this.vkpreis;
			}
			set
			{
				// Assigned sales prices are rounded to the document's price decimals.
				this.vkpreis = FMath.Round(value, this.Beleg.NksPreise);
			}
		}

		public decimal ZuÜberführendeSeriennummern
		{
			get
			{
				decimal result;
				result = 0M;
				// Adds up the transfer quantities of all single objects; with no single objects
				// the result is 0.
				foreach (IPositionsEinzelObjekt positionsEinzelObjekt in this.EinzelObjekte)
				{
					result += positionsEinzelObjekt.ÜberführungsMenge;
				}
				return result;
			}
		}

		public int ArtikelID
		{
			get
			{
				return this.artikelID;
			}
			set
			{
				// A Stücklisten-null position cannot take a valid article ID and throws
				// InvalidOperationException. An invalid ID, such as 0, is still accepted, which
				// clears the link.
				if (DatensatzToolkit.IsValidID(value) && this.positionsTyp == PositionsTyp.StücklistenNullpositionsTyp)
				{
					throw new InvalidOperationException(Sprachtools.Translate("Unzulässige Zuweisung"));
				}
				this.artikelID = value;
			}
		}

		public int BelegID
		{
			get
			{
				return this.belegID;
			}
		}

		public int BelegPosition
		{
			get
			{
				return this.belegPosition;
			}
			set
			{
				this.belegPosition = value;
			}
		}

		public int BestellungsPositionID
		{
			get
			{
				return this.ID;
			}
		}

		public int DirektlieferungsAuftragsPositionID
		{
			// Shares vorgängerPositionID with VorgängerPositionID, so setting the direct-delivery
			// order position also changes the predecessor position.
			get
			{
				return this.vorgängerPositionID;
			}
			set
			{
				this.vorgängerPositionID = value;
			}
		}

		public int ID
		{
			get
			{
				// A position that is not new but has ID 0 is treated as deleted or never created,
				// and the getter throws. A new position returns 0 without error.
				if (!this.isnew && this.id == 0)
				{
					throw new InvalidOperationException(Sprachtools.Translate("Die ID ist ungültig. Die Position ist entweder bereits gelöscht oder noch nicht erzeugt worden."));
				}
				return this.id;
			}
		}

		internal int EKFaktorID
		{
			get
			{
				return this.ekf.ID;
			}
		}

		public int FolgeverarbeitungsParentID
		{
			get
			{
				return this.folgeverarbeitungsParentID;
			}
			set
			{
				this.folgeverarbeitungsParentID = value;
			}
		}

		public int FremdleistungFlag
		{
			get
			{
				return this.fremdleistungFlag;
			}
			set
			{
				this.fremdleistungFlag = value;
			}
		}

		public int KundenArtikelstammID
		{
			get
			{
				return this.kundenArtikelstammID;
			}
			set
			{
				this.kundenArtikelstammID = value;
			}
		}

		public int LieferantenartikelID
		{
			get
			{
				// Returns the stored catalogue article ID.
				return this.katalogartikelID;
			}
		}

		public int OrtID
		{
			get
			{
				return this.ortID;
			}
			set
			{
				this.ortID = value;
			}
		}

		public int StücklistenImportObjekte
		{
			get
			{
				return this.stücklistenImportObjekte;
			}
			set
			{
				this.stücklistenImportObjekte = value;
			}
		}

		public int VerknuepfteBasisArtikelPositionID
		{
			get
			{
				return this.verknuepfteBasisArtikelPositionID;
			}
			set
			{
				this.verknuepfteBasisArtikelPositionID = value;
			}
		}

		public int VerknuepftePositionID
		{
			get
			{
				return this.VerknuepfteBasisArtikelPositionID;
			}
		}

		public int VertreterAnteil2
		{
			get
			{
				return this.prozentFürVertreter2;
			}
			set
			{
				this.prozentFürVertreter2 = value;
			}
		}

		public int VorgaengerFolgeVerarbeitungsID
		{
			get
			{
				return this.vorgaengerFolgeVerarbeitungsID;
			}
			set
			{
				this.vorgaengerFolgeVerarbeitungsID = value;
			}
		}

		public int VorgängerBelegID
		{
			get
			{
				return this.vorgängerBelegID;
			}
		}

		public int VorgängerPositionID
		{
			get
			{
				return this.vorgängerPositionID;
			}
		}

		public string Artikelbezeichnung2Sprachvariante
		{
			get
			{
				return this.artikelbezeichnung2Sprachvariante;
			}
			set
			{
				// Null, empty or whitespace-only text is stored as "". Any other text is stored
				// unchanged, without trimming. FLNotiz, KurzText and LangText follow the same
				// rule.
				this.artikelbezeichnung2Sprachvariante = ((value == null || value == "" || value.Trim() == "") ? "" : value);
			}
		}

		public string ArtikelbezeichnungSprachvariante
		{
			get
			{
				return this.artikelbezeichnungSprachvariante;
			}
			set
			{
				this.artikelbezeichnungSprachvariante = ((value == null || value == "" || value.Trim() == "") ? "" : value);
			}
		}

		public string ArtikelNummer
		{
			get
			{
				return this.artikelNummer;
			}
			set
			{
				this.artikelNummer = value;
			}
		}

		public string ArtikelNummer2
		{
			get
			{
				return this.artikelNummer2;
			}
			set
			{
				this.artikelNummer2 = value;
			}
		}

		public string BelegPositionsNummer
		{
			get
			{
				return this.belegPositionsNummer;
			}
			set
			{
				this.belegPositionsNummer = value;
				// Setting the position number also overwrites the history number with the same
				// value.
				this.belegPositionsNummerHistorie = value;
			}
		}

		public string BelegPositionsNummerAlternativ
		{
			get
			{
				return this.belegPositionsNummerAlternativ;
			}
			set
			{
				this.belegPositionsNummerAlternativ = value;
			}
		}

		public string BelegPositionsNummerAngezeigt
		{
			get
			{
				// When the document is set to manual position numbers, the alternative number is
				// shown instead of the regular one.
				if ((this.beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0)
				{
					return this.BelegPositionsNummerAlternativ;
				}
				return this.BelegPositionsNummer;
			}
		}

		public string BelegPositionsNummerHistorie
		{
			get
			{
				return this.belegPositionsNummerHistorie;
			}
			set
			{
				this.belegPositionsNummerHistorie = value;
			}
		}

		public string Bestellnummer
		{
			get
			{
				return this.bestellnummer;
			}
			set
			{
				this.bestellnummer = value;
			}
		}

		public string Bezeichnung1
		{
			get
			{
				return this.bezeichnung1;
			}
			set
			{
				this.bezeichnung1 = value;
			}
		}

		public string Bezeichnung2
		{
			get
			{
				return this.bezeichnung2;
			}
			set
			{
				this.bezeichnung2 = value;
			}
		}

		public string EinheitBezeichnung
		{
			get
			{
				// Reads the name of the unit held in the einheit field.
				return this.einheit.Bezeichnung;
			}
		}

		public string FLNotiz
		{
			get
			{
				return this.flnotiz;
			}
			set
			{
				this.flnotiz = ((value == null || value == "" || value.Trim() == "") ? "" : value);
			}
		}

		public string Kundenartikelnummer
		{
			get
			{
				return this.kundenartikelnummer;
			}
			set
			{
				this.kundenartikelnummer = value;
			}
		}

		public string KundenPositionsNummer
		{
			get
			{
				return this.kundenPosition;
			}
			set
			{
				// Removes line feeds, carriage returns and tabs and trims the result; null becomes
				// "".
				this.kundenPosition = ((value == null) ? "" : value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim());
			}
		}

		public string KurzText
		{
			get
			{
				return this.kurzText;
			}
			set
			{
				this.kurzText = ((value == null || value == "" || value.Trim() == "") ? "" : value);
			}
		}

		public string LagerKunde
		{
			get
			{
				return this.lagerKunde;
			}
			set
			{
				if (value == null)
				{
					this.lagerKunde = "";
					return;
				}
				// The same cleanup as KundenPositionsNummer, then a cut to 7 characters. Example:
				// "  ABCDEFGHI " becomes "ABCDEFG".
				this.lagerKunde = value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
				if (this.lagerKunde.Length > 7)
				{
					this.lagerKunde = this.lagerKunde.Substring(0, 7);
				}
			}
		}

		public string LangText
		{
			get
			{
				return this.langText;
			}
			set
			{
				this.langText = ((value == null || value == "" || value.Trim() == "") ? "" : value);
			}
		}

		public string Notizen
		{
			get
			{
				return this.notizen;
			}
			set
			{
				this.notizen = value;
			}
		}

		public string OrtName
		{
			get
			{
				return this.ortName;
			}
			set
			{
				this.ortName = value;
			}
		}

		public string QuellBelegIdOhneQuellbeleg
		{
			get
			{
				return this.quellBelegIdOhneQuellbeleg;
			}
			set
			{
				this.quellBelegIdOhneQuellbeleg = value;
			}
		}

		public string Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}

		public string ZeichenKunde
		{
			get
			{
				return this.zeichenKunde;
			}
			set
			{
				if (value == null)
				{
					this.zeichenKunde = "";
					return;
				}
				this.zeichenKunde = value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
				// After the cleanup the value is cut to 4 characters, so "AB12CD" becomes "AB12".
				if (this.zeichenKunde.Length > 4)
				{
					this.zeichenKunde = this.zeichenKunde.Substring(0, 4);
				}
			}
		}

		public string Zeichnungsnummer
		{
			get
			{
				return this.zeichnungsnummer;
			}
			set
			{
				this.zeichnungsnummer = value;
			}
		}

        /// <summary>
        /// Resolves the data that needs the owning document: the delivery address through the
        /// document by its stored ID, and each source-tax key only when its stored ID is valid.
        /// Keys with an invalid ID keep their previous value.
        /// </summary>
        public void BelegAbhängigeWerteLaden(IBeleg Beleg)
        {
            this.lieferanschrift = Beleg.GetLieferanschriftFromID(this.lieferanschriftID);
            if (DatensatzToolkit.IsValidID(this.qStSchlüsselGewinnID))
            {
                this.qStSchlüsselGewinn = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(this.qStSchlüsselGewinnID);
            }
            if (DatensatzToolkit.IsValidID(this.qStSchlüsselMwStID))
            {
                this.qStSchlüsselMwSt = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(this.qStSchlüsselMwStID);
            }
            if (DatensatzToolkit.IsValidID(this.qStSchlüsselGwStID))
            {
                this.qStSchlüsselGwSt = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(this.qStSchlüsselGwStID);
                // Loading the trade-tax key also replaces ortID with that key's location,
                // overriding any location set before.
                this.ortID = this.qStSchlüsselGwSt.OrtID;
            }
        }
    }
}
