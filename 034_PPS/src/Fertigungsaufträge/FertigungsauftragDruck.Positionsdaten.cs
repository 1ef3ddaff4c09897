/*
 * Copies data about one position of a manufacturing order into chosen columns of a
 * System.Data.DataRow for a printout. The values come from the position, its technology position
 * and work step, material and assembly assignments, machines, tools and the order document of an
 * outsourced job. Each private static helper takes the position (some also the order), the row and
 * a set of DataColumn arguments, and writes only into the columns that are not null. A null order,
 * position or row throws ArgumentNullException. The helpers share no state beyond the row and the
 * members format and AktEinrichtungen.MengenAngabenNKS_PPS, which set text formatting and
 * rounding.
 */
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen.Maschinen;
namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Mithilfe der Klasse können alle notwendigen Methoden und/oder statige Funktionen für
	/// Fertigungsauftragsausdrucke, die nicht direkt mit dem Ausgabeobjekt zu tun haben, gekapselt werden.
	/// </summary>
	public abstract partial class FertigungsauftragDruck
	{
		#region Methoden
		/// <summary>
		/// Abfüllung der allgemeinen Spaltenwerte von Tag, Nummer, Bezeichnung, Typ, Anzahl, Sollmenge,
		/// AnzahlDurchgänge, Position und SerienNr der FAP.
		/// </summary>
		/// <param name="FEAuftrag">Fertigungsauftrag, Vaterobjekt zum FAP.</param>
		/// <param name="FAP">Aktuelles Fertigungsauftragsposition zum Abfüllen.</param>
		/// <param name="Row">Aktuelle Tabellenzeile.</param>
		private static void
			GetFertigungsauftragspositionAllgemeineDaten(Fertigungsauftrag FEAuftrag, FertigungsauftragPosition FAP,
			System.Data.DataRow Row, System.Data.DataColumn DCSollmenge, System.Data.DataColumn DCAnzahlDurchgänge,
			System.Data.DataColumn DCBezeichnung, System.Data.DataColumn DCNummer, System.Data.DataColumn DCTyp,
			System.Data.DataColumn DCPosNr, System.Data.DataColumn DCSerienNr)
		{
			// Only the order, the position and the row are required; each column argument may be
			// null, and its value is then skipped.
			if (FEAuftrag == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionAllgemeineDaten:" +
					"\nAuftrag darf nicht leer sein.");
			}
			if (FAP == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionAllgemeineDaten:" +
					"\nFertigunsauftragposition darf nicht leer sein.");
			}
			if (Row == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionAllgemeineDaten:" +
					"\nDatenzeile darf nicht leer sein.");
			}

			// AG is read only for visible positions. MaschineGefunden records whether a machine
			// from the resource booking has already written type, name, number and serial number,
			// so later steps leave those columns alone.
			PPS.Planung.Arbeitsgänge.Arbeitsgang AG = null;
			bool MaschineGefunden = false;
			// A machine-pool position of a scheduled order is resolved to the machine actually
			// booked for it, and that machine's data goes into the row.
			if (FEAuftrag.Terminiert && FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.MaschPool)
			{
				try
				{
					// Joins the resource assignment, booking and header tables to get the distinct
					// resource IDs booked for this position's TechPosID within this order's ID.
					DatabaseLibrary.ZephirDataTable DT = new DatabaseLibrary.ZephirDataTable
						(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,
						"SELECT DISTINCT reshdr.RessourcenID FROM ressourcenzuordnung reszuo" +
						" " + "JOIN ressourcenbelegung resblg" +
						" " + "ON reszuo.RessourcenBelegungsID=resblg.RessourcenBelegungsID" +
						" " + "JOIN ressourcenheader reshdr" +
						" " + "ON reszuo.RessourcenHeaderID=reshdr.RessourcenHeaderID" +
						" " + "WHERE resblg.PosID=" + FAP.TechPosID.ToString() +
						" " + "AND resblg.FeAuID=" + FEAuftrag.ID.ToString());
					// With several booked machines only the first row is used; with no row the
					// flag stays false and the position's own data is used further down.
					if (DT.RowCount > 0)
					{
						DT.First();
						// Any exception from the query or the machine lookup is caught below, its
						// message traced and the flag reset, so the position's own number, name
						// and type are used instead.
						PPS.Ressourcen.Maschinen.Maschine Maschine =
							PPS.Ressourcen.Maschinen.Maschine.GetMaschine(DT.GetInt32("RessourcenID"));

						if (DCTyp != null)
						{
							// The type column shows the pool entry as a machine, with the same "
							// --| " prefix that other non-work-step types get further down.
							Row[DCTyp] = (" --| "
								+ WindowsControlLibrary.Interfaces.FAPositionsTyp.Maschine.ToString());
						}
						if (DCBezeichnung != null)
						{
							Row[DCBezeichnung] = Maschine.Bezeichnung;
						}
						if (DCNummer != null)
						{
							Row[DCNummer] = Maschine.Nummer;
						}
						if (DCSerienNr != null)
						{
							Row[DCSerienNr] = Maschine.SerienNummer;
						}

						MaschineGefunden = true;
					}
				}
				catch (System.Exception e)
				{
					System.Diagnostics.Trace.WriteLine(e.Message);
					MaschineGefunden = false;
				}
			}

			// Visible positions take their values from the live technology position and work step.
			// Hidden positions take them from the saved deleted-position data in the else branch.
			if (FAP.IsHidden == false)
			{
				// A visible position must have a TechPosition here, because it is dereferenced
				// without a check.
				AG = FAP.TechPosition.Arbeitsgang;
				// Sollmenge
				if (DCSollmenge != null)
				{
					if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
					{
						// A work step's target is its work step's processing quantity. Every other
						// type shows the position's own SollMenge.
						Row[DCSollmenge] = AG.Bearbeitungsmenge.ToString(format);
					}
					else
					{
						Row[DCSollmenge] = FAP.SollMenge.ToString(format);
					}
				}
				if (DCNummer != null || DCBezeichnung != null || DCPosNr != null)
				{
					if (MaschineGefunden == false)
					{
						// Delegates number, position number and name to
						// GetFertigungsauftragspositionNummernUndBezeichnungen and passes null for
						// all its other columns, so only these three are written. When the machine
						// lookup succeeded this call is skipped, so the position number also stays
						// unset.
						GetFertigungsauftragspositionNummernUndBezeichnungen
							(FAP, Row, DCNummer, DCPosNr, DCBezeichnung, null, null, null,
							null, null, null, null, null, null, null, null);
					}
				}
			}
			else
			{
				// Sollmenge
				if (DCSollmenge != null)
				{
					if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
					{
						// A hidden work step shows SollMenge divided by MengeAGSoll. For example,
						// 120 with MengeAGSoll 4 gives 30. When MengeAGSoll is 0 or less, the
						// undivided SollMenge is shown.
						WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Recalc = FAP.SollMenge;
						if (FAP.MengeAGSoll > 0)
						{
							Recalc /= FAP.MengeAGSoll;
						}
						Row[DCSollmenge] = Recalc.ToString(format);
					}
					else
					{
						// Hidden positions of other types get an empty target.
						Row[DCSollmenge] = "";
					}
				}
				if (DCNummer != null && MaschineGefunden == false)
				{
					// Number and name are written only when deleted-position data was saved;
					// otherwise the columns keep their current value.
					if (FAP.GelöschteFAPDaten != null)
					{
						Row[DCNummer] = FAP.GelöschteFAPDaten.Nummer;
					}
				}
				if (DCBezeichnung != null && MaschineGefunden == false)
				{
					if (FAP.GelöschteFAPDaten != null)
					{
						Row[DCBezeichnung] = FAP.GelöschteFAPDaten.Bezeichnung1;
					}
				}
				if (DCPosNr != null)
				{
					// Hidden material and technology positions show the translated word "gelöscht"
					// as position number, and hidden work steps keep their number text. Other
					// types leave the column untouched.
					if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
						|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
					{
						Row[DCPosNr] = WindowsControlLibrary.Globalization.Sprachtools.Translate("gelöscht");
					}
					else if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
					{
						Row[DCPosNr] = FAP.PositionsNummerText;
					}
				}
			}
			// Typ des FAPs
			if (DCTyp != null)
			{
				// The type is written only when the machine lookup did not set it. Work steps use
				// the Bezeichnung of the Arbeitsgang type, and all others get " --| " followed by
				// the type text.
				if (MaschineGefunden == false)
				{
					if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
					{
						Row[DCTyp] = WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang.Bezeichnung;
					}
					else
					{
						Row[DCTyp] = (" --| "
							+ FAP.Typ.ToString());
					}
				}
			}
			// Anzahl Durchgänge
			if (DCAnzahlDurchgänge != null)
			{
				if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
				{
					// The number of passes is MengeAGSoll rounded to the configured number of
					// decimals, written only for work steps.
					Row[DCAnzahlDurchgänge] = WindowsControlLibrary.FMath.Round(FAP.MengeAGSoll,
						AktEinrichtungen.MengenAngabenNKS_PPS);
				}
			}
			// Seriennummer
			if (DCSerienNr != null)
			{
				// Errors in the serial-number lookups are traced and swallowed, and the column
				// keeps its previous value.
				try
				{
					// Maschine
					if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Maschine
						&& MaschineGefunden == false)
					{
						// For machine positions KomponentenID is used as the machine ID. This is
						// skipped when the machine-pool lookup already wrote a serial number.
						PPS.Ressourcen.Maschinen.Maschine Maschine =
							PPS.Ressourcen.Maschinen.Maschine.GetMaschine(FAP.KomponentenID);

						if (Maschine != null)
						{
							Row[DCSerienNr] = Maschine.SerienNummer;
						}
					}
					// Werkzeugnummer
					if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Werkzeuge)
					{
						// For tool positions a Werkzeug is built from KomponentenID, and its
						// serial number is copied.
						PPS.Ressourcen.Werkzeug.Werkzeug Werkzeug =
							new PPS.Ressourcen.Werkzeug.Werkzeug(FAP.KomponentenID);

						if (Werkzeug != null)
						{
							Row[DCSerienNr] = Werkzeug.SerienNummer;
						}
					}
				}
				catch (System.Exception e)
				{
					System.Diagnostics.Trace.WriteLine(e.Message);
				}
			}
		}

		/// <summary>
		/// Abfüllung der Spaltenwerte von Barcode, Art, Artbeitsgangtyp, FremdleistungLieferant,
		/// FremdleistungLiefertermin, FremdleistungRückgabetermin der FAP.
		/// </summary>
		/// <param name="FAP">Aktuelles Fertigungsauftragsposition zum Abfüllen.</param>
		/// <param name="Row">Aktuelle Tabellenzeile.</param>
		private static void
			GetFertigungsauftragspositionArtenUndBarcode(FertigungsauftragPosition FAP, System.Data.DataRow Row,
			System.Data.DataColumn DCBarcode, System.Data.DataColumn DCArt, System.Data.DataColumn DCArbeitsgangTyp,
			System.Data.DataColumn DCFLLieferant, System.Data.DataColumn DCFLLiefertermin,
			System.Data.DataColumn DCFLRückgabetermin)
		{
			// Position and row are required. The supplier and outsourcing date columns are written
			// without a null check once an outsourced job exists, so they must be supplied
			// whenever the work-step type column is.
			if (FAP == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionArtUndBarcode:" +
					"\nFertigunsauftragposition darf nicht leer sein.");
			}
			if (Row == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionArtUndBarcode:" +
					"\nDatenzeile darf nicht leer sein.");
			}

			if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
			{
				// Barcode
				if (DCBarcode != null)
				{
					// The barcode is the text of BarcodeEnum.PPS_Arbeitsgang followed directly by
					// the KomponentenID, with no separator.
					Row[DCBarcode] = WindowsControlLibrary.Interfaces.BarcodeEnum.PPS_Arbeitsgang.ToString()
						+ FAP.KomponentenID.ToString();
				}
				// Art
				if (DCArt != null)
				{
					// Work steps show the translated abbreviation "AG" as their kind, and every
					// other type shows its type text.
					Row[DCArt] = WindowsControlLibrary.Globalization.Sprachtools.Translate("AG");
				}
			}
			else
			{
				// Art
				if (DCArt != null)
				{
					Row[DCArt] = FAP.Typ.ToString();
				}
			}

			// The work-step type needs a TechPosition. In-house only gives "Eigenleistung" and
			// outsourced only gives "Fremdleistung"; both or neither gives an empty string.
			if (DCArbeitsgangTyp != null)
			{
				// ArbeitsgangTyp
				if (FAP.TechPosition != null)
				{
					if (FAP.TechPosition.CanEigenleistung == true
						&& FAP.TechPosition.CanFremdleistung == false)
					{
						Row[DCArbeitsgangTyp] = WindowsControlLibrary.Globalization.Sprachtools.Translate("Eigenleistung");
					}
					else if (FAP.TechPosition.CanEigenleistung == false
						&& FAP.TechPosition.CanFremdleistung == true)
					{
						Row[DCArbeitsgangTyp]
							= WindowsControlLibrary.Globalization.Sprachtools.Translate("Fremdleistung");

						// With at least one outsourcing entry, the supplier and dates come from
						// FAP.Fremdleistung's order document. Its document date and due date are
						// the defaults for delivery and return.
						if (FAP.Fremdleistungen.Count > 0)
						{
							// Fremdleistung Lieferant
							Row[DCFLLieferant] = FAP.Fremdleistung.BestellBeleg.LieferantenBez;
							// Fremdleistung Lieferdatum
							Row[DCFLLiefertermin] = FAP.Fremdleistung.BestellBeleg.BelegDatum.Date;
							// Fremdleistung Fälligkeitsdatum
							Row[DCFLRückgabetermin] = FAP.Fremdleistung.BestellBeleg.FälligkeitsDatum.Date;

							// MaxDate starts at MaxValue and only takes smaller values, so it ends
							// as the earliest FälligkeitsDatum of the outsourced work-step
							// positions. MinDate starts at MinValue and ends as the latest
							// bestFälligkeitsDatum. For example, positions due on the 10th and the
							// 5th leave MaxDate at the 5th.
							System.DateTime MaxDate = System.DateTime.MaxValue;
							System.DateTime MinDate = System.DateTime.MinValue;
							foreach (WaWi.Belege.Interfaces.IArtikelPosition AP in
								FAP.Fremdleistung.BestellBeleg.ArtikelPositionen)
							{
								if (AP.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.FremdbearbeitungAGsPos)
								{
									// Fremdleisungsposition Lieferdatum
									if (AP.FälligkeitsDatum != null && AP.FälligkeitsDatum < MaxDate)
									{
										MaxDate = AP.FälligkeitsDatum.Date;
									}
									// Fremdleisungsposition Fälligkeitsdatum
									if (AP.bestFälligkeitsDatum != null && AP.bestFälligkeitsDatum > MinDate)
									{
										MinDate = AP.bestFälligkeitsDatum.Date;
									}
								}
							}
							// A default is replaced only when some matching position supplied a
							// date, which shows as the start value having changed.
							if (MaxDate != System.DateTime.MaxValue)
							{
								Row[DCFLLiefertermin] = MaxDate;
							}
							if (MinDate != System.DateTime.MinValue)
							{
								Row[DCFLRückgabetermin] = MinDate;
								return;
							}
						}
					}
					else
					{
						// Positions that are both, or neither, in-house and outsourced get an
						// empty work-step type.
						Row[DCArbeitsgangTyp] = "";
					}
				}
			}
		}

		/// <summary>
		/// Abfüllung der Spaltenwerte von MatGewicht, MatGewichtWE der FAP.
		/// </summary>
		/// <param name="FAP">Aktuelles Fertigungsauftragsposition zum Abfüllen.</param>
		/// <param name="Row">Aktuelle Tabellenzeile.</param>
		private static void
			GetFertigungsauftragspositionGewicht(FertigungsauftragPosition FAP, System.Data.DataRow Row,
			System.Data.DataColumn DCMatGewicht, System.Data.DataColumn DCMatGewichtWE)
		{
			// Position and row are required, and the weight columns are optional.
			if (FAP == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionGewicht:" +
					"\nFertigunsauftragposition darf nicht leer sein.");
			}
			if (Row == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionGewicht:" +
					"\nDatenzeile darf nicht leer sein.");
			}

			// Only material positions with at least one material assignment are handled.
			// TechPosition must then be non-null, and the assignment whose MatZuOrdnungID equals
			// the position's TechPosMatZuordnungID is used.
			if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
				&& FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
				&& FAP.TechPosition.MaterialCollection.Count > 0)
			{
				foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition MatPos
					in FAP.TechPosition.MaterialCollection)
				{
					if (MatPos.MatZuOrdnungID == FAP.TechPosMatZuordnungID)
					{
						WaWi.Artikel.Artikelstamm.Artikel Mat = MatPos.Artikel;
						// Without an article or base article, the weight columns stay untouched
						// and the search ends.
						if (Mat == null || MatPos.Artikel.BasisArtikel == null)
						{
							break;
						}
						// An article without weight is printed as 0 with unit "g".
						if (Mat.Gewicht == null)
						{
							if (DCMatGewicht != null)
							{
								Row[DCMatGewicht] = (decimal)0;
							}
							if (DCMatGewichtWE != null)
							{
								Row[DCMatGewichtWE] = "g";
							}
							break;
						}
						if (DCMatGewicht != null)
						{
							// Otherwise the weight's value and its current unit go into separate
							// columns.
							Row[DCMatGewicht] = Mat.Gewicht.Wert;
						}
						if (DCMatGewichtWE != null)
						{
							Row[DCMatGewichtWE] = Mat.Gewicht.AktEinheit;
						}

						// Only the first matching assignment is used.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Abfüllung des Spaltenwerts von Kurztext und Langtext des FAPs.
		/// </summary>
		/// <param name="FEAuftrag">Fertigungsauftrag, Vaterobjekt zum FAP.</param>
		/// <param name="FAP">Aktuelles Fertigungsauftragsposition zum Abfüllen.</param>
		/// <param name="Row">Aktuelle Tabellenzeile.</param>
		/// <param name="ConvertRTF">Falls true, dann soll der RTF-Inhalt des Kurztextes und des
		/// Langtextes in Textform konvertiert werden, falls false bleibt der(selbe) Inhalt unangetastet.</param>
		private static void
			GetFertigungsauftragspositionKurzUndLangtext(Fertigungsauftrag FEAuftrag, FertigungsauftragPosition FAP,
			System.Data.DataRow Row, System.Data.DataColumn DCKurztext, System.Data.DataColumn DCLangtext,
			System.Data.DataColumn DCReferenzdaten, bool ConvertRTF)
		{
			// Order, position and row are required. Short and long text also depend on bits in the
			// order's Druckoptionen bitmask.
			if (FEAuftrag == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionKurzUndLangtext:" +
					"\nfertigungsauftrag darf nicht leer sein.");
			}
			if (FAP == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionKurzUndLangtext:" +
					"\nFertigunsauftragposition darf nicht leer sein.");
			}
			if (Row == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionKurzUndLangtext:" +
					"\nDatenzeile darf nicht leer sein.");
			}

			// Leeren Inhalt bilden falls keine Auswahl gemacht worden ist
			if (DCReferenzdaten != null)
			{
				// Reference data starts as an empty string, so the column has a defined value even
				// when no work step supplies one below.
				Row[DCReferenzdaten] = "";
			}

			PPS.Planung.Arbeitsgänge.Arbeitsgang AG = null;
			// AG is set only for visible positions that have a TechPosition. The short-text,
			// long-text and reference-data branches depend on it.
			if (FAP.IsHidden == false && FAP.TechPosition != null)
			{
				AG = FAP.TechPosition.Arbeitsgang;
			}
			// Kurztext
			if (DCKurztext != null
				&& (FEAuftrag.Druckoptionen
				& (int)PPS.Fertigungsaufträge.Druckoptionen.FADruckOptionen.AGKurztext) != 0)
			{
				// The short text is written only when its column is given and the AGKurztext bit
				// is set. Its source depends on the position type.
				if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material)
				{
					if (FAP.TechPosition != null)
					{
						foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition MatPos
							in FAP.TechPosition.MaterialCollection)
						{
							if (MatPos.MatZuOrdnungID == FAP.TechPosMatZuordnungID)
							{
								// A material position takes the Bemerkung of its first matching
								// material assignment. When ConvertRTF is true, the text goes
								// through ConvertToTextIfNot.
								Row[DCKurztext] = (ConvertRTF == true)
									? WindowsControlLibrary.Misc.Converter.ConvertToTextIfNot(MatPos.Bemerkung)
									: MatPos.Bemerkung;
								break;
							}
						}
					}
				}
				else if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
				{
					if (FAP.TechPosition != null)
					{
						foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition BaugPos
							in FAP.TechPosition.BaugruppenCollection)
						{
							if (BaugPos.MatZuOrdnungID == FAP.TechPosMatZuordnungID)
							{
								// A technology position does the same lookup in the assembly
								// assignments and takes the matching assembly's Bemerkung.
								Row[DCKurztext] = (ConvertRTF == true)
									? WindowsControlLibrary.Misc.Converter.ConvertToTextIfNot(BaugPos.Bemerkung)
									: BaugPos.Bemerkung;
								break;
							}
						}
					}
				}
				else if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
				{
					// A work step without a live work step falls back to the saved
					// deleted-position data.
					if (AG == null)
					{
						// A work step without a live work step takes its short text from the saved
						// deleted-position data, if any.
						if (FAP.GelöschteFAPDaten != null
							&& WindowsControlLibrary.Misc.Converter.ConvertToTextIfNot(FAP.GelöschteFAPDaten.KurzText) != string.Empty)
						{
							// Conversion is used only to test for empty text; the stored short
							// text is written unconverted, whatever ConvertRTF says.
							Row[DCKurztext] = FAP.GelöschteFAPDaten.KurzText;
						}
					}
					else
					{
						// The test looks at the work step's BeschreibungRTF, while the value
						// written is the technology position's BeschreibungRTF.
						if (AG.BeschreibungRTF != null)
						{
							Row[DCKurztext] = (ConvertRTF == true)
								? WindowsControlLibrary.Misc.Converter.ConvertToTextIfNot(FAP.TechPosition.BeschreibungRTF)
								: FAP.TechPosition.BeschreibungRTF;
						}
					}
				}
				else
				{
					if (AG != null)
					{
						// Other types, such as machines or tools, search the work step's in-house
						// resources for one whose resource name equals the position's Bezeichnung,
						// and take the first match's KurzText.
						for (int i = 0; i < AG.Eigenleistung.Ressourcen.Count; i++)
						{
							PPS.Planung.Arbeitsgänge.EigenleistungRessourcen ER = AG.Eigenleistung.Ressourcen[i];
							if (ER != null && ER.Ressource != null && ER.Ressource.Bezeichnung == FAP.Bezeichnung)
							{
								Row[DCKurztext] = (ConvertRTF == true)
									? WindowsControlLibrary.Misc.Converter.ConvertToTextIfNot(ER.KurzText)
									: ER.KurzText;
								break;
							}
						}
					}
				}
			}
			// Langtext
			if (DCLangtext != null
				&& (FEAuftrag.Druckoptionen
				& (int)PPS.Fertigungsaufträge.Druckoptionen.FADruckOptionen.AGLangtext) != 0)
			{
				// The long text needs the AGLangtext bit. Work steps get the technology position's
				// Langtext when the work step has one, and other types get an empty string.
				if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
				{
					if (AG != null && AG.Langtext != null)
					{
						Row[DCLangtext] = FAP.TechPosition.Langtext;
					}
				}
				else
				{
					Row[DCLangtext] = "";
				}
			}
			// Referenzdaten
			if (DCReferenzdaten != null
				&& FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang
				&& DCReferenzdaten != null
				&& AG != null)
			{
				// Reference data is copied only for visible work steps with a live work step.
				// Otherwise the empty string set above stays.
				Row[DCReferenzdaten] = AG.Referenzdaten;
			}
		}

		/// <summary>
		/// Abfüllung der Spaltenwerte von Soll, SollEinheit, Ist, IstEinheit, Differenz, DifferenzEinheit, Ausschuss,
		/// AusschussEinheit, Nacharbeit und NacharbeitEinheit der FAP.
		/// </summary>
		/// <param name="FAP">Aktuelles Fertigungsauftragsposition zum Abfüllen.</param>
		/// <param name="Row">Aktuelle Tabellenzeile.</param>
		private static void
			GetFertigungsauftragspositionMengenDaten(FertigungsauftragPosition FAP, System.Data.DataRow Row,
			System.Data.DataColumn DCSoll, System.Data.DataColumn DCSollEinheit, System.Data.DataColumn DCIst,
			System.Data.DataColumn DCIstEinheit, System.Data.DataColumn DCDifferenz,
			System.Data.DataColumn DCDifferenzEinheit, System.Data.DataColumn DCAusschuss,
			System.Data.DataColumn DCAusschussEinheit, System.Data.DataColumn DCNacharbeit,
			System.Data.DataColumn DCNacharbeitEinheit)
		{
			// Position and row are required. Each quantity is written only when it is non-null and
			// the position is a work step, material or technology position.
			if (FAP == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionMengenDaten:" +
					"\nFertigunsauftragposition darf nicht leer sein.");
			}
			if (Row == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionMengenDaten:" +
					"\nDatenzeile darf nicht leer sein.");
			}

			// When a unit column is given, the value column gets the number rounded to
			// MengenAngabenNKS_PPS decimals and the unit goes into its own column. Without one,
			// the value column gets the ToString(format) text.
			if (FAP.SollMenge != null)
			{
				// Soll
				if (DCSoll != null)
				{
					// The target of material and technology positions is left out when they are
					// hidden, while work steps always show it. Other types get no target.
					if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
						|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
					{
						if (FAP.IsHidden == false)
						{
							if (DCSollEinheit != null)
							{
								Row[DCSoll] = WindowsControlLibrary.FMath.Round(FAP.SollMenge.Wert,
									AktEinrichtungen.MengenAngabenNKS_PPS);
							}
							else
							{
								Row[DCSoll] = FAP.SollMenge.ToString(format);
							}
						}
					}
					else if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
					{
						if (DCSollEinheit != null)
						{
							Row[DCSoll] = WindowsControlLibrary.FMath.Round(FAP.SollMenge.Wert,
								AktEinrichtungen.MengenAngabenNKS_PPS);
						}
						else
						{
							Row[DCSoll] = FAP.SollMenge.ToString(format);
						}
					}
				}
				// Sollmenge-Einheit
				if (DCSollEinheit != null)
				{
					if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
						|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
					{
						if (FAP.IsHidden == false)
						{
							Row[DCSollEinheit] = FAP.SollMenge.AktEinheit.ToString();
						}
					}
					else if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang)
					{
						Row[DCSollEinheit] = FAP.SollMenge.AktEinheit.ToString();
					}
				}
			}
			// The actual quantity is written for visible and hidden positions alike.
			if (FAP.IstMenge != null)
			{
				// Ist
				if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang
							|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
							|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
				{
					if (DCIst != null)
					{
						if (DCIstEinheit != null)
						{
							Row[DCIst] = WindowsControlLibrary.FMath.Round(FAP.IstMenge.Wert,
								AktEinrichtungen.MengenAngabenNKS_PPS);
						}
						else
						{
							Row[DCIst] = FAP.IstMenge.ToString(format);
						}
					}
					// Istmenge-Einheit
					if (DCIstEinheit != null)
					{
						Row[DCIstEinheit] = FAP.IstMenge.AktEinheit.ToString();
					}
				}
			}
			// Differenz
			if (FAP.SollMenge != null && FAP.IstMenge != null
				&& FAP.SollMenge.AktEinheit.Kategorie == FAP.IstMenge.AktEinheit.Kategorie)
			{
				// The difference is target minus actual, computed only when both exist and their
				// units share a category. For example, a target of 100 and an actual of 95 give 5,
				// and an overshoot gives a negative value.
				if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang
					|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
					|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
				{
					WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Diff
						= FAP.SollMenge - FAP.IstMenge;
					if (DCDifferenz != null)
					{
						if (DCDifferenzEinheit != null)
						{
							Row[DCDifferenz] = WindowsControlLibrary.FMath.Round(Diff.Wert,
								AktEinrichtungen.MengenAngabenNKS_PPS);
						}
						else
						{
							Row[DCDifferenz] = Diff.ToString(format);
						}
					}
					if (DCDifferenzEinheit != null)
					{
						Row[DCDifferenzEinheit] = Diff.AktEinheit.ToString();
					}
				}
			}
			if (FAP.Ausschuss != null)
			{
				// A copy, so the conversion below leaves the position's own quantity object alone.
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Ausschuss = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(FAP.Ausschuss);
				// Scrap is shown in the target unit when a target quantity is present.
				if (FAP.SollMenge != null)
				{
					Ausschuss.ConvertToNoException(FAP.SollMenge.AktEinheit);
				}
				// Ausschuss
				if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang
					|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
					|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
				{
					if (DCAusschuss != null)
					{
						if (DCAusschussEinheit != null)
						{
							Row[DCAusschuss] = WindowsControlLibrary.FMath.Round(Ausschuss.Wert,
								AktEinrichtungen.MengenAngabenNKS_PPS);
						}
						else
						{
							Row[DCAusschuss] = Ausschuss.ToString(format);
						}
					}
					// Ausschuss-Einheit
					if (DCAusschussEinheit != null)
					{
						Row[DCAusschussEinheit] = Ausschuss.AktEinheit.ToString();
					}
				}
			}
			// Rework is shown in its own unit, unlike scrap, which is converted to the target's
			// unit above.
			if (FAP.Nacharbeit != null)
			{
				// Nacharbeit
				if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang
							|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
							|| FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
				{
					if (DCNacharbeit != null)
					{
						if (DCNacharbeitEinheit != null)
						{
							Row[DCNacharbeit] = WindowsControlLibrary.FMath.Round(FAP.Nacharbeit.Wert,
								AktEinrichtungen.MengenAngabenNKS_PPS);
						}
						else
						{
							Row[DCNacharbeit] = FAP.Nacharbeit.ToString(format);
						}
					}
					// Nacharbeit-Einheit
					if (DCNacharbeitEinheit != null)
					{
						Row[DCNacharbeitEinheit] = FAP.Nacharbeit.AktEinheit.ToString();
					}
				}
			}
		}

		/// <summary>
		/// Abfüllung der Spaltenwerte von MengeVar, MengeVarWE und MengeFix und MengeFixWE der FAP.
		/// </summary>
		/// <param name="FAP">Aktuelles Fertigungsauftragsposition zum Abfüllen.</param>
		/// <param name="Row">Aktuelle Tabellenzeile.</param>
		private static void
			GetFertigungsauftragspositionMengenVarUndFixDaten(FertigungsauftragPosition FAP, System.Data.DataRow Row,
			System.Data.DataColumn DCMengeVar, System.Data.DataColumn DCMengeVarWE, System.Data.DataColumn DCMengeFix,
			System.Data.DataColumn DCMengeFixWE, System.Data.DataColumn DCMengeVarEinheitenkategorie)
		{
			// Position and row are required, and the quantity columns are optional.
			if (FAP == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionMengenVarUndFixDaten:" +
					"\nFertigunsauftragposition darf nicht leer sein.");
			}
			if (Row == null)
			{
				throw new System.ArgumentNullException("Methode GetFertigungsauftragspositionMengenVarUndFixDaten:" +
					"\nDatenzeile darf nicht leer sein.");
			}

			// As with the weight, only material positions with assignments are handled, and the
			// first assignment whose MatZuOrdnungID matches TechPosMatZuordnungID is used.
			if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
				&& FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
				&& FAP.TechPosition.MaterialCollection.Count > 0)
			{
				foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition MatPos
					in FAP.TechPosition.MaterialCollection)
				{
					if (MatPos.MatZuOrdnungID == FAP.TechPosMatZuordnungID)
					{
						// The variable quantity fills a rounded value, its unit and its unit
						// category's name. The fixed quantity below fills value and unit only.
						if (MatPos.MengeVar != null)
						{
							if (DCMengeVar != null)
							{
								Row[DCMengeVar] = WindowsControlLibrary.FMath.Round(MatPos.MengeVar.Wert,
									AktEinrichtungen.MengenAngabenNKS_PPS);
							}
							if (DCMengeVarWE != null)
							{
								Row[DCMengeVarWE] = MatPos.MengeVar.AktEinheit.ToString();
							}
							if (DCMengeVarEinheitenkategorie != null)
							{
								Row[DCMengeVarEinheitenkategorie] = MatPos.MengeVar.AktEinheit.Kategorie.Bezeichnung;
							}
						}
						if (MatPos.MengeFix != null)
						{
							if (DCMengeFix != null)
							{
								Row[DCMengeFix] = WindowsControlLibrary.FMath.Round(MatPos.MengeFix.Wert,
									AktEinrichtungen.MengenAngabenNKS_PPS);
							}
							if (DCMengeFixWE != null)
							{
								Row[DCMengeFixWE] = MatPos.MengeFix.AktEinheit.ToString();
							}
						}

						// Only the first matching assignment is used.
						break;
					}
				}
			}
		}
		#endregion
	}
}
