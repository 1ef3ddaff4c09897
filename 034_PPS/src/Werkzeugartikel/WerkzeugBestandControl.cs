/*
 * A WinForms user control that shows which article is linked to a tool and the stock data of that
 * article, and lets the user link, unlink, create or open the article. A host passes a tool to
 * LadenDaten, which stores the tool and its base article and then fills the article picker and the
 * stock control through MaskeLaden. Picker changes go through ucArtikel_AuswahlGeändert, and the
 * new-article button goes through DatensatzAnlegen and NeuenArtikelAnlegen. Most of these actions
 * end by calling LadenDaten again, so the view shows the link as stored. The isLoading flag keeps
 * the picker's change handler from acting while MaskeLaden fills the picker itself.
 */
using WindowsControlLibrary;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using PPS.Ressourcen.Werkzeug;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using IPPSControl = WaWi.Artikel.Artikelstamm.IPPSControl;
using Globalization = WindowsControlLibrary.Globalization.Sprachtools;

namespace PPS.Werkzeugartikel
{
	public class WerkzeugBestandControl : ZephirUserControl, IPPSControl, IContentchangeableControl, IProtectableControl
	{
		#region Fields

		/// <summary>
		/// True only while MaskeLaden assigns the picker, so ucArtikel_AuswahlGeändert ignores any
		/// selection event raised by that assignment.
		/// </summary>
		bool isLoading;
		/// <summary>
		/// The base article currently shown. Whether it is null alone decides whether the open
		/// button is locked, both in MaskeLaden and in Protected.
		/// </summary>
		BasisArtikel basisartikel;
		/// <summary>
		/// The tool currently loaded. It is null before LadenDaten and after MaskeLeeren, and
		/// NeuenArtikelAnlegen and buNeuerArtikel_Click return early while it is null.
		/// </summary>
		PPS.Ressourcen.Werkzeug.Werkzeug aktWerkzeug;
		/// <summary>
		/// Set only through the write-only ArtikelFormular property and read only by FocusForm.
		/// </summary>
		private ArtikelFormular artikelFormular;
		WerkzeugeFormular werkzeugForm;
		ArtikelTyp artikelTyp;
		/// <summary>
		/// Backing value for Protected.
		/// </summary>
		private bool isProtected;
		private System.ComponentModel.IContainer components;

		#endregion Fields

		/// <summary>
		/// Raised by Öffnen before an article form is created; a handler that sets Cancel stops the
		/// form from opening.
		/// </summary>
		public event CancelEventHandler DatensatzÖffnen;
		/// <summary>
		/// Raised when an article form opened by Öffnen has closed, so the host can refresh its
		/// view.
		/// </summary>
		public event EventHandler FormGeschlossen;
		public event EventHandler LangbeschreibungGeändert;
		public WerkzeugBestandControl()
		{
			// Designerunterstützung
			InitializeComponent();
		}

		/// <summary>
		/// Prepares the stock control and locks its packaging settings. It starts the control
		/// protected, which also locks the new-article button and the picker.
		/// </summary>
		public void Init()
		{
			ucLagerverwaltung.Init();
			ucLagerverwaltung.GebindeSperre(true);
			Protected = true;
		}

		/// <summary>
		/// The setter only stores the value and does not redraw anything; LadenDaten and MaskeLaden
		/// update the display.
		/// </summary>
		public BasisArtikel BasisArtikel
		{
			get { return basisartikel; }
			set
			{
				basisartikel = value;
			}
		}


		/// <summary>
		/// Accepts only a Werkzeug. Any other object, and also null because the is-test fails for
		/// null, throws InvalidCastException before any state changes.
		/// </summary>
		public void LadenDaten(object objekt)
		{
			if (!(objekt is PPS.Ressourcen.Werkzeug.Werkzeug))
			{
				throw new InvalidCastException(Globalization.Translate("Fehlerhaftes Objekt für Aufruf in Steuerelement Werkzeugbestand übergeben."));
			}
			PPS.Ressourcen.Werkzeug.Werkzeug werkzeug = objekt as PPS.Ressourcen.Werkzeug.Werkzeug;
			BasisArtikel = werkzeug.BasisArtikel;
			aktWerkzeug = werkzeug;
			MaskeLaden();
		}

		private void MaskeLaden()
		{
			// The mask is emptied when there is no base article, or when its default variant has
			// no valid, nonzero tool ID. This early return leaves isLoading unchanged.
			if (BasisArtikel == null || !BasisArtikel.DefaultVariante.WerkzeugID.IsValidID() || BasisArtikel.DefaultVariante.WerkzeugID == 0)
			{
				ZephirDialogHelper.LeereMaskeLaden(this);
				return;
			}

			// Set before the picker is assigned, so that a selection event raised by the
			// assignment is not handled as a user choice of a new article.
			isLoading = true;
			ucArtikel.Artikel = BasisArtikel.DefaultVariante;
			ucLagerverwaltung.MaskenLaden(BasisArtikel.DefaultVariante);

			// The guard above has already returned when the base article was null, so this line
			// always unlocks the open button here.
			buArtikelÖffnen.Protected = (basisartikel == null);

			isLoading = false;
		}

		/// <summary>
		/// Forgets the tool and the article but does not clear the controls on screen.
		/// </summary>
		public void MaskeLeeren()
		{
			aktWerkzeug = null;
			basisartikel = null;
		}

		/// <summary>
		/// Makes the same type check as LadenDaten, but it does not remember the tool or redraw the
		/// mask. It stores the base article and opens the article form at once.
		/// </summary>
		public void LadenMitTaste(object objekt)
		{
			if (!(objekt is PPS.Ressourcen.Werkzeug.Werkzeug))
			{
				throw new InvalidCastException(Globalization.Translate("Fehlerhaftes Objekt für Aufruf in Steuerelement Werkzeugbestand übergeben."));
			}
			PPS.Ressourcen.Werkzeug.Werkzeug werkzeug = objekt as PPS.Ressourcen.Werkzeug.Werkzeug;
			BasisArtikel = werkzeug.BasisArtikel;
			Öffnen();
		}

		/// <summary>
		/// Creates or links an article for the tool, depending on whether the tool's number is
		/// already used as an article number. It returns true only when a new article was created,
		/// and false when the user declined or an existing article was linked. Any exception rolls
		/// back the database transaction and is thrown again as an ApplicationException that starts
		/// with the original message.
		/// </summary>
		public bool DatensatzAnlegen(object objekt)
		{
			try
			{
				string meldung = "";
				string überschrift = "";

				if (!(objekt is PPS.Ressourcen.Werkzeug.Werkzeug))
				{
					throw new InvalidCastException(Globalization.Translate("Fehlerhaftes Objekt für Aufruf in Steuerelement Werkzeugbestand übergeben."));
				}
				PPS.Ressourcen.Werkzeug.Werkzeug werkzeug = objekt as PPS.Ressourcen.Werkzeug.Werkzeug;

				if (werkzeug == null)
				{
					return false;
				}

				// A result of 0 means no article uses the tool number, so the code drops to the
				// last branch, which creates an article that takes over that number.
				int artikelId = PPS.Ressourcen.Werkzeug.Werkzeug.ArtikelSchonVorhandenID(werkzeug.Nummer);

				if (artikelId != 0) //Nummer wird als Artikelnummer schon benutzt
				{
					string werkzeugnummer = null;
					string werkzeugbezeichnung = null;
					// The article with this number already belongs to another tool, so it cannot
					// be linked. After showing who owns it, the user may ask for an article with a
					// sequential number instead.
					if (werkzeug.ArtikelSchonZugeordnet(artikelId, ref werkzeugnummer, ref werkzeugbezeichnung))
					{
						Artikel artikel =
							new Artikel(
								BasisArtikel.GetBasisArtikelByVariantenID(artikelId),
								artikelId);
						ArtikelSchonZugewiesenMeldung(artikel, werkzeugnummer, werkzeugbezeichnung);
						meldung = Globalization.Translate("Möchten Sie stattdessen einen neuen Artikel mit fortlaufender Nummer anlegen lassen?");
						überschrift = Globalization.Translate("Artikel mit neuer Nummer generieren?");

						if (MessageBox.Show(
							this,
							meldung,
							überschrift,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							NeuenArtikelAnlegen(false); //fortlaufende Nummer anlegen
							return true;
						}
						return false;
					}

					// Reached when the matching article is not this tool's current article. Only a
					// tool article can be linked. When the user declines the link, or the article
					// has another type, a sequentially numbered article is offered instead.
					if (aktWerkzeug.BasisArtikel == null || artikelId != aktWerkzeug.BasisArtikel.DefaultVariante.ID)
					{
						// Fragen ob der Artikel diesem zugeordnet werden soll
						Artikel artikel =
							new Artikel(
								BasisArtikel.GetBasisArtikelByVariantenID(artikelId),
								artikelId);

						if (artikel.BasisArtikel.ArtikelTyp == ArtikelTyp.Werkzeugartikel)
						{
							meldung = Globalization.Translate("Es existiert ein Artikel mit der Nummer {0}", werkzeug.Nummer);
							meldung += "\r\n";
							meldung += Globalization.Translate("Artikelnummer: {0}", artikel.Nummer);
							meldung += "\r\n";
							meldung += Globalization.Translate("Artikelbezeichnung: {0}", artikel.Bezeichnung);
							meldung += "\r\n\r\n";
							meldung += "Soll der Artikel diesem Werkzeug zugeordnet werden?";

							überschrift = Globalization.Translate("Vorhandenen Artikel zuordnen?");

							if (MessageBox.Show(
								this,
								meldung,
								überschrift,
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2) == DialogResult.Yes)
							{
								// The old link is removed before the found article gets this
								// tool's ID, so the tool does not stay linked to its previous
								// article. The method returns false even though a link was saved.
								aktWerkzeug.LöseArtikelZuordnung();
								artikel.WerkzeugID = werkzeug.ID;
								artikel.SaveWerkzeugID(werkzeug.ID);
								return false; // Message muss verarbeitet werden
							}
						}
						else
						{
							meldung = Globalization.Translate("Es existiert ein Artikel mit der Nummer {0}", werkzeug.Nummer);
							meldung += "\r\n";
							meldung += Globalization.Translate("Artikelnummer: {0}", artikel.Nummer);
							meldung += "\r\n";
							meldung += Globalization.Translate("Artikelbezeichnung: {0}", artikel.Bezeichnung);
							meldung += "\r\n\r\n";
							meldung += Globalization.Translate("Der Artikel kann nicht zugeordnet werden, da es sich um einen {0} handelt.", artikel.BasisArtikel.ArtikelTyp.Bezeichnung);

							überschrift = Globalization.Translate("Artikel kann nicht zugeordnet werden");

							MessageBox.Show(
								this,
								meldung,
								überschrift,
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);

						}
						meldung = Globalization.Translate("Möchten Sie stattdessen einen Artikel mit fortlaufender Nummer anlegen lassen?");
						überschrift = Globalization.Translate("Artikel mit neuer Nummer generieren");

						if (MessageBox.Show(
							this,
							meldung,
							überschrift,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							NeuenArtikelAnlegen(false); //fortlaufende Nummer anlegen
							return true;
						}
						return false;
					}

					// Artikel gehört diesem Werkzeug bereits
					NeuenArtikelAnlegen(false); //fortlaufende Nummer anlegen
					return true;
				}

				// Artikelnummer neu zu erstellen
				NeuenArtikelAnlegen(true);
				return true;
			}
			catch (Exception exc)
			{
				// Undoes the transaction that NeuenArtikelAnlegen may have begun and not
				// committed, for example when ArtikelErstellen throws.
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(
					Globalization.Translate("{0}\r\nDa diesem Werkzeugartikel kein Werkzeug zugeordnet ist wurde versucht automatisch ein Werkzeug zu erstellen.\n" +
					"Jedoch wird die vergebene Artikelnummer schon als Werkzeugnummer benutzt!\n" +
					"Wählen sie eine andere Artikelnummer.", exc.Message));
			}
		}

		/// <summary>
		/// Per its call sites, true takes the tool number as the article number and false asks for
		/// a sequential number. Creation and the end of edit mode run in one transaction. An
		/// exception before Commit leaves that transaction for the catch block in DatensatzAnlegen
		/// to roll back.
		/// </summary>
		private void NeuenArtikelAnlegen(bool nummerübernehmen)
		{
			if (aktWerkzeug == null)
			{
				return;
			}
			User.Current.Datenbankverbindung.BeginTransaction();

			BasisArtikel aktArtikel = aktWerkzeug.ArtikelErstellen(nummerübernehmen);
			// Reads the base article back from the tool after creation, so the control follows the
			// tool's own link.
			BasisArtikel = aktWerkzeug.BasisArtikel;
			aktArtikel.LeaveEditmode();

			User.Current.Datenbankverbindung.Commit();
		}

		/// <summary>
		/// Lets DatensatzÖffnen handlers cancel first. It then opens the current base article as a
		/// tool article in a new form, which is added as an MDI child of this control's form. Only
		/// an ApplicationException is caught; it is reported, and the article leaves edit mode so
		/// it does not stay locked.
		/// </summary>
		public void Öffnen()
		{
			try
			{
				if (DatensatzÖffnen != null)
				{
					CancelEventArgs e = new CancelEventArgs();
					DatensatzÖffnen(this, e);
					if (e.Cancel)
						return;
				}

				if (BasisArtikel != null)
				{
					Form artikelForm = new ArtikelFormular(false, BasisArtikel.DefaultVariante.Artikelnummer, null, true, true, BasisArtikel.ID, ArtikelTyp.Werkzeugartikel);
					artikelForm.Closed += artikelForm_Closed;
					MdiHelper.AddChild(artikelForm, FindForm());
				}
				else
				{
					ZephirEvents.Notification(Globalization.Translate("Für diesen Artikel ist noch kein Werkzeug hinterlegt worden"));
				}
			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc);
				if (BasisArtikel != null)
				{
					BasisArtikel.LeaveEditmode();
				}
			}
		}

		/// <summary>
		/// Brings the form set through ArtikelFormular to the front; it does nothing when no form
		/// was set.
		/// </summary>
		public void FocusForm()
		{
			if (artikelFormular != null)
			{
				artikelFormular.Select();
				artikelFormular.Focus();
			}
		}

		/// <summary>
		/// Only informs the user which tool already owns the article. The caller decides what
		/// happens next.
		/// </summary>
		public void ArtikelSchonZugewiesenMeldung(Artikel artikel, string werkzeugnummer, string werkzeugbezeichnung)
		{
			string meldung = Globalization.Translate("Ein Artikel mit der Nummer {0} ist bereits einem anderen Werkzeug zugeordnet:", artikel.Nummer);
			meldung += "\r\n\r\n";
			meldung += Globalization.Translate("Werkzeugnummer: {0}", werkzeugnummer);
			meldung += "\r\n";
			meldung += Globalization.Translate("Werkzeugbezeichnung: {0}", werkzeugbezeichnung);

			string überschrift = Globalization.Translate("Artikel bereits anderen Werkzeug zugewiesen");

			MessageBox.Show(
				this,
				meldung,
				überschrift,
				MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk);
		}
		#region IProtectableControl Member

		/// <summary>
		/// The new-article button and the picker follow the value. The open button depends only on
		/// whether a base article is loaded, so it stays usable even while the control is
		/// protected.
		/// </summary>
		public bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				buArtikelÖffnen.Protected = (basisartikel == null);
				buNeuerArtikel.Protected = value;
				ucArtikel.Protected = value;
			}
		}

		#endregion

		#region IContentchangeableControl Member

		public event EventHandler ContentChanged;

		/// <summary>
		/// Änderung wurde vorgenommen.
		/// </summary>
		private void OnContentChanged(object sender, EventArgs e)
		{
			
		}

		#endregion

		#region Events


		private void buArtikelÖffnen_Click(object sender, EventArgs e)
		{
			if (basisartikel != null)
			{
				Öffnen();
			}
		}
		#endregion

		/// <summary>
		/// Handles the user choosing or clearing an article in the picker. An article that is not a
		/// tool article is refused. Choosing a different article asks before replacing an existing
		/// link and is refused when another tool already owns that article. Clearing the picker
		/// asks whether to remove the link. Every path ends in LadenDaten, so after a refusal the
		/// picker shows the stored link again.
		/// </summary>
		private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
		{
			if (isLoading)
			{
				return;
			}
			try
			{
				string meldung = null;
				string überschrift = null;
				Artikel artikel = ucArtikel.Artikel;
				if (artikel != null)
				{
					if (artikel.BasisArtikel.ArtikelTyp != ArtikelTyp.Werkzeugartikel)
					{
						meldung = Globalization.Translate("Der Artikel kann nicht zugeordnet werden, da es sich um einen {0} handelt.", artikel.BasisArtikel.ArtikelTyp.Bezeichnung);

						überschrift = Globalization.Translate("Artikel kann nicht zugeordnet werden");

						MessageBox.Show(
							this,
							meldung,
							überschrift,
							MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
						LadenDaten(aktWerkzeug);
						return;
					}
					// An article that already carries this tool's ID needs no save and goes
					// straight to the reload.
					if (artikel.WerkzeugID != aktWerkzeug.ID)
					{
						if (aktWerkzeug.BasisArtikel != null)
						{
							meldung = Globalization.Translate("Dieses Werkzeug hat bereits einen Artikel zugeordnet.");
							meldung += "\r\n";
							meldung += Globalization.Translate("Soll die Zuordnung auf den ausgewählten Artikel geändert werden?");

							überschrift = Globalization.Translate("Zuordnung zu Artikel bereits vorhanden");

							if (MessageBox.Show(
								this,
								meldung,
								überschrift,
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2) != DialogResult.Yes)
							{
								LadenDaten(aktWerkzeug);
								return;
							}
						}

						string werkzeugnummer = null;
						string werkzeugbezeichnung = null;
						if (aktWerkzeug.ArtikelSchonZugeordnet(artikel.ID, ref werkzeugnummer, ref werkzeugbezeichnung))
						{
							ArtikelSchonZugewiesenMeldung(artikel, werkzeugnummer, werkzeugbezeichnung);
							LadenDaten(aktWerkzeug);
							return;
						}

						// Same order as in DatensatzAnlegen: unlink the old article, then give the
						// chosen one this tool's ID and save it.
						aktWerkzeug.LöseArtikelZuordnung();
						artikel.WerkzeugID = aktWerkzeug.ID;
						artikel.SaveWerkzeugID(aktWerkzeug.ID);
					}

				}
				else
				{
					// Asks only when a link exists. Answering No keeps the link, and the reload
					// puts the article back into the picker.
					if (aktWerkzeug.BasisArtikel  != null)
					{
						meldung = Globalization.Translate("Es wurde kein Artikel ausgewählt. Soll die bestehende Zuordnung gelöst werden?");
						überschrift = Globalization.Translate("Zuordnung lösen");
						if (MessageBox.Show(
							this,
							meldung,
							überschrift,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							aktWerkzeug.LöseArtikelZuordnung();

						}
					}
				}
				LadenDaten(aktWerkzeug);


			}
			catch (ApplicationException exc)
			{
				// Only an ApplicationException is reported; in that case the mask is not reloaded.
				// Other exceptions propagate to the caller.
				ZephirEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Passes the close of an article form on to FormGeschlossen listeners, without the
		/// original sender.
		/// </summary>
		void artikelForm_Closed(object sender, EventArgs e)
		{
			if (FormGeschlossen != null)
			{
				FormGeschlossen(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// Redraws the mask from the stored base article without reading the tool again.
		/// </summary>
		private void tcWerkzeugdaten_SelectedIndexChanged(object sender, EventArgs e)
		{
			MaskeLaden();
		}

		/// <summary>
		/// Asks for confirmation when the tool already has an article, then runs DatensatzAnlegen.
		/// An ApplicationException from it, including the wrapped error after a rollback, becomes a
		/// notification. The mask is reloaded in both cases.
		/// </summary>
		private void buNeuerArtikel_Click(object sender, EventArgs e)
		{
			if (aktWerkzeug == null)
			{
				return;
			}
			if (aktWerkzeug.BasisArtikel != null)
			{
				string meldung = Globalization.Translate("Diesem Werkzeug ist bereits ein Artikel zugeordnet.");
				meldung += "\r\n";
				meldung += Globalization.Translate("Möchten Sie dennoch einen neuen Artikel anlegen lassen?");

				string überschrift = Globalization.Translate("Werkzeug bereits zugeordnet");

				if (MessageBox.Show(
					this,
					meldung,
					überschrift,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					return;
				}
			}

			try
			{
				DatensatzAnlegen(aktWerkzeug);
			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc);
			}
			LadenDaten(aktWerkzeug);
		}

		/// <summary>
		/// Write-only. A value that is not an ArtikelFormular is ignored, and the form stored
		/// earlier is kept.
		/// </summary>
		public Form ArtikelFormular
		{
			set
			{
				if (value is ArtikelFormular)
				{
					this.artikelFormular = value as ArtikelFormular;
				}
			}
		}

		/// <summary>
		/// This member and the other IPPSControl members below have no effect in this control. The
		/// text and lead-time methods do nothing, GetDateLastKalk returns an empty string, and
		/// KurztextAutomatischÜbernehmen is always false.
		/// </summary>
		public void UpdateLangtext(BasisArtikel basisartikel, MehrsprachenText mehrsprachenText, bool append)
		{
		}

		public void UpdateKurztext(BasisArtikel basisartikel, MehrsprachenText mehrsprachenText, bool append)
		{
		}

		public string GetDateLastKalk(Artikel artikel)
		{
			return string.Empty;
		}

		public void UpdateKopfdaten(object objekt)
		{
		}

		public bool KurztextAutomatischÜbernehmen
		{
			get { return false; }
		}

		public void DurchlaufzeitErmitteln(BasisArtikel basisartikel)
		{
		}

		public void AgDatenInLangtext()
		{
		}

		/// <summary>
		/// Disposes the designer's component container, which holds the tooltip, and then the base
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designerunterstützung

		/// <summary>
		/// Builds a group box docked at the top that holds the article picker, the new-article
		/// button and the open button. Below it, an anchored group box is filled by the stock
		/// control. The picker and the stock control start protected.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WerkzeugBestandControl));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gbZugeordnetesWerkzeug = new WindowsControlLibrary.FocusableGroupBox();
			this.buNeuerArtikel = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.buArtikelÖffnen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.laZugeordnetesWerkzeug = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbLagerverwaltung = new WindowsControlLibrary.FocusableGroupBox();
			this.ucLagerverwaltung = new WaWi.Artikel.Lagerverwaltung.LagerverwaltungControl();
			this.gbZugeordnetesWerkzeug.SuspendLayout();
			this.gbLagerverwaltung.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbZugeordnetesWerkzeug
			// 
			this.gbZugeordnetesWerkzeug.Controls.Add(this.buNeuerArtikel);
			this.gbZugeordnetesWerkzeug.Controls.Add(this.ucArtikel);
			this.gbZugeordnetesWerkzeug.Controls.Add(this.buArtikelÖffnen);
			this.gbZugeordnetesWerkzeug.Controls.Add(this.laZugeordnetesWerkzeug);
			this.gbZugeordnetesWerkzeug.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbZugeordnetesWerkzeug.Location = new System.Drawing.Point(0, 0);
			this.gbZugeordnetesWerkzeug.Name = "gbZugeordnetesWerkzeug";
			this.gbZugeordnetesWerkzeug.Size = new System.Drawing.Size(608, 47);
			this.gbZugeordnetesWerkzeug.TabIndex = 0;
			this.gbZugeordnetesWerkzeug.TabStop = false;
			// 
			// buNeuerArtikel
			// 
			this.buNeuerArtikel.Image = ((System.Drawing.Image)(resources.GetObject("buNeuerArtikel.Image")));
			this.buNeuerArtikel.Location = new System.Drawing.Point(534, 18);
			this.buNeuerArtikel.Name = "buNeuerArtikel";
			this.buNeuerArtikel.Size = new System.Drawing.Size(27, 23);
			this.buNeuerArtikel.TabIndex = 2;
			this.toolTip.SetToolTip(this.buNeuerArtikel, "Legt automatisch einen neuen Artikel an und ordnet ihn diesem Werkzeug zu");
			this.buNeuerArtikel.UseVisualStyleBackColor = true;
			this.buNeuerArtikel.Click += new System.EventHandler(this.buNeuerArtikel_Click);
			// 
			// ucArtikel
			// 
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.Location = new System.Drawing.Point(128, 18);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Protected = true;
			this.ucArtikel.Size = new System.Drawing.Size(400, 21);
			this.ucArtikel.Suchmodus = false;
			this.ucArtikel.TabIndex = 1;
			this.ucArtikel.TabStop = false;
			this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
			// 
			// buArtikelÖffnen
			// 
			this.buArtikelÖffnen.Image = ((System.Drawing.Image)(resources.GetObject("buArtikelÖffnen.Image")));
			this.buArtikelÖffnen.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.buArtikelÖffnen.Location = new System.Drawing.Point(567, 18);
			this.buArtikelÖffnen.Name = "buArtikelÖffnen";
			this.buArtikelÖffnen.Size = new System.Drawing.Size(27, 23);
			this.buArtikelÖffnen.TabIndex = 3;
			this.toolTip.SetToolTip(this.buArtikelÖffnen, "öffnet den zugehörigen Artikel zum Bearbeiten");
			this.buArtikelÖffnen.Click += new System.EventHandler(this.buArtikelÖffnen_Click);
			// 
			// laZugeordnetesWerkzeug
			// 
			this.laZugeordnetesWerkzeug.Location = new System.Drawing.Point(6, 19);
			this.laZugeordnetesWerkzeug.Name = "laZugeordnetesWerkzeug";
			this.laZugeordnetesWerkzeug.Size = new System.Drawing.Size(116, 20);
			this.laZugeordnetesWerkzeug.TabIndex = 0;
			this.laZugeordnetesWerkzeug.Text = "Zugeordneter Artikel";
			this.laZugeordnetesWerkzeug.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbLagerverwaltung
			// 
			this.gbLagerverwaltung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbLagerverwaltung.Controls.Add(this.ucLagerverwaltung);
			this.gbLagerverwaltung.Location = new System.Drawing.Point(0, 53);
			this.gbLagerverwaltung.Name = "gbLagerverwaltung";
			this.gbLagerverwaltung.Size = new System.Drawing.Size(608, 472);
			this.gbLagerverwaltung.TabIndex = 1;
			this.gbLagerverwaltung.TabStop = false;
			this.gbLagerverwaltung.Text = "Lagerverwaltung";
			// 
			// ucLagerverwaltung
			// 
			this.ucLagerverwaltung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucLagerverwaltung.Location = new System.Drawing.Point(3, 17);
			this.ucLagerverwaltung.Name = "ucLagerverwaltung";
			this.ucLagerverwaltung.Protected = true;
			this.ucLagerverwaltung.ProtectedSperre = true;
			this.ucLagerverwaltung.Size = new System.Drawing.Size(602, 452);
			this.ucLagerverwaltung.TabIndex = 0;
			// 
			// WerkzeugBestandControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.gbLagerverwaltung);
			this.Controls.Add(this.gbZugeordnetesWerkzeug);
			this.Name = "WerkzeugBestandControl";
			this.Size = new System.Drawing.Size(608, 528);
			this.gbZugeordnetesWerkzeug.ResumeLayout(false);
			this.gbLagerverwaltung.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private FocusableGroupBox gbZugeordnetesWerkzeug;
		private ArtikelPicker ucArtikel;
		private ZephirButton buArtikelÖffnen;
		private ZephirLabel laZugeordnetesWerkzeug;
		private FocusableGroupBox gbLagerverwaltung;
		private LagerverwaltungControl ucLagerverwaltung;
		private ZephirButton buNeuerArtikel;
		private ToolTip toolTip;
		#endregion
	}
}
