/*
 * Posts finished sales and purchase documents into the ledger. VerbuchenBelegListe runs
 * VerbuchenEinzelbeleg for each document with one shared lock token, and each document is posted
 * inside its own database transaction that is rolled back on failure. For each document,
 * ArtikelzuBuchungListe first groups the positions into Zuordnung entries and sums withholding
 * amounts into instance fields; then the collective account and the discount tax key are resolved,
 * asking the user when positions disagree. BuchungsKopfVerbuchen creates the header booking
 * aktBuchung and sets Personkonto and BuchungKonto. BuchenEinzeln (per position) or
 * BuchenZusammengefasst (per group) then adds the entries, settles rounding gaps and creates the
 * open item, after which withholding entries and a possible follow-up tax booking follow. Most
 * entries go through BuchungsvorgängeErstellen, which reads the shared kontoSeite field, so each
 * step sets that side before calling it.
 */
using BuchungModul;
using DatabaseLibrary.Base.MultiRowLock;
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using ReWeModul.Buchung.Data;
using ReWeModul.Kassenbuch;
using ReWeModul.Sitzung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.MehrwertsteuerUmstellung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

using KonsistenzwarnungDlg = BelegeModul.KonsistenzwarnungDlg;

namespace BelegVerbuchen
{
	/// <summary>
	/// Keeps the document in work, its header booking, the resolved accounts and the withholding
	/// totals in instance fields that VerbuchenEinzelbeleg overwrites for each document, so the
	/// posting methods exchange data through these fields rather than through parameters.
	/// </summary>
	public class BelegBuchung : IBelegBuchung
	{
		#region Attrbutes
		/// <summary>
		/// Grouped positions of the current document from ArtikelzuBuchungListe; when it has
		/// exactly one entry with a FiBuKonto, that account becomes BuchungKonto and the target of
		/// KorrekturBuchungssatz.
		/// </summary>
		private List<Zuordnung> BuchungListe = new List<Zuordnung>();
		/// <summary>
		/// Wait window, possibly null; each use checks for null, hides it while a message box or
		/// dialog is open and shows it again afterwards.
		/// </summary>
		private WarteWin wawiwin;
		private DB_Connection dbConn;
		private User user;

		/// <summary>
		/// Document being posted; assigned at the start of VerbuchenEinzelbeleg and read by the
		/// posting methods that follow.
		/// </summary>
		private IBeleg aktBeleg;
		/// <summary>
		/// Header booking created by BuchungsKopfVerbuchen; the detail entries, the open item and
		/// the follow-up booking all refer to it.
		/// </summary>
		private Standardbuchung aktBuchung;
		private OffenePosten aktOffenerPosten;
		/// <summary>
		/// Tax key handed to the open item; taken from the positions when they all share rate and
		/// discount account, otherwise chosen in a dialog.
		/// </summary>
		private Steuerschlüssel skontosteuerschlüssel;

		/// <summary>
		/// Partner account, built from the partner's KontoID in BuchungsKopfVerbuchen; it is the
		/// counter account of nearly every entry.
		/// </summary>
		private IKontoInterface Personkonto;
		/// <summary>
		/// Header counter account chosen in BuchungsKopfVerbuchen; it also receives the final
		/// rounding remainder.
		/// </summary>
		private IKontoInterface BuchungKonto;
		/// <summary>
		/// Collective account of the positions, resolved per document; each gross entry and each
		/// correction is posted against it as well as against Personkonto.
		/// </summary>
		private IKontoInterface sammelkonto;

		/// <summary>
		/// Accounting parameters loaded in the constructor; they supply the default cost and
		/// revenue accounts and tax keys and the switch between per-position and grouped posting.
		/// </summary>
		private FiBuParameter aktParameter;

		/// <summary>
		/// Withholding assignments, reloaded by ArtikelzuBuchungListe and posted by
		/// QuellensteuerBuchen.
		/// </summary>
		private Dictionary<string, Quellsteuerzuordnung> quellensteuerkontozuordnung;

		/// <summary>
		/// Side passed implicitly to every BuchungsvorgängeErstellen call; callers set it first,
		/// and KontoSeiteSetzen restores the base side after the opposite-side entries.
		/// </summary>
		private KontoSeite kontoSeite;

		private Sitzung aktSitzung;
		private bool sollVersteuerung;

		/// <summary>
		/// Set when any counted position carries a GwSt withholding key; it forces BuchenEinzeln
		/// even when grouped posting is configured.
		/// </summary>
		private bool splittungnachOrt = false;

		/// <summary>
		/// Withholding totals filled by reference in ArtikelzuBuchungListe; the total is subtracted
		/// from the header amount, the open item amount and the posted sum before differences are
		/// measured.
		/// </summary>
		private decimal qStgesamtbetrag;
		private decimal qStGewinnBetrag;
		private decimal qStGwStBetrag;
		private decimal qStMwStBetrag;
		#endregion

		#region public attributes
		/// <summary>
		/// Collected error text of a batch: VerbuchenBelegListe appends one block per failed
		/// document and keeps going.
		/// </summary>
		public string Fehler;
		#endregion

		#region Constructor
		/// <summary>
		/// Loads the accounting parameters; on an ApplicationException a message box is shown and
		/// the instance is still created, with aktParameter and Fehler left unassigned.
		/// </summary>
		public BelegBuchung(User User, WarteWin Window)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			wawiwin = Window;

			try
			{
				aktParameter = FiBuParameter.GetFibuParameter(User);

				sollVersteuerung = aktParameter.SollBesteuerung;
				Fehler = string.Empty;
			}
			catch (ApplicationException e)
			{
				System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, e.Message, Sprachtools.S_Achtung,
													 System.Windows.Forms.MessageBoxButtons.OK,
													 System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		#endregion

		#region Getter & Setter
		public OffenePosten AktOffenerPosten
		{
			get { return aktOffenerPosten; }
		}

		/// <summary>
		/// Session whose period and ID go into the header, follow-up and open-item bookings; it has
		/// to be set before posting, as BuchungsKopfVerbuchen reads its AktPeriode without a null
		/// check.
		/// </summary>
		public Sitzung AktSitzung
		{
			get { return aktSitzung; }
			set { aktSitzung = value; }
		}
		#endregion
		#region BelegVerbuchen

		/// <summary>
		/// Posts each counted position as its own set of entries: gross against Personkonto and
		/// sammelkonto, net on the cost or revenue account, tax on the input or output tax account.
		/// It then settles three kinds of gap: calculated against document tax per key, the gross
		/// total against the header, and a last remainder on BuchungKonto. BuchungsKopfVerbuchen
		/// must have run first, and the method ends by creating the open item.
		/// </summary>
		public void BuchenEinzeln()
		{
			Decimal buchungsbetrag = 0;
			Steuerschlüssel steuerschlüssel = null;

			// Per tax-key slot: the converted net of the key minus the net posted for it; slots
			// without a key are never written and stay zero, which the later rounding check relies
			// on to skip them.
			decimal[] qstrundungsdifferenz = new decimal[3];

			// All four maps are keyed by tax-key ID and hold only the document's non-null keys, so
			// a position whose key is not among them makes a lookup throw KeyNotFoundException.
			var steuerbeträgeKalkuliert = new Dictionary<int, decimal>(3);
			var nettoBeträgeBuchung = new Dictionary<int, decimal>(3);
			var steuerbeträgeBeleg = new Dictionary<int, decimal>(3);
			var nettoBeträge = new Dictionary<int, decimal>(3);

			try
			{
				KontoSeiteSetzen();

				var isEinkaufsbeleg = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp);

				for (var i = 0; i < 3; i++)
				{
					if (aktBeleg.Steuerschlüssel[i] != null)
					{
						nettoBeträgeBuchung.Add(aktBeleg.Steuerschlüssel[i].ID, Decimal.Zero);
						steuerbeträgeBeleg[aktBeleg.Steuerschlüssel[i].ID] = aktBeleg.SteuerschlüsselSteuerBetrag[i];
						nettoBeträge.Add(aktBeleg.Steuerschlüssel[i].ID, Decimal.Zero);
						steuerbeträgeKalkuliert.Add(aktBeleg.Steuerschlüssel[i].ID, Decimal.Zero);
					}
				}

				// Netto
				foreach (var belegPosition in aktBeleg.ArtikelPositionen)
				{
					if (belegPosition.PositionsTyp != PositionsTyp.Frachtkosten &&
						belegPosition.PositionsTyp != PositionsTyp.Versandkosten)
					{
						// Raw net per key, skipping freight and shipping positions, which this
						// method never posts.
						nettoBeträge[belegPosition.Steuerschlüssel.ID] += belegPosition.GesamtPreisNetto;
					}
				}

				//Kosten
				for (var i = 0; i < 3; i++)
				{
					steuerschlüssel = aktBeleg.Steuerschlüssel[i];

					if (steuerschlüssel != null)
					{
						var netto = nettoBeträge[steuerschlüssel.ID];
						// Net per key converted with Wert_BW2MW to two places; reading the first
						// position's Beleg means a document with a tax key but no positions throws
						// here.
						var wert = aktBeleg.ArtikelPositionen[0].Beleg.Wert_BW2MW(netto, 2);
						qstrundungsdifferenz[i] = wert;
					}
				}

				decimal grossvalue = 0;

				foreach (var belegPosition in aktBeleg.ArtikelPositionen)
				{
					if (belegPosition.PositionsTyp != PositionsTyp.Frachtkosten
						&& belegPosition.PositionsTyp != PositionsTyp.Versandkosten
						&& belegPosition.GesamtPreis != 0)
					{
						// Document discount and surcharge as factors: a discount of 10 gives 1 -
						// 10/100 = 0.9 and a surcharge of 2 gives 1.02, so a net of 100.00 becomes
						// 91.80 before conversion.
						var abzugGesamt = 1 - aktBeleg.BelegRabatt / 100;
						var zuschlagGesamt = 1 + aktBeleg.EnergiekostenZuschlag / 100;
						decimal artPrice;

						// In Netto mode the gross is derived from the position net; otherwise
						// GesamtPreisBrutto is used. Either way discount and surcharge are applied
						// and the result is rounded to two places.
						if (aktBeleg.BruttoNetto == BruttoNetto.Netto)
						{
							artPrice =
								FMath.Round(
									FMath.NettoSteuernAufschlagen(
										FMath.Round(
											aktBeleg.Wert_BW2MW(belegPosition.GesamtPreisNetto * abzugGesamt * zuschlagGesamt, 10), 2),
										belegPosition.Steuerschlüssel.Steuersatz), 2);
						}
						else
						{
							artPrice =
								FMath.Round(
									aktBeleg.Wert_BW2MW(belegPosition.GesamtPreisBrutto * abzugGesamt * zuschlagGesamt, 10), 2);
						}

						// Converted net of the position after discount and surcharge; this amount
						// is posted on the cost or revenue side and summed per key.
						var artnetgrossprice =
							aktBeleg.Wert_BW2MW(belegPosition.GesamtPreisNetto * abzugGesamt * zuschlagGesamt, 2);
						steuerschlüssel = belegPosition.Steuerschlüssel;

						// Tax is the rounded taxed amount minus the net; e.g. if
						// NettoSteuernAufschlagen returns 107.10 for a net of 90.00, verbsteuer is
						// 17.10. It is added to the key's calculated total so the correction loop
						// can compare it with the document's figure.
						var verbsteuer =
							FMath.Round(FMath.NettoSteuernAufschlagen(
								artnetgrossprice,
								belegPosition.Steuerschlüssel == null ? decimal.Zero : belegPosition.Steuerschlüssel.Steuersatz)) -
							artnetgrossprice;

						steuerbeträgeKalkuliert[steuerschlüssel.ID] += verbsteuer;

						// The position's own FiBuKonto wins; otherwise the key's cost account for
						// purchases or its revenue account for sales.
						IKontoInterface konto = belegPosition.FiBuKonto ?? (isEinkaufsbeleg
							? steuerschlüssel.Kostenkonto
							: steuerschlüssel.Erlöskonto);

						// Sets the opposite of the base side (Haben for the two numeric codes and
						// Gutschrift, Soll otherwise) for the two gross entries below.
						kontoSeite = (int)aktBeleg.BelegTyp == 1610612741
									 || (int)aktBeleg.BelegTyp == 1610612744
									 || aktBeleg.BelegTyp == BelegTyp.Gutschrift
									 ? KontoSeite.Haben
									 : KontoSeite.Soll;

						// Gross less the position's withholding amount goes once against
						// Personkonto and once against sammelkonto, both with konto as counter
						// account.
						BuchungsvorgängeErstellen(Personkonto, konto, aktBuchung, null, null,
							belegPosition.Steuerschlüssel,
							artPrice - belegPosition.QStGesamtBetrag,
							aktBuchung.BuchungText + Sprachtools.Translate(", Pos {0}",
								belegPosition.BelegPositionsNummer), 0);

						BuchungsvorgängeErstellen(sammelkonto, konto, aktBuchung, null, null,
							belegPosition.Steuerschlüssel,
							artPrice - belegPosition.QStGesamtBetrag,
							aktBuchung.BuchungText + Sprachtools.Translate(", Pos {0}",
								belegPosition.BelegPositionsNummer), 0);

						// Back to the base side for the net and tax entries of this position.
						KontoSeiteSetzen();

						//Kosten verbuchen
						BuchungsvorgängeErstellen(konto,
							Personkonto,
							aktBuchung,
							belegPosition.Kostenstelle,
							belegPosition.Kostenträger,
							steuerschlüssel,
							artnetgrossprice,
							aktBuchung.BuchungText +
							(string.IsNullOrEmpty(belegPosition.OrtName) ? "" : " " + belegPosition.OrtName) +
							Sprachtools.Translate(", Pos {0}",
								belegPosition.BelegPositionsNummer),
							belegPosition.OrtID);


						// grossvalue feeds grossruningdifference, buchungsbetrag collects net plus
						// posted tax for mwstruningdifference, and the per-key net feeds the tax
						// rounding check.
						grossvalue += artPrice - belegPosition.QStGesamtBetrag;
						buchungsbetrag += artnetgrossprice;
						nettoBeträgeBuchung[steuerschlüssel.ID] += artnetgrossprice;


						// Cost centre and cost unit turnover: purchases pass the net as the first
						// amount, sales as the second; konto is cast to SachKonto, so it has to be
						// one.
						if (belegPosition.Kostenstelle != null)
						{
							var kst = belegPosition.Kostenstelle;

							if (isEinkaufsbeleg)
							{
								kst.UmsatzBuchen((SachKonto)konto, artnetgrossprice, 0, aktBuchung.AktPeriode);
							}
							else
							{
								kst.UmsatzBuchen((SachKonto)konto, 0, artnetgrossprice, aktBuchung.AktPeriode);
							}
						}

						if (belegPosition.Kostenträger != null)
						{
							var ktr = belegPosition.Kostenträger;

							if (isEinkaufsbeleg)
							{
								ktr.UmsatzBuchen((SachKonto)konto, artnetgrossprice, 0, aktBuchung.AktPeriode);
							}
							else
							{
								ktr.UmsatzBuchen((SachKonto)konto, 0, artnetgrossprice, aktBuchung.AktPeriode);
							}
						}


						//Steuern verbuchen
						steuerschlüssel = belegPosition.Steuerschlüssel;

						// Tax is posted only when the position has a key and a non-zero
						// Steuerbetrag; the amount posted is the recalculated verbsteuer.
						if (steuerschlüssel != null && belegPosition.Steuerbetrag != decimal.Zero)
						{
							if (isEinkaufsbeleg)
							{
								BuchungsvorgängeErstellen(steuerschlüssel.VstKonto,
									Personkonto,
									aktBuchung,
									null,
									null,
									steuerschlüssel,
									verbsteuer,
									Sprachtools.Translate("VSt.aus ") + aktBuchung.BuchungText +
									(string.IsNullOrEmpty(belegPosition.OrtName) ? "" : " " + belegPosition.OrtName) +
									Sprachtools.Translate(", Pos {0}", belegPosition.BelegPositionsNummer),
									belegPosition.OrtID);
							}
							else
							{
								BuchungsvorgängeErstellen(steuerschlüssel.MwStKonto,
									Personkonto,
									aktBuchung,
									null,
									null,
									steuerschlüssel,
									verbsteuer,
									Sprachtools.Translate("MwSt.aus ") + aktBuchung.BuchungText +
									(string.IsNullOrEmpty(belegPosition.OrtName) ? "" : " " + belegPosition.OrtName) +
									Sprachtools.Translate(", Pos {0}", belegPosition.BelegPositionsNummer),
									belegPosition.OrtID);
							}

							// Only tax actually posted enters buchungsbetrag, so a position whose
							// tax entry is skipped leaves that tax in mwstruningdifference.
							buchungsbetrag += verbsteuer;
						}
					}
				}

				//korrektur
				for (var i = 0; i < aktBeleg.Steuerschlüssel.Length; i++)
				{
					// Turns each calculated tax total into calculated minus document tax, and each
					// rounding slot into converted key net minus posted net; e.g. calculated 17.10
					// against a document value of 17.11 leaves -0.01. A zero document tax leaves
					// the calculated total as it is.
					steuerschlüssel = aktBeleg.Steuerschlüssel[i];

					if (steuerschlüssel != null)
					{
						if (aktBeleg.SteuerschlüsselSteuerBetrag[i] != decimal.Zero)
						{
							steuerbeträgeKalkuliert[steuerschlüssel.ID] -= aktBeleg.SteuerschlüsselSteuerBetrag[i];
						}

						qstrundungsdifferenz[i] -= nettoBeträgeBuchung[steuerschlüssel.ID];
					}
				}

				// The header Betrag already excludes withholding tax, so the same total is removed
				// here before the two are compared.
				buchungsbetrag -= qStgesamtbetrag;
				// mwstruningdifference is the header amount minus what has been posted on the tax
				// and net side. grossruningdifference is the header amount minus the sum of the
				// position grosses less their withholding tax.
				var mwstruningdifference = aktBuchung.Betrag - buchungsbetrag;
				var grossruningdifference = aktBuchung.Betrag - grossvalue;

				#region MwSt-Runingdifferences Ausgleichen
				//MwSt-Runingdifferences Ausgleichen 
				foreach (var steuerschlüsselId in steuerbeträgeKalkuliert.Keys)
				{
					steuerschlüssel = null;

					if (steuerbeträgeKalkuliert[steuerschlüsselId] != decimal.Zero)
					{
						// A positive gap is posted on the side opposite to the current one and a
						// negative gap on the current side, always as an absolute amount; the
						// current side is restored after the entry.
						var aktKontoSeite = kontoSeite;
						kontoSeite = kontoSeite == KontoSeite.Haben && steuerbeträgeKalkuliert[steuerschlüsselId] > decimal.Zero ||
									 kontoSeite == KontoSeite.Soll && steuerbeträgeKalkuliert[steuerschlüsselId] < decimal.Zero
							? KontoSeite.Soll
							: KontoSeite.Haben;

						// Finds the key object for this ID among the document's slots; every ID in
						// the map came from one of them.
						for (var i = 0; i < aktBeleg.Steuerschlüssel.Length; i++)
						{
							steuerschlüssel = aktBeleg.Steuerschlüssel[i];

							if (aktBeleg.Steuerschlüssel[i] != null && aktBeleg.Steuerschlüssel[i].ID == steuerschlüsselId)
							{
								steuerschlüssel = aktBeleg.Steuerschlüssel[i];
								break;
							}
						}

						if (steuerschlüssel != null)
						{
							BuchungsvorgängeErstellen(isEinkaufsbeleg
								? steuerschlüssel.VstKonto
								: steuerschlüssel.MwStKonto,
								Personkonto,
								aktBuchung,
								null,
								null,
								steuerschlüssel,
								Math.Abs(steuerbeträgeKalkuliert[steuerschlüsselId]),
								(isEinkaufsbeleg ? Sprachtools.Translate("VSt.aus ") : Sprachtools.Translate("MwSt.aus ")) +
								aktBuchung.BuchungText + Sprachtools.Translate(" [Ausgleich]"), 0);

							// The signed gap is added to mwstruningdifference, so a gap of -0.01
							// lowers it by 0.01.
							mwstruningdifference += steuerbeträgeKalkuliert[steuerschlüsselId];
						}

						kontoSeite = aktKontoSeite;
					}
				}
				#endregion

				#region Nettowertdifferenzen ausgleichen
				// Gaps up to half a cent are ignored; anything larger is posted through
				// KorrekturBuchungssatz with its sign.
				if (Math.Abs(grossruningdifference) > (decimal)0.005)
				{
					KorrekturBuchungssatz(grossruningdifference);
				}
				#endregion

				#region Steuerrundungsdifferenzen ausgleichen
				if (mwstruningdifference != decimal.Zero)
				{
					for (var i = 0; i < qstrundungsdifferenz.Length; i++)
					{
						steuerschlüssel = aktBeleg.Steuerschlüssel[i];

						// A slot is used only if its remainder added to the key's posted net
						// reproduces the document tax at two places; e.g. posted net 99.99,
						// remainder 0.01, rate 19: 100.00 × 0.19 = 19.00, matching a document tax
						// of 19.00. Slots without a key hold zero and are skipped before the key
						// is dereferenced.
						if ((qstrundungsdifferenz[i] != 0)
							&& (FMath.Round((nettoBeträgeBuchung[steuerschlüssel.ID] + qstrundungsdifferenz[i]) *
											(steuerschlüssel.Steuersatz / 100), 2) == steuerbeträgeBeleg[steuerschlüssel.ID])
						)
						{
							// A negative remainder flips the side for this entry only. The base
							// side is restored afterwards.
							var vorherigeKontoSeite = kontoSeite;
							if (qstrundungsdifferenz[i] < decimal.Zero)
							{
								kontoSeite = kontoSeite == KontoSeite.Soll ? KontoSeite.Haben : KontoSeite.Soll;
							}

							BuchungsvorgängeErstellen(
								isEinkaufsbeleg ? steuerschlüssel.Kostenkonto : steuerschlüssel.Erlöskonto,
								Personkonto,
								aktBuchung,
								null,
								null,
								steuerschlüssel,
								Math.Abs(qstrundungsdifferenz[i]),
								aktBuchung.BuchungText + Sprachtools.Translate(" [Korr.]"), 0);

							kontoSeite = vorherigeKontoSeite;
							// Stops as soon as the remainders used cover the whole difference.
							mwstruningdifference -= qstrundungsdifferenz[i];

							if (mwstruningdifference == decimal.Zero)
							{
								break;
							}
						}
					}
				}
				#endregion

				#region RunungsdifferenzRest ausgleichen
				// Whatever is left goes to BuchungKonto with the header key, on the flipped side
				// when negative; this flip is not undone.
				if (mwstruningdifference != decimal.Zero)
				{
					if (mwstruningdifference < decimal.Zero)
					{
						kontoSeite = kontoSeite == KontoSeite.Soll ? kontoSeite = KontoSeite.Haben : kontoSeite = KontoSeite.Soll;
					}

					BuchungsvorgängeErstellen(BuchungKonto,
						Personkonto,
						aktBuchung,
						null,
						null,
						aktBuchung.AktStSchl,
						Math.Abs(mwstruningdifference),
						aktBuchung.BuchungText + Sprachtools.Translate(" [Ausgleich]"), 0);
				}
				#endregion

				// Creates the open item for the header booking once all entries exist.
				OPzuBelegVerbuchen();
			}
			catch (ApplicationException e1)
			{
				throw e1;
			}
		}

		/// <summary>
		/// Posts one set of entries per Zuordnung group instead of per position, takes the tax per
		/// key from the document rather than recalculating it, then spreads the remaining
		/// difference. When MRL_Base.MRLVerwenden is set, the touched accounts are first registered
		/// with a multi-row lock, and the lock's edit mode is left in finally.
		/// </summary>
		public void BuchenZusammengefasst()
		{
			// The lock object is created even when the lock is not used, because the duplicate
			// accounts below are attached to it regardless.
			var mrl = new MRL_Person_Sachkonto(user);

			try
			{
				if (BuchungListe != null)
				{
					Steuerschlüssel steuerschlüssel;

					#region Var
					var sustsum = new Dictionary<int, decimal>(3);
					var steuerbeträge = new Dictionary<int, decimal>(3);
					var sustsum2 = new Dictionary<int, decimal>(3);

					var IstEinkaufsbeleg = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp);

					// dict holds each ledger account once for the lock; accounts met again go into
					// the two lists, which get the lock object attached instead.
					var dict = new Dictionary<int, ILockableDatensatz3>();
					var sachKontenDict = new Dictionary<int, ILockableDatensatz3>();
					var melRowLockManSachkonten = new List<IKontoInterface>();
					var mlrBuchKonten = new List<IKontoInterface>();
					#endregion

					#region MRL aufsetzen
					// Cost or revenue account of each document key; the first time an ID is seen
					// it goes into dict, a repeat goes into mlrBuchKonten.
					for (var i = 0; i < 3; i++)
					{
						steuerschlüssel = aktBeleg.Steuerschlüssel[i];

						if (steuerschlüssel != null)
						{
							if (!dict.ContainsKey(IstEinkaufsbeleg
								? steuerschlüssel.Kostenkonto.ID
								: steuerschlüssel.Erlöskonto.ID))
							{
								dict.Add(IstEinkaufsbeleg
									? steuerschlüssel.Kostenkonto.ID
									: steuerschlüssel.Erlöskonto.ID,
									IstEinkaufsbeleg
										? steuerschlüssel.Kostenkonto
										: steuerschlüssel.Erlöskonto);
							}
							else
							{
								mlrBuchKonten.Add(IstEinkaufsbeleg
									? steuerschlüssel.Kostenkonto
									: steuerschlüssel.Erlöskonto);
							}
						}
					}

					// BuchungKonto is always added, so it is always cast to SachKonto and attached
					// to the lock object further down.
					mlrBuchKonten.Add(BuchungKonto);

					// The partner account is the only entry of the person-account map handed to
					// Init.
					sachKontenDict.Add(Personkonto.ID, Personkonto);

					for (var i = 0; i < 3; i++)
					{
						steuerschlüssel = aktBeleg.Steuerschlüssel[i];

						if (steuerschlüssel != null)
						{
							sustsum.Add(aktBeleg.Steuerschlüssel[i].ID, decimal.Zero);
							sustsum2.Add(aktBeleg.Steuerschlüssel[i].ID, decimal.Zero);

							// Tax accounts are collected only when the lock is in use; a repeated
							// ID is attached instead of registered.
							if (MRL_Base.MRLVerwenden)
							{
								var vstkonto = (IstEinkaufsbeleg ? steuerschlüssel.VstKonto : steuerschlüssel.MwStKonto) as SachKonto;

								if (!dict.ContainsKey(vstkonto.ID))
								{
									dict.Add(vstkonto.ID, vstkonto);
								}
								else
								{
									melRowLockManSachkonten.Add(vstkonto);
								}
							}
						}
					}

					// Registers every group account, sammelkonto and the discount key's
					// SkontoKonto, then enters edit mode for all of them before any entry is
					// written.
					if (MRL_Base.MRLVerwenden)
					{
						foreach (var zuo in BuchungListe)
						{
							if (!dict.ContainsKey(zuo.FiBuKonto.ID))
							{
								dict.Add(zuo.FiBuKonto.ID, zuo.FiBuKonto);
							}
							else
							{
								melRowLockManSachkonten.Add(zuo.FiBuKonto);
							}
						}

						if (!dict.ContainsKey(sammelkonto.ID))
						{
							dict.Add(sammelkonto.ID, sammelkonto);
						}

						if (!dict.ContainsKey(skontosteuerschlüssel.SkontoKonto.ID))
						{
							dict.Add(skontosteuerschlüssel.SkontoKonto.ID, skontosteuerschlüssel.SkontoKonto);
						}

						mrl.Init(sachKontenDict, dict);
						mrl.QueryEditMode();
					}

					// Attaches the lock object to accounts skipped as duplicates; this runs
					// whether or not the lock is in use.
					if (melRowLockManSachkonten.Count > 0)
					{
						foreach (var sachkonto in melRowLockManSachkonten)
						{
							((SachKonto)sachkonto).SetMultiRowLocker(mrl);
						}
					}

					if (mlrBuchKonten.Count > 0)
					{
						foreach (var sachkonto in mlrBuchKonten)
						{
							((SachKonto)sachkonto).SetMultiRowLocker(mrl);
						}
					}
					#endregion

					// Base side for the first group; each group later sets the opposite side for
					// its gross entries and restores this one.
					KontoSeiteSetzen();
					decimal buchungsbetrag = 0;
					decimal[] qstrundungsdifferenz = new decimal[3];

					var aktPeriode = aktBuchung.AktPeriode;

					#region Netto

					foreach (var posi in aktBeleg.ArtikelPositionen)
					{
						if (posi.PositionsTyp != PositionsTyp.Frachtkosten &&
							posi.PositionsTyp != PositionsTyp.Versandkosten)
						{
							sustsum[posi.Steuerschlüssel.ID] += posi.GesamtPreisNetto;
						}
					}

					var beleg = aktBeleg.ArtikelPositionen[0].Beleg;

					if (user.Mandant.Währung.ID != beleg.Währung.ID)
					{
						decimal currency = aktBeleg.Kurs;
						for (var i = 0; i < 3; i++)
						{
							steuerschlüssel = aktBeleg.Steuerschlüssel[i];

							if (steuerschlüssel != null)
							{
								var netto = sustsum[steuerschlüssel.ID];
								var wert = beleg.Wert_BW2MW(netto, 2);
								var wertBrutto = FMath.Round(FMath.NettoSteuernAufschlagen(netto, steuerschlüssel.Steuersatz));
								var wertBruttowähr = FMath.NettoSteuernAufschlagen(wert, steuerschlüssel.Steuersatz);
								wertBruttowähr = FMath.Round(wertBruttowähr);
								qstrundungsdifferenz[i] = Math.Round(wertBrutto / currency, 2) - wertBruttowähr;
							}
						}
					}
					// Net plus tax of every group, compared with the document gross total below.
					var artnetgrossprice = (decimal)0.00;

					// For each group: gross less withholding against Personkonto and sammelkonto
					// on the opposite side, then the net on the group account on the base side
					// with the group's cost centre and unit. The text carries the number of
					// positions in the group.
					foreach (var buchungszuordnung in BuchungListe)
					{
						var buchungstext = aktBuchung.BuchungText + " " + buchungszuordnung.ArtikelListe.Count + Sprachtools.Translate(" Pos.");
						kontoSeite = (int)aktBeleg.BelegTyp == 1610612741 ||
									 (int)aktBeleg.BelegTyp == 1610612744 ||
									 aktBeleg.BelegTyp == BelegTyp.Gutschrift
							? KontoSeite.Haben
							: KontoSeite.Soll;

						BuchungsvorgängeErstellen(Personkonto,
									buchungszuordnung.FiBuKonto,
									aktBuchung,
									null,
									null,
									buchungszuordnung.Steuerschlüssel,
									buchungszuordnung.GesamtBruttoWert - buchungszuordnung.GesamtQStWert,
									buchungstext, 0);

						BuchungsvorgängeErstellen(sammelkonto,
							buchungszuordnung.FiBuKonto,
							aktBuchung,
							null,
							null,
							buchungszuordnung.Steuerschlüssel,
							buchungszuordnung.GesamtBruttoWert - buchungszuordnung.GesamtQStWert,
							buchungstext, 0);

						KontoSeiteSetzen();

						BuchungsvorgängeErstellen(buchungszuordnung.FiBuKonto,
								Personkonto,
								aktBuchung,
								buchungszuordnung.Kostenstelle,
								buchungszuordnung.Kostenträger,
								buchungszuordnung.Steuerschlüssel,
								buchungszuordnung.GesamtNettoWert,
								buchungstext, 0);

						// sustsum2 holds the net posted per key for the rounding search;
						// buchungsbetrag collects the net here and the document tax below.
						sustsum2[buchungszuordnung.Steuerschlüssel.ID] += buchungszuordnung.GesamtNettoWert;
						buchungsbetrag += buchungszuordnung.GesamtNettoWert;
						artnetgrossprice += buchungszuordnung.GesamtNettoWert + buchungszuordnung.SteuerBetrag;

						#region Kostenwert & Steuer
						// Same turnover rule as in BuchenEinzeln, using the group net and the
						// period read once above.
						if (buchungszuordnung.Kostenstelle != null)
						{
							var kst = buchungszuordnung.Kostenstelle;

							if (IstEinkaufsbeleg)
							{
								kst.UmsatzBuchen((SachKonto)buchungszuordnung.FiBuKonto,
									buchungszuordnung.GesamtNettoWert, decimal.Zero,
									aktPeriode);
							}
							else
							{
								kst.UmsatzBuchen((SachKonto)buchungszuordnung.FiBuKonto, decimal.Zero,
									buchungszuordnung.GesamtNettoWert,
									aktPeriode);
							}
						}

						if (buchungszuordnung.Kostenträger != null)
						{
							var ktr = buchungszuordnung.Kostenträger;

							if (IstEinkaufsbeleg)
							{
								ktr.UmsatzBuchen((SachKonto)buchungszuordnung.FiBuKonto,
									buchungszuordnung.GesamtNettoWert, decimal.Zero,
									aktPeriode);
							}
							else
							{
								ktr.UmsatzBuchen((SachKonto)buchungszuordnung.FiBuKonto, decimal.Zero,
									buchungszuordnung.GesamtNettoWert,
									aktPeriode);
							}
						}
						#endregion
					}

					#endregion
					//Gesamtbetrag
					var wertdiffrenz = aktBeleg.BruttoGesamtWert - artnetgrossprice;

					// More than half a cent between document gross and posted net plus tax goes to
					// KorrekturBuchungssatz; e.g. 119.00 against 118.99 posts 0.01.
					if (Math.Abs(wertdiffrenz) > (decimal)0.005)
					{
						KorrekturBuchungssatz(wertdiffrenz);
					}

					#region SteuerSt verbuchen
					//Steuern verbuchen
					for (var i = 0; i < aktBeleg.Steuerschlüssel.Length; i++)
					{
						steuerschlüssel = aktBeleg.Steuerschlüssel[i];

						if (steuerschlüssel != null)
						{
							// Tax per key is the document's stored amount, posted only when
							// non-zero; steuerbeträge still gets a zero entry for keys without
							// tax, which the rounding search reads.
							if (aktBeleg.SteuerschlüsselSteuerBetrag[i] != decimal.Zero)
							{
								if (IstEinkaufsbeleg)
								{
									BuchungsvorgängeErstellen(steuerschlüssel.VstKonto,
										Personkonto,
										aktBuchung,
										null,
										null,
										steuerschlüssel,
										aktBeleg.SteuerschlüsselSteuerBetrag[i],
										Sprachtools.Translate("VSt.aus ") + aktBuchung.BuchungText, 0);
								}
								else
								{
									BuchungsvorgängeErstellen(steuerschlüssel.MwStKonto,
										Personkonto, aktBuchung,
										null, null,
										steuerschlüssel,
										aktBeleg.SteuerschlüsselSteuerBetrag[i],
										Sprachtools.Translate("MwSt.aus ") + aktBuchung.BuchungText, 0);
								}

								buchungsbetrag += aktBeleg.SteuerschlüsselSteuerBetrag[i];
								steuerbeträge[steuerschlüssel.ID] = aktBeleg.SteuerschlüsselSteuerBetrag[i];
							}

							if (aktBeleg.SteuerschlüsselSteuerBetrag[i] == decimal.Zero)
							{
								steuerbeträge[steuerschlüssel.ID] = decimal.Zero;
							}
						}
					}
					#endregion

					// Removes withholding tax, matching the header Betrag.
					buchungsbetrag -= qStgesamtbetrag;

					#region Differenz

					// Difference between the header amount and the net plus tax posted.
					var runingdifference = aktBuchung.Betrag - buchungsbetrag;

					// Parks cents taken out of the difference while a smaller remainder is tried.
					var europlus = decimal.Zero;

					if (runingdifference != decimal.Zero)
					{
						// At most ten rounds. Each round looks for a key whose posted net plus the
						// difference reproduces the document tax, and posts the difference on that
						// key's cost or revenue account. Without a match one cent moves to
						// europlus and the smaller difference is tried again; after a match the
						// parked cents are tried next.
						for (var step = 0; step < 10; step++)
						{
							for (var i = 0; i < 3; i++)
							{
								steuerschlüssel = aktBeleg.Steuerschlüssel[i];

								// Same test as in BuchenEinzeln; e.g. posted net 99.99, difference
								// 0.01, rate 19 gives 19.00, which matches a document tax of
								// 19.00.
								if ((steuerschlüssel != null)
									&& (FMath.Round(
											(sustsum2[steuerschlüssel.ID] + runingdifference) * (steuerschlüssel.Steuersatz / 100),
											2) == steuerbeträge[steuerschlüssel.ID]))
								{
									var vorherigeKontoSeite = kontoSeite;
									if (runingdifference < decimal.Zero)
									{
										kontoSeite = kontoSeite == KontoSeite.Soll ? kontoSeite = KontoSeite.Haben : kontoSeite = KontoSeite.Soll;
									}

									BuchungsvorgängeErstellen(IstEinkaufsbeleg
											? steuerschlüssel.Kostenkonto
											: steuerschlüssel.Erlöskonto,
										Personkonto, aktBuchung,
										null, null,
										steuerschlüssel,
										Math.Abs(runingdifference),
										aktBuchung.BuchungText + Sprachtools.Translate(" [Korr.]"), 0);

									kontoSeite = vorherigeKontoSeite;
									// The absorbed amount joins the key's posted net, so parked
									// cents are tested against the updated base.
									sustsum2[steuerschlüssel.ID] += runingdifference;
									runingdifference = decimal.Zero;
									break;
								}
							}

							// Worked case: 0.03 with no match becomes 0.02 with 0.01 parked; if
							// 0.02 matches it is posted, the parked 0.01 is tried next, and if it
							// matches nothing the loop stops with 0.01 left.
							if (runingdifference != decimal.Zero)
							{
								if (runingdifference > (decimal)0.01)
								{
									runingdifference -= (decimal)0.01;
									europlus += (decimal)0.01;
								}
								else if (runingdifference < -0.01m)
								{
									runingdifference += (decimal)0.01;
									europlus -= (decimal)0.01;
								}
								else
								{
									break;
								}
							}
							else
							{
								if (europlus != decimal.Zero)
								{
									runingdifference = europlus;
									europlus = decimal.Zero;
								}
								else
								{
									break;
								}
							}
						}
					}

					// Cents still parked join the remainder, which goes to BuchungKonto with the
					// header key as one Ausgleich entry.
					runingdifference += europlus;

					if (runingdifference != decimal.Zero)
					{
						if (runingdifference < decimal.Zero)
						{
							kontoSeite = kontoSeite == KontoSeite.Soll ? kontoSeite = KontoSeite.Haben : kontoSeite = KontoSeite.Soll;
						}

						BuchungsvorgängeErstellen(BuchungKonto,
								 Personkonto,
								 aktBuchung,
								 null,
								 null,
								 aktBuchung.AktStSchl,
								 Math.Abs(runingdifference),
								 aktBuchung.BuchungText + Sprachtools.Translate(" [Ausgleich]"), 0);
					}

					#endregion
				}

				OPzuBelegVerbuchen();
			}
			catch (ApplicationException exc)
			{
				throw exc;
			}
			finally
			{
				// Leaves lock edit mode on success and on failure.
				if (MRL_Base.MRLVerwenden)
				{
					mrl.LeaveEditMode();
				}
			}
		}

		/// <summary>
		/// Builds and saves the header booking aktBuchung from the document and the session,
		/// chooses BuchungKonto and Personkonto, and sets the Soll and Haben accounts from the
		/// document type. It must run before either posting method, since they add their entries to
		/// this booking.
		/// </summary>
		public void BuchungsKopfVerbuchen()
		{
			try
			{
				var IstEinkaufsbeleg = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp);
				aktBuchung = new Standardbuchung(user);
				aktBuchung.AktPeriode = aktSitzung.AktPeriode;
				aktBuchung.Aufteilen = true;
				aktBuchung.PeriodischVerbuchen = false;
				// Header amount is document net plus tax minus withholding, e.g. 100.00 + 19.00 -
				// 2.00 = 117.00.
				aktBuchung.Betrag = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag - qStgesamtbetrag;
				aktBuchung.QStGewinnBetrag = qStGewinnBetrag;
				aktBuchung.QStMwStBetrag = qStMwStBetrag;
				aktBuchung.QStGwStBetrag = qStGwStBetrag;
				aktBuchung.Währung = aktBeleg.Währung;
				aktBuchung.Kurs = aktBeleg.Kurs;
				aktBuchung.SitzungID = aktSitzung.ID;
				aktBuchung.Herkunft = IstEinkaufsbeleg ? Herkunft.Eingangsrechnung : Herkunft.Ausgangsbeleg;
				aktBuchung.BuchungDatum = user.Datenbankverbindung.GetDate();
				aktBuchung.UrBelegID = aktBeleg.ID;
				aktBuchung.Belegdatum = aktBeleg.BelegDatum.Date;
				aktBuchung.Zahlungsbedingung = aktBeleg.Zahlungsbedingung;

				// Purchases show the second document number in the text, sales the first.
				var belegnummer = IstEinkaufsbeleg ? aktBeleg.BelegNummer2 : aktBeleg.BelegNummer.ToString();

				aktBuchung.BuchungText = BelegeToolkit.BelegTypKurzzeichen(aktBeleg.BelegTyp) + " " + belegnummer + " " +
										 aktBeleg.BelegDatum.Date.ToShortDateString() + " " +
										 aktBeleg.Geschäftspartner.PersonKonto.KontoArt.Bezeichnung +
										 " " + aktBeleg.Geschäftspartner.Nummer;

				aktBuchung.Fakturahinweis = aktBeleg.Fakturahinweis;
				aktBuchung.Belegnummer1 = aktBeleg.BelegNummer.ToString();
				aktBuchung.Belegnummer2 = aktBeleg.BelegNummer2;

				// With slot 0 filled, all three tax arrays are copied unchanged; otherwise the
				// first filled slot is moved into slot 0, slot 2 is kept in place when slot 1 is
				// the first, and with no key at all the null key is loaded.
				if (aktBeleg.Steuerschlüssel[0] != null)
				{
					aktBuchung.AktStSchl = aktBeleg.Steuerschlüssel[0];
					aktBuchung.SteuerBetrag = aktBeleg.SteuerschlüsselSteuerBetrag;
					aktBuchung.StSchlWert = aktBeleg.SteuerschlüsselGesamtWert;
					aktBuchung.Steuerschlüssel = aktBeleg.Steuerschlüssel.ToArray();

					for (var i = 0; i < aktBuchung.Steuerschlüssel.Length; i++)
					{
						aktBuchung.Steuersatz[i] = aktBuchung.Steuerschlüssel[i] != null
							? aktBuchung.Steuerschlüssel[i].Steuersatz
							: decimal.Zero;
					}
				}
				else if (aktBeleg.Steuerschlüssel[1] != null)
				{
					aktBuchung.AktStSchl = aktBeleg.Steuerschlüssel[1];
					aktBuchung.SteuerBetrag[0] = aktBeleg.SteuerschlüsselSteuerBetrag[1];
					aktBuchung.Steuersatz[0] = aktBeleg.Steuerschlüssel[1].Steuersatz;
					aktBuchung.StSchlWert[0] = aktBeleg.SteuerschlüsselGesamtWert[1];
					aktBuchung.Steuerschlüssel[2] = aktBeleg.Steuerschlüssel[2];
					aktBuchung.SteuerBetrag[2] = aktBeleg.SteuerschlüsselSteuerBetrag[2];
					aktBuchung.Steuersatz[2] = aktBuchung.Steuerschlüssel[2] != null
						? aktBuchung.Steuerschlüssel[2].Steuersatz
						: decimal.Zero;
					aktBuchung.StSchlWert[2] = aktBeleg.SteuerschlüsselGesamtWert[2];
				}
				else if (aktBeleg.Steuerschlüssel[2] != null)
				{
					aktBuchung.AktStSchl = aktBeleg.Steuerschlüssel[2];
					aktBuchung.SteuerBetrag[0] = aktBeleg.SteuerschlüsselSteuerBetrag[2];
					aktBuchung.Steuersatz[0] = aktBeleg.Steuerschlüssel[2].Steuersatz;
					aktBuchung.StSchlWert[0] = aktBeleg.SteuerschlüsselGesamtWert[2];
				}
				else
				{
					aktBuchung.AktStSchl = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer);
				}

				aktBuchung.AktPeriode = aktSitzung.AktPeriode;

				#region Buchungskonto
				if (IstEinkaufsbeleg)
				{
					// A single group with its own account fixes BuchungKonto; if at most one of
					// the three keys is set, the header key's cost account is used; with two or
					// three keys the parameter default.
					if (BuchungListe != null && BuchungListe.Count == 1 && BuchungListe[0].FiBuKonto != null)
					{
						BuchungKonto = BuchungListe[0].FiBuKonto;
					}
					else if (((aktBeleg.Steuerschlüssel[1] == null) && (aktBeleg.Steuerschlüssel[2] == null)) ||
							 ((aktBeleg.Steuerschlüssel[0] == null) && (aktBeleg.Steuerschlüssel[1] == null)) ||
							 ((aktBeleg.Steuerschlüssel[0] == null) && (aktBeleg.Steuerschlüssel[2] == null)))
					{
						BuchungKonto = aktBuchung.AktStSchl.Kostenkonto;
					}
					else
					{
						BuchungKonto = aktParameter.Kostenkonto;
					}

					Personkonto = new PersonKonto(aktBeleg.Geschäftspartner.KontoID);

					// Eingangsrechnung
					if ((int)aktBeleg.BelegTyp == 1610612741)
					{
						// For purchases only the two numeric codes set Soll and Haben; other types
						// leave them as the new booking has them.
						aktBuchung.KontoSoll = BuchungKonto;
						aktBuchung.KontoHaben = Personkonto;
					}
					// Eingangsgutschrift
					else if ((int)aktBeleg.BelegTyp == 1073741831)
					{
						aktBuchung.KontoSoll = Personkonto;
						aktBuchung.KontoHaben = BuchungKonto;
					}
				}
				else
				{
					if (BuchungListe != null && BuchungListe.Count == 1 && BuchungListe[0].FiBuKonto != null)
					{
						BuchungKonto = BuchungListe[0].FiBuKonto;
					}
					else if (((aktBeleg.Steuerschlüssel[1] == null) && (aktBeleg.Steuerschlüssel[2] == null)) ||
							 ((aktBeleg.Steuerschlüssel[0] == null) && (aktBeleg.Steuerschlüssel[1] == null)) ||
							 ((aktBeleg.Steuerschlüssel[0] == null) && (aktBeleg.Steuerschlüssel[2] == null)))
					{
						BuchungKonto = aktBuchung.AktStSchl.Erlöskonto;
					}
					else
					{
						BuchungKonto = aktParameter.Erlöskonto;
					}

					Personkonto = new PersonKonto(aktBeleg.Geschäftspartner.KontoID);

					// Sales: the two numeric codes put the partner in Soll, Gutschrift puts it in
					// Haben.
					if ((int)aktBeleg.BelegTyp == 536870917 || (int)aktBeleg.BelegTyp == 536870920)
					{
						aktBuchung.KontoSoll = Personkonto;
						aktBuchung.KontoHaben = BuchungKonto;
					}
					else if (aktBeleg.BelegTyp == BelegTyp.Gutschrift)
					{
						aktBuchung.KontoHaben = Personkonto;
						aktBuchung.KontoSoll = BuchungKonto;
					}
				}
				#endregion

				// Saves the header before any detail entry is added.
				aktBuchung.BuchungVerbuchen();

				// In a last month of the previous year or a provisional year-end closing, a second
				// booking is built from the header, with the side chosen by whether KontoHaben is
				// a ledger account, then saved and its entries booked.
				if (aktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr ||
					aktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
				{
					Standardbuchung vorjahresbuchung;

					if (aktBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto)
					{
						vorjahresbuchung = new Standardbuchung(aktBuchung, KontoSeite.Haben, false);
					}
					else
					{
						vorjahresbuchung = new Standardbuchung(aktBuchung, KontoSeite.Soll, false);
					}

					vorjahresbuchung.BuchungVerbuchen();
					vorjahresbuchung.BuchungsvorgängeBuchen();
				}
			}
			catch (ApplicationException e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Short form used by the posting steps: passes the current kontoSeite and no withholding
		/// keys.
		/// </summary>
		private void BuchungsvorgängeErstellen(IKontoInterface KontoSoll, IKontoInterface KontoHaben, Standardbuchung aktBuchung, Kostenstelle kst, Kostenstelle ktr, Steuerschlüssel stschl,
			Decimal betrag, string Buchungstext, int OrtID)
		{
			BuchungsvorgängeErstellenGesamt(kontoSeite, KontoSoll, KontoHaben, aktBuchung, kst, ktr, stschl, betrag, Buchungstext, null, null, null, OrtID);
		}

		/// <summary>
		/// Creates one Buchungsvorgang for the given booking; the object is not kept here.
		/// </summary>
		private void BuchungsvorgängeErstellenGesamt(KontoSeite KontoSeite, IKontoInterface KontoSoll, IKontoInterface KontoHaben, Standardbuchung AktBuchung, Kostenstelle Kst,
			Kostenstelle Ktr, Steuerschlüssel Stschl, decimal Betrag, string Buchungstext, Steuerschlüssel QStGewinn, Steuerschlüssel QStMwSt, Steuerschlüssel QStGwSt, int OrtID)
		{
			try
			{
				new Buchungsvorgang(AktBuchung, KontoSoll, KontoHaben, Betrag, KontoSeite, Kst, Ktr, Stschl, Buchungstext,
					null, QStGewinn, QStMwSt, QStGwSt, OrtID, 0);
			}
			catch (ApplicationException e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Builds a separate follow-up booking when the cost or revenue accounts of the document's
		/// keys are flagged for it: tax on the key totals goes from that account's Vst account to
		/// its MwSt account, and the booking's ID is stored on the header.
		/// </summary>
		private void Folgebuchung(bool Einkauf)
		{
			var vstbetrag = decimal.Zero;

			IKontoInterface vstkonto = null;
			IKontoInterface mwstkonto = null;

			var kontoid = 0;
			var zaehler1 = 0;
			var zaehler2 = 0;
			var buchungszähler = 0;

			new Gesamtmehrwertumstellung(aktParameter);

			// Default rate factor; the first position alone can switch it to
			// FiBuParameter.Steuersatz16 when its filtered date falls into the window tested
			// below.
			var steuersatz = FiBuParameter.Steuersatz19 / 100;

			foreach (var positionen in aktBeleg.ArtikelPositionen)
			{
				var tax =
					SuperPosition.LeistungsdatumFiltern(aktBeleg.BelegTyp,
						positionen.VorgängerPositionID,
						(BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp)
							? positionen.EinkaufKonsignation
							: positionen.VerkaufKonsignation));

				if (tax != null && tax.Date < new DateTime(2021, 1, 1) && tax.Date > new DateTime(2020, 6, 30, 23, 59, 59))
				{
					steuersatz = FiBuParameter.Steuersatz16 / 100;
				}

				// The loop body runs once, so only the first position is checked.
				break;
			}

			for (var i = 0; i < aktBeleg.Steuerschlüssel.Length; i++)
			{
				if (Einkauf)
				{
					if (aktBeleg.Steuerschlüssel[i] != null && aktBeleg.Steuerschlüssel[i].Kostenkonto != null &&
						((SachKonto)aktBeleg.Steuerschlüssel[i].Kostenkonto).Folgebuchung &&
						((SachKonto)aktBeleg.Steuerschlüssel[i].Kostenkonto).MwStKonto != null &&
						((SachKonto)aktBeleg.Steuerschlüssel[i].Kostenkonto).VstKonto != null)
					{
						// The first qualifying key fixes the account; later keys are summed only
						// if they share that account ID, as the counter stays -1 from then on.
						// E.g. key totals 1000.00 and 500.00 on the same account at factor 0.19
						// give 285.00.
						if (zaehler1 == 0 || kontoid == aktBeleg.Steuerschlüssel[i].Kostenkonto.ID)
						{
							vstbetrag += aktBeleg.SteuerschlüsselGesamtWert[i] * steuersatz;
							vstkonto = ((SachKonto)aktBeleg.Steuerschlüssel[i].Kostenkonto).VstKonto;
							mwstkonto = ((SachKonto)aktBeleg.Steuerschlüssel[i].Kostenkonto).MwStKonto;
							kontoid = aktBeleg.Steuerschlüssel[i].Kostenkonto.ID;
						}

						zaehler1 = -1;
					}
				}
				else
				{
					if (aktBeleg.Steuerschlüssel[i] != null && aktBeleg.Steuerschlüssel[i].Erlöskonto != null &&
						((SachKonto)aktBeleg.Steuerschlüssel[i].Erlöskonto).Folgebuchung &&
						((SachKonto)aktBeleg.Steuerschlüssel[i].Erlöskonto).MwStKonto != null &&
						((SachKonto)aktBeleg.Steuerschlüssel[i].Erlöskonto).VstKonto != null)
					{
						// Same rule for sales, tracking the account ID in buchungszähler.
						if (zaehler2 == 0 || buchungszähler == aktBeleg.Steuerschlüssel[i].Erlöskonto.ID)
						{
							vstbetrag += aktBeleg.SteuerschlüsselGesamtWert[i] * steuersatz;
							vstkonto = ((SachKonto)aktBeleg.Steuerschlüssel[i].Erlöskonto).VstKonto;
							mwstkonto = ((SachKonto)aktBeleg.Steuerschlüssel[i].Erlöskonto).MwStKonto;
							buchungszähler = aktBeleg.Steuerschlüssel[i].Erlöskonto.ID;
						}

						zaehler2 = -1;
					}
				}
			}

			if (vstbetrag != decimal.Zero)
			{
				// The amount is negated for the numeric code tested and for Gutschrift.
				if ((int)aktBeleg.BelegTyp == 1073741831 || aktBeleg.BelegTyp == BelegTyp.Gutschrift)
				{
					vstbetrag *= -1;
				}

				// The follow-up booking carries the null tax key, zero withholding amounts and
				// DatevAktiv off.
				var follow = new Standardbuchung(User.Current);
				follow.KontoSoll = vstkonto;
				follow.KontoHaben = mwstkonto;
				follow.Belegnummer1 = aktBeleg.BelegNummer.ToString();
				follow.Belegnummer2 = aktBeleg.BelegNummer2.ToString();
				follow.Belegdatum = aktBeleg.BelegDatum.Date;
				follow.BuchungDatum = User.Current.Datenbankverbindung.GetDateTime().Date;
				follow.Betrag = vstbetrag;
				follow.Währung = aktBeleg.Währung;
				follow.Kurs = aktBeleg.Kurs;
				follow.Zahlungsbedingung = aktBeleg.Zahlungsbedingung;
				follow.BuchungText = BelegeToolkit.BelegTypKurzzeichen(aktBeleg.BelegTyp) + " " + aktBeleg.BelegNummer2 + " " +
									 aktBeleg.BelegDatum.Date.ToShortDateString() + " " +
									 aktBeleg.Geschäftspartner.PersonKonto.KontoArt.Bezeichnung +
									 " " + aktBeleg.Geschäftspartner.Nummer;
				follow.Fakturahinweis = aktBeleg.Fakturahinweis;
				follow.Herkunft = Herkunft.Sonstiges;
				follow.AktPeriode = aktSitzung.AktPeriode;
				follow.SitzungID = aktSitzung.SitzungID;
				follow.DatevAktiv = false;
				follow.AktStSchl = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer);
				follow.SteuerBetrag[0] = decimal.Zero;
				follow.DatevSchl = 0;
				follow.QStGewinnBetrag = decimal.Zero;
				follow.QStMwStBetrag = decimal.Zero;
				follow.QStGwStBetrag = decimal.Zero;

				follow.StandardBuchungVerbuchen();

				// Both consistency checks throw, so a failing check aborts the document and,
				// inside VerbuchenEinzelbeleg, rolls back its transaction.
				if (!follow.KonsistenzPrüfungSumme())
				{
					throw new ZephirIllegalOperationException(
						Standardbuchung.KonsistenzWarnung_Summe);
				}

				if (!follow.KonsistenzPrüfungOPSumme())
				{
					throw new ZephirIllegalOperationException(Standardbuchung.KonsistenzWarnung_OPSumme);
				}

				// Links the header to the follow-up booking and saves that link.
				aktBuchung.EUBuchungID = follow.ID;
				aktBuchung.SaveEULieferung();

				if (wawiwin != null)
				{
					wawiwin.Hide();
				}

				Standardbuchung.MeldungFolgebuchungAusgeben(Sprachtools.Translate("Steuer"),
					vstkonto.KontoNr.ToString(), vstkonto.Bezeichnung,
					mwstkonto.KontoNr.ToString(), mwstkonto.Bezeichnung, vstbetrag);

				if (wawiwin != null)
				{
					wawiwin.Show();
				}
			}
		}

		/// <summary>
		/// Clears the open item of a zero-value document against the money account the user chose:
		/// a booking of amount zero that references aktOffenerPosten.
		/// </summary>
		private void FolgebuchungOP(SachKonto Konto)
		{
			var opbuchung = new ReWeModul.Buchung.Data.Standardbuchung(
				WindowsControlLibrary.Benutzerverwaltung.User.Current);
			// Customers put the money account in Soll and their own account in Haben; other
			// partners the reverse.
			opbuchung.KontoSoll = aktBeleg.Geschäftspartner is Kunden ? Konto : aktBeleg.Geschäftspartner.PersonKonto;
			opbuchung.KontoHaben = aktBeleg.Geschäftspartner is Kunden ? aktBeleg.Geschäftspartner.PersonKonto : Konto;
			opbuchung.Belegnummer1 = aktOffenerPosten.BelegNr1;
			opbuchung.Belegnummer2 = aktOffenerPosten.BelegNr2;
			opbuchung.Belegdatum = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Date;
			opbuchung.BuchungDatum = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Date;
			opbuchung.Betrag = 0;
			opbuchung.Währung = aktBeleg.Währung;
			opbuchung.Kurs = aktBeleg.Kurs;
			opbuchung.OPs.Add(aktOffenerPosten.ID);

			// The text marks the item as credit note or invoice; the discount shown in it is
			// always zero.
			var opbelegtyp = aktOffenerPosten.OffenerPostenTyp == OPTyp.Gutschrift ? Sprachtools.TranslateDom(Domain.Belege, "G") : Sprachtools.TranslateDom(Domain.Belege, "R");

			var buchungstext = Sprachtools.Translate("Zahlung {0}/{1}Nr.{2}/ZB {3:N2}",
				aktOffenerPosten.KontoNr,
				opbelegtyp,
				aktOffenerPosten.BelegnummerFürVerwendungszweck,
				0);

			opbuchung.BuchungText = buchungstext;
			opbuchung.Fakturahinweis = aktBeleg.Fakturahinweis;
			opbuchung.AusgangBuchText = buchungstext;
			opbuchung.Herkunft = Herkunft.KreditorenDebitoren;
			opbuchung.AktPeriode = aktSitzung.AktPeriode;
			opbuchung.SitzungID = aktSitzung.SitzungID;
			opbuchung.AktSitzung = aktSitzung;
			opbuchung.DatevAktiv = false;
			opbuchung.AktStSchl = Steuerschlüssel.SteuerschlüsselLaden(user, Steuerschlüssel.NullSchlüsselNummer);
			opbuchung.SteuerBetrag[0] = decimal.Zero;
			opbuchung.DatevSchl = 0;
			opbuchung.QStGewinnBetrag = decimal.Zero;
			opbuchung.QStMwStBetrag = decimal.Zero;
			opbuchung.QStGwStBetrag = decimal.Zero;

			// Posted with an undefined remainder choice, the document's payment method and zero
			// discount.
			opbuchung.OPBuchung(RestbetragDialogResult.Undefined, aktBeleg.Zahlungsart, decimal.Zero, false);

			if (!opbuchung.KonsistenzPrüfungSumme())
			{
				throw new
					ZephirIllegalOperationException(
					ReWeModul.Buchung.Data.Standardbuchung.KonsistenzWarnung_Summe);
			}

			if (!opbuchung.KonsistenzPrüfungOPSumme())
			{
				throw new
					ZephirIllegalOperationException(
					ReWeModul.Buchung.Data.Standardbuchung.KonsistenzWarnung_OPSumme);
			}

			if (wawiwin != null)
			{
				wawiwin.Hide();
			}

			ReWeModul.Buchung.Data.Standardbuchung.MeldungFolgebuchungAusgeben(Sprachtools.Translate("Steuer"),
				opbuchung.KontoSoll.KontoNr.ToString(), opbuchung.KontoSoll.Bezeichnung,
				opbuchung.KontoHaben.KontoNr.ToString(), opbuchung.KontoHaben.Bezeichnung, opbuchung.Betrag);

			if (wawiwin != null)
			{
				wawiwin.Show();
			}
		}

		/// <summary>
		/// Posts a signed difference against Personkonto and sammelkonto on the opposite side.
		/// Account and key come from the single group, else from the first non-null document key's
		/// cost or revenue account, else from the parameter defaults. The base side is restored at
		/// the end.
		/// </summary>
		private void KorrekturBuchungssatz(decimal Wert)
		{
			IKontoInterface Konto = null;
			Steuerschlüssel stschl = null;

			if (BuchungListe != null && BuchungListe.Count == 1 && BuchungListe[0].FiBuKonto != null)
			{
				Konto = BuchungListe[0].FiBuKonto;
				stschl = BuchungListe[0].Steuerschlüssel;
			}
			else if (aktBeleg.Steuerschlüssel[0] != null)
			{
				Konto = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp)
					? aktBeleg.Steuerschlüssel[0].Kostenkonto
					: aktBeleg.Steuerschlüssel[0].Erlöskonto;

				stschl = aktBeleg.Steuerschlüssel[0];
			}
			else if (aktBeleg.Steuerschlüssel[1] != null)
			{
				Konto = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp)
					? aktBeleg.Steuerschlüssel[1].Kostenkonto
					: aktBeleg.Steuerschlüssel[1].Erlöskonto;

				stschl = aktBeleg.Steuerschlüssel[1];
			}
			else if (aktBeleg.Steuerschlüssel[2] != null)
			{
				Konto = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp)
					? aktBeleg.Steuerschlüssel[2].Kostenkonto
					: aktBeleg.Steuerschlüssel[2].Erlöskonto;

				stschl = aktBeleg.Steuerschlüssel[2];
			}
			else
			{
				Konto = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp)
					? aktParameter.Kostenkonto
					: aktParameter.Erlöskonto;

				stschl = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp)
					? aktParameter.SteuerschlüsselEinkauf
					: aktParameter.SteuerschlüsselVerkauf;
			}

			kontoSeite = (int)aktBeleg.BelegTyp == 1610612741
						 || (int)aktBeleg.BelegTyp == 1610612744
						 || aktBeleg.BelegTyp == BelegTyp.Gutschrift
				? KontoSeite.Haben
				: KontoSeite.Soll;

			BuchungsvorgängeErstellen(Personkonto,
				Konto,
				aktBuchung,
				null,
				null,
				stschl,
				Wert,
				aktBuchung.BuchungText + Sprachtools.Translate(" [Korr.]"), 0);

			BuchungsvorgängeErstellen(sammelkonto,
				Konto,
				aktBuchung,
				null,
				null,
				stschl,
				Wert,
				aktBuchung.BuchungText + Sprachtools.Translate(" [Korr.]"), 0);

			KontoSeiteSetzen();
		}

		/// <summary>
		/// Base side: Soll for the two numeric codes and Gutschrift, Haben otherwise; net, tax and
		/// correction entries use it, gross entries use the opposite.
		/// </summary>
		private void KontoSeiteSetzen()
		{
			kontoSeite = (int)aktBeleg.BelegTyp == 1610612741
						 || (int)aktBeleg.BelegTyp == 1610612744
						 || aktBeleg.BelegTyp == BelegTyp.Gutschrift
				? KontoSeite.Soll
				: KontoSeite.Haben;
		}

		/// <summary>
		/// Creates and saves the open item for aktBuchung on a supplier or customer account built
		/// from the partner number. For purchases, the codes mapped to Rechnung and
		/// ProformaRechnung put net plus tax minus withholding into UmsatzHaben and the credit code
		/// into UmsatzSoll; sales reverse this; any other type becomes an Umbuchung item without an
		/// amount.
		/// </summary>
		private void OPzuBelegVerbuchen()
		{
			// Reset first, so AktOffenerPosten is null if creating the item fails.
			aktOffenerPosten = null;

			if (BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp))
			{
				var lieferantenKonto = KontoFactory.CreateKonto(user, aktBeleg.Geschäftspartner.Nummer, KontoArt.Lieferant);
				aktOffenerPosten = new OffenePosten(user, aktBuchung, lieferantenKonto, skontosteuerschlüssel);

				// Eingangsrechnung
				if ((int)aktBeleg.BelegTyp == 1610612741)
				{
					aktOffenerPosten.OffenerPostenTyp = OPTyp.Rechnung;
					aktOffenerPosten.UmsatzHaben = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag - qStgesamtbetrag;
				}
				// Eingangsgutschrift
				else if ((int)aktBeleg.BelegTyp == 1073741831)
				{
					aktOffenerPosten.OffenerPostenTyp = OPTyp.Gutschrift;
					aktOffenerPosten.UmsatzSoll = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag - qStgesamtbetrag;
				}
				//Eingangsproforma
				else if ((int)aktBeleg.BelegTyp == 1610612744)
				{
					aktOffenerPosten.OffenerPostenTyp = OPTyp.ProformaRechnung;
					aktOffenerPosten.UmsatzHaben = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag - qStgesamtbetrag;
				}
				else // Einkaufsauftrag
				{
					aktOffenerPosten.OffenerPostenTyp = OPTyp.Umbuchung;
				}
			}
			else
			{
				var kundenkonto = KontoFactory.CreateKonto(user, aktBeleg.Geschäftspartner.Nummer, KontoArt.Kunde);

				aktOffenerPosten = new OffenePosten(user, aktBuchung, kundenkonto, skontosteuerschlüssel);

				// Rechnung
				if ((int)aktBeleg.BelegTyp == 536870917)
				{
					aktOffenerPosten.OffenerPostenTyp = OPTyp.Rechnung;
					aktOffenerPosten.UmsatzSoll = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag - qStgesamtbetrag;
				}
				else if (aktBeleg.BelegTyp == BelegTyp.Gutschrift)
				{
					aktOffenerPosten.OffenerPostenTyp = OPTyp.Gutschrift;
					aktOffenerPosten.UmsatzHaben = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag - qStgesamtbetrag;
				}
				else if ((int)aktBeleg.BelegTyp == 536870920) //Proforma
				{
					aktOffenerPosten.OffenerPostenTyp = OPTyp.ProformaRechnung;
					aktOffenerPosten.UmsatzSoll = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag - qStgesamtbetrag;
				}
				else // Auftrag
				{
					aktOffenerPosten.OffenerPostenTyp = OPTyp.Umbuchung;
				}
			}

			aktOffenerPosten.Zahlungsbedingung = aktBeleg.Zahlungsbedingung;
			aktOffenerPosten.ZahlungsArt = aktBeleg.Zahlungsart;
			aktOffenerPosten.BelegNr1 = aktBeleg.BelegNummer.ToString();
			aktOffenerPosten.BelegNr2 = aktBeleg.BelegNummer2.ToString();
			aktOffenerPosten.Kurs = aktBeleg.Kurs;
			aktOffenerPosten.Währung = aktBeleg.Währung;
			aktOffenerPosten.SkontoBetrag1 = aktBeleg.Skontobetrag1;
			aktOffenerPosten.SkontoBetrag2 = aktBeleg.Skontobetrag2;

			aktOffenerPosten.OPVerbuchen();
		}

		/// <summary>
		/// Posts each withholding assignment from its account against Personkonto on the opposite
		/// side, passing the withholding keys and place; the text names the kind, and an unknown
		/// kind gets an empty text.
		/// </summary>
		private void QuellensteuerBuchen()
		{
			var seite = ((int)aktBeleg.BelegTyp == 1610612741
						 || (int)aktBeleg.BelegTyp == 1610612744
						 || aktBeleg.BelegTyp == BelegTyp.Gutschrift)
				? KontoSeite.Haben
				: KontoSeite.Soll;

			foreach (var zuordnung in quellensteuerkontozuordnung.Values)
			{
				var buchungstext = "";

				if (zuordnung.QStArt == SchlüsselArt.QuellensteuerGewinn)
				{
					buchungstext = Sprachtools.Translate("QSt Gewinn aus ") + aktBuchung.BuchungText +
								   (string.IsNullOrEmpty(zuordnung.OrtName) ? "" : " " + zuordnung.OrtName);
				}
				else if (zuordnung.QStArt == SchlüsselArt.QuellensteuerMwSt)
				{
					buchungstext = Sprachtools.Translate("QSt MwSt aus ") + aktBuchung.BuchungText +
								   (string.IsNullOrEmpty(zuordnung.OrtName) ? "" : " " + zuordnung.OrtName);
				}
				else if (zuordnung.QStArt == SchlüsselArt.QuellensteuerGwSt)
				{
					buchungstext = Sprachtools.Translate("QSt GwSt aus ") + aktBuchung.BuchungText +
								   " " + zuordnung.OrtName;
				}

				BuchungsvorgängeErstellenGesamt(seite,
					zuordnung.Konto,
					Personkonto, aktBuchung, null, null, null, zuordnung.Betrag, buchungstext,
					zuordnung.QStGewinn, zuordnung.QStMwSt, zuordnung.QStGwSt, zuordnung.OrtID);
			}
		}

		/// <summary>
		/// Posts a batch and returns the documents that succeeded; a failing document adds its
		/// number and message to Fehler and the loop continues.
		/// </summary>
		public List<IBeleg> VerbuchenBelegListe(List<IBeleg> BelegListe)
		{
			var finishedBelegList = new List<IBeleg>();

			if (BelegListe != null && BelegListe.Count > 0)
			{
				// The Kostenstelle database cache flag is forced on for the batch and restored in
				// finally.
				var temp = FiBuModul.Kostenstelle.Kostenstelle.CacheDataFromDB_Kostenstelle;
				FiBuModul.Kostenstelle.Kostenstelle.CacheDataFromDB_Kostenstelle = true;
				// One lock token is shared by all documents of the batch.
				var token = new Token();

				try
				{
					foreach (var beleg in BelegListe)
					{
						try
						{
							beleg.SetRowLockerToken(token);
							VerbuchenEinzelbeleg(beleg, token);
							finishedBelegList.Add(beleg);
						}
						catch (Exception e)
						{
							if (wawiwin != null)
							{
								wawiwin.Hide();
							}

							// The heading is written only once, before the first error block.
							if (Fehler == "")
							{
								Fehler = Sprachtools.Translate("Fehler beim Buchen :\r\n ");
							}

							Fehler = Fehler + Sprachtools.Translate("Beleg Nr. ") + beleg.BelegNummer + "\n" + e.Message + "\r\n";
						}
					}
				}
				finally
				{
					FiBuModul.Kostenstelle.Kostenstelle.CacheDataFromDB_Kostenstelle = temp;
				}
			}

			return finishedBelegList;
		}

		/// <summary>
		/// Posts one document inside a transaction. Order matters: checks, grouping and withholding
		/// totals, collective account, discount key, header, detail entries, save, withholding
		/// entries, follow-up booking. Any exception rolls back, and the edit mode of partner and
		/// document is left in every case. After the transaction, a zero-value document offers to
		/// clear its open item.
		/// </summary>
		public void VerbuchenEinzelbeleg(IBeleg AktBeleg, Token Token)
		{
			using (var trans = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
			{
				try
				{
					aktBeleg = AktBeleg;

					try
					{
						// Edit mode with the shared token; a failure is traced and rethrown
						// unchanged.
						aktBeleg.QueryEditmode(true, Token);
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex.Message, "TODO");
						throw;
					}

					// Only finished, not yet posted, non-proforma documents pass; each refusal
					// throws and so rolls back.
					if (!aktBeleg.Abgeschlossen)
					{
						throw new ApplicationException(Sprachtools.Translate("Der Beleg {0} ist nicht abgeschlossen",
							aktBeleg.BelegTyp.TypName() + " " + aktBeleg.BelegNummer));
					}

					if (aktBeleg.Verbucht)
					{
						throw new ApplicationException(Sprachtools.Translate("Der Beleg {0} ist bereits gebucht",
							aktBeleg.BelegTyp.TypName() + " " + aktBeleg.BelegNummer));
					}

					if ((int)aktBeleg.BelegTyp == 1610612744 || (int)aktBeleg.BelegTyp == 536870920)
					{
						throw new ApplicationException(Sprachtools.Translate("Die Proformarechnung {0} kann nicht gebucht werden",
							aktBeleg.BelegTyp.TypName() + " " + aktBeleg.BelegNummer));
					}

					//Abfrage der Konsistenzwarnung in Bezug auf Werte, Net-, BruttoGesamt, MwSt und den Positionswerten
					if (!string.IsNullOrEmpty(aktBeleg.WarningMessage))
					{
						// Any consistency warning shows the dialog and then always aborts the
						// document.
						using (var konsWaD = new KonsistenzwarnungDlg(aktBeleg))
						{
							konsWaD.ShowDialog(ZephirBaseForm4.MainWindow);
						}

						throw new ApplicationException(
							Sprachtools.Translate("Die Rechnung muss unabgeschlossen neu geöffnet werden."));
					}

					// A fresh map per document; ArtikelzuBuchungListe clears and reloads it
					// through the ref parameter.
					quellensteuerkontozuordnung = new Dictionary<string, Quellsteuerzuordnung>();

					// Withholding-tax totals are accumulated through ref parameters into instance
					// fields. The fields are reset here before each document and again at the end
					// of a successful posting.
					qStgesamtbetrag = decimal.Zero;
					qStGewinnBetrag = decimal.Zero;
					qStMwStBetrag = decimal.Zero;
					qStGwStBetrag = decimal.Zero;
					splittungnachOrt = false;
					// Builds the groups and the withholding totals that every later step reads.
					BuchungListe = ArtikelzuBuchungListe(aktBeleg, ref quellensteuerkontozuordnung, ref qStgesamtbetrag, ref qStGewinnBetrag, ref qStMwStBetrag, 
						ref qStGwStBetrag, ref splittungnachOrt);

					// The collective account is kept only if every position has the same one; the
					// first mismatch stops the scan.
					sammelkonto = null;

					var isundefinedsammelkonto = false;

					foreach (var position in aktBeleg.ArtikelPositionen)
					{
						if (sammelkonto == null)
						{
							sammelkonto = position.Sammelkonto;
						}
						else
						{
							if (sammelkonto.ID != position.Sammelkonto.ID)
							{
								isundefinedsammelkonto = true;
								break;
							}
						}
					}

					// On a mismatch the user must pick a collective account; cancelling or picking
					// none throws.
					if (isundefinedsammelkonto)
					{
						sammelkonto = null;

						if (wawiwin != null)
						{
							wawiwin.Hide();
						}

						MessageBox.Show(ZephirBaseForm4.MainWindow,
							Sprachtools.Translate(
								"In den Belegpositionen sind unterschiedliche Sammelkonten eingestellt. Bitte wählen Sie ein neues Sammelkonto aus."),
							Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

						if (wawiwin != null)
						{
							wawiwin.Show();
						}

						using (var sachKontoDialog = new SachKontoFormular(user, true, ""))
						{
							sachKontoDialog.Kontofunktion = KontoFunktion.Sammelkonto;

							if (sachKontoDialog.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
							{
								if (sachKontoDialog.AusgewähltesSachKonto != null)
								{
									sammelkonto = sachKontoDialog.AusgewähltesSachKonto;
								}
							}
						}

						if (sammelkonto == null)
						{
							throw new ApplicationException(Sprachtools.Translate("Es wurde kein Sammelkonto ausgewählt."));
						}
					}

					// Same check for the discount tax key: positions must agree on rate and
					// SkontoKonto ID.
					skontosteuerschlüssel = null;
					var issundefinedskontosteuerschlüssel = false;

					foreach (var position in aktBeleg.ArtikelPositionen)
					{
						if (skontosteuerschlüssel == null)
						{
							skontosteuerschlüssel = position.Steuerschlüssel;
						}
						else
						{
							if (skontosteuerschlüssel.Steuersatz != position.Steuerschlüssel.Steuersatz ||
								skontosteuerschlüssel.SkontoKonto.ID != position.Steuerschlüssel.SkontoKonto.ID)
							{
								issundefinedskontosteuerschlüssel = true;
								break;
							}
						}
					}

					if (issundefinedskontosteuerschlüssel)
					{
						skontosteuerschlüssel = null;

						if (wawiwin != null)
						{
							wawiwin.Hide();
						}

						MessageBox.Show(ZephirBaseForm4.MainWindow,
							Sprachtools.Translate("In den Belegpositionen sind unterschiedliche Skontokonten oder Skontosteuersätze eingestellt. Bitte wählen Sie einen Standardskontosteuerschlüssel für die Buchung."),
							Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

						// The dialog offers Mehrwertsteuer keys for sales documents and Vorsteuer
						// keys otherwise.
						using (var stschlselect = new SteuerschlüsselDialog(user, true, ""))
						{
							stschlselect.Schlüsselart = BelegTypen.IsVerkaufbeleg(aktBeleg.BelegTyp) ? SchlüsselArt.Mehrwertsteuer : SchlüsselArt.Vorsteuer;

							if (stschlselect.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
							{
								if (stschlselect.Steuerschlüssel != null)
								{
									// The chosen key counts only if it is one of the document's
									// own keys; otherwise the document is refused.
									foreach(Steuerschlüssel item in aktBeleg.Steuerschlüssel)
									{
										if (item != null && item.ID == stschlselect.Steuerschlüssel.ID)
										{
											skontosteuerschlüssel = stschlselect.Steuerschlüssel;
											break;
										}
									}

									if (skontosteuerschlüssel == null)
									{
										throw new ApplicationException(
											Sprachtools.Translate(
												"Der ausgewählte Skontosteuerschlüssel passt nicht zu den Steuerschlüsseln in dem Beleg {0} {1}.",
												aktBeleg.BelegTyp.TypName(), aktBeleg.BelegNummer));
									}

									// A chosen key without Folgebuchung is refused when any
									// position's key has it.
									if (skontosteuerschlüssel != null && skontosteuerschlüssel.Folgebuchung == false)
									{
										foreach(var position in aktBeleg.ArtikelPositionen)
										{
											if (position.Steuerschlüssel != null && position.Steuerschlüssel.Folgebuchung)
											{
												throw new ApplicationException(
													Sprachtools.Translate(
														"Der ausgewählte Skontosteuerschlüssel passt nicht zu den Steuerschlüsseln in dem Beleg {0} {1}. Es muss ein Steuerschlüssel mit Folgebuchung ausgewählt werden.",
														aktBeleg.BelegTyp.TypName(), aktBeleg.BelegNummer));
											}
										}
									}
								}
							}
						}

						if (skontosteuerschlüssel == null)
						{
							throw new ApplicationException(
								Sprachtools.Translate(
									"Es wurde kein Skontosteuerschlüssel ausgewählt."));
						}

						if (wawiwin != null)
						{
							wawiwin.Show();
						}
					}

					BuchungsKopfVerbuchen();

					// Per-position posting when configured or when GwSt withholding forces
					// splitting by place; grouped posting otherwise.
					if (aktParameter.BelegeEinzelnVerbuchen || splittungnachOrt)
					{
						BuchenEinzeln();
						aktBeleg.Verbucht = true;
						aktBeleg.Geschäftspartner.LeaveEditmode();
					}
					else
					{
						BuchenZusammengefasst();
						aktBeleg.Verbucht = true;
					}

					// The document is saved as posted before the withholding entries and the
					// follow-up booking are added in the same transaction.
					aktBeleg.Save();
					QuellensteuerBuchen();
					// The follow-up booking is built only from the key totals and account flags,
					// after the main entries exist.
					Folgebuchung(BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp));

					// These are also cleared on success, so that the next document in a batch
					// starts from zero withholding totals.
					qStgesamtbetrag = decimal.Zero;
					qStGewinnBetrag= decimal.Zero;
					qStMwStBetrag = decimal.Zero;
					qStGwStBetrag = decimal.Zero;
					quellensteuerkontozuordnung.Clear();
					splittungnachOrt = false;
				}
				catch (ApplicationException e1)
				{
					// Rolls back first, then wraps the ApplicationException into a new one whose
					// message starts with a line break; other exceptions are traced and rethrown.
					trans.Rollback();
					throw new ApplicationException(
						Sprachtools.Translate(
							"\n{0}",
							e1.Message));
				}
				catch (Exception e)
				{
					Trace.WriteLine(e.Message);
					trans.Rollback();
					throw e;
				}
				finally
				{
					// Runs on success and failure alike, so partner and document never stay in
					// edit mode.
					aktBeleg.Geschäftspartner.LeaveEditmode();
					aktBeleg.LeaveEditmode();
				}
			}

			try
			{
				if (wawiwin != null)
				{
					wawiwin.Hide();
				}

				// A zero total offers to clear the open item at once against a money account the
				// user picks; declining or cancelling leaves it open.
				if (aktBeleg.Gesamtwert == decimal.Zero)
				{
					if (MessageBox.Show(ZephirBaseForm4.MainWindow,
							Sprachtools.Translate(
								"Es liegt eine 0 {0} Rechnung vor.\nMöchten Sie jetzt den Offenen Posten automatisch buchen?",
								(user.Mandant.Währung.WKZ != ""
									? user.Mandant.Währung.WKZ
									: user.Mandant.Währung.Kurzbez)),
							Sprachtools.Translate("Folgebuchung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// Abfrage nach Bankkonto
						MessageBox.Show(ZephirBaseForm4.MainWindow,
							Sprachtools.Translate("Bitte wählen Sie ein Geldkonto aus."),
							Sprachtools.Translate("Sachkontoauswahl"));

						using (var sachKontoDialog = new SachKontoFormular(user, true, ""))
						{
							sachKontoDialog.Kontofunktion = KontoFunktion.Geldkonto;

							if (sachKontoDialog.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
							{
								if (sachKontoDialog.AusgewähltesSachKonto != null)
								{
									FolgebuchungOP(sachKontoDialog.AusgewähltesSachKonto);
								}
							}
						}
					}
				}

				if (wawiwin != null)
				{
					wawiwin.Show();
				}
			}
			catch (Exception e)
			{
				if (wawiwin != null)
				{
					wawiwin.Hide();
				}

				Trace.WriteLine(e.Message);
				throw e;
			}
		}

		#endregion

		#region Static & Liste

		/// <summary>
		/// Builds the type list from the enum values at run time, with the proforma value taken
		/// through BelegTypen.Map, and returns the single column of matching BelegIDs.
		/// </summary>
		public static IList AlleBelege()
		{
			// Suchbedingung: alle abgeschlossenen, noch nicht verbuchten Rechnungen, Gutschriften und Proformarechnungen
			return
				User.Current.Datenbankverbindung.getSingleColumn("SELECT BelegID FROM EinkaufBeleg WHERE bVerbucht=0 AND bGebucht=1 AND (BelegTyp=" + (int)BelegTyp.Rechnung + " OR BelegTyp=" + (int)BelegTyp.Eingangsrechnung + " OR BelegTyp=" + (int)BelegTyp.Gutschrift + " OR BelegTyp=" + (int)BelegTyp.Eingangsgutschrift + " OR BelegTyp=" + (int)BelegTypen.Map(BelegTyp.Proforma) + " OR BelegTyp=" + (int)BelegTyp.EingangsProFormaRechnung + ")");
		}

		/// <summary>
		/// Groups the counted positions (neither freight nor shipping, non-zero GesamtPreis) into
		/// Zuordnung entries and adds their withholding amounts to the ref totals. Totals are
		/// added, not reset, so callers zero them first.
		/// </summary>
		public static List<Zuordnung> ArtikelzuBuchungListe(IBeleg Beleg, ref Dictionary<string, Quellsteuerzuordnung> Quellensteuerkontozuordnung, 
			ref Decimal QStgesamtbetrag, ref Decimal QStGewinnBetrag, ref Decimal QStMwStBetrag, ref Decimal QStGwStBetrag, ref Boolean SplittungnachOrt)
		{
			var istgleich = false;
			Zuordnung listeintrag = null;
			var buchungsliste = new List<Zuordnung>();

			// With a map given, it is cleared and replaced by a freshly loaded one; with null,
			// withholding amounts are not summed at all.
			if (Quellensteuerkontozuordnung != null)
			{
				Quellensteuerkontozuordnung.Clear();
				Quellensteuerkontozuordnung = PositionsToolkit.QuellensteuerzuordnungLaden(Beleg, false);
			}

			//alle zu einem Konto gehörenden Zeilendaten überprüfen
			foreach (var Artikel in Beleg.ArtikelPositionen)
			{
				if (Artikel.PositionsTyp != PositionsTyp.Versandkosten
					&& Artikel.PositionsTyp != PositionsTyp.Frachtkosten
					&& Artikel.GesamtPreis != 0
					)
				{
					if (Quellensteuerkontozuordnung != null)
					{
						if (Artikel.QStSchlüsselGewinn != null)
						{
							QStGewinnBetrag += Artikel.QStGewinnBetrag;
							QStgesamtbetrag += Artikel.QStGewinnBetrag;
						}

						if (Artikel.QStSchlüsselMwSt != null)
						{
							QStMwStBetrag += Artikel.QStMwStBetrag;
							QStgesamtbetrag += Artikel.QStMwStBetrag;
						}

						// A GwSt key marks the document for splitting by place.
						if (Artikel.QStSchlüsselGwSt != null)
						{
							SplittungnachOrt = true;
							QStGwStBetrag += Artikel.QStGwStBetrag;
							QStgesamtbetrag += Artikel.QStGwStBetrag;
						}
					}

					var i = 0;

					//laufenden Eintrag
					if (buchungsliste.Count == 0)
					{
						listeintrag = new Zuordnung(Artikel);
						buchungsliste.Add(listeintrag);
					}
					else
					{
						//Schleife zur Überpfrüfung ob Konto schon im Array ist
						while (i <= buchungsliste.Count)
						{
							foreach (var konto in buchungsliste)
							{
								// A position joins an entry when the accounts match, either its
								// own FiBuKonto equals the entry's or, lacking one, its key's cost
								// or revenue account does, and key, cost centre and cost unit
								// match too. E.g. two positions on the same account and key but
								// different cost centres give two entries.
								if ((Artikel.FiBuKonto == null && (DatensatzToolkit.Vergleich(konto.FiBuKonto, Artikel.Steuerschlüssel.Kostenkonto) ||
																   DatensatzToolkit.Vergleich(konto.FiBuKonto, Artikel.Steuerschlüssel.Erlöskonto))) ||
									DatensatzToolkit.Vergleich(konto.FiBuKonto, Artikel.FiBuKonto))
								{
									if (DatensatzToolkit.Vergleich(konto.Steuerschlüssel, Artikel.Steuerschlüssel)
										&& DatensatzToolkit.Vergleich(konto.Kostenstelle, Artikel.Kostenstelle)
										&& DatensatzToolkit.Vergleich(konto.Kostenträger, Artikel.Kostenträger))
									{
										istgleich = true;
										listeintrag = konto;
										break;
									}
								}

								istgleich = false;
								i++;
							}

							if (istgleich)
							{
								i = buchungsliste.Count;
								break;
							}
						}

						//Belegposition dem JournalArray hinzufügen
						if (istgleich)
						{
							// A joined position is recorded and its values added through Add_THIS;
							// a new entry starts from the position itself.
							listeintrag.ArtikelListe.Add(Artikel);
							listeintrag.Add_THIS(Artikel);
						}
						else
						{
							listeintrag = new Zuordnung(Artikel);
							buchungsliste.Add(listeintrag);
						}
					}
				}
			}

			//Ergebisse steuerung
			for (var j = 0; j < buchungsliste.Count; j++)
			{
				// Totals are computed only after every position has been assigned.
				buchungsliste[j].GesamtwerteBerechnen();
			}

			return buchungsliste;
		}
		#endregion
	}
}
