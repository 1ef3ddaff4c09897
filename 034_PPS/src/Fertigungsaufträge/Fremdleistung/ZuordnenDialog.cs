/*
 * Lets the user pick a purchase order and one of its positions to assign to an external service
 * (Fremdleistung). Choosing an order in belegPicker1 loads it into lvPositionen.
 * PassendeArtikelMarkieren then flags each article position: 0x01 when it matches the planned
 * article, and 0x02 when it already appears in the fremdleistung table. When the dialog closes
 * with OK, OnClosing keeps it open unless exactly one article position is selected that is not yet
 * assigned, whose article match is accepted and whose quantity is within the limit or confirmed.
 * AusgewähltePosition then returns that position.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary.BaseControls;
using System.ComponentModel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Artikelstamm;

namespace PPS.Fertigungsaufträge.Fremdleistung
{
	/// <summary>
	/// Dialog zum Zuordnen einer Bestellposition zu einer Fremdleistung.
	/// </summary>
	public class ZuordnenDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		#region Properties

		/// <summary>
		/// Set only in OnClosing under OK once exactly one row is selected; null before that.
		/// </summary>
		IPosition pos = null;
		/// <summary>
		/// Gibt die vom Benutzer ausgewählte Position wieder.
		/// </summary>
		public IPosition AusgewähltePosition
		{
			get
			{
				return pos;
			}
		}

		/// <summary>
		/// The maximum quantity passed to the constructor; a selected position with a larger Menge
		/// triggers a warning on closing.
		/// </summary>
		decimal menge;
		Artikel artikel;
		string artikelBezeichnung;

		#endregion

		#region Variablen

		DB_Connection dbConn = User.Current.Datenbankverbindung;

		#endregion

		#region Konstruktor + Destruktor

		/// <summary>
		/// InitializeComponent leaves lvPositionen.CurrentBeleg null, so the
		/// PassendeArtikelMarkieren call at the end finds no document and changes nothing at this
		/// point.
		/// </summary>
		public ZuordnenDialog(decimal maxMenge, Artikel artikel, string artikelBezeichnung)
		{
			InitializeComponent();

			this.OkButton.Text = Sprachtools.Translate("Zuordnen");

			this.belegPicker1.BelegTyp = WindowsControlLibrary.Belege.BelegTyp.Bestellung;

			this.menge = maxMenge;
			this.artikel = artikel;
			this.artikelBezeichnung = artikelBezeichnung;

			this.PassendeArtikelMarkieren();
		}

		/// <summary>
		/// Counts order positions joined to fremdleistung by BAPID and returns true only when the
		/// count is 0, meaning no external service uses this position yet.
		/// </summary>
		private static bool IstNochKeineFremdleistung(int id)
		{
			if (Convert.ToInt32(User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM bestellungartikelpositionen bap JOIN fremdleistung f ON  f.BAPID=bap.bestellungartikelpositionenID WHERE bap.bestellungartikelpositionenID=" + id.ToString() + "", null)) == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		#region Control-Eventhandler

		/// <summary>
		/// Guard flag: the handler clears it while running, so any nested AuswahlGeändert event
		/// raised during that time returns at once.
		/// </summary>
		bool belegPicker1_AuswahlGeändert_Aktiv = true;
		private void belegPicker1_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (!this.belegPicker1_AuswahlGeändert_Aktiv)
				return;
			this.belegPicker1_AuswahlGeändert_Aktiv = false;

			if (this.belegPicker1.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Bestellung)
			{
				// Loads the chosen order by ID and gives it to the list before marking. The second
				// SetAktuellerBeleg call hands over the same document again after its flags have
				// changed.
				IBeleg belegQ = BelegController.BelegLaden(this.belegPicker1.Beleg.ID);
				this.lvPositionen.SetAktuellerBeleg(belegQ);
				this.lvPositionen.CurrentBeleg = belegQ;
				this.PassendeArtikelMarkieren();

				this.lvPositionen.SetAktuellerBeleg(belegQ);
			}
			else
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte eine Bestellung auswählen"));
			}

			this.belegPicker1_AuswahlGeändert_Aktiv = true;
		}

		/// <summary>
		/// Resets each article position's flag to 0 before adding bits, so repeated calls do not
		/// add up. A matching article with no existing assignment ends at 1, a matching one already
		/// assigned at 3, and a non-matching assigned one at 2. Non-article positions are left
		/// unchanged. Each article position costs one database query.
		/// </summary>
		private void PassendeArtikelMarkieren()
		{
			if (this.lvPositionen.CurrentBeleg != null)
			{
				for (int i = 0; i < lvPositionen.CurrentBeleg.Positionen.Count; i++)
				{
					IPosition posQ = lvPositionen.CurrentBeleg.Positionen[i];
					if (posQ is IArtikelPosition)
					{
						IArtikelPosition apos = posQ as IArtikelPosition;
						apos.FremdleistungFlag = 0;
						if (this.ZuordnenBestätigen(artikel, artikelBezeichnung, apos, false))
							apos.FremdleistungFlag += 0x01;
						if (!IstNochKeineFremdleistung(posQ.ID))
							apos.FremdleistungFlag += 0x02;
					}
				}
			}
		}


		/// <summary>
		/// Gibt einen Dialog über die Artikelübereinstimmung aus
		/// </summary>
		/// <returns>Rückgabe true = OK, false = Abbruch</returns>
		private bool ZuordnenBestätigen(Artikel artikelGeplant, string artikelGeplantBezeichnung, IArtikelPosition apos, bool verbose)
		{
			// Builds display texts for the planned and the assigned article and treats them as a
			// mismatch when the texts differ. For example, "Artikel '…'" versus "Katalogartikel
			// '…'" never matches. retVal true means mismatch; the method returns true on a match,
			// or in verbose mode also when the user answers Yes.
			string xzusätzlich_1 = "";
			string xbestätigung_2 = "";
			string plan = "";
			string ist = "";
			bool retVal = false;

			if ((artikelGeplant != null) && (artikelGeplant.BasisArtikel != null))
			{
				plan = Sprachtools.Translate("Artikel") + " '" + artikelGeplant.Artikelnummer + " - " + artikelGeplant.Bezeichnung +"'";
			}
			else
			{
				plan = Sprachtools.Translate("Direktartikel") + " '" + artikelGeplantBezeichnung + "'";
			}

			// The assigned side is shown as a stock article when it has a base article, as a
			// direct article when it has no supplier article, and otherwise as a catalogue article
			// with its order number.
			if ((apos.Artikel != null) && (apos.Artikel.BasisArtikel != null))
			{
				ist = Sprachtools.Translate("Artikel") + " '" + apos.Artikel.Artikelnummer + " - " + apos.Artikel.Bezeichnung + "'";
			}
			else if (apos.Lieferantenartikel == null)
			{
				ist = Sprachtools.Translate("Direktartikel") + " '" + apos.Bezeichnung1 + "'";
			}
			else
			{
				ist = Sprachtools.Translate("Katalogartikel") + " '" + apos.Lieferantenartikel.Bestellnummer + " - " + apos.Lieferantenartikel.Bezeichnung1 + "'";
			}

			retVal = !plan.Equals(ist);


			// Bei Artikeln nach der Basisartikel-ID entscheiden
			if ((artikelGeplant != null) && (artikelGeplant.BasisArtikel != null) &&
				(apos.Artikel != null) && (apos.Artikel.BasisArtikel != null))
			{
				xzusätzlich_1 = Sprachtools.Translate(" jedoch");
				xbestätigung_2 = Sprachtools.Translate(" trotzdem");
				// When both sides have a base article, the base article IDs decide instead of the
				// texts. Equal IDs with different descriptions therefore count as a match, and the
				// extra words " jedoch" and " trotzdem" change the question's wording.
				retVal = artikelGeplant.BasisArtikel.ID != apos.Artikel.BasisArtikel.ID;
			}


			// wenn überhaupt eine Warnung ausgegeben werden soll...
			if (verbose)
			{
				// Short-circuits on a match, so the question box appears only for a mismatch.
				return (!retVal
					|| (MessageBox.Show(this, Sprachtools.Translate("Die Fremdleistung benötigt den {0}.\r\nZugewiesen haben Sie{1} den {2}.\r\n\r\nMöchten Sie diese Position{3} zuordnen?",
										plan,
										xzusätzlich_1,
										ist,
										xbestätigung_2),
										Sprachtools.Translate("Artikel zuordnen"),
										MessageBoxButtons.YesNo,
										MessageBoxIcon.Question)
						== DialogResult.Yes)); // Gibt true zurück, wenn JA angeklickt wurde
			}
			else
			{
				return !retVal;
			}
		}

		/// <summary>
		/// Marks the positions again first, so the flags reflect the current state. Only the OK
		/// result is checked; setting e.Cancel keeps the dialog open.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			this.PassendeArtikelMarkieren();

			if (this.DialogResult == DialogResult.OK)
			{
				if (this.lvPositionen.SelectedIndices.Count != 1)
				{
					MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie eine Position aus."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
				}
				else
				{
					// Uses the selected row index directly as an index into
					// CurrentBeleg.Positionen, so the list's row order must match the position
					// order.
					pos = this.lvPositionen.CurrentBeleg.Positionen[this.lvPositionen.SelectedIndices[0]];
					if (pos is IArtikelPosition)
					{
						IArtikelPosition apos = pos as IArtikelPosition;

						// Eine BAP, die bereits von einer anderen Fremdleistung einbezogen wurde, kann nicht zugewiesen werden.
						if (!(IstNochKeineFremdleistung(pos.ID)))
						{
							MessageBox.Show(this, Sprachtools.Translate("Position wurde schon überführt bzw. einer Fremdleistung zugeordnet."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							e.Cancel = true;
						}
						else
						{
							// The quantity warning is reached only after the article check passes.
							// For example, with maxMenge 10 and Menge 12 the user is asked, and
							// answering No cancels the close.
							if (!this.ZuordnenBestätigen(this.artikel, this.artikelBezeichnung, apos, true))
								e.Cancel = true;
							else if
							(
								// bei zu großer Menge bitte warnen
								(apos.Menge > menge) && 
								(MessageBox.Show(this, Sprachtools.Translate("Die ausgewählte Menge ist größer als die Sollmenge der Fremdleistung.\r\nMöchten Sie diese Position trotzdem zuordnen."),
									 Sprachtools.Translate("Artikel zuordnen"),
									 MessageBoxButtons.YesNo,
									 MessageBoxIcon.Question
									 )
									 == DialogResult.No // Gib true zurück, wenn NEIN angeklickt wurde
								)
							)
								e.Cancel = true;
						}
					}
					else
					{
						MessageBox.Show(this, Sprachtools.Translate("Die von Ihnen ausgewählte Position ist keine Artikelposition."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						e.Cancel = true;
					}
				}
			}
			// Called in every case, after e.Cancel has been decided.
			base.OnClosing (e);
		}

		#endregion

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// AuswahlGeändert of belegPicker1 is wired to belegPicker1_AuswahlGeändert in
		/// InitializeComponent; lvPositionen fills the client area below the group box.
		/// </summary>
		private WaWi.Belege.BaseGUI.BelegPicker belegPicker1;
		private WaWi.Belege.BaseGUI.ÜberführungsListView lvPositionen;
		private WindowsControlLibrary.BaseControls.ZephirLabel laWareneingang;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor verändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.belegPicker1 = new WaWi.Belege.BaseGUI.BelegPicker();
			this.lvPositionen = new WaWi.Belege.BaseGUI.ÜberführungsListView();
			this.laWareneingang = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// belegPicker1
			// 
			this.belegPicker1.Beleg = null;
			this.belegPicker1.BelegTyp = WindowsControlLibrary.Belege.BelegTyp.Unbekannt;
			this.belegPicker1.BezeichnungVisible = false;
			this.belegPicker1.Location = new System.Drawing.Point(112, 28);
			this.belegPicker1.Name = "belegPicker1";
			this.belegPicker1.Size = new System.Drawing.Size(117, 21);
			this.belegPicker1.TabIndex = 1002;
			this.belegPicker1.AuswahlGeändert += new System.EventHandler(this.belegPicker1_AuswahlGeändert);
			// 
			// lvPositionen
			// 
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.BackColor = System.Drawing.Color.Beige;
			this.lvPositionen.CurrentBeleg = null;
			this.lvPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPositionen.DruckenErmöglichen = false;
			this.lvPositionen.EnablePositionsTextBoxen = true;
			this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.Location = new System.Drawing.Point(0, 68);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.Protected = true;
			this.lvPositionen.Size = new System.Drawing.Size(814, 460);
			this.lvPositionen.SucheErmöglichen = false;
			this.lvPositionen.TabIndex = 1003;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.View = System.Windows.Forms.View.Details;
			this.lvPositionen.Zielbeleg = null;
			// 
			// laWareneingang
			// 
			this.laWareneingang.AutoSize = true;
			this.laWareneingang.Location = new System.Drawing.Point(15, 30);
			this.laWareneingang.Name = "laWareneingang";
			this.laWareneingang.Size = new System.Drawing.Size(90, 15);
			this.laWareneingang.TabIndex = 1004;
			this.laWareneingang.Text = "Bestellung";
			this.laWareneingang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.laWareneingang);
			this.groupBox1.Controls.Add(this.belegPicker1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(814, 68);
			this.groupBox1.TabIndex = 1006;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Belegposition dieser Fremdleistung zuordnen";
			// 
			// ZuordnenDialog
			// 
			this.ClientSize = new System.Drawing.Size(814, 568);
			this.Controls.Add(this.lvPositionen);
			this.Controls.Add(this.groupBox1);
			this.Name = "ZuordnenDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fremdleisterauswahl & Bestellung";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.lvPositionen, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
