using System;
using System.Collections.Generic;
using System.Data;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using Betriebskalender;
using Kalender = Betriebskalender.Kalender;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Verträge
{

	public class Vertrag : ILockableDatensatz2
	{

		bool belegeAmPeriodenanfangErstellen;
		bool deleted;
		bool isSaving;
		bool modified;
		bool nurOffenePosten;
		int aktPeriode;
		int anzTageVorherErinnern;
		int bearbeiterID;
		int hauptBelegID;
		int id;
		int vorlageBelegID;

		string bezeichnung;
		string infoText;

		User bearbeiter;
		BelegBase hauptBeleg;
		BelegTyp zielBelegTyp;
		FiBuModul.Base.WaWiBereich bereich;
		LaufnummerAlpha lfdnr;
		PeriodenTyp periodenTyp = PeriodenTyp.Monatlich;
		BelegBase vorlageBeleg;
		DateTime endeDatum;
		DateTime kündbarAb;
		DateTime startDatum;

		ZephirDate letzterTermin;
		ZephirDate nächsterTermin;

		Token token;

		BestellungTextPosition erstellterWartungstext;
		Sprache sprache;

		BelegController belegController;

		/// <summary>
		/// Markiert, ob die <see cref="Vertrag"/> Instanz aktiv ist oder inaktiv. Erst aktivierte Verträge produzieren Belege.
		/// </summary>
		bool aktiv = true;

		bool aktivierungAusstehend = true;
		DataRowLocker2 rowLocker;
		int dbSpracheID = -1;
		int periodenDauer = 1;
		int spracheID = 1;

		string notizen = "";
		string vertragsnummer = "";

		internal static Dictionary<int, Vertrag> dictVerträgeCache;

		#region Konstruktoren

		/// <summary>
		/// Shared base for all public constructors. Because the id is still unset here, IsNew is
		/// true, so Post_Init always fills in the default title and info text. Load or the copy
		/// constructor overwrite them afterwards.
		/// </summary>
		Vertrag(BelegController Belegcontroller, Token Token)
		{
			if (Belegcontroller == null)
				throw new ArgumentNullException("BelegController");

			if (Token == null)
				throw new ArgumentNullException("Token");

			belegController = Belegcontroller;
			token = Token;
			spracheID = User.Current.Mandant.MandantenspracheID;
			Post_Init(false, IsNew);
		}

		public Vertrag(int ID, BelegController Belegcontroller, Token Token)
			: this(Belegcontroller, Token)
		{
			id = ID;
			rowLocker = CreateDataRowLocker(Token);
			Load();
		}


		/// <summary>
		/// Diese Funktion erzeugt einen Vertrag als Kopie von einem anderen. Die darin definierten Einstellungen werden wie in einer Kopiermaschine
		/// mit den enthaltenen Positionen übernommen.
		/// </summary>
		/// <param name="Original">Der zu kopierende Vertrag</param>
		/// <param name="Belegcontroller">Der zu verwendende BelegController.</param>
		/// <param name="Token">Der zu verwendende <see cref="Token"/> für die Rowlocker.</param>
		public Vertrag(Vertrag Original, BelegController Belegcontroller, Token Token)
			: this(Belegcontroller, Token)
		{
			// The copy gets its own running number, starts at period 0 without a last due date,
			// and keeps the next due date of the original.
			Bezeichnung = Original.Bezeichnung;
			InfoText = Original.InfoText;
			Notizen = Original.Notizen;

			zielBelegTyp = Original.ZielBelegTyp;
			bereich = Original.bereich;

			// Eigenschaften setzen.
			StartDatum = Original.StartDatum;
			EndeDatum = Original.EndeDatum;
			KündbarAb = Original.KündbarAb;

			AnzahlTageVorherErinnern = Original.AnzahlTageVorherErinnern;
			PeriodenDauer = Original.PeriodenDauer;
			PeriodenTyp = Original.PeriodenTyp;
			aktPeriode = 0;
			bearbeiterID = Original.bearbeiterID;

			nurOffenePosten = Original.NurOffenePosten;
            belegeAmPeriodenanfangErstellen = Original.BelegeAmPeriodenanfangErstellen;
            Aktiv = Original.Aktiv;
			nächsterTermin = Original.NächsterTermin;
			letzterTermin = null;

			lfdnr = new LaufnummerAlpha(NummerTyp.VertragsNr, "vertraege", "aNummer");
			Vertragsnummer = lfdnr.Nummer;
			token = Token;
			spracheID = Original.spracheID;

			Post_Init(true, false);

			// Jetzt überführen wir mal die Vorlage.
			if (Original.VorlageBeleg != null)
			{
				// The template is transferred into a new inquiry (purchasing) or quotation
				// (sales). A null result means the source template lacked a business partner or
				// positions.
				Belegüberführung o = new Belegüberführung();
				vorlageBeleg = o.Komplettüberführung(
					null,
					Original.VorlageBeleg,
					this.bereich == WaWiBereich.Einkauf ? BelegTyp.Anfrage : BelegTyp.Angebot,
					false,
					false,
					Belegcontroller,
					Token);

				Original.VorlageBeleg.LeaveEditmode();

				if (vorlageBeleg == null)
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Vertrag konnte nicht kopiert werden. Stellen Sie sicher, dass im Quellvertrag der Geschäftspartner und mindestens eine Belegposition hinterlegt ist."));

				vorlageBeleg.LeaveEditmode();
				vorlageBeleg.SetRowLockerToken(token);
			}
		}

		/// <summary>
		/// Erstellt einen neuen Vertrag.
		/// </summary>
		/// <param name="Bereich">Der Bereich des Vertrages (Einkauf oder Verkauf).</param>
		/// <param name="Belegcontroller">Der anzuwendende BelegController.</param>
		/// <param name="Token">Der zu verwendende <see cref="Token"/> für die Rowlocker.</param>
		public Vertrag(FiBuModul.Base.WaWiBereich Bereich, BelegController Belegcontroller, Token Token)
			: this(Belegcontroller, Token)
		{
			bereich = Bereich;
			if (bereich != FiBuModul.Base.WaWiBereich.Einkauf && bereich != FiBuModul.Base.WaWiBereich.Verkauf)
				throw new ArgumentException(Sprachtools.Translate("WaWiBereich ungültig"), Sprachtools.Translate("WaWiBereich"));

			// The target type defaults to order for purchasing and to invoice for sales. The
			// contract starts at the database date and has no end (DateTime.MaxValue).
			zielBelegTyp = bereich == FiBuModul.Base.WaWiBereich.Einkauf ? BelegTyp.Bestellung : BelegTyp.Rechnung;
			token = Token;
			// Erstelle neuen Vertrag.
			startDatum = User.Current.Datenbankverbindung.GetDate();
			endeDatum = DateTime.MaxValue.Date;
			kündbarAb = StartDatum;
			Bearbeiter = User.Current;

			lfdnr = new LaufnummerAlpha(NummerTyp.VertragsNr, "vertraege", "aNummer");
			vertragsnummer = lfdnr.Nummer;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Die verwendete Sprache für die Übersetzung des Vertrages.
		/// </summary>
		public Sprache Sprache { get => sprache ?? (sprache = new Sprache(spracheID)); set => spracheID = (sprache = value ?? throw new ArgumentNullException()).ID; }

		/// <summary>
		/// Der <see cref="BestellungTextPosition"/>-Beleg, der bei der Generierung der Belege erstellt wurde.
		/// </summary>
		public BestellungTextPosition ErstellterWartungstext { get => erstellterWartungstext; set => erstellterWartungstext = value; }

		public BelegBase HauptBeleg
		{
			get
			{
				// Loaded or created lazily and reloaded once disposed. While activation is pending
				// and no main document exists, the getter returns null instead of creating one.
				if (hauptBeleg?.IsDisposed ?? true)
				{
					if (hauptBelegID.IsValidID())
					{
						hauptBeleg = belegController.Lade_Beleg(hauptBelegID);
						hauptBeleg.SetRowLockerToken(token);
					}
					else
					{
						if (AktivierungAusstehend)
							hauptBeleg = null;
						else
							HauptbelegErstellen();
					}
				}

				return hauptBeleg;
			}
		}

		public User Bearbeiter
		{
			get
			{
				if (bearbeiter == null && bearbeiterID.IsValidID())
					bearbeiter = new User(User.Current, bearbeiterID);

				return bearbeiter;
			}
			set
			{
				bearbeiter = value;
				bearbeiterID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		/// <summary>
		/// Gibt/Setzt das Endedatum, bis zu welchem dieser Vertrag Belege erzeugt. Muss nicht an Periodeneinheiten gebunden sein.
		/// </summary>
		public DateTime EndeDatum { get => endeDatum; set => endeDatum = value; }
		/// <summary>
		/// Gibt/Setzt das Datum ab welchem der Vertrag kündbar ist.
		/// </summary>
		public DateTime KündbarAb { get => kündbarAb; set => kündbarAb = value; }
		/// <summary>
		/// Gibt/Setzt das Startdatum für den Vertrag.
		/// </summary>
		public DateTime StartDatum
		{
			get
			{
				return startDatum;
			}
			set
			{
				startDatum = value;
			}
		}

		public BelegTyp ZielBelegTyp
		{
			get
			{
				return zielBelegTyp;
			}
			set
			{
				zielBelegTyp = value;
			}
		}

		/// <summary>
		/// Einheit, nach der ein Beleg erstellt werden soll. Bspw. Periodentyp=Wochen, Periodendauer=2 -> nach jeweils 2 Wochen
		/// wird ein Beleg erstellt.
		/// </summary>
		public PeriodenTyp PeriodenTyp
		{
			get
			{
				return periodenTyp;
			}
			set
			{
				if (value == null)
					throw new ArgumentException(Sprachtools.Translate("Der Periodentyp darf nicht null sein."));

				periodenTyp = value;
			}
		}

		public BelegBase VorlageBeleg
		{
			get
			{
				// Loaded by id when stored, otherwise created. Creating it on a new, unsaved
				// contract throws unless Save is running.
				if (vorlageBeleg?.IsDisposed ?? true)
				{
					if (vorlageBelegID.IsValidID())
						VorlageWaWiBelegLaden();

					else
						VorlageWaWiBelegErstellen();
				}

				return vorlageBeleg;
			}
		}

		public LaufnummerAlpha LaufendeNummer => lfdnr;

		/// <summary>
		/// Liefert den Token zurück der diesem Datensatz zugeordnet ist.
		/// </summary>
		public Token RowLockerToken
		{
			get { return rowLocker.Token; }
		}

		#endregion


		#region Eigenschaften

		public ZephirDate LetzterTermin
		{
			get
			{
				return letzterTermin;
			}
		}

		/// <summary>
		/// Das nächste Datum an dem der Benutzer für einen offenen Posten an den Beleg erinnert wird.
		/// </summary>
		public ZephirDate NächsterErinnerungsTermin
		{
			get
			{
				if (nächsterTermin == null)
					return null;

				// For more than 30 days the reminder is a plain calendar offset. Up to 30 days,
				// only working days are counted.
				ZephirDate d = nächsterTermin;

				if (this.anzTageVorherErinnern > 30)
					return new ZephirDate(d.Date.AddDays(-anzTageVorherErinnern));

				else
				{
                    // vor <= 30 => wochentage/feiertage prüfen
                    int x = anzTageVorherErinnern;
                    // The count starts at the due date itself. Saturdays, Sundays and holidays are
                    // stepped over without counting. Example: due on a Wednesday with 2 days, no
                    // holidays: Wednesday counts (x=1), Tuesday counts (x=0), and the result is
                    // Monday. With 0 days the due date is returned unchanged.
                    DateTime calcTime = d.Date;
                    while (x > 0)
                    {
                        // bei weniger als 30 tagen vorher erinnern -> samstag und sonntag und feiertage an die untergrenze
                        if (calcTime.DayOfWeek != DayOfWeek.Saturday && calcTime.DayOfWeek != DayOfWeek.Sunday && !Kalender.Feiertage.IsFeiertag(calcTime))
                            x--;

                        calcTime = calcTime.AddDays(-1);
                    }

                    return new ZephirDate(calcTime);
				}
			}
		}

		/// <summary>
		/// Der nächste Termin, zu dem für diesen Vertrag ein Beleg fällig ist.
		/// </summary>
		public ZephirDate NächsterTermin
		{
			get
			{
				return nächsterTermin;
			}
			set
			{
				nächsterTermin = value;
			}
		}

		public bool Aktiv
		{
			get
			{
				return aktiv;
			}
			set
			{
				aktiv = value;
			}
		}

		public bool AktivierungAusstehend
		{
			get
			{
				// An inactive contract never reports a pending activation, whatever the stored
				// flag says.
				return aktivierungAusstehend && aktiv;
			}
		}

		/// <summary>
		/// Gibt an, ob ein Vertrag die Belege im Periodenanfang (true) oder im Periodenende (false) erstellen soll.
		/// </summary>
		public bool BelegeAmPeriodenanfangErstellen
		{
			get
			{
				return belegeAmPeriodenanfangErstellen;
			}
			set
			{
				belegeAmPeriodenanfangErstellen = value;
			}
		}

		public static bool Caching
		{
			get
			{
				return dictVerträgeCache != null;
			}

			set
			{
				if (value)
				{
					dictVerträgeCache = dictVerträgeCache ?? new Dictionary<int, Vertrag>();
					return;
				}

				dictVerträgeCache?.Clear();
				dictVerträgeCache = null;
			}
		}

		/// <summary>
		/// Wird auf true gesetzt, wenn der Vertrag gelöscht wurde.
		/// </summary>
		public bool Deleted { get => deleted; }

		public bool Editiermodus
		{
			// A new contract is always editable. A stored one only while its row lock is held, and
			// a deleted one never.
			get { return !deleted && (IsNew || rowLocker.Editiermodus); }
		}

		/// <summary>
		/// Gibt an, ob der Vertrag bereits mit einem Hauptbeleg verknüpft ist oder noch nicht.
		/// </summary>
		public bool HauptBelegErzeugt => hauptBelegID.IsValidID();

		/// <summary>
		/// An id counts as new only while it is invalid and the contract has not been deleted.
		/// Delete resets the id to 0 but stays not new.
		/// </summary>
		public bool IsNew { get => !id.IsValidID() && !deleted; }
		public bool Modified => IsNew || modified;
		/// <summary>
		/// Gibt an, ob der Vertrag für einen bestehenden offenen Posten angewendet werden soll. Es muss dann kein Beleg
		/// für Sonstige- oder Textpositionen sondern nur für Artikelpositionen erstellt werden. Standard ist false. (Neuen Beleg erstellen).
		/// </summary>
		public bool NurOffenePosten
		{
			get
			{
				return nurOffenePosten;
			}
			set
			{
				nurOffenePosten = value;
			}
		}


		#endregion

		/// <summary>
		/// Gibt an, ob bereits ein VorlageBeleg erstellt worden ist.
		/// </summary>
		public bool VorlageBelegErzeugt => vorlageBelegID.IsValidID();

		#region Integer-Eigenschaften

		/// <summary>
		/// Gibt zuück, die wievielte Periodennummer dieser Vertrag hat.
		/// </summary>
		public int AktuellePeriodennummer
		{
			get
			{
				return aktPeriode;
			}
			set
			{
				aktPeriode = value;
			}
		}

		/// <summary>
		/// Gibt die Anzahl von Tagen vor einem offenen Posten an, an welchen die Datensatzanzeige zur Erinnerung anzeigen soll.
		/// </summary>
		public int AnzahlTageVorherErinnern
		{
			get
			{
				return anzTageVorherErinnern;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException(Sprachtools.Translate("Die Anzahl der Erinnerungstage darf nicht negativ sein."));

				anzTageVorherErinnern = value;
			}
		}

		/// <summary>
		/// Die eindeutige ID des Vertrages.
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
		}
		/// <summary>
		/// Gibt die Periodendauer des Vertrages an.
		/// </summary>
		public int PeriodenDauer
		{
			get
			{
				return periodenDauer;
			}
			set
			{
				if (value <= 0)
					throw new ArgumentException(Sprachtools.Translate("Die Periodendauer darf nicht negativ oder null sein."));

				periodenDauer = value;
			}
		}

		#endregion

		#region String-Eigenschaften

		/// <summary>
		/// Die Bezeichnung des Vertrages.
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}

		/// <summary>
		/// Der Infotext der Rechnung.
		/// </summary>
		public string InfoText
		{
			get
			{
				return infoText;
			}
			set
			{
				infoText = value;
			}
		}

		/// <summary>
		/// Die Notizen des Vertrages. Enthält weitere Informationen, nicht für den Kunden.
		/// </summary>
		public string Notizen
		{
			get
			{
				return notizen;
			}
			set
			{
				notizen = value;
			}
		}

		/// <summary>
		/// Die Vertragsnummer des Vertrages.
		/// </summary>
		public string Vertragsnummer
		{
			get
			{
				return vertragsnummer;
			}
			set
			{
				vertragsnummer = value;
			}
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Sets the contract language for the duration of the translations and always resets it
		/// afterwards, so the markers and default texts are in the contract language rather than
		/// the user's.
		/// </summary>
		public void Post_Init(bool SpracheGeladen, bool Neu)
		{
			try
			{
				Sprachtools.Setze_Sprache(Sprache);

				Marker = Sprachtools.Translate(" bis ");
				DateVonMarker = Sprachtools.TranslateDom(Domain.Belege, "$von");
				DateBisMarker = Sprachtools.TranslateDom(Domain.Belege, "$bis");

				if (Neu)
				{
					bezeichnung = Sprachtools.Translate("Neuer Vertrag");
					infoText = Sprachtools.Translate("Wartungsrechnung für den Zeitraum ") + DateVonMarker + Marker + DateBisMarker;
				}

				// Drops a Sprache object that the getter created above, so the next access
				// rebuilds it from spracheID.
				if (SpracheGeladen == false)
					sprache = null;
			}
			finally
			{
				Sprachtools.Setze_Sprache(null);
			}
		}

		public sbyte CheckEditmode()
		{
			return rowLocker.CheckEditmode();
		}

		public sbyte CheckEditmode(int BelegID)
		{
			return rowLocker.CheckEditmode(BelegID);
		}

		DataRowLocker2 CreateDataRowLocker()
		{
			return new DataRowLocker2(User.Current, "Vertraege", "VertragID", ID);
		}

		DataRowLocker2 CreateDataRowLocker(Token Token)
		{
			return new DataRowLocker2(User.Current, "Vertraege", "VertragID", ID, Token);
		}

		/// <summary>
		/// Löscht den aktuellen Vertrag aus der Datenbank. Falls er nicht gelöscht werden kann, weil er verwendet wird
		/// (unzureichende Rechte) so wird eine <see cref="ApplicationException"/> geworfen.
		/// </summary>
		/// <exception cref="ApplicationException">
		/// Wird geworfen wenn der Datensatz nicht gelöscht werden konnte.
		/// </exception>
		public void Delete()
		{
			bool success = false;
			DB_Connection vdb = User.Current.Datenbankverbindung;
			try
			{
				vdb.BeginTransaction();

				// Purchasing documents are detached from the contract before the row is removed.
				vdb.nonquery("UPDATE einkaufbeleg SET VertragID=NULL WHERE VertragID=" + ID.ToString());
				Parameter[] par = new Parameter[]{
				   new Parameter("aNummer",Vertragsnummer),
				   new Parameter("aInfoText", InfoText),
				   new Parameter("aBezeichnung",Bezeichnung),
				   new Parameter("aBemerkungen",Notizen),
				   new Parameter("VorlageBelegID",DB_Connection.NullsafeInt(vorlageBelegID)),
				   new Parameter("HauptBelegID", DB_Connection.NullsafeInt(hauptBelegID)),
				   new Parameter("dateStart", StartDatum),
				   new Parameter("dateEnde",EndeDatum),
				   new Parameter("dateKuendbarAb", KündbarAb),
				   new Parameter("anzTageVorherErinnern", anzTageVorherErinnern),
				   new Parameter("periodenDauer", PeriodenDauer),
				   new Parameter("zielBelegTyp",ZielBelegTyp),
				   new Parameter("bNurOffenePostenErstellen", NurOffenePosten),
				   new Parameter("ePeriodenTyp", PeriodenTyp),
				   new Parameter("aktPeriode", AktuellePeriodennummer),
				   new Parameter("dateNaechsterTermin", NächsterTermin),
				   new Parameter("dateLetzterTermin", LetzterTermin),
				   new Parameter("dateNaechsteErinnerung", NächsterErinnerungsTermin),
				   new Parameter("bAktiv", Aktiv),
				   new Parameter("eWaWiBereich", bereich),
				   new Parameter("bBelegeAmPeriodenanfangErstellen", BelegeAmPeriodenanfangErstellen),
				   new Parameter("bAktivierungAusstehend", aktivierungAusstehend),
				   new Parameter("bearbeiterID", DB_Connection.NullsafeInt(bearbeiterID))
				};

				User.Current.Datenbankverbindung.UpdateValues("vertraege", "VertragID=" + ID.ToString(), par);
				vdb.DeleteRow("vertraege", "VertragID=" + ID.ToString());

				deleted = true;
				id = 0;
				vdb.Commit();

				if (VorlageBelegErzeugt)
				{
					try
					{
						VorlageBeleg.QueryEditmode(false, token);
						vorlageBeleg.Delete();
					}
					finally
					{
						vorlageBeleg.LeaveEditmode(true, false, token, vorlageBeleg);
					}
				}

				// The main document is deleted only if it has no item positions left.
				if (HauptBelegErzeugt && HauptBeleg.ArtikelPositionen.Count == 0)
				{
					try
					{
						hauptBeleg.QueryEditmode(true);
						hauptBeleg.Delete();
					}
					finally
					{
						hauptBeleg.LeaveEditmode();
					}
				}

				success = true;
				return;

			}

			catch (ZephirConstraintException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Vertrag konnte nicht gelöscht werden, da er noch verwendet wird."), ex);
			}
			finally
			{
				if (!success)
					vdb.Rollback();
			}
		}

		/// <summary>
		/// Alle Positionen des Vorlagebelegs an den Hauptbeleg übertragen.
		/// </summary>
		public void HauptBelegAktualisieren()
		{
			if (HauptBeleg == null)
				return;
			try
			{
				hauptBeleg.QueryEditmode(true);

				ArtikelPositionsCollection a = hauptBeleg.ArtikelPositionen;

				// The newest positions of the main document are the ones transferred last from the
				// template. Only those get the new delivery date. If the main document has fewer
				// positions than the template, Start is negative and nothing is updated.
				int Start = a.Count - VorlageBeleg.ArtikelPositionen.Count;
				for (int i = Start; Start >= 0 && i < a.Count; i++)
				{
					IArtikelPosition aPos = a[i];
					aPos.MappedLieferfrist = NächsterTermin;
					aPos.Save();
				}

				PositionsCollection pc = hauptBeleg.Positionen;
				string s = DateVonMarker + Marker + DateBisMarker,
					   s1 = infoText.Replace(s, "");

				int j = 0;
				int InfoTextPosPos = 0;

				// Looks for the info text to refresh. A position marked as current wins at once.
				// Positions marked as not current are skipped. An unmarked text position that
				// contains the info text without its date markers is taken as a fallback. If
				// nothing matches, position 0 is used.
				foreach (IPosition pos in hauptBeleg.Positionen)
				{
					BestellungTextPosition bpos = pos as BestellungTextPosition;
					if (bpos != null)
					{
						if (bpos.VertragsStatus == Vertragsstatus.VertragspositionAktuell)
						{
							InfoTextPosPos = j;
							break;
						}

						if (bpos.VertragsStatus == Vertragsstatus.VertragspositionNichtAktuell)
						{
							j++;
							continue;
						}

						else if (bpos.VertragsStatus == Vertragsstatus.None && bpos.Text.Contains(s1))
						{
							InfoTextPosPos = j;
						}
					}

					j++;
				}

				// Position aktualisieren!
				if (InfoTextPosPos >= 0 && InfoTextPosPos < pc.Count)
				{
					ITextPosition itp = pc[InfoTextPosPos] as ITextPosition;
					if (itp != null)
					{
						itp.Rtf = PositionsInfoRtfTextErstellen();
						itp.Save();
					}
				}

			}
			finally
			{
				hauptBeleg.LeaveEditmode();
			}
		}

		/// <summary>
		/// Erstellt einen Hauptbeleg für den <see cref="VorlageBeleg"/> dieses Vertrages.
		/// </summary>
		public void HauptbelegErstellen()
		{
			if (IsNew && !isSaving)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Vertrag muss erst gespeichert werden."));

			// The dummy transaction lets the catch block call Rollback even when BeginTransaction
			// itself failed.
			IDbTransaction transaction = DummyTransaction.Instance;
			DB_Connection vdb = User.Current.Datenbankverbindung;

			try
			{
				transaction = vdb.BeginTransaction();

				// The main document is an order for purchasing and an invoice for sales, and it
				// takes print settings and payment terms from the template.
				hauptBeleg = belegController.Erzeuge_Beleg(this.bereich == WaWiBereich.Einkauf ? BelegTyp.Bestellung : BelegTyp.Rechnung, rowLocker == null ? null : token);
				hauptBeleg.BelegDruckeinstellungen = VorlageBeleg.BelegDruckeinstellungen;
				hauptBeleg.DefaultArtikelDruckAnsicht = vorlageBeleg.DefaultArtikelDruckAnsicht;
				hauptBeleg.DefaultArtikelDruckAnsichtVorbeleg = vorlageBeleg.DefaultArtikelDruckAnsichtVorbeleg;
				hauptBeleg.Zahlungsbedingung = vorlageBeleg.Zahlungsbedingung;

				hauptBeleg.Save();
				hauptBeleg.LeaveEditmode();

				transaction.Commit();

				hauptBelegID = hauptBeleg.GetNullSafeID();
			}
			catch
			{
				transaction.Rollback();
				throw;
			}
		}


		/// <summary>
		/// Der an definierten Markern damit humanreadable Zeiträume erstellbar sind.
		/// </summary>
		public string Marker;
		public string DateVonMarker;
		public string DateBisMarker;

		/// <summary>
		/// Verlässt den Editiermodus forciert.
		/// </summary>
		public void LeaveEditmode()
		{
			if (!IsNew && !Deleted)
				rowLocker.LeaveEditmode(token);
		}

		void Load()
		{
			using (DatabaseLibrary.IDataReaderEx vr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM vertraege WHERE VertragID=" + id.ToString()))
			{
				if (vr.Read())
				{
					Vertragsnummer = vr.GetString("aNummer");
					Bezeichnung = vr.GetString("aBezeichnung");
					InfoText = vr.GetString("aInfoText");
					Notizen = vr.GetString("aBemerkungen");

					vorlageBelegID = vr.GetInt32("vorlageBelegID");
					hauptBelegID = vr.GetNullsafeInt("HauptBelegID");

					zielBelegTyp = (BelegTyp)vr.GetInt32("zielBelegTyp");
					bereich = FiBuModul.Base.WaWiBereich.GetByID(vr.GetInt32("eWaWiBereich"));

					StartDatum = vr.GetDateTime("dateStart");
					EndeDatum = vr.GetDateTime("dateEnde");
					KündbarAb = vr.GetDateTime("dateKuendbarAb");
					AnzahlTageVorherErinnern = vr.GetInt32("anzTageVorherErinnern");

					PeriodenDauer = vr.GetInt32("PeriodenDauer");
					PeriodenTyp = PeriodenTyp.GetByID(vr.GetInt32("ePeriodenTyp"));
					aktPeriode = vr.GetInt32("aktPeriode");
					bearbeiterID = vr.GetInt32("BearbeiterID");

					nurOffenePosten = vr.GetBoolean("bNurOffenePostenErstellen");
					BelegeAmPeriodenanfangErstellen = vr.GetBoolean("bBelegeAmPeriodenanfangErstellen");

					aktivierungAusstehend = vr.GetBoolean("bAktivierungAusstehend");

					Aktiv = vr.GetBoolean("bAktiv");
					nächsterTermin = vr.GetZephirDate("dateNaechsterTermin");
					letzterTermin = vr.GetZephirDate("dateLetzterTermin");

					// Sprache holen.
					dbSpracheID = vr.TryGetOrdinal("SpracheID");

					if (dbSpracheID == -1)
						spracheID = User.Current.Sprache.ID;
					else
						spracheID = vr.GetInt32(dbSpracheID);
				}
			}

			Post_Init(true, false);
		}

		/// <summary>
		/// Berechnet den nächsten Erinnerungstermin.
		/// </summary>
		/// <param name="AktDatum">Das Datum, von welchem ab gerechnet werden soll. Wenn null, wird das Startdatum des Vertrages verwendet</param>
		/// <returns>Das Datum an welchem die nächste Erinnerung für den Benutzer aufkommen soll.</returns>
		public ZephirDate NächstenTerminBerechnen(ZephirDate AktDatum)
		{
			// Nächsten Termin berechnen

			if (!aktiv)
				return null; // Nichts zu erinnern

			// With no previous date, the calculation starts at the contract start. If documents
			// are created at the start of a period, the first due date is the start date itself.
			DateTime date;
			if (AktDatum == null)
			{
				date = startDatum;

				if (belegeAmPeriodenanfangErstellen)
					return date;
			}
			else
				date = AktDatum.Date;

			// Adds one period: PeriodenDauer units of PeriodenTyp. Any other period type throws.
			if (PeriodenTyp == PeriodenTyp.Täglich)
			{
				date = date.AddDays(PeriodenDauer);
			}
			else if (PeriodenTyp == PeriodenTyp.Wöchentlich)
			{
				date = date.AddDays(7 * PeriodenDauer);
			}
			else if (PeriodenTyp == PeriodenTyp.Monatlich)
			{
				date = date.AddMonth(PeriodenDauer);
			}
			else if (PeriodenTyp == PeriodenTyp.Jährlich)
			{
				date = date.AddYears(PeriodenDauer);
			}
			else
				throw new ArgumentOutOfRangeException();

			// A due date past the end date means the contract has no further period, so null is
			// returned.
			if (date > endeDatum)
				return null;

			// With no previous date and documents at the end of the period, the first due date is
			// the last day of the first period. Example: monthly, duration 1, start on 15 January
			// gives 14 February.
			if (AktDatum == null && !belegeAmPeriodenanfangErstellen)
				return date.Date.AddDays(-1);
			else
				return new ZephirDate(date);
		}

		/// <summary>
		/// Berechnet den nächsten Erinnerungstermin.
		/// </summary>
		/// <param name="AktDatum">Das Datum, von welchem ab gerechnet werden soll. Wenn null, wird das Startdatum des Vertrages verwendet</param>
		/// <param name="Abgelaufen">Hiermit wird ausgedrückt, ob der Vertrag bereits abgelaufen ist. Dann wird das Vertragsenddatum zurückgegeben.</param>
		/// <returns>Das Datum an welchem die nächste Erinnerung für den Benutzer aufkommen soll.</returns>
		public ZephirDate NächstenTerminBerechnenEx(ZephirDate AktDatum, out bool Abgelaufen)
		{
				// Nächsten Termin berechnen

				Abgelaufen = false;
				if (!aktiv)
					return null; // Nichts zu erinnern

				DateTime date;
				if (AktDatum == null)
				{
					date = startDatum;

					// Wenn am Anfang, muss hier nichts berechnet werden.

					if (belegeAmPeriodenanfangErstellen)
						return date;
				}
				else
					date = AktDatum.Date;

				if (PeriodenTyp == PeriodenTyp.Täglich)
				{
					date = date.AddDays(PeriodenDauer);
				}
				else if (PeriodenTyp == PeriodenTyp.Wöchentlich)
				{
					date = date.AddDays(7 * PeriodenDauer);
				}
				else if (PeriodenTyp == PeriodenTyp.Monatlich)
				{
					date = date.AddMonth(PeriodenDauer);
				}
				else if (PeriodenTyp == PeriodenTyp.Jährlich)
				{
					date = date.AddYears(PeriodenDauer);
				}
				else
					throw new ArgumentOutOfRangeException();

				// This is the case where the next period would run past the contract end. The end
				// date becomes the limit of the current period.
				if (date > endeDatum)
				{
					Abgelaufen = true;
					return endeDatum;
				}

				if (AktDatum == null && !belegeAmPeriodenanfangErstellen)
					return date.Date.AddDays(-1);
				else
					return new ZephirDate(date);
		}

		/// <summary>
		/// Aktiviert die nächste Periode. Impliziert einen sofortigen <see cref="Save()"/>-Aufruf. Das
		/// <see cref="HauptBeleg"/> wird erstellt, falls noch nicht geschehen.
		/// </summary>
		public void NächstePeriodeAktivieren()
		{
			// Activation and closing alternate. This method needs a pending activation, and
			// PeriodeAbschließen needs it to be done.
			if (!aktivierungAusstehend)
				throw new ZephirIllegalOperationException(
					Sprachtools.Translate("Die aktuelle Periode dieses Vertrags ist bereits aktiviert worden."));

			if (!Editiermodus)
				throw new ZephirIllegalOperationException(
					Sprachtools.Translate("Datensatz war nicht im Editiermodus."));

			// Refuses activation when the period after the last one would lie beyond the end date.
			if (NächstenTerminBerechnen(letzterTermin) == null)
				throw new ZephirIllegalOperationException(
					Sprachtools.Translate("Die letzte Periode ist erreicht. Es kann keine weitere mehr aktiviert werden."));

			try
			{
				// The template must have a business partner and at least one item position.
				// Otherwise the transfer into the main document cannot produce a usable document.
				if (VorlageBeleg.Geschäftspartner == null)
					throw new ZephirIllegalOperationException(
				   		Sprachtools.Translate("Bitte bearbeiten Sie den Vorlagebeleg und tragen Sie einen Geschäftspartner ein."));

				if (vorlageBeleg.ArtikelPositionen.Count == 0)
					throw new ZephirIllegalOperationException(
						Sprachtools.Translate("Bitte tragen Sie mindestens eine Artikelposition in den Vorlagebeleg ein."));

				vorlageBeleg.QueryEditmode(false, token);

				// Each template item position gets the current due date as its delivery date, so
				// the transferred positions carry it as well.
				foreach (IArtikelPosition apos in vorlageBeleg.ArtikelPositionen)
				{
					apos.MappedLieferfrist = nächsterTermin;
					apos.Save();
				}

				vorlageBeleg.LeaveEditmode();

				Belegüberführung überführung = new Belegüberführung();
				HauptBeleg.QueryEditmode();

				// Neue Info-Textposition an den Hauptbeleg hängen
				BestellungTextPosition bpos = new BestellungTextPosition(hauptBeleg);
				bpos.Rtf = PositionsInfoRtfTextErstellen();
				bpos.Vertragsstatusaktualisieren();
				bpos.VertragsStatus = Vertragsstatus.VertragspositionAktuell;
				hauptBeleg.Positionen.Add(bpos);
				bpos.Save();

				// Beleg final aufbereiten
				if (überführung.ÜberführungStarten(null, vorlageBeleg, ÜberführungsTyp.Komplettüberführung, hauptBeleg, false, true, belegController, token))
				{
					Base.Belege.PositionenNeuNummerieren(hauptBeleg, PosNummerierungsOptionen.Alle);
					hauptBeleg.VertragID = id;
					hauptBeleg.Save();
				}

				else
					throw new ZephirIllegalOperationException(
						Sprachtools.Translate("Beleg konnte nicht überführt werden."));

				// The flag is cleared only after a successful transfer. If an exception occurs,
				// the activation stays pending and no save happens.
				aktivierungAusstehend = false;
			}
			finally
			{
				HauptBeleg.LeaveEditmode();
				VorlageBeleg.LeaveEditmode();
			}

			// Jetzt den nächsten Termin festlegen
			aktiv = nächsterTermin != null;
			Save();
		}

		/// <summary>
		/// Schließt die aktuelle Periode ab, überführt den Hauptbeleg gegebenenfalls in den Zielbelegtyp
		/// und legt den nächsten Termin fest.
		/// </summary>
		public void PeriodeAbschließen(bool VertragDurchlaufen)
		{
			if (aktivierungAusstehend)
				throw new ZephirIllegalOperationException(
					Sprachtools.Translate("Sie müssen den Vertrag erst im Menü Verträge freigeben."));

			if (!Editiermodus)
				throw new ZephirIllegalOperationException(
					Sprachtools.Translate("Datensatz war nicht im Editiermodus."));

			// Contracts for open items only produce no documents here. Only the period counter and
			// dates move forward.
			if (!nurOffenePosten)
			{
				try
				{
					VorlageBeleg.QueryEditmode(false, token);
					HauptBeleg.QueryEditmode(true);

					Belegüberführung Überführung = new Belegüberführung();
					Überführung.DirektüberführungBestellungInRechnungZulassen = true;
					// Transfers only the positions added by the last activation: the template
					// positions plus the one info text position.
					Überführung.NurLetztePositionenÜberführen = vorlageBeleg.Positionen.Count + 1;

					// If the target type is itself a main document type, nothing is converted. The
					// main document just keeps collecting positions.
					if (!BelegTypen.IsHauptbeleg(zielBelegTyp))
					{
						IBeleg bDest = Überführung.Komplettüberführung(null, hauptBeleg, zielBelegTyp,
							WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().NurAbgeschlosseneBelegeÜberführbar, true, belegController, token);

						if (bDest != null)
						{
							bDest.SetRowLockerToken(token);
							bDest.LeaveEditmode();

							// Überprüfen, ob unvollständige Belege erstellt worden sind.
							bool bUnvollständig = false;
							IBeleg[] erzbelege = Überführung.ErzeugteBelege;
							foreach (IBeleg bcheck in erzbelege)
							{
								// Every generated document must contain at least the template
								// positions plus the info text. If any has fewer, all generated
								// documents are deleted in reverse order and the closing fails
								// before the dates are advanced.
								if (bcheck.Positionen.Count < vorlageBeleg.Positionen.Count + 1)
								{
									bUnvollständig = true;
									break;
								}
							}

							if (bUnvollständig)
							{
								// Vorher gemachte Überführungen von Hand löschen.
								for (int i = erzbelege.Length - 1; i >= 0; --i)
								{
									erzbelege[i].QueryEditmode(false);
									erzbelege[i].Delete();
								}

								throw new ZephirIllegalOperationException(
									Sprachtools.Translate(
										"Beleg {0} mit dem Geschäftspartner {1} konnte nicht überführt werden, weil die Textpositionen nicht vollständig waren.",
											HauptBeleg.VolleNummer, HauptBeleg.LieferantenBez));
							}
						}

						else
							throw new ZephirIllegalOperationException(
								Sprachtools.Translate("Beleg {0} mit dem Geschäftspartner {1} konnte nicht überführt werden.",
									HauptBeleg.VolleNummer + HauptBeleg.BelegNummer.ToString(), HauptBeleg.LieferantenBez));

					}
				}
				finally
				{
					HauptBeleg.LeaveEditmode();
					VorlageBeleg.LeaveEditmode();
				}
			}

			// Jetzt den nächsten Termin festlegen
			aktPeriode++;
			letzterTermin = nächsterTermin;

			nächsterTermin = NächstenTerminBerechnen(nächsterTermin);
			aktiv = nächsterTermin != null;

			// The next period must be activated again before it can be closed.
			aktivierungAusstehend = true;
			Save();
		}

		internal string PositionsInfoRtfTextErstellen()
		{
            // Muss es nicht geben, falls der Vertrag nicht aktiv ist.
			if (nächsterTermin == null)
			{
				try
				{
					Sprachtools.Setze_Sprache(Sprache);
					return Converter.ConvertTextToRtf(Sprachtools.Translate("Vertrag nicht aktiv."));
				}
				finally
				{
					Sprachtools.Setze_Sprache(null);
				}
			}

            bool Abgelaufen;
			// Computes the due date after the current one, which gives the end of the current
			// period when documents are created at the start of the period.
			ZephirDate d = NächstenTerminBerechnenEx(nächsterTermin, out Abgelaufen);
			try
			{
				Sprache S = Sprache;
				Sprachtools.Setze_Sprache(S);
				if (d == null)
					return Converter.ConvertTextToRtf(Sprachtools.Translate("Vertrag nicht aktiv."));

				ZephirDate z1, z2;
				string s;

				// At the start of a period, the period runs from the current due date up to the
				// day before the following one, or up to the end date for the last period. At the
				// end of a period, it runs from the day after the last due date (or from the start
				// date) up to the current due date.
				if (belegeAmPeriodenanfangErstellen)
				{
					z1 = nächsterTermin;
					z2 = Abgelaufen ? endeDatum : d.Date.AddDays(-1);
				}
				else
				{
					z1 = letzterTermin == null ? startDatum : letzterTermin.Date.AddDays(1);
					z2 = NächsterTermin;
				}

				// Fills the from/to markers that Post_Init placed into the default info text. If
				// the user removed the markers, the text is left as it is.
				s = infoText.Replace(DateVonMarker, S.ToShortDateString(z1.Date));
				s = s.Replace(DateBisMarker, S.ToShortDateString(z2.Date));

				// The last period gets a closing sentence, so the text is first made to end with a
				// full stop.
				if (Abgelaufen)
				{
					s = s.Trim();
					if (!s.EndsWith("."))
						s += ".";

					s += Sprachtools.Translate(" Der Vertrag endet mit diesem Beleg.");
				}

				return Converter.ConvertTextToRtf(s);
			}
			finally
			{
				Sprachtools.Setze_Sprache(null);
			}
		}


		public bool QueryEditmode()
		{
			bool ret;

			try
			{
				// Without a row locker, editing is refused. After a successful lock, the contract
				// is reloaded so the edit starts from the stored state.
				ret = rowLocker?.QueryEditmode(token) ?? false;
				if (ret)
					Load();
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Vertrag kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird.", ex.User.VollName));
			}

			return ret;
		}

		public void Reject()
		{
			// A new contract has nothing stored to reload.
			if (IsNew)
				Delete();

            if (modified)
			{
				Load();
				modified = false;
			}
		}

        /// <summary>
        /// Speichert Datensatz in Datenbank.
        /// </summary>
        public void Save()
		{
			if (!Editiermodus)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Datensatz nicht im Editiermodus."));


			if ( deleted )
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Datensatz bereits gelöscht."));

			if ( startDatum > endeDatum )
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Endedatum darf nicht vor Startdatum liegen."));

			// Exactly one of the two must hold: either the contract is for open items only and has
			// no target document type, or it has a target type and is not for open items only.
			if ( ( nurOffenePosten && zielBelegTyp != BelegTyp.Undefiniert ) || ( !nurOffenePosten && zielBelegTyp == BelegTyp.Undefiniert ) )
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Wenn kein Belegtyp gewählt ist, dann muss NurOffenePosten gewählt sein und umgekehrt."));

			try
			{
				// Wir setzen das Flag, damit standardmäßig von Hand gezogene Hauptbelege initialisiert werden.
				isSaving = true;

				ParameterArray par = new ParameterArray(new Parameter[]
				{
					new Parameter("aNummer", Vertragsnummer),
					new Parameter("aInfoText", InfoText), new Parameter("aBezeichnung", Bezeichnung),
					new Parameter("aBemerkungen", Notizen), new Parameter("VorlageBelegID", VorlageBeleg),
					new Parameter("HauptBelegID", HauptBeleg), new Parameter("dateStart", StartDatum),
					new Parameter("dateEnde", EndeDatum), new Parameter("dateKuendbarAb", KündbarAb),
					new Parameter("anzTageVorherErinnern", anzTageVorherErinnern), new Parameter("periodenDauer", PeriodenDauer),
					new Parameter("zielBelegTyp", ZielBelegTyp), new Parameter("bNurOffenePostenErstellen", NurOffenePosten),
					new Parameter("ePeriodenTyp", PeriodenTyp), new Parameter("aktPeriode", AktuellePeriodennummer),
					new Parameter("dateNaechsterTermin", NächsterTermin), new Parameter("dateLetzterTermin", LetzterTermin),
					new Parameter("dateNaechsteErinnerung", NächsterErinnerungsTermin), new Parameter("bAktiv", Aktiv),
					new Parameter("eWaWiBereich", bereich), new Parameter("bBelegeAmPeriodenanfangErstellen", BelegeAmPeriodenanfangErstellen),
					new Parameter("bAktivierungAusstehend", aktivierungAusstehend), new Parameter("bearbeiterID", DB_Connection.NullsafeInt(bearbeiterID))
				});

				// SpracheID is written only when Load found that column in the table. A contract
				// that was never loaded does not write it.
				if (dbSpracheID > -1)
					par.Add(new Parameter("SpracheID", spracheID));

				// A new contract gets its id from the insert. Only then can the row lock be
				// created and taken, and the running number is committed to the contract number.
				if (IsNew)
				{
					id = User.Current.Datenbankverbindung.InsertValues_ID("vertraege", par);
					rowLocker = CreateDataRowLocker(token);
					rowLocker.QueryEditmode(token);
					lfdnr.Save(Vertragsnummer);
				}
				else
					User.Current.Datenbankverbindung.UpdateValues("vertraege", "VertragID=" + ID.ToString(), par);

				rowLocker.Modify();
				modified = false;
			}
			finally
			{
				isSaving = false;
			}
		}

		/// <summary>
		/// Markiert den Datensatz als modifiziert. Da dies normalerweise von allen Methoden übernommen wird,
		/// ist dieser Methode meist nicht wirklich notwendig, kann aber in gewissen Konstellationen nötig sein.
		/// </summary>
		public void SetModified()
		{
			modified = true;

		}

		/// <summary>
		/// Setzt einen neuen Token als <see cref="RowLockerToken"/> Default Token
		/// </summary>
		/// <param name="Token">Der neue Token.</param>
		public void SetRowLockerToken(Token Token)
		{
			token = Token;
			rowLocker.SetToken(Token);
		}
		#endregion

		#region HilfsMethoden

		/// <summary>
		/// Erstellt einen <see cref="VorlageBeleg"/> für den Vertrag.
		/// </summary>
		void VorlageWaWiBelegErstellen()
		{
			if (IsNew && !isSaving)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Vertrag muss erst gespeichert werden."));

			IDbTransaction transaction = DummyTransaction.Instance;
			try
			{
				transaction = User.Current.Datenbankverbindung.BeginTransaction();

				vorlageBeleg = BelegController.BelegErzeugen(this.bereich == WaWiBereich.Einkauf ? BelegTyp.Anfrage : BelegTyp.Angebot, token);
				vorlageBeleg.LeaveEditmode(true, false, token, vorlageBeleg);
				vorlageBelegID = vorlageBeleg.GetNullSafeID();

				transaction.Commit();
			}
			catch
			{
				transaction.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Lädt der <see cref="VorlageBeleg"/> aus der Datenbank.
		/// </summary>
		void VorlageWaWiBelegLaden()
		{
			vorlageBeleg = belegController.Lade_Beleg(vorlageBelegID);
			vorlageBeleg.SetRowLockerToken(token);
		}

		#endregion

		#region Statische Methoden

		/// <summary>
		/// Gibt ein <see cref="WaWi.Belege.Verträge.Vertrag"/>-Array zurück, welches die offenen wiederkehrenden Belege enthält.
		/// </summary>
		/// <returns>Ein Array</returns>
		public static Vertrag[] GetOffeneWiederkehrendeBelege(WaWiBereich Bereich, User Bearbeiter, bool OffenePosten, BelegController Belegcontroller, Token Token)
		{
			if (Bereich == WaWiBereich.Einkauf)
				User.Current.RolePermissionEx("0D", RoleAccess.Lesen);
			else if (Bereich == WaWiBereich.Verkauf)
				User.Current.RolePermissionEx("13", RoleAccess.Lesen);
			else
				throw new ArgumentException(Sprachtools.Translate("Bereich ungültig"));

			DB_Connection vdb = User.Current.Datenbankverbindung;
			string datstrexp = vdb.Functions.Date.ExpressionString;
			// Lists active, already activated contracts with a next due date whose reminder date
			// has been reached, filtered by open-items mode and area.
			string sqlquery = "SELECT VertragID FROM vertraege WHERE bAktiv>0 AND bAktivierungausstehend=0 " +
				"AND NOT ISNULL(dateNaechsterTermin) AND (" + datstrexp + ">=dateNaechsteErinnerung " +
				"AND bNurOffenePostenErstellen=" + (OffenePosten ? 1 : 0).ToString() + ")";

			// For a given user, other users' contracts are included once their due date has
			// passed.
			if (Bearbeiter != null)
				sqlquery += string.Format(" AND (BearbeiterID={0} OR {1}>dateNaechsterTermin)",
					Bearbeiter.ID, datstrexp);

			sqlquery += string.Format(" AND eWaWiBereich={0}", Bereich.ID);

			System.Collections.IList l = vdb.getSingleColumn_Raw(sqlquery);
			List<Vertrag> lret = new List<Vertrag>();

			foreach (object iVertrag in l)
			{
				// Den Vertrag laden ...
				Vertrag vert = new Vertrag((int)iVertrag, Belegcontroller, Token);

				// Wenn der Beleg nicht abgelaufen ist, wird er zurückgegeben.
				if (vert.NächsterTermin != null)
					lret.Add(vert);
			}

			return lret.ToArray();
		}

		public static Vertrag GetVertragFromHauptBeleg(int BelegID, BelegController Belegcontroller, Token Token)
		{
			Vertrag vReturn = null;

			object oVertragID = User.Current.Datenbankverbindung.getScalar("SELECT VertragID FROM vertraege WHERE HauptbelegID=" + BelegID.ToString());
			if (oVertragID != null)
			{
				int vid = Convert.ToInt32(oVertragID);

				// Wenn der Vertrag im Cache ist, wird dieser verwendet, sonst wird er neu geladen.
				if (dictVerträgeCache == null || !dictVerträgeCache.TryGetValue(vid, out vReturn))
					vReturn = new Vertrag(vid, Belegcontroller, Token);
			}

			return vReturn;
		}

		public static Vertrag GetVertragFromVorlagebeleg(int BelegID, BelegController Belegcontroller)
		{
			object oVertragID = User.Current.Datenbankverbindung.getScalar("SELECT VertragID FROM vertraege WHERE VorlagebelegID=" + BelegID.ToString());
			if (oVertragID != null)
				return new Vertrag(Convert.ToInt32(oVertragID), Belegcontroller, null);

			return null;
		}

		public static string GetVertragNummerFromHauptBeleg(int BelegID)
		{
			return User.Current.Datenbankverbindung.gettext("SELECT aNummer FROM vertraege WHERE HauptbelegID=" + BelegID.ToString());
		}

		#endregion
	}
}
