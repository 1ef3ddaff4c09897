/*
 * Builds the typed DataSets behind two print previews, one for a technology (a routing of
 * operations) and one for its cost calculation, and opens each preview as an MDI child. Both paths
 * write flat report rows whose hierarchy sits only in dash-separated position numbers such as
 * "10", "10-20" or "10-20-10". The numbers come from counters stepped in tens, and a prefix is
 * passed down when the code recurses into assembly technologies. For the technology print, the
 * public TechDrucken writes one header row and then the private overload walks positions,
 * resources, materials and assemblies. For the calculation print, CreateDataSet calculates each
 * quantity scale and writes one summary row per scale, and the recursive KalkulationDrucken adds
 * the cost rows, linked to the scale by KalkStaffelID. Integer bit flags (Druckoptionen,
 * DruckFlags) decide which row kinds are produced.
 */
using System;
using System.Collections;
using PPS.Einrichtung;
using System.Windows.Forms;

using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Enumerations;

using Fenvito.Mailing;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.Interfaces;

using FormularModul;
using static FormularModul.Formular;
using PPS.Planung.Technologien.Druckoptionen;
using PPS.Ressourcen.Hilfsklassen;
using PPS.PPSUtils;
using MaterialZuordnung = PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassende Beschreibung für TechnologieDruck.
	/// </summary>
	public class TechnologieDruck
	{
		/// <summary>
		/// Holds no state; every other member is static, so no instance is needed.
		/// </summary>
		public TechnologieDruck()
		{
		}

		/// <summary>
		/// Fills a fresh TechnologieDataSet with one header row and, when the TechPosition flag is
		/// set, the position rows, then hands the DataSet to a PreviewForm.
		/// </summary>
		public static void TechDrucken( Technologie tech, Form parent)
		{
			TechnologieDataSet nds = new TechnologieDataSet();

			TechnologieDataSet.TechnologieRow nr = nds.Technologie.NewTechnologieRow();

			// DatumVon is only set when the whole BasisArtikel/VersionVon chain is present;
			// otherwise the column keeps its DataSet default.
			if (tech != null && tech.BasisArtikel != null && tech.BasisArtikel.VersionVon != null)
				nr.DatumVon = tech.BasisArtikel.VersionVon.Date;

			nr.Nummer = tech.Nummer;
			nr.Bezeichnung = tech.Bezeichnung;
			if (tech.BasisArtikel != null)
				nr.ZeichNummer = tech.BasisArtikel.Zeichnungsnummer;
			// The validity dates are copied only when set, as date parts without the time.
			if (tech.GültigAb != null)
				nr.GültigVon = tech.GültigAb.Date;

			if (tech.GültigBis != null)
				nr.GültigBis = tech.GültigBis.Date;

			nr.Bearbeiter = tech.Bearbeiter.VollName;

			// Maximale Mengen-Nachkommastellen ermitteln:
			nr.Losgröße = tech.Losgröße.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			
			nr.Version = tech.Version;

			// The short text needs the TechKurzText bit and at least one text. Only the text whose
			// SprachID matches the client's language is used, and the break stops at the first
			// match, so later duplicates in the same language are ignored.
			if ((tech.Druckoptionen & (int)TechPrintOptions.TechKurzText) != 0 && tech.KurzBeschreibung.Texte.Count != 0)
				foreach (SprachText text in tech.KurzBeschreibung.Texte)
					if (text.SprachID == User.Current.Mandant.SprachID)
					{
						// An RTF text whose plain-text form is empty is stored as an empty string.
						// Otherwise the raw RTF, not the plain text, goes into the column.
						if (Converter.ConvertRtfToText(text.Rtf) == String.Empty)
							nr.Kurztext = string.Empty;
						else
							nr.Kurztext = text.Rtf;
						break;
					}


			// Same rules as the short text, gated by the TechLangText bit.
			if ((tech.Druckoptionen & (int)TechPrintOptions.TechLangText)!=0 && tech.LangBeschreibung.Texte.Count != 0)
				foreach (SprachText text in tech.LangBeschreibung.Texte)
					if (text.SprachID == User.Current.Mandant.SprachID)
					{
						if (Converter.ConvertRtfToText(text.Rtf) == String.Empty)
							nr.Langtext = string.Empty;
						else
							nr.Langtext = text.Rtf;
						break;
					}
			nds.Technologie.AddTechnologieRow(nr);

			// An empty prefix makes the top-level positions number "10", "20", "30" and so on.
			if ((tech.Druckoptionen & (int)TechPrintOptions.TechPosition) != 0)
				TechDrucken(tech, string.Empty, nds);

			try
			{
				PreviewForm pf = new PreviewForm(User.Current, ModulNummer.PPSModul, Maske.TechnologieStammdatenMaske, SubMaske.PPS_TechDruck, 0/*Eingebettete Dokumente*/, true, null, -1, nds);
				// In quick-print mode no mail is prepared and the form is not added as an MDI
				// child. Exceptions from building or showing the preview are passed to
				// ZephirEvents.Notification and not rethrown.
				if (!pf.Schnelldruck)
				{
					MailMessage mail = new MailMessage();
					// The mail subject and the attachment name both end with the technology
					// number.
					mail.Betreff = Sprachtools.Translate("Technologie ") + tech.Nummer;
					mail.Anhang = Sprachtools.Translate("Technologie_") + tech.Nummer;
					pf.MailMessage = mail;
					MdiHelper.AddChild(pf);
				}
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc);
			}
		}
		
		/// <summary>
		/// Recursive worker: adds one row per position, numbered prefix plus counter times ten, and
		/// then its sub-rows. Resources, materials and assemblies share the counter iUnterPos
		/// within a position. For example, two resources and one material under position "20"
		/// become "20-10", "20-20" and "20-30". Each recursion reads the Druckoptionen of the
		/// technology it is given, so a nested assembly technology follows its own flags, not the
		/// parent's.
		/// </summary>
		private static void TechDrucken(Technologie tech, string positionString, TechnologieDataSet techDS)
		{
			int iLfdNr = 0;
			foreach (TechnologiePosition p in tech.Positioncollection)
			{
				TechnologieDataSet.TechnologiePositionRow tr = techDS.TechnologiePosition.NewTechnologiePositionRow();

				// Pre-increment before multiplying: the first position gets 10, not 0.
				tr.PositionsNummer = positionString + (++iLfdNr * 10).ToString();
				tr.Typ = FAPositionsTyp.Arbeitsgang.Bezeichnung;
				tr.Nummer = p.Arbeitsgang.Nummer;
				tr.Bezeichnung = p.Arbeitsgang.Bezeichnung;
				tr.Beschreibung = p.ToString();

				// The else belongs to the inner if, so Kurztext stays unset when the flag is off.
				// An RTF with empty plain text is again stored as an empty string.
				if ((tech.Druckoptionen & (int)TechPrintOptions.TechPositionKurzText) != 0)
					if (Converter.ConvertRtfToText(p.BeschreibungRTF) == String.Empty)
						tr.Kurztext = string.Empty;
					else
						tr.Kurztext = p.BeschreibungRTF;

				if ((tech.Druckoptionen & (int)TechPrintOptions.TechPositionLangText) != 0)
					if (Converter.ConvertRtfToText(p.Langtext) == String.Empty)
						tr.Langtext = string.Empty;
					else
						tr.Langtext = p.Langtext;

				techDS.TechnologiePosition.AddTechnologiePositionRow(tr);

				// The sub-position counter restarts for every position.
				int iUnterPos = 0;
				// Ressourcen - eigenleistung
				if ((tech.Druckoptionen & (int)TechPrintOptions.Res) != 0)
				{
					// Only the resources of the operation's Eigenleistung are listed.
					foreach (EigenleistungRessourcen el in p.Arbeitsgang.Eigenleistung.Ressourcen)
					{
						TechnologieDataSet.TechnologiePositionRow trRes = techDS.TechnologiePosition.NewTechnologiePositionRow();
						trRes.PositionsNummer = tr.PositionsNummer + "-" + (++iUnterPos * 10).ToString();
						trRes.Typ = el.Ressource.StrukturTyp.ToString();
						trRes.Nummer = el.Ressource.Nummer;
						trRes.Bezeichnung = el.Ressource.Bezeichnung;
						trRes.Beschreibung = el.ToString();
						// The resource remark is added only with the ResBem bit and is passed
						// through Converter.ConvertToRtfIfNot before it is stored.
						if ((tech.Druckoptionen & (int)TechPrintOptions.ResBem) != 0)
							trRes.Kurztext = Converter.ConvertToRtfIfNot(el.KurzText);
						techDS.TechnologiePosition.AddTechnologiePositionRow(trRes);
					}
				}

				// Materialpositionen
				if ((tech.Druckoptionen & (int)TechPrintOptions.MatPos) != 0)
				{
					foreach (MaterialZuordnung.MaterialPosition mp in p.MaterialCollection)
					{
						TechnologieDataSet.TechnologiePositionRow trRes = techDS.TechnologiePosition.NewTechnologiePositionRow();
						trRes.PositionsNummer = tr.PositionsNummer + "-" + (++iUnterPos * 10).ToString();
						trRes.Typ = FAPositionsTyp.Material.Bezeichnung;
						trRes.Nummer = mp.Nummer;
						trRes.Bezeichnung = mp.Bezeichnung;
						trRes.Beschreibung = mp.ToString();
						if ((tech.Druckoptionen & (int)TechPrintOptions.MatPosBem) != 0)
							trRes.Kurztext = Converter.ConvertToRtfIfNot(mp.Bemerkung);
						techDS.TechnologiePosition.AddTechnologiePositionRow(trRes);
					}
				}

				// Baugruppenpositionen
				if ((tech.Druckoptionen & (int)TechPrintOptions.BgPos) != 0)
				{
					// Assembly rows are numbered after any resource and material rows of the same
					// position, because they share iUnterPos.
					foreach (MaterialZuordnung.BaugruppenPosition bp in p.BaugruppenCollection)
					{
						TechnologieDataSet.TechnologiePositionRow trRes = techDS.TechnologiePosition.NewTechnologiePositionRow();
						trRes.PositionsNummer = tr.PositionsNummer + "-" + (++iUnterPos * 10).ToString();
						trRes.Typ = FAPositionsTyp.Technologie.Bezeichnung;
						trRes.Nummer = bp.Nummer;
						trRes.Bezeichnung = bp.Bezeichnung;
						trRes.Beschreibung = bp.ToString();
						if ((tech.Druckoptionen & (int)TechPrintOptions.BgPosBem) != 0)
							trRes.Kurztext = Converter.ConvertToRtfIfNot(bp.Bemerkung);
						techDS.TechnologiePosition.AddTechnologiePositionRow(trRes);

						// Recurses into the assembly's own technology with the assembly row's
						// number plus "-" as prefix. Its first operation under "30-20" therefore
						// becomes "30-20-10". All rows land in the same table.
						TechDrucken(bp.Technologie, trRes.PositionsNummer + "-", techDS);
					}
				}
			}
		}

		/// <summary>
		/// Appends, depth first, the operation of every position that can be produced in-house and
		/// is locked for calculation, then descends into every assembly whether or not the parent
		/// is locked. The caller supplies the list and owns it. Nothing is deduplicated, so an
		/// operation reached twice is added twice.
		/// </summary>
		public static void NichtKalkuliert( Technologie aktTechnologie, ArrayList positionen)
		{
			foreach (TechnologiePosition p in aktTechnologie.Positioncollection)
			{
				if (p.Arbeitsgang.CanEigen && p.Kalkulationssperre)
					positionen.Add(p.Arbeitsgang);
			
				foreach (object o in p.BaugruppenCollection)
					NichtKalkuliert(((MaterialZuordnung.BaugruppenPosition)o).Technologie, positionen);
			}
		}

		/// <summary>
		/// Builds the calculation DataSet for the scales in kms2Print. Locked operations from the
		/// top-level KalkulationsGrundlagen are listed first, and their count is written into every
		/// scale row. Each scale is then calculated. A scale for which KalkulierenOptional returns
		/// false gets no summary row and no position rows at all.
		/// </summary>
		public static KalkulationDataSet CreateDataSet(Technologie technologie, Kalkulation.Kalkulation kalk, ArrayList kms2Print)
		{
			KalkulationDataSet kds = new KalkulationDataSet();

			int iAnzNichtKalk = 0;
			// Only the top-level operations are checked here; locked operations inside assemblies
			// are not counted.
			foreach (KalkAGGrundlagen k in kalk.KalkulationsGrundlagen)
				if (k.Kalkulationssperre)
				{
					KalkulationDataSet.NichtKalkPositionenRow k2 = kds.NichtKalkPositionen.NewNichtKalkPositionenRow();
					k2.ArbeitsgangNummer = k.Nummer;
					k2.Bezeichnung = k.Bezeichnung;
					kds.NichtKalkPositionen.AddNichtKalkPositionenRow(k2);
					iAnzNichtKalk++;
				}

			// One KalkulationMatrix is built from the calculation and reused for every scale.
			var calcMatrix = new KalkulationMatrix(kalk);
			// Alle Kalkulationsstaffeln drucken
			foreach (KalkMengenStaffel kms in kms2Print)
			{
				if (Kalkulation2.Kalkulator.KalkulierenOptional(kms, kalk, false, calcMatrix, null, true))
				{
					KalkulationDataSet.KalkulationsStaffelRow kr = kds.KalkulationsStaffel.NewKalkulationsStaffelRow();
					kr.ID = kms.ID;
					kr.MengeWert = kms.MengeAb.Wert;
					kr.MengeEinheit = kms.MengeAb.AktEinheit.Bezeichnung;
					kr.KostenGesamtOhneZuschlag = kms.Selbstkosten;
					kr.KostenGesamtMitZuschlag = kms.SelbstkostenMitZuschlag;
					// The total lead time is rendered as text, limited by the largest time unit
					// set in the PPS setup.
					kr.GesamtDurchlaufzeit = WertEinheit.Time2String(kms.GesamtDurchlaufzeit, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
					if ((kalk.DruckFlags & (int)KalkPrintOptions.TechnologieKurztext) != 0)
						kr.Kurztext = technologie.KurzBeschreibung.DefaultText;
					else kr.Kurztext = "";

					// Records in words whether scrap is subtracted from the production quantity or
					// added to the good quantity.
					if (kalk.AusschussNachProduktionsmenge)
						kr.AusschussGenauigkeit = Sprachtools.Translate("abzügl. von Produktionsmenge");
					else
						kr.AusschussGenauigkeit = Sprachtools.Translate("zuzügl. zu Gutmenge");

					// Strategie-verstehbar ausgeben:
					if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.BilligsterAnbieter)
						kr.Strategie = Sprachtools.Translate("Günstigster Anbieter");
					else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.FesterAnbieter)
						kr.Strategie = Sprachtools.Translate("Frei gewählter Anbieter");
					else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.Lagerdurchschnitt)
						kr.Strategie = Sprachtools.Translate("Lagerdurchschnitt");
					else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.Hauptlieferant)
						kr.Strategie = Sprachtools.Translate("Immer Hauptlieferant");
					else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.MinimaleLieferzeit)
						kr.Strategie = Sprachtools.Translate("Minimale Lieferzeit");
					else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.EKPDurchschnitt)
						kr.Strategie = Sprachtools.Translate("EKP Durchschnitt");
					else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.EKPManuell)
						kr.Strategie = Sprachtools.Translate("EKP manuell");
					else if (kalk.GetPPSKalkulationsSchema() == PPSEinrichtungKalkSchema.EKP)
						kr.Strategie = Sprachtools.Translate("EKP aus Artikelstamm");
					else
						kr.Strategie = Sprachtools.Translate("Unbekannt");

					// Each cost type (external service, machine, labor, material) is stored with
					// and without surcharge, followed by the surcharge factors from the
					// calculation.
					kr.KostenFLOhneZuschlag = kms.GesamtKostenFremdleistung;
					kr.KostenFLMitZuschlag = kms.GesamtKostenFremdleistungMitZuschlag;
					kr.KostenMaschOhneZuschlag = kms.GesamtKostenMaschine;
					kr.KostenMaschMitZuschlag = kms.GesamtKostenMaschineMitZuschlag;
					kr.KostenLohnOhneZuschlag = kms.GesamtKostenLohn;
					kr.KostenLohnMitZuschlag = kms.GesamtKostenLohnMitZuschlag;
					kr.KostenMaterialOhneZuschlag = kms.GesamtKostenMaterial;
					kr.KostenMaterialMitZuschlag = kms.GesamtKostenMaterialMitZuschlag;
					kr.ZuschlagFL = kalk.FaktorFremdleistung;
					kr.ZuschlagMasch = kalk.FaktorRessourcen;
					kr.ZuschlagLohn = kalk.FaktorPersonal;
					kr.ZuschlagMaterial = kalk.FaktorMaterial;
					
					// Each technology field is copied only when it is non-null; otherwise the
					// column keeps its default.
					if (kalk.AktuelleTechnologie != null)
					{
						if (kalk.AktuelleTechnologie.Bezeichnung != null)
							kr.TechBezeichnung = kalk.AktuelleTechnologie.Bezeichnung;
						if (kalk.AktuelleTechnologie.Nummer != null)
							kr.TechNummer = kalk.AktuelleTechnologie.Nummer;
						if (kalk.AktuelleTechnologie.BasisArtikel != null && kalk.AktuelleTechnologie.BasisArtikel.Zeichnungsnummer != null)
							kr.ZeichnNummer = kalk.AktuelleTechnologie.BasisArtikel.Zeichnungsnummer; 
                    }
					if (kalk.ZuletztKalkAm != null)
					{
						kr.KalkuliertAm = kalk.ZuletztKalkAm.Date;
					}
					// Unlike the fields above, Bearbeiter is used without a null check.
					kr.KalkuliertDurch = kalk.Bearbeiter.VollName;

					// Material und Fremdleistung kalkuliert?
					kr.MaterialKostenberechnung = kalk.MaterialKosten;
					kr.LohnKostenberechnung = kalk.LohnKosten;
					kr.MaschinenKostenberechnung = kalk.MaschinenKosten;
					kr.FremdleistungsKostenBerechnung = kalk.FremdleistungsKosten;

					// Zugriff auf den ersten Text im LangText der Kalkulation
					// Den einzigen Text, den es geben sollte...
					if (kalk.LangText != null && kalk.LangText.Texte != null && kalk.LangText.Texte.Count > 0)
					{
						SprachText text = kalk.LangText.Texte[0];
						if (text != null)
							kr.Kommentar = text.Rtf;
					}

					kr.NichtKalkuliert = iAnzNichtKalk;
					kds.KalkulationsStaffel.AddKalkulationsStaffelRow(kr);

					// With the TechnologiePosition bit, the detailed position rows are written.
					// Otherwise a single row carrying only the scale ID is added, so every printed
					// scale still has one linked KalkPositionen row.
					if ((kalk.DruckFlags & (int)KalkPrintOptions.TechnologiePosition) != 0)
					{
						// Starts the recursion with the top-level operations, the calculation's
						// lot size, the scale's MengeAb as upper quantity and an empty position
						// prefix.
						KalkulationDrucken(kms, kds, kalk.KalkulationsGrundlagen, kalk.Losgröße, kms.MengeAb, string.Empty, kalk);
					}
					else
					{
						KalkulationDataSet.KalkPositionenRow kpr = kds.KalkPositionen.NewKalkPositionenRow();
						kpr.KalkStaffelID = kms.ID;
						kds.KalkPositionen.AddKalkPositionenRow(kpr);
					}
				}
			}
			return kds;
		}

		/// <summary>
		/// Builds the calculation DataSet for the current technology and opens it in a preview
		/// added under the given parent. Unlike TechDrucken, a mail is always attached. Exceptions
		/// go to ZephirEvents.Notification, and the DataSet is disposed in the finally block on
		/// both paths.
		/// </summary>
		public static void KalkulationDrucken(ArrayList kms2Print, Kalkulation.Kalkulation kalk, Form parent)
		{
			KalkulationDataSet kds = CreateDataSet(kalk.AktuelleTechnologie, kalk, kms2Print);

			try
			{
				PreviewForm pf = new PreviewForm(User.Current, ModulNummer.PPSModul, Maske.TechnologieStammdatenMaske, SubMaske.PPS_KalkDruck, 0/*Eingebettete Dokumente*/, true, null, -1, kds);

				MailMessage mail = new MailMessage();
                // The subject and attachment name combine the calculation number and the
                // technology number through translatable format strings.
                mail.Betreff = Sprachtools.Translate("Kalk. {0} / Techn. {1}", kalk.Nummer, kalk.AktuelleTechnologie.Nummer);
                mail.Anhang = Sprachtools.Translate("Kalk_{0}_Tech_{1}", kalk.Nummer, kalk.AktuelleTechnologie.Nummer);
                pf.MailMessage = mail;
                MdiHelper.AddChild(pf, parent);
            }
            catch (Exception exc)
			{
				ZephirEvents.Notification( exc);
			}
			finally
			{
				kds.Dispose();
			}
		}

		/// <summary>
		/// Disposes the preview that raised the event. The sender must implement IPreviewForm, or
		/// the cast throws InvalidCastException.
		/// </summary>
		private static void pf_FormClosed(object sender, FormClosedEventArgs e)
		{
			((IPreviewForm)sender).Dispose();
		}

        /// <summary>
        /// Recursive worker that writes the cost rows of one scale for a list of operations. Each
        /// row fills either Einzelkosten or Summenkosten and sets the other to -1. Locked
        /// operations are skipped. Nested assembly operations are written by calling this method
        /// again with the assembly's operations, lot size, upper quantity and a longer prefix. Each
        /// call, nested ones included, clears KalkulationLieferantenCache when it finishes.
        /// </summary>
        public static void KalkulationDrucken(KalkMengenStaffel kms, KalkulationDataSet kalkDS, ArrayList kalkAGGrundlagen, WertEinheit losgröße, WertEinheit oberMenge, string positionsNummer, Kalkulation.Kalkulation kalk)
        {
			int iLfdNr = 0;
			// The four cost switches of the calculation decide which sub-rows appear: labor,
			// material (also covering assemblies), machine and external service.
			bool blnLohn = kalk.LohnKosten;
			bool blnMat = kalk.MaterialKosten;
			bool blnMasch = kalk.MaschinenKosten;
			bool blnFL = kalk.FremdleistungsKosten;

			// kpr lives outside the loop and always holds the most recently written main row.
			// Resource, material and assembly rows are numbered under it and are skipped while it
			// is still null.
			KalkulationDataSet.KalkPositionenRow kpr = null;
			int iLfdNrUnterPos = 0;
            // Uses the currency's WKZ, or its short name when WKZ is empty.
            string sWKZ = User.Current.Mandant.Währung.WKZ != "" ? User.Current.Mandant.Währung.WKZ : User.Current.Mandant.Währung.Kurzbez;

			foreach (KalkAGGrundlagen k in kalkAGGrundlagen)
			{
				if (k.Kalkulationssperre)
					continue;
				iLfdNrUnterPos = 0;

				// Operations without an external service always get a main row here. External
				// operations get one only further down, when both UnterPositionen and
				// FremdleistungsKosten are on.
				if (k.KalkFremdleistung == null)
				{
					kpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
					kpr.KalkStaffelID = kms.ID;
					kpr.Nummer = k.Nummer;
					kpr.Bezeichnung = k.Bezeichnung;
					kpr.Typ = FAPositionsTyp.Arbeitsgang.Bezeichnung;
					WertEinheit dauer;
					

					// Machine piece time is used when it is non-zero, otherwise labor piece time.
					// With all values in minutes, MengeAGSoll 5, piece time 2, waiting 1,
					// transport 0 and TA 10 give 5 * 3 + 10 = 25.
					if (k.TSMaschine.Wert != 0)
						dauer = (k.MengeAGSoll * (k.TSMaschine + k.Wartezeit + k.Transportzeit)) + k.TA;
					else
						dauer = (k.MengeAGSoll * (k.TSLohn + k.Wartezeit + k.Transportzeit)) + k.TA;

					kpr.Beschreibung = k.ToString() + Sprachtools.Translate(" in ") + WertEinheit.Time2String(dauer, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
					kpr.Durchlaufzeit = WertEinheit.Time2String(dauer, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
					kpr.Summenkosten = k.Kosten;
					kpr.Einzelkosten = (decimal)(-1.0);
					kpr.Position = positionsNummer + (++iLfdNr * 10).ToString();
					// The scrap rate is shown with two decimals and a percent sign, and the fixed
					// scrap amount via its ToString.
					kpr.AusschussQuote = k.AusschussQuote.ToString("n2") + " %";
					kpr.AusschussFix = k.Ausschuss.ToString();
					kalkDS.KalkPositionen.AddKalkPositionenRow(kpr);

					// A fixed-cost sub-row is written only for non-zero FixeKosten, as FixeKosten
					// times runs; for example, 12.50 per run times 4 runs gives 50.00. It becomes
					// the first sub-position, such as "10-10".
					if (k.FixeKosten != (decimal)0.0)
					{
						KalkulationDataSet.KalkPositionenRow kprFix = kalkDS.KalkPositionen.NewKalkPositionenRow();
						kprFix.KalkStaffelID = kms.ID;
						kprFix.Typ = "fixe AG-Kosten pro Durchführung";
						kprFix.Summenkosten = (decimal)(-1.0);
						kprFix.Einzelkosten = k.FixeKosten * k.MengeAGSoll;
						kprFix.Beschreibung = Sprachtools.Translate("Kosten: {0} Durchläufe * {1}  {2} / Durchlauf", k.MengeAGSoll, k.FixeKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), sWKZ);
						kprFix.Position = kpr.Position + "-" + (++iLfdNrUnterPos * 10).ToString();
						kalkDS.KalkPositionen.AddKalkPositionenRow(kprFix);
					}
				}

				// The sub-position counter is reset at the start of every operation, so the
				// sub-rows below continue after any fixed-cost row written above.
				if ((kalk.DruckFlags & (int)KalkPrintOptions.UnterPositionen) != 0)
				{
					// The external-service branch needs FremdleistungsKosten on and a
					// KalkFremdleistung present. Every other case takes the resource/material
					// branch below.
					if (blnFL && k.KalkFremdleistung != null)
					{
						kpr = kalkDS.KalkPositionen.NewKalkPositionenRow();
						kpr.KalkStaffelID = kms.ID;
						kpr.Nummer = k.Nummer;
						kpr.Bezeichnung = k.Bezeichnung;
						kpr.Typ = FAPositionsTyp.Arbeitsgang.Bezeichnung;
						kpr.Beschreibung = k.ToString();
						kpr.Summenkosten = k.Kosten;
						kpr.Einzelkosten = (decimal)(-1.0);
						kpr.Position = positionsNummer + (++iLfdNr * 10).ToString();

						// Lieferzeit der Fremdleistung kann null sein
						WertEinheit wrtEinheit;
						// A missing delivery time is shown as zero in the unit that
						// EinheitenTabelle returns for ID 11.
						if (k.KalkFremdleistung.Lieferzeit != null)
							wrtEinheit = k.KalkFremdleistung.Lieferzeit;
						else
							wrtEinheit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));

						kpr.Beschreibung = k.ToString() + " in " + WertEinheit.Time2String(wrtEinheit, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
						kpr.Durchlaufzeit = WertEinheit.Time2String(wrtEinheit, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
						kalkDS.KalkPositionen.AddKalkPositionenRow(kpr);

						if (k.FixeKosten != (decimal)0.0)
						{
							KalkulationDataSet.KalkPositionenRow kprFix = kalkDS.KalkPositionen.NewKalkPositionenRow();
							kprFix.KalkStaffelID = kms.ID;
							kprFix.Typ = "fixe AG-Kosten pro Durchführung";
							kprFix.Summenkosten = (decimal)(-1.0);
                            kprFix.Einzelkosten = k.FixeKosten * k.MengeAGSoll;
							kprFix.Beschreibung = Sprachtools.Translate("Kosten: {0} Durchläufe * {1}  {2} / Durchlauf", k.MengeAGSoll, k.FixeKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), sWKZ);
							kprFix.Position = kpr.Position + "-" + (++iLfdNrUnterPos * 10).ToString();
							kalkDS.KalkPositionen.AddKalkPositionenRow(kprFix);
						}

						// The purchased article is written as a sub-row after any fixed-cost row.
						// Its unit cost comes from KalkFremdleistung, and its text is built from
						// the operation's target quantity.
						KalkulationDataSet.KalkPositionenRow kpr2 = kalkDS.KalkPositionen.NewKalkPositionenRow();
						kpr2.KalkStaffelID = kms.ID;
						kpr2.Nummer = k.KalkFremdleistung.ArtikelNummer;
						kpr2.Bezeichnung = k.KalkFremdleistung.ArtikelBezeichnung;
						kpr2.Typ = "Fremdleistung";
						kpr2.Summenkosten = (decimal)(-1.0);
						kpr2.Einzelkosten = k.KalkFremdleistung.Kosten;
						kpr2.Beschreibung = k.KalkFremdleistung.ToString(k.MengeAGSoll);
						kpr2.Position = kpr.Position + "-" + (++iLfdNrUnterPos * 10).ToString();
						kalkDS.KalkPositionen.AddKalkPositionenRow(kpr2);
					}
					else
					{
						// Ressourcen - eigenleistung
						foreach (KalkResGrundlagen krg in k.KalkRessourcen)
						{
							if (kpr != null)
							{
								bool blnHinzugefügt = false;
								// && binds tighter than ||, so a setup row is written when labor
								// costs are on and the setup resource is human, or when machine
								// costs are on and it is not.
								if (blnLohn && krg.IsRüster && RessourcenHilfsklasse.IsHumanRessource(krg.RessourcenTyp) || blnMasch && krg.IsRüster && !RessourcenHilfsklasse.IsHumanRessource(krg.RessourcenTyp))
								{
									KalkulationDataSet.KalkPositionenRow kpr4 = kalkDS.KalkPositionen.NewKalkPositionenRow();
									kpr4.KalkStaffelID = kms.ID;
									kpr4.Nummer = krg.Nummer;
									kpr4.Bezeichnung = krg.Bezeichnung;
									kpr4.Typ = krg.RessourcenTyp.ToString();
									kpr4.Beschreibung = krg.ToString(k.TA, true, k.MengeAGSoll);
									kpr4.Einzelkosten = krg.KostenRüsten;
									kpr4.Summenkosten = (decimal)(-1.0);
									kpr4.Position = kpr.Position + "-" + (++iLfdNrUnterPos * 10).ToString();
									blnHinzugefügt = true;
									kalkDS.KalkPositionen.AddKalkPositionenRow(kpr4);
								}

								// The processing row of a resource reuses the setup row's
								// sub-position number when a setup row was just written; both then
								// read, for example, "10-20". Otherwise the counter is advanced
								// first.
								if (blnLohn && krg.IsBearbeiter && RessourcenHilfsklasse.IsHumanRessource(krg.RessourcenTyp))
								{
									KalkulationDataSet.KalkPositionenRow kpr5 = kalkDS.KalkPositionen.NewKalkPositionenRow();
									kpr5.KalkStaffelID = kms.ID;
									kpr5.Nummer = krg.Nummer;
									kpr5.Bezeichnung = krg.Bezeichnung;
									kpr5.Typ = krg.RessourcenTyp.ToString();
									kpr5.Beschreibung = krg.ToString(k.TSLohn, false, k.MengeAGSoll);
									kpr5.Einzelkosten = krg.KostenBearbeiten;
									kpr5.Summenkosten = (decimal)(-1.0);
									if (!blnHinzugefügt)
										iLfdNrUnterPos++;
									kpr5.Position = kpr.Position + "-" + (iLfdNrUnterPos * 10).ToString();
									kalkDS.KalkPositionen.AddKalkPositionenRow(kpr5);
								}
								else if (blnMasch && krg.IsBearbeiter && !RessourcenHilfsklasse.IsHumanRessource(krg.RessourcenTyp))
								{
									KalkulationDataSet.KalkPositionenRow kpr5 = kalkDS.KalkPositionen.NewKalkPositionenRow();
									kpr5.KalkStaffelID = kms.ID;
									kpr5.Nummer = krg.Nummer;
									kpr5.Bezeichnung = krg.Bezeichnung;
									kpr5.Typ = krg.RessourcenTyp.ToString();
									// Non-human resources are described with the machine piece
									// time instead of the labor piece time.
									kpr5.Beschreibung = krg.ToString(k.TSMaschine, false, k.MengeAGSoll);
									kpr5.Einzelkosten = krg.KostenBearbeiten;
									kpr5.Summenkosten = (decimal)(-1.0);
									if (!blnHinzugefügt)
										iLfdNrUnterPos++;
									kpr5.Position = kpr.Position + "-" + (iLfdNrUnterPos * 10).ToString();
									kalkDS.KalkPositionen.AddKalkPositionenRow(kpr5);
								}

							}
						}

						// Materialien
						if (blnMat && kpr != null)
						{
							foreach (KalkMatGrundlagen krg in k.KalkMaterialien)
							{
								KalkulationDataSet.KalkPositionenRow kpr5 = kalkDS.KalkPositionen.NewKalkPositionenRow();
								kpr5.KalkStaffelID = kms.ID;

								kpr5.Nummer = krg.Nummer;
								kpr5.Bezeichnung = krg.Bezeichnung;

								kpr5.Typ = FAPositionsTyp.Material.Bezeichnung;

								kpr5.Einzelkosten = krg.Kosten;
								kpr5.Summenkosten = (decimal)(-1.0);
								kpr5.Position = kpr.Position + "-" + (++iLfdNrUnterPos * 10).ToString();

								// The factor defaults to zero in the unit of MengeVar and is
								// replaced by the material factor only when VariantenID is above
								// 1.
								WertEinheit zwischen = new WertEinheit(0, krg.MengeVar.AktEinheit);
								if (krg.VariantenID > 1)
									zwischen = krg.GetMaterialFaktorMitEinheit();

								// The quantity is based on Ausbringmenge when the material refers
								// to the output quantity, and on the operation's target quantity
								// otherwise.
								WertEinheit menge = krg.MaterialBezug == MatBgBezug.BezugAufAusbringgröße ?
									KalkulationMatrix.BerechneMaterialMenge(k.Ausbringmenge, krg.MengeVar, krg.MengeFix, zwischen) :
									KalkulationMatrix.BerechneMaterialMenge(k.MengeAGSoll, krg.MengeVar, krg.MengeFix, zwischen);

								if (krg.VariantenID > 1)
								{
									// The catalog article unit is saved on the material object
									// when it is still missing, before it is read below.
									if (krg.KatalogartikelEinheit == null)
									    krg.SaveKatalogartikelMengeUndEinheit(kalk);
									// The catalog quantity is derived from the computed quantity
									// by the article's quantity scale. The catalog unit appears
									// twice in the text, as quantity unit and as price unit.
									decimal menge2 = krg.GetKatalogartikelMengeNachMengenstaffel(menge);
									var bez = krg.KatalogartikelEinheit;
									kpr5.Beschreibung = Sprachtools.Translate("Lieferant: {0} - {1} ({2} {3} * {4} {5}/{6})", krg.Lieferant,
										menge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS), 
										menge2.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS), 
										bez,
										krg.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), 
										sWKZ, 
										bez);
								}
								else
								{
									kpr5.Beschreibung = Sprachtools.Translate("Direktartikel: {0} * {1}  {2}", 
										menge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS),
										krg.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS),
										sWKZ);
								}
								kalkDS.KalkPositionen.AddKalkPositionenRow(kpr5);
							}
						}

						// Baugruppenpositionen
						if (blnMat && kpr != null)
						{
							foreach (KalkBgGrundlagen krg in k.KalkBaugruppen)
							{
								KalkulationDataSet.KalkPositionenRow kpr5 = kalkDS.KalkPositionen.NewKalkPositionenRow();
								kpr5.KalkStaffelID = kms.ID;

								kpr5.Nummer = krg.Nummer;
								kpr5.Bezeichnung = krg.Bezeichnung;
								kpr5.Typ = FAPositionsTyp.Technologie.Bezeichnung;

								kpr5.Beschreibung = krg.ToString(losgröße, oberMenge, k.MengeAGSoll);
								kpr5.Position = kpr.Position + "-" + (++iLfdNrUnterPos * 10).ToString();
								kpr5.ZeichnungsNummer = krg.Zeichnungsnummer;
								// In-house assemblies (Komplexfertigung) carry a total cost, and
								// stock withdrawals carry a unit cost. Any other kind leaves both
								// cost columns unset.
								if (krg.Baugruppenbezugsart == BaugruppenBezugsArt.Komplexfertigung)
								{
									kpr5.Einzelkosten = (decimal)(-1.0);
									kpr5.Summenkosten = krg.Kosten;
								}
								else if (krg.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
								{
									kpr5.Einzelkosten = krg.Kosten;
									kpr5.Summenkosten = (decimal)(-1.0);
								}

								// Unlike materials, no variant factor is passed when the assembly
								// quantity is computed.
								WertEinheit zwischen = krg.BaugruppenBezug == MatBgBezug.BezugAufAusbringgröße ?
									KalkulationMatrix.BerechneMaterialMenge(k.Ausbringmenge, krg.MengeVar, krg.MengeFix, null) :
									KalkulationMatrix.BerechneMaterialMenge(k.MengeAGSoll, krg.MengeVar, krg.MengeFix, null);

								if (krg.VariantenID > 1)
								{
									if (krg.KatalogartikelEinheit == null)
									    krg.SaveKatalogartikelMengeUndEinheit(kalk);
									decimal menge2 = krg.GetKatalogartikelMengeNachMengenstaffel(zwischen);
									var bez = krg.KatalogartikelEinheit;
									if (krg.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
									{
										kpr5.Beschreibung = Sprachtools.Translate("Lieferant: {0}-{1} ({2} {3} * {4} {5} / {6})",
											krg.Lieferant, zwischen.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS),
											menge2.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS),
											bez,
											krg.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), 
											sWKZ, 
											bez);
									}
									else if (krg.Baugruppenbezugsart == BaugruppenBezugsArt.Komplexfertigung)
									{
										kpr5.Beschreibung = Sprachtools.Translate("Eigenfertigung: {0}",
											zwischen.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS));
									}
								}

								kalkDS.KalkPositionen.AddKalkPositionenRow(kpr5);

								// The upper quantity for the nested call is the variable assembly
								// quantity for this lot and upper quantity plus the fixed
								// quantity.
								WertEinheit oberSoll = krg.GetMengeVar(losgröße, oberMenge, k.MengeAGSoll) + krg.MengeFix;

								// The nested call restarts its own counter, so the assembly's
								// first operation under "10-30" becomes "10-30-10".
								KalkulationDrucken(kms, kalkDS, krg.KalkArbeitsgänge, krg.Losgroesse, oberSoll, kpr5.Position + "-", kalk);
							}
						}
					}
				}
			}
			// Clearing also runs at the end of each nested call, so the outer call continues its
			// loop with an empty cache.
			KalkulationLieferantenCache.ClearCache();
        }
    }
}
