namespace PPS.Fertigungsaufträge
{
	/// <summary>
	///  Klasse für die Fertigungsauftragsposition in Zusammenhang
	///  mit der Fertigungsaufträge-Datenbank
	/// </summary>
	public partial class FertigungsauftragPosition : DatabaseLibrary.Base.ILockableDatensatz, WindowsControlLibrary.Interfaces.IFertigungsauftragPositionWCL, IFertigungsauftragPosition
	{
		/// <summary>
		/// Stellt sicher, dass für jede gelöschte FAPos die dazugehörige
		/// TechPos die disponierten Lagerplätze bzw. Chargen-/Seriennummern
		/// wieder frei wird.
		/// </summary>
		private void DispositionSicherstellen()
		{
			// Technologieposition holen
			PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.TechPosMaterialCollection tpMatCol = TechPosition.MaterialCollection;
			// Both collections are read once up front. Each order position is looked up only in
			// the collection that matches its type.
			PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.TechPosBaugruppenCollection tpBgCol = TechPosition.BaugruppenCollection;
			// Diverse Fertigungsaufträge (von den übergebenenen bzw. geladenen Datensätzen) holen
			foreach (FertigungsauftragPosition tpFa in FEAuftrag.GetAllePositionen())
			{
				// Positions with no planned quantity or a planned quantity of 0 are skipped and
				// never dispatched.
				if (tpFa.SollMenge != null && tpFa.SollMenge.Wert != 0)
				{
					PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase tpMatBg = null;
					if (tpFa.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material && tpMatCol.Count > 0) // Auftragsposition ist ein Material
					{
						// Poistionssuche
						foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition collPos in tpMatCol)
						{
							// The assignment ID is matched first. Position ID plus article ID is
							// the fallback, used only when the position has no assignment ID (0).
							if (tpFa.TechPosMatZuordnungID == collPos.MatZuOrdnungID || (tpFa.TechPosMatZuordnungID == 0 && tpFa.TechPosID == collPos.TechPosID && tpFa.WaWiArtikel.ID == collPos.VariantenID))
							{
								tpMatBg = collPos;
								break;
							}
						}
					}
					else if (tpFa.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie && tpBgCol.Count > 0) // Auftragsposition ist eine Baugruppe
					{
						// Poistionssuche
						foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition collPos in tpBgCol)
						{
							if (collPos.VariantenID == tpFa.WaWiArtikel.VariantenID)
							{
								tpMatBg = collPos;
								break;
							}
						}
					}
					// Ist eine Technologiezuordnungsposition gefunden worden?
					if (tpMatBg != null)
					{
						// Automatic dispatch runs only when no withdrawal proposal exists yet for
						// this assignment, so existing proposals are not duplicated.
						object vorschlagsAnz = dbConn.getScalar("SELECT COUNT(FapID) FROM entnahmevorschlag WHERE MatposID=" + tpMatBg.MatZuOrdnungID.ToString());
						if (vorschlagsAnz != null && System.Convert.ToInt32(vorschlagsAnz) == 0)
						{
							PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(FEAuftrag, tpFa, null, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Materialzuordnung finden.
		/// </summary>
		/// <param name="ev"></param>
		/// <param name="mengeBDE"></param>
		/// <param name="rückgabeMöglich"></param>
		/// <param name="vorgeschriebeneEntnahmeMenge"></param>
		/// <param name="matBgPos"></param>
		/// <param name="terminal"></param>
		/// <param name="zuos"></param>
		/// <param name="dlgResult"></param>
		/// <param name="mes"></param>
		/// <param name="temp"></param>
		/// <param name="dialogaktiv"></param>
		/// <returns></returns>
		private PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase EntnahmeMengeBerechnen(PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag ev, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit mengeBDE, bool rückgabeMöglich,
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit vorgeschriebeneEntnahmeMenge, PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase matBgPos,
			bool terminal, ref System.Collections.Generic.List<PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo> zuos, out System.Windows.Forms.DialogResult dlgResult,
			ref PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein mes, ref string temp, ref bool dialogaktiv)
		{
			dlgResult = System.Windows.Forms.DialogResult.OK;

			// Hat der Entnahmevorschlag keine Materialzuordnung muss anhand der TechPosition die zugehörige gefunden werden.
			if (matBgPos == null)
				matBgPos = ev.GetMatBgPos(TechPosition);

			WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung zephirEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			/* Erfassung BDE Menge für Technologien sind die erfassten Mengen
			* der Teilpositionen zu nehmen: IST + Ausschuss + Mehrarbeit + BDE
			* Mit dieser Menge soll der Verbrauch der Komponenten berechnet werden. */
			// entnommene Materialmenge holen, für die ein Materialentnahmeschein aus Altbestand (Materialentnahmen online NACH Materialentnahmescheine) besteht
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit lokalEntnommeneMenge = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(FEAuftrag, matBgPos);
			// A prescribed withdrawal quantity skips the whole consumption calculation and is used
			// as given.
			if (vorgeschriebeneEntnahmeMenge == null)
			{
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit IstMengeBasis = IstMenge; // Mengen ohne Spezielfall
				// BDE Meldung abhängig von den rückgemeldeten Istmengen.
				// BDE muss nicht unbedingt immer gebucht werden, da ja ein Arbeitsgang zurück-
				// gemeldet sein kann, der nichts an Material verbraucht.
				if (Ausschuss != null && Ausschuss.AktEinheit.Kategorie == IstMengeBasis.AktEinheit.Kategorie)
					IstMengeBasis = IstMengeBasis + Ausschuss;
				if (Mehrarbeit != null && Mehrarbeit.AktEinheit.Kategorie == IstMengeBasis.AktEinheit.Kategorie)
					IstMengeBasis = IstMengeBasis + Mehrarbeit;
				if (mengeBDE != null && mengeBDE.AktEinheit.Kategorie == IstMengeBasis.AktEinheit.Kategorie)
					IstMengeBasis = IstMengeBasis + mengeBDE;
				// Fehler #4563e Rundung auf 8 Stellen (ohne Maschinenkürzel(!)) für die Komponentenberechnung
				IstMengeBasis.Wert = System.Math.Round(IstMengeBasis.Wert, 8);
				decimal VerbrauchGesamt;
				// Only when MengeAGSoll equals the fix quantity of the technology position is the
				// plain Ist/Soll ratio used; every other case splits into a fix and a variable
				// part.
				if (MengeAGSoll == TechPosition.MengeFix) // nur Fixmenge muss Menge proportional verändert werden, wenn die Ist-/Sollmenge sich ändert.
				{
					if (SollMenge.Wert == 0)
					{
						// SollMenge 0 would divide by zero, so the full planned consumption
						// (factor 1) is used instead.
						VerbrauchGesamt = 1;
					}
					else
					{
						// Ratio of reported to planned quantity, so Ist 30 against Soll 40 scales
						// the component consumption by 0.75.
						VerbrauchGesamt = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Dividieren(IstMengeBasis, SollMenge, false);
					}
				}
				else
				{
					if (matBgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen)
					{
						// Per-execution reference: the variable share (IstMengeBasis ×
						// (MengeAGSoll − MengeFix) / SollMenge) is rounded up to whole executions,
						// the fix part is added back, and the sum is divided by MengeAGSoll.
						// Example: Ist 5, Soll 10, MengeAGSoll 12, MengeFix 2 gives ceil(5) = 5,
						// (5 + 2) / 12 ≈ 0.583. With SollMenge 0 the variable share is taken as 1.
						VerbrauchGesamt = (System.Decimal.Ceiling((SollMenge.Wert == 0) ? 1 : WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Dividieren(IstMengeBasis * (MengeAGSoll - TechPosition.MengeFix), SollMenge, false)) + TechPosition.MengeFix) / MengeAGSoll;
					}
					else
						// MengeAGSoll nach oben runden, da durch die Aufteilung (Fixmenge und Rest aus Mengeneinheit)
						// die Berechnung der Gesamtbasismenge nicht zutreffend ist und für den Gesamtverbrauch
						// immer mindestens die MengeAGSoll genommen wird.
						VerbrauchGesamt = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Dividieren(IstMengeBasis, ((MengeAGSoll - TechPosition.MengeFix) / System.Math.Max(1, TechPosition.MengeVar)) * TechPosition.Arbeitsgang.Bearbeitungsmenge, false);
				}
				// Der Komponentenverbrauch wird berechnet...
				// Berechnung KONKRETER Komponentenverbrauch!!!
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit flexMengeFaktor = null;
				// A unit factor is built only for real articles (VariantenID above 1) on material
				// positions, and only when the article has a PPS unit (the lookup returns -1 when
				// it has none).
				if (matBgPos.VariantenID > 1 && matBgPos is PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition)
				{
					int ppsEinheitID = PPS.PPSUtils.KalkulationMatrix.GetPPSEinheitID(matBgPos.VariantenID);
					if (ppsEinheitID != -1)
					{
						flexMengeFaktor = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(((PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition)matBgPos).MaterialFaktor, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(ppsEinheitID));
					}
				}
				// Planned material quantity. The base is SollMenge when the position refers to the
				// output size and MengeAGSoll otherwise; the variable and fix quantities and an
				// optional unit factor are applied to it.
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeVar = PPS.PPSUtils.KalkulationMatrix.BerechneMaterialMenge((matBgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße ? SollMenge.Wert : MengeAGSoll), matBgPos.GetMengeVar(), matBgPos.MengeFix, flexMengeFaktor);
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit VerbrauchEnde;
				// Only the variable part (MengeVar − MengeFix) is scaled by the consumption
				// factor, and the fix part is always added in full. Example: factor 0.5, MengeVar
				// 12, MengeFix 2 gives 0.5 × 10 + 2 = 7.
				if (matBgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen)
					VerbrauchEnde = ((VerbrauchGesamt * (MengeVar - matBgPos.MengeFix)) + matBgPos.MengeFix);
				else
					VerbrauchEnde = VerbrauchGesamt * (MengeVar - matBgPos.MengeFix) + matBgPos.MengeFix;
				// Erfassung BDE self-service: Wenn die Istmenge 0 ist, MUSS der Bedarf 0 sein!
				if (IstMengeBasis.Wert == 0)
					VerbrauchEnde.Wert = 0;
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit verbrauch = VerbrauchEnde;
				// Material already withdrawn under an older withdrawal slip is subtracted so it is
				// not booked twice.
				if (lokalEntnommeneMenge != null)
					verbrauch = verbrauch - lokalEntnommeneMenge;
				// Nothing is withdrawn on an exact zero. A negative remainder (more already
				// withdrawn than needed) is kept only when a return is possible; otherwise null
				// tells the caller there is nothing to book.
				if ((verbrauch.Wert <= 0 && !rückgabeMöglich) || verbrauch.Wert == 0)
					return null;
				ev.ZuEntnehmendeMenge = verbrauch;
			}
			else
			{
				ev.ZuEntnehmendeMenge = vorgeschriebeneEntnahmeMenge;
			}
			// Rundung auf die max. Anzahl Nachkommastellen gemäß Zephireinstellung
			ev.ZuEntnehmendeMenge.Wert = WindowsControlLibrary.FMath.Round(ev.ZuEntnehmendeMenge.Wert, zephirEinrichtung.MengenAngabenMaxNKS);

			if (matBgPos.VariantenID > 1)
			{
				temp = temp + matBgPos.Nummer + "\t " + matBgPos.Bezeichnung + "\r\n"
					+ WindowsControlLibrary.Globalization.Sprachtools.Translate("Sollmenge: ") + "\t" + ev.ZuEntnehmendeMenge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
			}
			FertigungsauftragPosition fapos = Fertigungsauftrag.FindMatBgFapByMatPos(matBgPos, UnterPositionen);
			WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(matBgPos.VariantenID);
			PPS.Einrichtung.PPSEinrichtung ppseinrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
			// For articles tracked by number in stock with a positive quantity, a
			// customer-supplied position on a stock order yields null, so no items are newly
			// created there.
			if (artikel.NummernverwaltungInLager && ev.ZuEntnehmendeMenge.Wert > 0)
			{
				// nur wenn die Positionen in den Fertigungsauftragpositionen bei einer LagerAuftragpos KundenBeistellung
				// dann soll ein Neuanlegen nicht erlaubt werden
				if (matBgPos.IsKundenbeistellung && FEAuftrag.Art == WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag)
					return null;
				// Batch or serial tracked articles under a known storage strategy are assigned
				// automatically. Otherwise the user picks the items in a dialog.
				if ((artikel.BasisArtikel.ChargenNrVerw != WaWi.Artikel.Artikelstamm.ChargenNrVerw.Keine || artikel.BasisArtikel.SerienNrVerw != WaWi.Artikel.Artikelstamm.SerienNrVerw.Keine)
					&& ppseinrichtung.Lagerhaltungsstrategie != WaWi.Artikel.Lagerverwaltung.Lagerhaltungsstrategien.Unbekannt)
				{
					// The base article is read again through matBgPos.Artikel so its methods work
					// on the current unit and not an old one.
					WaWi.Artikel.Artikelstamm.BasisArtikel ba = matBgPos.Artikel.BasisArtikel; // Sonst werden Methoden auf alter Einheit verwendet!
					zuos = fapos.AutomatischeMaterialentnahmeGenerateEntnahmeZuordnungen(mes, matBgPos, ev, ba, ppseinrichtung.Lagerhaltungsstrategie);
				}
				else
				{
					// The progress bar is suspended so the modal dialog is not covered by it, and
					// it is resumed afterwards. If the dialog closes with any result other than
					// OK, Abort or Cancel, dlgResult stays at OK.
					System.Windows.Forms.Form frmDialog = WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.SuspendProgressbar();
					using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog med = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog(FEAuftrag, fapos, matBgPos, ev, null))
					{
						switch (med.ShowDialog(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow))
						{
							case System.Windows.Forms.DialogResult.OK:
								dlgResult = System.Windows.Forms.DialogResult.OK;
								dialogaktiv = true;
								break;

							case System.Windows.Forms.DialogResult.Abort:
								dlgResult = System.Windows.Forms.DialogResult.Abort;
								break;

							case System.Windows.Forms.DialogResult.Cancel:
								dlgResult = System.Windows.Forms.DialogResult.Cancel;
								break;
						}
					}
					WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.ResumeProgressbar(frmDialog);
				}
			}
			else
			{
				WaWi.Artikel.Artikelstamm.BasisArtikel ba = matBgPos.Artikel.BasisArtikel; // Sonst werden Methoden auf alter Einheit verwendet!
				zuos = fapos.AutomatischeMaterialentnahmeGenerateEntnahmeZuordnungen(mes, matBgPos, ev, ba, ppseinrichtung.Lagerhaltungsstrategie);
			}
			// Count is never negative, so only terminal decides here whether the assignments are
			// added to the position and to the withdrawal slip.
			if (zuos.Count >= 0 & terminal)
			{
				foreach (PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo ez in zuos)
				{
					// Mat.-Entnahme-/Einlagerung-Zuo in FAuftragsposition aufnehmen
					Nummern.Add(ez);
					// Mat.-Entnahme-/Einlagerung-Zuo für Materialschein aufnehmen.
					mes.Positionen.Add(ez);
				}
			}
			return matBgPos;
		}

		/// <summary>
		///	Erstellt für das Löschen von Serien-/Chargennummern notwendige
		///	EntnahmeEinlagerungZuos.
		///	</summary>
		/// <param name="mes"></param>
		/// <param name="matpos"></param>
		/// <param name="ev"></param>
		/// <param name="basisartikel"></param>
		/// <returns></returns>
		/// <param name="lhs"></param>
		private System.Collections.Generic.List<PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo> AutomatischeMaterialentnahmeGenerateEntnahmeZuordnungen(PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein mes, PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase matpos, PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag ev, WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel, WaWi.Artikel.Lagerverwaltung.Lagerhaltungsstrategien lhs)
		{
			System.Collections.Generic.List<PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo> neueZuos = new System.Collections.Generic.List<PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo>();
			int varid = 0;
			int lpid = 0;
			// Material and storage location come from the assignment first and from the proposal
			// second; if neither has a non-zero value, an exception is thrown.
			if (matpos != null && matpos.VariantenID != 0)
				varid = matpos.VariantenID;
			else if (ev != null && ev.VarID != 0)
				varid = ev.VarID;
			else
				throw new System.NullReferenceException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Automatische Materialentnahme: Kein gültiges Material gefunden."));
			if (matpos != null && matpos.LagerplatzID != 0)
				lpid = matpos.LagerplatzID;
			else if (ev != null && ev.LagerPlatzID != 0)
				lpid = ev.LagerPlatzID;
			else
				throw new System.NullReferenceException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Automatische Materialentnahme: Kein gültiger Lagerplatz gefunden."));

			// Article 1 and articles without stock management get a single booking with no
			// individual stock objects.
			if (varid == 1 || !basisartikel.Bestandführung)
			{
				PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo fnzuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, this.FEAuftrag.ID, WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpid).ID, ev.ZuEntnehmendeMenge);
				fnzuo.Materialschein = mes;
				fnzuo.Bezeichnung = Bezeichnung;
				fnzuo.Positionsnummer = PositionsNummer;
				fnzuo.Auftragsposition = this;
				fnzuo.EntnahmeVorschlagID = ev.ID;
				fnzuo.IstEntnahme = true;
				neueZuos.Add(fnzuo);
			}
			else if (basisartikel.NegativbestandZulassen)
			{
				// Negativbestand...
				WaWi.Artikel.Lagerverwaltung.LEOList leos = WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt.GetLagereinzelobjekte(varid, WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpid), 0, lhs);
				// The quantity is converted to the PPS unit because the proposal carries the sales
				// unit, and the stock object quantities below are converted to the PPS unit as
				// well.
				if (varid != 1) // Menge umrechnen
					ev.ZuEntnehmendeMenge.ConvertTo(basisartikel.PPSEinheit);	// VkEinheit wird von Entnahmevorschlag benutzt!
				if (leos.Count != 0)
				{
					for (int i = 0; i < leos.Count; i++)
					{
						if (ev.ZuEntnehmendeMenge.Wert <= 0)
							break;
						WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leo = leos[i];
						// LEO-Liste, der alle LEOs enthält, die für diese Position belastet werden.
						System.Collections.ArrayList leos1 = new System.Collections.ArrayList();
						leos1.Add(leo);

						// Materialmenge auf dieses LEO bezogen!
						WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit fMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(basisartikel.VkEinheitZuPpsEinheit(leo.Menge), basisartikel.PPSEinheit); // Menge von LEO umrechnen
						// Stock objects with no positive quantity are skipped, except the last one.
						if (fMenge.Wert <= 0 && i != leos.Count - 1)
							continue;
						WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit erMenge = null; // erMenge == erforderliche Menge
						// When negative stock is allowed, the last stock object takes the whole
						// remainder even if its own quantity is smaller, so the stock may go
						// negative.
						if (i == leos.Count - 1)
						{
							erMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ev.ZuEntnehmendeMenge);
						}
						else if (fMenge >= ev.ZuEntnehmendeMenge)
						{
							erMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ev.ZuEntnehmendeMenge);
							ev.ZuEntnehmendeMenge.Wert = 0;
						}
						else
						{
							erMenge = fMenge;
							// The remaining quantity is reduced by what this object covers.
							// Example: 10 needed and 4 on the object books 4 and leaves 6 for the
							// next one.
							ev.ZuEntnehmendeMenge = ev.ZuEntnehmendeMenge - fMenge;
						}
						// Das Material wird gleich mit dem zu buchenden Lagerbestand unter dem negativen
						// Lagerplatz gebucht. Somit wird verhindert, dass vom buchenden Programmteil
						// ein Druckersteueungsbefehl auf einen Chargenausdruck kommt.
						// Q: Warum? Im Druckfenster werden dann Mengen neu eingegeben werden, die uns nicht gefallen.
						PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo fnzuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, this.FEAuftrag.ID, WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpid).ID, erMenge);
						fnzuo.Materialschein = mes;
						fnzuo.Bezeichnung = Bezeichnung;
						fnzuo.Positionsnummer = PositionsNummer;
						fnzuo.Auftragsposition = this;
						fnzuo.EntnahmeVorschlagID = ev.ID;
						fnzuo.EntnahmeEinzelobjekte = leos1;
						fnzuo.IstEntnahme = true;
						neueZuos.Add(fnzuo);
					}
				}
				else
				{
					// No stock objects exist at the location, so a new object is saved with the
					// full quantity and the zero-quantity lock set, and the whole amount is booked
					// against it.
					WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leo = new WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt(varid, lpid);
					leo.SetIsNew = true;
					leo.Bezeichnung = matpos.Artikel.Bezeichnung;
					leo.EKFaktorID = basisartikel.EKFaktorID;
					leo.SetNullMengeSperrFlag(true);
					leo.Menge = basisartikel.PpsEinheitZuVkEinheit(ev.ZuEntnehmendeMenge.Wert);
					leo.DB = this.dbConn;
					leo.Save();
					// LEO-Liste, der alle LEOs enthält, die für diese Position belastet werden.
					System.Collections.ArrayList leos1 = new System.Collections.ArrayList();
					leos1.Add(leo);
					// Das Material wird gleich mit dem zu buchenden Lagerbestand unter dem negativen
					// Lagerplatz gebucht. Somit wird verhindert, dass vom buchenden Programmteil
					// ein Druckersteueungsbefehl auf einen Chargenausdruck kommt.
					PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo fnzuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, FEAuftrag.ID, WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpid).ID, ev.ZuEntnehmendeMenge);
					fnzuo.Materialschein = mes;
					fnzuo.Bezeichnung = Bezeichnung;
					fnzuo.Positionsnummer = PositionsNummer;
					fnzuo.Auftragsposition = this;
					fnzuo.EntnahmeVorschlagID = ev.ID;
					fnzuo.EntnahmeEinzelobjekte = leos1;
					fnzuo.IstEntnahme = true;
					neueZuos.Add(fnzuo);
				}
			}
			else
			{
				// Without negative stock, withdrawal stops when the stock objects run out, so any
				// remainder stays in ev.ZuEntnehmendeMenge and is not booked.
				WaWi.Artikel.Lagerverwaltung.LEOList leos = WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt.GetLagereinzelobjekte(varid, WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpid), 0, lhs);
				ev.ZuEntnehmendeMenge.ConvertTo(basisartikel.PPSEinheit);	// VkEinheit wird von Entnahmevorschlag benutzt!
				foreach (WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt latmp in leos)
				{
					if (ev.ZuEntnehmendeMenge.Wert <= 0)
						break;
					// LEO-Liste, der alle LEOs enthält, die für diese Position belastet werden.
					System.Collections.ArrayList leos1 = new System.Collections.ArrayList();
					leos1.Add(latmp);

					// Materialmenge auf dieses LEO bezogen!
					WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit fMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(basisartikel.VkEinheitZuPpsEinheit(latmp.Menge), basisartikel.PPSEinheit); // Menge von LEO umrechnen
					if (fMenge.Wert <= 0)
						continue;
					WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit erMenge = null; // erMenge == erforderliche Menge
					if (fMenge >= ev.ZuEntnehmendeMenge)
					{
						erMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ev.ZuEntnehmendeMenge);
						ev.ZuEntnehmendeMenge.Wert = 0;
					}
					else
					{
						erMenge = fMenge;
						ev.ZuEntnehmendeMenge = ev.ZuEntnehmendeMenge - fMenge;
					}
					PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo fnzuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(this, FEAuftrag.ID, WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpid).ID, erMenge);
					fnzuo.Materialschein = mes;
					fnzuo.Bezeichnung = Bezeichnung;
					fnzuo.Positionsnummer = PositionsNummer;
					fnzuo.Auftragsposition = this;
					fnzuo.EntnahmeVorschlagID = ev.ID;
					fnzuo.EntnahmeEinzelobjekte = leos1;
					fnzuo.IstEntnahme = true;
					neueZuos.Add(fnzuo);
				}
			}
			return neueZuos;
		}

		/// <summary>
		///	Generiert eine weitere Abfrage für denjenigen Fall, wenn die
		///	disponierten Bestände am Lagerplatz nicht ausreichen. Nun soll der Benutzer
		///	selbst entscheiden können, ob er eine nachträgliche Dispo fahren will,
		///	eine Mat.-Positions-Split machen will etc.
		/// </summary>
		private void AutomatischeMaterialEntnahmePruefeEntnahmemenge(PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase matzuo, bool sollist, bool mitvorhandenenbdedaten, bool bereitsentnommenberücksichtigen)
		{
			if (matzuo == null)
				matzuo = TechPosMatzuordnung;
			// The user is asked only when the planned versus actual comparison still shows a
			// positive shortfall.
			if (this.SollIstAbgleichMaterialMenge(matzuo, null, sollist, mitvorhandenenbdedaten, bereitsentnommenberücksichtigen).Wert > 0)
			{
				string frage = string.Format(WindowsControlLibrary.Globalization.Sprachtools.Translate("Für die automatische Entnahme des Materials {0} - {1} ({2}) ist am disponierten Lagerplatz nicht genügend Bestand.\nMöchten Sie die fehlende Materialmenge manuell zur Entnahme auswählen?"), this.KomponentenNummer, this.Bezeichnung, this.PositionsNummer);
				if (System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, frage, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
				{
					using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog med = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog(FEAuftrag, this, matzuo, null, null))
					{
						med.ShowDialog(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow);
					}
				}
			}
		}

		/// <summary>
		/// Melden. Verbucht Menge, Nacharbeit, Ausschuss.
		/// </summary>
		/// <param name="zurückgemeldet"></param>
		/// <param name="ausschuss"></param>
		/// <param name="mehrmenge"></param>
		/// <param name="nacharbeit"></param>
		/// <param name="arbeitskraft"></param>
		/// <param name="maschine"></param>
		public void MengenMelden(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit zurückgemeldet,
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ausschuss,
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit mehrmenge,
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit nacharbeit,
			PPS.Ressourcen.Mitarbeiter.Arbeitskraft arbeitskraft,
			PPS.Ressourcen.Maschinen.Maschine maschine, bool terminal)
		{
			// Falls alles 0, return
			if (zurückgemeldet.Wert == 0 && ausschuss.Wert == 0 && mehrmenge.Wert == 0 && nacharbeit.Wert == 0)
				return;
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit tempSumme;
			// Scrap is taken out of the reported quantity, so gemeldet holds only good parts.
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit gemeldet = zurückgemeldet - ausschuss;
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge = mehrmenge;
			bool restriktiverBDE = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().RestriktiveBDE;
			// Summen prüfen
			{
				tempSumme = nacharbeit + Nacharbeit;
				if (tempSumme.Wert < 0)
					throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Summierte Nacharbeit kann nicht negativ sein.", new object[] { tempSumme.ToString() }));
				tempSumme = ausschuss + Ausschuss;
				if (tempSumme.Wert < 0)
					throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Summierter Ausschuss kann nicht negativ sein.", new object[] { tempSumme.ToString() }));
				// Checked against the running totals so that a correction with negative input
				// cannot push a stored total below zero.
				tempSumme = gemeldet + menge + IstMenge + Mehrarbeit;
				if (tempSumme.Wert < 0)
					throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Summierte zurückgemeldete Menge kann nicht negativ sein.", new object[] { tempSumme.ToString() }));
			}
			// Wenn summierte Gutmenge größer ist als Sollmenge, setze sie gleich Sollmenge...
			tempSumme = gemeldet + IstMenge - SollMenge;
			if (tempSumme.Wert > 0)
			{
				gemeldet = gemeldet - tempSumme;
				menge = menge + tempSumme;
			}
			// Falls summierte Gutmenge kleiner ist als Sollmenge, nimm geringste Fehlmenge durch
			// &nachträgliche& Mehrarbeit auf...
			tempSumme = gemeldet + IstMenge - SollMenge;
			// A shortfall against the plan is filled from the extra work reported now, at most as
			// much as is available.
			if (tempSumme.Wert < 0 && menge.Wert > 0)
			{
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit fehlMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0 - tempSumme.Wert, tempSumme.AktEinheit);
				if (fehlMenge > menge)
					fehlMenge = menge;
				gemeldet = gemeldet + fehlMenge;
				menge = menge - fehlMenge;
			}
			// Falls summierte Gutmenge kleiner ist als SOllmenge, nimm evtl. schon lange
			// vorhandene Mehrarbeit + nachträgliche Mehrarbeit auf...
			if (gemeldet.Wert < 0 && Mehrarbeit.Wert > 0)
			{
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit fehlMenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0 - gemeldet.Wert, gemeldet.AktEinheit);
				if (fehlMenge > Mehrarbeit)
					fehlMenge = Mehrarbeit;
				gemeldet = gemeldet + fehlMenge;
				menge = menge - fehlMenge;
			}
			// Falls summierte Gutmenge kleiner ist als Sollmenge, nimm Ausschuss auf...
			{
				// The history quantity is good parts plus scrap. GutmengenWrapper starts from the
				// Ist quantity plus the existing extra work.
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit fehlMenge = gemeldet + ausschuss;
				GutmengenWrapper wrap = new GutmengenWrapper(SollMenge, IstMenge + Mehrarbeit);
				if (fehlMenge.Wert != 0)
				{
					wrap.Gutmenge += zurückgemeldet;
					HistoryeintragAnlegen(arbeitskraft, maschine, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zurückgemeldet, fehlMenge, SollMenge, wrap.Istmenge, 1, true);
				}
				if (menge.Wert != 0)
				{
					wrap.Gutmenge += menge;
					HistoryeintragAnlegen(arbeitskraft, maschine, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Mehrarbeit, menge, SollMenge, IstMenge + fehlMenge + menge, 1, true);
				}
				if (ausschuss.Wert != 0)
				{
					wrap.Gutmenge += ausschuss;
					HistoryeintragAnlegen(arbeitskraft, maschine, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Ausschuss, ausschuss, SollMenge, IstMenge + fehlMenge + menge - ausschuss, 1, true);
				}
				if (nacharbeit.Wert != 0)
				{
					HistoryeintragAnlegen(arbeitskraft, maschine, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Nacharbeit, nacharbeit, SollMenge, IstMenge + fehlMenge + menge - ausschuss, 1, true);
				}
			}
			// Stock is withdrawn automatically for the whole output: good parts, scrap and extra
			// work. Article caching is switched on just for this call and then restored, even if
			// the call throws.
			tempSumme = gemeldet + ausschuss + menge;
			if (tempSumme.Wert != 0)
			{
				bool tmpCache = WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB;
				try
				{
					WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = true;
					AutoAuslagernBeiBDE(tempSumme, false, true, 0, null);
				}
				finally
				{
					WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = tmpCache;
				}
			}
			// Istmenge um ausgegebene Menge / Mehrarbeit erhöhen...
			if (this.Fremdleistung != null && FEAuftrag.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen)
			{
				Mehrarbeit += gemeldet + menge + ausschuss;
			}
			else
			{
				Mehrarbeit += menge;
				IstMenge += gemeldet;
			}
			// Ausschuss + Nacharbeit
			Ausschuss += ausschuss;
			Nacharbeit += nacharbeit;
			// Speicherung in DB...
			SpeichereFertigungsauftragAusschuss(ausschuss);
			// Hauptposition anpassen
			if (ID == FEAuftrag.LetztePosition.ID)
				HauptposMengenSetzen(terminal);
		}
	}
}
