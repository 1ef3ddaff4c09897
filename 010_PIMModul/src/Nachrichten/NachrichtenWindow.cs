/*
 * The window lists the reminders (Termin objects) a caller hands in, shows the details of the
 * selected one, and lets the user open, complete, postpone, accept, reject or acknowledge them, or
 * jump to the participant's record form. TermineHinzufügen rebuilds the list from the caller's
 * IList and keeps a reference to that list. Each list item's Tag holds its Termin, and UpdateItem
 * renders the item's text and icon from it. Selecting an item fills the detail group, sets
 * aktTermin and decides which button panel is shown. Every removal goes through TerminEntfernen,
 * which raises Änderung, and closing the window only hides it.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using Fenvito.Personen;
using WindowsControlLibrary.Misc;
using WaWi;
using WaWi.Geschäftspartner;
using FiBuModul.Base;
using ProjektModul.Aufgaben;
using PersonalModul;
using PersonalModul.Leiharbeiter;

namespace PIMModul.Nachrichten
{
	/// <summary>
	/// Mit diesem Fenster kann der Anwender sich Termine und andere Erinnerungen anzeigen lassen.
	/// </summary>
	public class NachrichtenWindow : ZephirBaseDialog
	{
		/// <summary>
		/// Hoch and Normal are compared with an item's ImageIndex in the tooltip handler; they
		/// equal the indexes UpdateItem assigns for high (0) and medium (1) priority on ordinary
		/// Termine.
		/// </summary>
		private const int Hoch = 0;
		private const int Normal = 1;
		/// <summary>
		/// True while the sender row is visible and the other detail controls sit 38 pixels lower;
		/// SteuerelementeAb and SteuerelementeAuf read it to move the controls only when the layout
		/// is in the opposite state, so the shift is never applied twice.
		/// </summary>
		private bool anzeigeAbsenderSichtbar=false;
		/// <summary>
		/// The Termin of the selected item, set by the selection handler and reset to null when
		/// nothing is selected; buSpäter_Click acts on it.
		/// </summary>
		private Termin aktTermin=null;
		/// <summary>
		/// The same list object the caller passed to TermineHinzufügen, not a copy, so
		/// buSpäter_Click's Remove also changes the caller's collection.
		/// </summary>
		private System.Collections.IList termine;

		/// <summary>
		/// Ruft die Anzahl der dargestellten Termine ab.
		/// </summary>
		public int AnzahlTermine{get{return this.lvNachrichten.Items.Count;}}

		/// <summary>
		/// Raised when the item count changes in TermineHinzufügen, after every TerminEntfernen and
		/// after a postpone.
		/// </summary>
		public event EventHandler Änderung;

		/// <summary>
		/// Raised after a Termin was edited in the TerminDialog and stays listed, so the owner can
		/// reload its data.
		/// </summary>
		public event EventHandler QueryReload;

		#region "Windows Form"

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvNachrichten;
		private System.Windows.Forms.ColumnHeader chBetreff;
		private System.Windows.Forms.ColumnHeader chGeschäftspartner;
		private System.Windows.Forms.GroupBox gbTerminliste;
		private WindowsControlLibrary.BaseControls.ZephirButton buÖffnen;
		private WindowsControlLibrary.BaseControls.ZephirButton buErledigt;
		private WindowsControlLibrary.BaseControls.ZephirSplitter splErinnerungslisteUndDetails;
		private System.Windows.Forms.GroupBox gbTerminUhrzeit;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbOrt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateDatumdesTermines;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox riBemerkungen;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbTime;
		private System.Windows.Forms.ColumnHeader chTermin;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbTeilnehmer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnsp;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirButton buOK;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbTelefon;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbTeilnehmerNr;
		private WindowsControlLibrary.BaseControls.ZephirButton buSpäter;
		private WindowsControlLibrary.BaseControls.ZephirButton buAnnehmen;
		private WindowsControlLibrary.BaseControls.ZephirButton buAblehnen;
		private System.Windows.Forms.Panel paZusendung;
		private System.Windows.Forms.Panel paBestätigung;
		private WindowsControlLibrary.BaseControls.ZephirButton buBestätigt;
		private WindowsControlLibrary.BaseControls.ZephirButton buGeheZu;
		private Label label8;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAbsender;

		#endregion

		/// <summary>
		/// Für Sounds.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint="Beep", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private static extern int Beep(int freq, int length);

		/// <summary>
		/// Initialisiert ein neues Objekt der Klasse Nachrichten.
		/// </summary>
		public NachrichtenWindow()
		{
			InitializeComponent();

			// One entry per column; only the Termin column is set to DateTime, and the other
			// entries keep the enum's default value.
			ZephirColumnTypes[] spaltenTypen = new ZephirColumnTypes[this.lvNachrichten.Columns.Count];
			spaltenTypen[chTermin.Index] = ZephirColumnTypes.DateTime;
			lvNachrichten.SetColumnTypes(spaltenTypen);
		}

		/// <summary>
		/// Zeigt das Nachrichtenfenster an.
		/// </summary>
		public void Anzeigen()
		{
			// Runs the selection handler first so the buttons and the detail group match the
			// current selection even when no selection event follows.
			this.lvNachrichten_SelectedIndexChanged(this, EventArgs.Empty);
			lvNachrichten.EnsureSelected();
			this.Visible = true;
			Activate();
			// Sorts after showing because TermineHinzufügen may just have rebuilt the items in the
			// caller's order.
			this.lvNachrichten.SortBy();
		}

		/// <summary>
		/// A completed Termin is never missed. A timed Termin is missed once the connection's
		/// current time passes TerminBeginn. A Termin without time is missed only from the day
		/// after its Datum, so one dated the 5th counts as missed from midnight on the 6th.
		/// </summary>
		private bool TerminVerpaßt(Termin termin)
		{
			if (termin.Erledigt) return false;
			if (User.Current.Datenbankverbindung.GetDateTime() > termin.TerminBeginn
				&& !termin.OhneUhrzeit) return true;
			return User.Current.Datenbankverbindung.GetDateTime().Date > termin.Datum
				&& termin.OhneUhrzeit;
		}

		private void UpdateItem(Termin termin, ListViewItem lvi)
		{
			lvi.Tag=termin;

			// An untimed Termin today shows "Heute", any other day shows the date, and only a
			// timed Termin today shows its start, e.g. 9:05 becomes "09:05 Uhr".
			if (termin.OhneUhrzeit && termin.Datum == User.Current.Datenbankverbindung.GetDate())
				lvi.SubItems[chTermin.Index].Text = Sprachtools.Translate("Heute");
			else if (termin.Datum != User.Current.Datenbankverbindung.GetDate())
				lvi.SubItems[chTermin.Index].Text = Format.Date(termin.Datum);
			else
				lvi.SubItems[chTermin.Index].Text = string.Format("{0:00}:{1:00} {2}", termin.TerminBeginn.Hour, termin.TerminBeginn.Minute, Sprachtools.TranslateDom(Domain.Zeit, "Uhr"));

			// Computed for every Termin but used only in the ordinary branch; ZusendungsTermine
			// get their prefix from their SendenAn state instead.
			bool verpaßt = this.TerminVerpaßt(termin);

			if (termin is ZusendungsTermin)
			{
				ZusendungsTermin zuter = termin as ZusendungsTermin;
				// bestätigt wins over angeschaut: seen and confirmed shows icon 3, seen but not
				// confirmed counts as rejected with icon 4, and untouched shows icon 2.
				if (zuter.SendenAn.bestätigt)
				{
					lvi.SubItems[this.chBetreff.Index].Text = Sprachtools.Translate("Bestätigt: {0}", termin.Betreff);
					lvi.ImageIndex = 3;
				}
				else if (zuter.SendenAn.angeschaut)
				{
					lvi.SubItems[this.chBetreff.Index].Text = Sprachtools.Translate("Abgelehnt: {0}", termin.Betreff);
					lvi.ImageIndex = 4;
				}
				else
				{
					lvi.SubItems[this.chBetreff.Index].Text = Sprachtools.Translate("Zuweisung: {0}", termin.Betreff);
					lvi.ImageIndex = 2;
				}
			}
			else
			{
				lvi.SubItems[this.chBetreff.Index].Text = verpaßt ? Sprachtools.Translate("Verpasst: {0}", termin.Betreff) : termin.Betreff;
				// Priority picks the icon; anything other than high or medium sets -1, which
				// leaves the row without an image.
				if (termin.Priorität == Priorität.Hoch)
				{
					lvi.ImageIndex = 0;
				}
				else if (termin.Priorität == Priorität.Mittel)
				{
					lvi.ImageIndex = 1;
				}
				else
				{
					lvi.ImageIndex = -1;
				}
			}

			// Uses the three-argument lookup that includes AnsprechpartnerID; a null result leaves
			// the partner column empty.
			IPerson pers = Person.GetPerson(termin.TeilnehmerTyp, termin.TeilnehmerID, termin.AnsprechpartnerID);
			lvi.SubItems[this.chGeschäftspartner.Index].Text = pers == null ? "" : pers.Kontaktdaten.VollName;
		}

		/// <summary>
		/// Fügt dem Nachrichtenfenster Termine hinzu.
		/// </summary>
		public void TermineHinzufügen(System.Collections.IList termine)
		{
			this.termine = termine;

			// This pass runs before the items are cleared so it can compare IDs with what is
			// already listed; every Termin that is new and has Sound set gives two short beeps.
			foreach (Termin termin in termine)
			{
				bool gefunden = false;
				foreach (ListViewItem lvi in lvNachrichten.Items)
				{
					if (((Termin)lvi.Tag).ID == termin.ID) gefunden = true;
				}

				if (!gefunden && termin.Sound)
				{
					Beep(350, 200);
					Beep(440, 200);
				}
			}

			// The count before the rebuild is the only basis for deciding below whether anything
			// changed.
			int alteZahl = lvNachrichten.Items.Count;

			// The list is rebuilt from scratch, so the previous selection is lost.
			lvNachrichten.Items.Clear();

			foreach (Termin termin in termine)
			{
				ListViewItem lvi = new ListViewItem(new string[lvNachrichten.Columns.Count]);
				UpdateItem(termin, lvi);
				lvNachrichten.Items.Add(lvi);
			}

			// Only the count is compared: 3 old and 3 different new Termine raise nothing, 3 to 4
			// shows the window and raises Änderung, and 4 to 3 only raises Änderung.
			if (termine.Count != alteZahl)
			{
				if (termine.Count > alteZahl) this.Anzeigen();
				this.OnÄnderung();
			}
		}

		/// <summary>
		/// Closing is always cancelled and the form is hidden instead, so the same instance can be
		/// shown again through Anzeigen. The main window gets focus first. Because base.OnClosing
		/// runs before Cancel is set to true, Closing subscribers cannot let the window actually
		/// close. Window values are saved after hiding.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			ZephirBaseForm4.MainWindow.Select();

			base.OnClosing (e);
			e.Cancel=true;

			Visible=false;

			SaveWindowValues();
		}

		/// <summary>
		/// Shows the sender row and moves every other control in the detail group 38 pixels down,
		/// shrinking the remarks box by the same amount. The move happens only when the row was not
		/// shown before.
		/// </summary>
		private void SteuerelementeAb(Termin aktTermin)
		{
			tbAbsender.Visible = true;
			label8.Visible = true;
			if(!anzeigeAbsenderSichtbar)
			{
				foreach(Control c in gbTerminUhrzeit.Controls)
				{
					if (c.Name != "label8" && c.Name != "tbAbsender")
						c.Location = new System.Drawing.Point(c.Location.X, c.Location.Y + 38);
				}
				riBemerkungen.Height -= 38;
			}
		}
		/// <summary>
		/// Reverses SteuerelementeAb by hiding the sender row and moving the controls back up. The
		/// move happens only if they were shifted.
		/// </summary>
		private void SteuerelementeAuf(Termin aktTermin)
		{
			tbAbsender.Visible = false;
			label8.Visible = false;
			if(anzeigeAbsenderSichtbar)
			{
				foreach(Control c in gbTerminUhrzeit.Controls)
				{
					if (c.Name != "label8" && c.Name != "tbAbsender")
						c.Location = new System.Drawing.Point(c.Location.X, c.Location.Y - 38);
				}
				riBemerkungen.Height += 38;
			}
		}

		/// <summary>
		/// With no selection, Öffnen, Erledigt and Später are protected. Both action panels are
		/// hidden first, so at most one of them is visible afterwards.
		/// </summary>
		private void lvNachrichten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.buÖffnen.Protected = this.lvNachrichten.SelectedItems.Count == 0;
			this.buErledigt.Protected = this.lvNachrichten.SelectedItems.Count == 0;
			this.buSpäter.Protected = this.lvNachrichten.SelectedItems.Count == 0;

			this.tbAbsender.Clear();

			this.paZusendung.Hide();
			this.paBestätigung.Hide();

			if (this.lvNachrichten.SelectedItems.Count != 0)
			{
				ListViewItem lvi=this.lvNachrichten.SelectedItems[0];
				aktTermin  = this.lvNachrichten.SelectedItems[0].Tag as Termin;

				// A Termin linked to a valid Aufgabe keeps Erledigt protected, even though the
				// line above enabled it for a selection.
				if(DatensatzToolkit.IsValidID(aktTermin.AufgabenID))	//ist es ein Termin der eine Aufgabe ist überhaupt
				{
					buErledigt.Protected = true;	//der termin kann nicht als erledigt gekennzeichnet werden, da er noch aktiv in der aufgabe angehangen ist.
				}

				if (aktTermin is ZusendungsTermin)
				{
					// The recipient gets the Annehmen/Ablehnen panel, and any other user gets the
					// Bestätigt panel.
					if ((aktTermin as ZusendungsTermin).SendenAn.AnUserID == User.Current.ID) paZusendung.Visible = true;
					else paBestätigung.Visible = true;
					// SteuerelementeAb must run before the flag is set to true, because it reads
					// the old value to decide whether to shift.
					this.SteuerelementeAb(this.aktTermin);
					this.tbAbsender.Text = (aktTermin as ZusendungsTermin).SendenAn.AbsenderName;
					this.anzeigeAbsenderSichtbar = true;
				}
				else if (aktTermin.AbsenderID != User.Current.UserID)
				{
					this.SteuerelementeAb(this.aktTermin);
					this.tbAbsender.Text = this.aktTermin.AbsenderName();
					this.anzeigeAbsenderSichtbar = true;
				}
				else
				{
					this.SteuerelementeAuf(this.aktTermin);
					this.anzeigeAbsenderSichtbar = false;
				}
				this.buGeheZu.Enabled = aktTermin.TeilnehmerTyp != TeilnehmerTyp.Kein;
				// Postponing is blocked for a Termin that is already missed.
				this.buSpäter.Protected = this.TerminVerpaßt(aktTermin);
				this.tbTime.Text=aktTermin.OhneUhrzeit ?
					Sprachtools.Translate("ohne") :
					aktTermin.TerminBeginn.ToShortTimeString()+" "+ Sprachtools.TranslateDom(Domain.Zeit, "Uhr");
				this.dateDatumdesTermines.ZephirValue=aktTermin.Datum;
				IPerson pers;
				// The participant fields use the two-argument lookup, while the phone number below
				// comes from a separate lookup that includes the contact person.
				pers=Person.GetPerson(aktTermin.TeilnehmerTyp,aktTermin.TeilnehmerID);
				this.tbTeilnehmer.Text=pers==null?"":pers.Kontaktdaten.VollName;
				this.tbTeilnehmerNr.Text = pers == null ? "" : pers.Kontaktdaten.Nummer;
				try
				{
					IPerson ansp=Person.GetAnsprechpartner(aktTermin.TeilnehmerTyp, aktTermin.TeilnehmerID, aktTermin.AnsprechpartnerID);
					this.tbAnsp.Text= ansp==null?"":ansp.Kontaktdaten.VollName;
				}
					// Gelegentlich wird der Ansprechpartnereintrag gelöscht, ohne die Termine zu löschen.
				catch{ this.tbAnsp.Text = ""; }
				this.tbOrt.Text=aktTermin.Anschrift.Ort;
				// The street is appended only when it is non-empty, giving "Ort, Straße" or just
				// "Ort".
				if (aktTermin.Anschrift.Straße!="") this.tbOrt.Text+=", "+aktTermin.Anschrift.Straße;

				IPerson pers2;
				pers2=Person.GetPerson(aktTermin.TeilnehmerTyp,aktTermin.TeilnehmerID,aktTermin.AnsprechpartnerID);
				this.tbTelefon.Text=pers2==null?"":Format.Telefonnummer(pers2.Kontaktdaten.TelefonVorw,pers2.Kontaktdaten.Telefon);

				// Remarks stored as RTF are loaded through Rtf so the formatting is kept; anything
				// else is shown as plain text.
				if (Converter.IsRichText(aktTermin.Bemerkungen))
				{
					riBemerkungen.Rtf = aktTermin.Bemerkungen;
				}
				else
				{
					this.riBemerkungen.Text=aktTermin.Bemerkungen;
				}

				// This later assignment decides the final state of buGeheZu: it is enabled
				// whenever the Termin's Teilnehmer text is non-empty.
				this.buGeheZu.Enabled = aktTermin.Teilnehmer != "";
			}
			else
			{
				aktTermin = null;
				// With no selection, the detail controls are emptied and aktTermin is cleared,
				// which makes buSpäter_Click do nothing but protect its button.
				ZephirDialogHelper.LeereMaskeLaden(this.gbTerminUhrzeit);
			}
		}

		/// <summary>
		/// Opens the selected Termin in a TerminDialog. On OK, a Termin now marked done is removed,
		/// and any other is re-rendered with QueryReload raised. The details are refreshed, focus
		/// returns to this window, and the list is re-sorted.
		/// </summary>
		private void lvNachrichten_ItemActivate(object sender, System.EventArgs e)
		{
			if (this.lvNachrichten.SelectedItems.Count != 0)
			{
				ListViewItem lvi =this.lvNachrichten.SelectedItems[0];
				Termin termin=(Termin) lvi.Tag;
				using (TerminDialog td=new TerminDialog(termin))
				{

					if (td.ShowDialog(this)==DialogResult.OK)
					{
						if (termin.Erledigt)
						{
							this.TerminEntfernen(lvi);
						}
						else
						{
							this.UpdateItem(termin,lvi);
							this.OnQueryReload();
						}

						// If the removed item was the last one, TerminEntfernen has already hidden
						// the window at this point.
						this.lvNachrichten_SelectedIndexChanged(this, EventArgs.Empty);
					}
				}
				this.Select();
				this.lvNachrichten.SortBy();
			}
		}

		/// <summary>
		/// Escape runs Close, which OnClosing turns into hiding, and the key is still passed on to
		/// the base class.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData==Keys.Escape)
			{
				this.Close();
			}

			return base.ProcessDialogKey (keyData);
		}

		private void OnÄnderung()
		{
			if (this.Änderung!=null) this.Änderung(this, EventArgs.Empty);
		}

		private void OnQueryReload()
		{
			if (this.QueryReload!=null) this.QueryReload(this, EventArgs.Empty);
		}

		/// <summary>
		/// The Termin is saved as done before its item is removed, so a failing Save leaves it
		/// listed.
		/// </summary>
		private void buErledigt_Click(object sender, System.EventArgs e)
		{
			if (this.lvNachrichten.SelectedItems.Count != 0)
			{
				ListViewItem lvi =this.lvNachrichten.SelectedItems[0];
				Termin termin=(Termin) lvi.Tag;
				termin.Erledigt=true;
				termin.Save();
				TerminEntfernen(lvi);
			}
		}

		/// <summary>
		/// Removes only the list item, not the Termin in the termine list. An empty list hides the
		/// window, and Änderung is raised in every case.
		/// </summary>
		private void TerminEntfernen(ListViewItem lvi)
		{
			lvi.Remove();
			lvNachrichten.EnsureSelected();
			if (lvNachrichten.Items.Count == 0) this.Close();
			OnÄnderung();
		}

		private void buÖffnen_Click(object sender, System.EventArgs e)
		{
			this.lvNachrichten_ItemActivate(this, EventArgs.Empty);
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The new reminder time is the connection's current time plus the chosen interval, e.g.
		/// 10:00 plus 15 minutes gives 10:15. The Termin then leaves the caller's list, and the
		/// window either closes when the list is empty or rebuilds through TermineHinzufügen.
		/// Because the count dropped, that rebuild already raises Änderung, and the line after it
		/// raises it once more.
		/// </summary>
		private void buSpäter_Click(object sender, System.EventArgs e)
		{
			if (aktTermin != null)
			{
				using(SpäterErinnernDialog d = new SpäterErinnernDialog())
				{
					if (d.ShowDialog(this) == DialogResult.OK)
					{
						if (aktTermin != null)
						{
							aktTermin.TerminErinnerung = User.Current.Datenbankverbindung.GetDateTime().Add(d.Wiedererinnern);
							if (!aktTermin.Erinnerung) aktTermin.Erinnerung = true;
							aktTermin.Save();
							termine.Remove(aktTermin);
							if (termine.Count == 0) this.Close();
							else TermineHinzufügen(termine);
							OnÄnderung();
						}
						else
						{
							buSpäter.Protected = true;
							MessageBox.Show(this, Sprachtools.Translate("Wählen Sie bitte einen Termin aus."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			else
			{
				// Without a current Termin the button is only protected, and no dialog opens.
				buSpäter.Protected = true;
			}
		}

		/// <summary>
		/// Reads the first selected item directly, so it expects a selection. A linked Aufgabe gets
		/// the confirmation time in edit mode, errors are reported, and edit mode is always left.
		/// The SendenAn record is then marked seen and confirmed, the item is removed, and a new
		/// Termin for the recipient is created from the sent one and listed.
		/// </summary>
		private void buAnnehmen_Click(object sender, EventArgs e)
		{
			ZusendungsTermin zt = this.lvNachrichten.SelectedItems[0].Tag as ZusendungsTermin;
			if (zt != null)
			{
				if (DatensatzToolkit.IsValidID(zt.AufgabenID))
				{
					Aufgabe aufg;
					aufg = new Aufgabe(zt.AufgabenID);

					try
					{
						aufg.QueryEditmode();

						aufg.Bestätigt = User.Current.Datenbankverbindung.GetDateTime();

						aufg.Save();
					}
					catch(Exception ex)
					{
						ZephirEvents.Notification(ex);
					}
					finally
					{
						aufg.LeaveEditmode();
					}
				}

				zt.SendenAn.angeschaut = true;
				zt.SendenAn.bestätigt = true;
				zt.SendenAn.Save();
				TerminEntfernen(this.lvNachrichten.SelectedItems[0]);

				Termin termin = new Termin(new Termin(User.Current, zt.SendenAn.TerminID));
				termin.User_ID = zt.SendenAn.AnUserID;
				termin.Save();

				//neue TerminID in sendenan-tabelle speichern damit ich sie später lösche
				zt.SendenAn.NeueTerminID = termin.ID;
				zt.SendenAn.Save();


				ListViewItem lvi = new ListViewItem(new string[this.lvNachrichten.Columns.Count]);
				UpdateItem(termin, lvi);
				this.lvNachrichten.Items.Add(lvi);
			}
		}

		/// <summary>
		/// A linked Aufgabe is rejected with the reason from the dialog. If the current user is its
		/// Bearbeiter, the Bearbeiter field is set to the current user's Personal record; otherwise
		/// the Auftraggeber field is set to the sending user. The ZusendungsTermin is deleted after
		/// the finally block, whether or not the dialog returned OK. SendenAn is then marked seen
		/// but not confirmed, which is the state UpdateItem shows as rejected.
		/// </summary>
		private void buAblehnen_Click(object sender, EventArgs e)
		{
			ZusendungsTermin zt = this.lvNachrichten.SelectedItems[0].Tag as ZusendungsTermin;
			if (zt != null)
			{
				if (DatensatzToolkit.IsValidID(zt.AufgabenID))
				{
					Aufgabe aufg;
					aufg = new Aufgabe(zt.AufgabenID);
					try
					{
						aufg.QueryEditmode();
						using(AblehnungsgrundDialog dlg = new AblehnungsgrundDialog())
						{
							if (dlg.ShowDialog(this) == DialogResult.OK)
							{
								if (DatensatzToolkit.Vergleich(aufg.Bearbeiter, User.Current)) aufg.Bearbeiter = new PersonalModul.Personal(User.Current.ID);
								else aufg.Auftraggeber = new User(User.Current, zt.SendenAn.VonUserID);
								aufg.Ablehnen(dlg.Ablehnungsgrund);
								aufg.Save();
							}
						}
					}
					catch(Exception ex)
					{
						ZephirEvents.Notification(ex);
					}
					finally
					{
						aufg.LeaveEditmode();
					}
					zt.Delete();
				}

				zt.SendenAn.angeschaut = true;
				zt.SendenAn.Save();
				TerminEntfernen(this.lvNachrichten.SelectedItems[0]);
			}
		}

		/// <summary>
		/// The sender acknowledges a confirmed or rejected ZusendungsTermin, which deletes its
		/// SendenAn record and removes the item.
		/// </summary>
		private void buBestätigt_Click(object sender, EventArgs e)
		{
			ZusendungsTermin zt = this.lvNachrichten.SelectedItems[0].Tag as ZusendungsTermin;
			if (zt != null)
			{
				zt.SendenAn.Delete();
				TerminEntfernen(this.lvNachrichten.SelectedItems[0]);
			}
		}

		/// <summary>
		/// Only icons 0 and 1 get a tooltip, so items for ZusendungsTermine (icons 2 to 4) and
		/// items without an icon show none.
		/// </summary>
		private void lvNachrichten_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
			switch (e.Item.ImageIndex)
			{
				case Hoch:
					e.SetToolTip(Sprachtools.Translate("Priorität: Hoch"));
					break;

				case Normal:
					e.SetToolTip(Sprachtools.Translate("Priorität: Normal"));
					break;
			}
		}

		/// <summary>
		/// The first switch picks the target form type; for PersonalBewerber it loads the Personal
		/// record to choose between the personnel and applicant forms. An unhandled type returns
		/// without a message. The second switch reads the participant's Nummer and either updates
		/// existing children through VorauswahlSetzen or creates a new form with that number. After
		/// a handled type this window closes, and any exception is only traced.
		/// </summary>
		private void buGeheZu_Click(object sender, System.EventArgs e)
		{
			int Nummer = 0;
			if (this.lvNachrichten.SelectedItems.Count == 0) return;
			try
			{
				//Objekte Typverträglich machen
				Termin termin = this.lvNachrichten.SelectedItems[0].Tag as Termin;
				if (termin != null)
				{
					Type FormTyp = null;
					switch(termin.TeilnehmerTyp) //Ich überprüfe hier den Typ
					{
						case var t when t == TeilnehmerTyp.KundeInteressent:
							FormTyp = typeof(KundenFormular);
							break;
						case var t when t == TeilnehmerTyp.LieferantHersteller:
							FormTyp = typeof(LieferantenFormular);
							break;
						case var t when t == TeilnehmerTyp.PersonalBewerber:
							FormTyp = typeof(PersonalModul.PersonalFormular);
							PersonalModul.Personal bewerber = new PersonalModul.Personal(termin.TeilnehmerID);
							if(bewerber.Bewerber) FormTyp = typeof(BewerberFormular);
							break;
						case var t when t == TeilnehmerTyp.Leiharbeiter:
							FormTyp = typeof(LeiharbeiterFormular);
							break;
						default:
							return;	//Typ unbekannt abbruch ohne Fehlermeldung
					}

					//Variablen zum Test ob elemte offen sind vor initialisieren
					bool offen = false;
					bool bereitsSelektiert = false;
					if(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.ActiveMdiChild != null) // Prüfe ob Trigger von einem anderen fenster kam
					{
						Form f = WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.ActiveMdiChild;
						// Marking the active child aktiv lets the loops below recognise it as the
						// form that gets preset and activated.
						if(f is ZephirBaseForm2) (f as ZephirBaseForm2).aktiv = true;
						else if(f is ZephirBaseForm4) (f as ZephirBaseForm4).aktiv = true;
						//Wenn das aktive Fenster nicht vom gleichen typ wie der Zeil des Buttons ist find überprüfung auf offene seinstanzen statt
						offen = WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.ActiveMdiChild.GetType() != FormTyp;
					}
					switch(termin.TeilnehmerTyp) //Ich prüfe den Typ erneut und erstelle/aktiviere entsprechendes fenster
					{
						case var t when t == TeilnehmerTyp.KundeInteressent:
                            KundenFormular KundenForm = null;
							Nummer = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT Nummer FROM kunden WHERE KundenID="+termin.TeilnehmerID.ToString()));

							// When BeginAddChild returns false, the existing children of the type
							// are searched; otherwise a new form is built with the number and
							// registered through EndAddChild.
							if (!MdiHelper.BeginAddChild(typeof(KundenFormular)))
							{
								foreach (Form f in WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.MdiChildren)
								{
									if (f.GetType() == FormTyp && (f as ZephirBaseForm4).aktiv)
									{
										KundenForm = f as KundenFormular;
										KundenForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
										f.Activate();
										(f as ZephirBaseForm4).aktiv = false;
									}
									else
									{
										if (f.GetType() == FormTyp && offen && !bereitsSelektiert)
										{
											KundenForm = f as KundenFormular;
											KundenForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
											bereitsSelektiert = true;
										}
									}
								}
							}
							else
							{
								KundenForm = new KundenFormular(false, Nummer.ToString());
								if (KundenForm == null) return;
								MdiHelper.EndAddChild(KundenForm);
							}
                            // For customers and suppliers the Termin's contact person is selected
                            // in the search panel's contact list, found by its tag.
                            if (termin.AnsprechpartnerID != 0)
                            {
                                int AspIndex = KundenForm.ucSuchPanel.lvAnsp.FindByTag(termin.AnsprechpartnerID).Index;
                                KundenForm.ucSuchPanel.lvAnsp.Items[AspIndex].Selected = true;
                                KundenForm.ucSuchPanel.lvAnsp.EnsureSelected();
                            }
							break;

						case var t when t == TeilnehmerTyp.LieferantHersteller:
							LieferantenFormular LieferantenForm = null;
							Nummer = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT Nummer FROM kunden WHERE KundenID="+termin.TeilnehmerID.ToString()));

							if (!MdiHelper.BeginAddChild(FormTyp))
							{
								foreach (Form f in WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.MdiChildren)
								{
									if (f.GetType() == FormTyp && (f as ZephirBaseForm4).aktiv)
									{
										LieferantenForm = f as LieferantenFormular;
										LieferantenForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
										f.Activate();
										(f as ZephirBaseForm4).aktiv = false;
									}
									else
									{
										if (f.GetType() == FormTyp && offen && !bereitsSelektiert)
										{
											LieferantenForm = f as LieferantenFormular;
											LieferantenForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
											bereitsSelektiert = true;
										}
									}
								}
							}
							else
							{
								LieferantenForm = new LieferantenFormular(LieferantenTyp.Beides, false, Nummer.ToString());
								if (LieferantenForm == null) return;
								MdiHelper.EndAddChild(LieferantenForm);
							}
                            if (termin.AnsprechpartnerID != 0)
                            {
                                int AspIndex = LieferantenForm.ucSuchPanel.lvAnsp.FindByTag(termin.AnsprechpartnerID).Index;
                                LieferantenForm.ucSuchPanel.lvAnsp.Items[AspIndex].Selected = true;
                                LieferantenForm.ucSuchPanel.lvAnsp.EnsureSelected();
                            }
							break;

						case var t when t == TeilnehmerTyp.PersonalBewerber:
							Nummer = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT Nummer FROM personal WHERE PersID="+termin.TeilnehmerID.ToString()));

							// The form type chosen in the first switch decides which branch runs,
							// so the two branches exclude each other.
							if (FormTyp == typeof(PersonalModul.PersonalFormular))
							{
								PersonalModul.PersonalFormular PersonalForm = null;

								if (!MdiHelper.BeginAddChild(FormTyp))
								{
									foreach (Form f in WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.MdiChildren)
									{
										if (f.GetType() == FormTyp && (f as ZephirBaseForm4).aktiv)
										{
											PersonalForm = f as PersonalModul.PersonalFormular;
											PersonalForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
											f.Activate();
											(f as ZephirBaseForm4).aktiv = false;
										}
										else
										{
											if (f.GetType() == FormTyp && offen && !bereitsSelektiert)
											{
												PersonalForm = f as PersonalModul.PersonalFormular;
												PersonalForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
												bereitsSelektiert = true;
											}
										}
									}
								}
								else
								{
									PersonalForm = new PersonalModul.PersonalFormular(false, Nummer.ToString());
									if (PersonalForm == null) return;
									MdiHelper.EndAddChild(PersonalForm);
								}
							}
							else if (FormTyp == typeof(PersonalModul.BewerberFormular))
							{
								PersonalModul.BewerberFormular PersonalForm = null;

								if (!MdiHelper.BeginAddChild(FormTyp))
								{
									foreach (Form f in WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.MdiChildren)
									{
										if (f.GetType() == FormTyp && (f as ZephirBaseForm4).aktiv)
										{
											PersonalForm = f as BewerberFormular;
											PersonalForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
											f.Activate();
											(f as ZephirBaseForm4).aktiv = false;
										}
										else
										{
											if (f.GetType() == FormTyp && offen && !bereitsSelektiert)
											{
												PersonalForm = f as BewerberFormular;
												PersonalForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
												bereitsSelektiert = true;
											}
										}
									}
								}
								else
								{
									// Unlike the other forms, BewerberFormular takes the number as
									// an int.
									PersonalForm = new BewerberFormular(Nummer);
									if (PersonalForm == null) return;
									MdiHelper.EndAddChild(PersonalForm);
								}
							}

							break;

						case var t when t == TeilnehmerTyp.Leiharbeiter:
							LeiharbeiterFormular LeiharbeiterForm = null;
							Nummer = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT Nummer FROM leiharbeiter WHERE LeihArbID="+termin.TeilnehmerID.ToString()));

							if (!MdiHelper.BeginAddChild(FormTyp))
							{
								foreach (Form f in WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow.MdiChildren)
								{
									if (f.GetType() == FormTyp && (f as ZephirBaseForm4).aktiv)
									{
										LeiharbeiterForm = f as LeiharbeiterFormular;
										LeiharbeiterForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
										f.Activate();
										(f as ZephirBaseForm4).aktiv = false;
									}
									else
									{
										if (f.GetType() == FormTyp && offen && !bereitsSelektiert)
										{
											LeiharbeiterForm = f as LeiharbeiterFormular;
											LeiharbeiterForm.ucSuchPanel.VorauswahlSetzen(Nummer.ToString());
											bereitsSelektiert = true;
										}
									}
								}
							}
							else
							{
								LeiharbeiterForm = new LeiharbeiterFormular(User.Current, false, Nummer.ToString());
								if (LeiharbeiterForm == null) return;
								MdiHelper.EndAddChild(LeiharbeiterForm);
							}
							break;

						default:
							return;
					}

					this.Close();
				}
			}
			catch (Exception xe)
			{
				// Errors end here with only a trace line, and the window stays open.
				Trace.WriteLine(xe.Message, "NachrichtenWindow");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The list group is docked at the top, the splitter below it, and the detail group fills
		/// the rest. paZusendung, paBestätigung and buSpäter share one position, and each panel is
		/// tall enough to cover both Später and Erledigt while visible. label8 and tbAbsender start
		/// hidden on the same row as the date fields, which is the row SteuerelementeAb frees by
		/// moving the other controls down 38 pixels.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NachrichtenWindow));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.lvNachrichten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chTermin = new System.Windows.Forms.ColumnHeader();
			this.chBetreff = new System.Windows.Forms.ColumnHeader();
			this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
			this.gbTerminliste = new System.Windows.Forms.GroupBox();
			this.paBestätigung = new System.Windows.Forms.Panel();
			this.buBestätigt = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.paZusendung = new System.Windows.Forms.Panel();
			this.buAnnehmen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buAblehnen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buGeheZu = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buÖffnen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buErledigt = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buSpäter = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.splErinnerungslisteUndDetails = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.gbTerminUhrzeit = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tbAbsender = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbOrt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateDatumdesTermines = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.riBemerkungen = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.tbTime = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbTeilnehmer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAnsp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbTelefon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbTeilnehmerNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.gbTerminliste.SuspendLayout();
			this.paBestätigung.SuspendLayout();
			this.paZusendung.SuspendLayout();
			this.gbTerminUhrzeit.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			// 
			// lvNachrichten
			// 
			this.lvNachrichten.AllowColumnReorder = true;
			this.lvNachrichten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvNachrichten.BackColor = System.Drawing.SystemColors.Window;
			this.lvNachrichten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chTermin,
				this.chBetreff,
				this.chGeschäftspartner});
			this.lvNachrichten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNachrichten.FullRowSelect = true;
			this.lvNachrichten.GridLines = true;
			this.lvNachrichten.HideSelection = false;
			this.lvNachrichten.Location = new System.Drawing.Point(8, 19);
			this.lvNachrichten.Name = "lvNachrichten";
			this.lvNachrichten.Protected = false;
			this.lvNachrichten.Size = new System.Drawing.Size(520, 213);
			this.lvNachrichten.SmallImageList = this.imageList;
			this.lvNachrichten.SpalteAnpassen = true;
			this.lvNachrichten.SpaltenGeschützt = new int[3];
			this.lvNachrichten.TabIndex = 1;
			this.lvNachrichten.UseCompatibleStateImageBehavior = false;
			this.lvNachrichten.View = System.Windows.Forms.View.Details;
			this.lvNachrichten.RequestToolTip += new WindowsControlLibrary.RequestToolTipEventHandler(this.lvNachrichten_RequestToolTip);
			this.lvNachrichten.ItemActivate += new System.EventHandler(this.lvNachrichten_ItemActivate);
			this.lvNachrichten.SelectedIndexChanged += new System.EventHandler(this.lvNachrichten_SelectedIndexChanged);
			// 
			// chTermin
			// 
			this.chTermin.Text = "Termin";
			this.chTermin.Width = 84;
			// 
			// chBetreff
			// 
			this.chBetreff.Text = "Betreff";
			this.chBetreff.Width = 257;
			// 
			// chGeschäftspartner
			// 
			this.chGeschäftspartner.Text = "Geschäftspartner";
			this.chGeschäftspartner.Width = 175;
			// 
			// gbTerminliste
			// 
			this.gbTerminliste.Controls.Add(this.paBestätigung);
			this.gbTerminliste.Controls.Add(this.paZusendung);
			this.gbTerminliste.Controls.Add(this.buGeheZu);
			this.gbTerminliste.Controls.Add(this.buÖffnen);
			this.gbTerminliste.Controls.Add(this.lvNachrichten);
			this.gbTerminliste.Controls.Add(this.buErledigt);
			this.gbTerminliste.Controls.Add(this.buOK);
			this.gbTerminliste.Controls.Add(this.buSpäter);
			this.gbTerminliste.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbTerminliste.Location = new System.Drawing.Point(0, 0);
			this.gbTerminliste.Name = "gbTerminliste";
			this.gbTerminliste.Size = new System.Drawing.Size(648, 240);
			this.gbTerminliste.TabIndex = 3;
			this.gbTerminliste.TabStop = false;
			// 
			// paBestätigung
			// 
			this.paBestätigung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.paBestätigung.Controls.Add(this.buBestätigt);
			this.paBestätigung.Location = new System.Drawing.Point(536, 111);
			this.paBestätigung.Name = "paBestätigung";
			this.paBestätigung.Size = new System.Drawing.Size(104, 56);
			this.paBestätigung.TabIndex = 12;
			// 
			// buBestätigt
			// 
			this.buBestätigt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buBestätigt.Image = ((System.Drawing.Image)(resources.GetObject("buBestätigt.Image")));
			this.buBestätigt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buBestätigt.Location = new System.Drawing.Point(0, 0);
			this.buBestätigt.Name = "buBestätigt";
			this.buBestätigt.Size = new System.Drawing.Size(104, 24);
			this.buBestätigt.TabIndex = 10;
			this.buBestätigt.Text = "Bestätigt";
			this.buBestätigt.Click += new System.EventHandler(this.buBestätigt_Click);
			// 
			// paZusendung
			// 
			this.paZusendung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.paZusendung.Controls.Add(this.buAnnehmen);
			this.paZusendung.Controls.Add(this.buAblehnen);
			this.paZusendung.Location = new System.Drawing.Point(536, 111);
			this.paZusendung.Name = "paZusendung";
			this.paZusendung.Size = new System.Drawing.Size(104, 56);
			this.paZusendung.TabIndex = 11;
			// 
			// buAnnehmen
			// 
			this.buAnnehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buAnnehmen.Image = ((System.Drawing.Image)(resources.GetObject("buAnnehmen.Image")));
			this.buAnnehmen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buAnnehmen.Location = new System.Drawing.Point(0, 0);
			this.buAnnehmen.Name = "buAnnehmen";
			this.buAnnehmen.Size = new System.Drawing.Size(104, 24);
			this.buAnnehmen.TabIndex = 10;
			this.buAnnehmen.Text = "Annehmen";
			this.buAnnehmen.Click += new System.EventHandler(this.buAnnehmen_Click);
			// 
			// buAblehnen
			// 
			this.buAblehnen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buAblehnen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buAblehnen.Image = ((System.Drawing.Image)(resources.GetObject("buAblehnen.Image")));
			this.buAblehnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buAblehnen.Location = new System.Drawing.Point(0, 32);
			this.buAblehnen.Name = "buAblehnen";
			this.buAblehnen.Size = new System.Drawing.Size(104, 24);
			this.buAblehnen.TabIndex = 10;
			this.buAblehnen.Text = "Ablehnen";
			this.buAblehnen.Click += new System.EventHandler(this.buAblehnen_Click);
			// 
			// buGeheZu
			// 
			this.buGeheZu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buGeheZu.Image = ((System.Drawing.Image)(resources.GetObject("buGeheZu.Image")));
			this.buGeheZu.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buGeheZu.Location = new System.Drawing.Point(536, 81);
			this.buGeheZu.Name = "buGeheZu";
			this.buGeheZu.Size = new System.Drawing.Size(104, 24);
			this.buGeheZu.TabIndex = 11;
			this.buGeheZu.Text = "Gehe zu ";
			this.buGeheZu.Click += new System.EventHandler(this.buGeheZu_Click);
			// 
			// buÖffnen
			// 
			this.buÖffnen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buÖffnen.Image = ((System.Drawing.Image)(resources.GetObject("buÖffnen.Image")));
			this.buÖffnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buÖffnen.Location = new System.Drawing.Point(536, 51);
			this.buÖffnen.Name = "buÖffnen";
			this.buÖffnen.Size = new System.Drawing.Size(104, 24);
			this.buÖffnen.TabIndex = 10;
			this.buÖffnen.Text = "Öffnen";
			this.buÖffnen.Click += new System.EventHandler(this.buÖffnen_Click);
			// 
			// buErledigt
			// 
			this.buErledigt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buErledigt.Image = ((System.Drawing.Image)(resources.GetObject("buErledigt.Image")));
			this.buErledigt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buErledigt.Location = new System.Drawing.Point(536, 143);
			this.buErledigt.Name = "buErledigt";
			this.buErledigt.Size = new System.Drawing.Size(104, 24);
			this.buErledigt.TabIndex = 10;
			this.buErledigt.Text = "Erledigt";
			this.buErledigt.Click += new System.EventHandler(this.buErledigt_Click);
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Image = ((System.Drawing.Image)(resources.GetObject("buOK.Image")));
			this.buOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buOK.Location = new System.Drawing.Point(536, 19);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(104, 24);
			this.buOK.TabIndex = 10;
			this.buOK.Text = "Schließen";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buSpäter
			// 
			this.buSpäter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buSpäter.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buSpäter.Image = ((System.Drawing.Image)(resources.GetObject("buSpäter.Image")));
			this.buSpäter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buSpäter.Location = new System.Drawing.Point(536, 111);
			this.buSpäter.Name = "buSpäter";
			this.buSpäter.Size = new System.Drawing.Size(104, 24);
			this.buSpäter.TabIndex = 10;
			this.buSpäter.Text = "Später..";
			this.buSpäter.Click += new System.EventHandler(this.buSpäter_Click);
			// 
			// splErinnerungslisteUndDetails
			// 
			this.splErinnerungslisteUndDetails.Dock = System.Windows.Forms.DockStyle.Top;
			this.splErinnerungslisteUndDetails.Location = new System.Drawing.Point(0, 240);
			this.splErinnerungslisteUndDetails.MinExtra = 50;
			this.splErinnerungslisteUndDetails.MinSize = 50;
			this.splErinnerungslisteUndDetails.Name = "splErinnerungslisteUndDetails";
			this.splErinnerungslisteUndDetails.Size = new System.Drawing.Size(648, 15);
			this.splErinnerungslisteUndDetails.TabIndex = 4;
			this.splErinnerungslisteUndDetails.TabStop = false;
			// 
			// gbTerminUhrzeit
			// 
			this.gbTerminUhrzeit.Controls.Add(this.label8);
			this.gbTerminUhrzeit.Controls.Add(this.tbAbsender);
			this.gbTerminUhrzeit.Controls.Add(this.label5);
			this.gbTerminUhrzeit.Controls.Add(this.tbOrt);
			this.gbTerminUhrzeit.Controls.Add(this.label4);
			this.gbTerminUhrzeit.Controls.Add(this.label3);
			this.gbTerminUhrzeit.Controls.Add(this.label2);
			this.gbTerminUhrzeit.Controls.Add(this.dateDatumdesTermines);
			this.gbTerminUhrzeit.Controls.Add(this.riBemerkungen);
			this.gbTerminUhrzeit.Controls.Add(this.tbTime);
			this.gbTerminUhrzeit.Controls.Add(this.label6);
			this.gbTerminUhrzeit.Controls.Add(this.tbTeilnehmer);
			this.gbTerminUhrzeit.Controls.Add(this.tbAnsp);
			this.gbTerminUhrzeit.Controls.Add(this.label7);
			this.gbTerminUhrzeit.Controls.Add(this.tbTelefon);
			this.gbTerminUhrzeit.Controls.Add(this.label1);
			this.gbTerminUhrzeit.Controls.Add(this.tbTeilnehmerNr);
			this.gbTerminUhrzeit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbTerminUhrzeit.Location = new System.Drawing.Point(0, 255);
			this.gbTerminUhrzeit.Name = "gbTerminUhrzeit";
			this.gbTerminUhrzeit.Size = new System.Drawing.Size(648, 293);
			this.gbTerminUhrzeit.TabIndex = 5;
			this.gbTerminUhrzeit.TabStop = false;
			this.gbTerminUhrzeit.Text = "Details";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(60, 15);
			this.label8.TabIndex = 24;
			this.label8.Text = "Absender";
			this.label8.Visible = false;
			// 
			// tbAbsender
			// 
			this.tbAbsender.BackColor = System.Drawing.Color.Beige;
			this.tbAbsender.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAbsender.Location = new System.Drawing.Point(112, 21);
			this.tbAbsender.Name = "tbAbsender";
			this.tbAbsender.Protected = true;
			this.tbAbsender.ReadOnly = true;
			this.tbAbsender.Size = new System.Drawing.Size(234, 21);
			this.tbAbsender.TabIndex = 23;
			this.tbAbsender.TabStop = false;
			this.tbAbsender.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(352, 21);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(23, 21);
			this.label5.TabIndex = 22;
			this.label5.Text = "Ort";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbOrt
			// 
			this.tbOrt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbOrt.BackColor = System.Drawing.Color.Beige;
			this.tbOrt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbOrt.Location = new System.Drawing.Point(384, 21);
			this.tbOrt.Name = "tbOrt";
			this.tbOrt.Protected = true;
			this.tbOrt.ProtectedSperre = true;
			this.tbOrt.ReadOnly = true;
			this.tbOrt.Size = new System.Drawing.Size(248, 21);
			this.tbOrt.TabIndex = 21;
			this.tbOrt.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(6, 115);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(86, 21);
			this.label4.TabIndex = 5;
			this.label4.Text = "Bemerkungen:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 21);
			this.label3.TabIndex = 4;
			this.label3.Text = "Datum";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(209, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 21);
			this.label2.TabIndex = 3;
			this.label2.Text = "Uhrzeit";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateDatumdesTermines
			// 
			this.dateDatumdesTermines.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateDatumdesTermines.Location = new System.Drawing.Point(112, 21);
			this.dateDatumdesTermines.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateDatumdesTermines.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateDatumdesTermines.Name = "dateDatumdesTermines";
			this.dateDatumdesTermines.Protected = true;
			this.dateDatumdesTermines.ProtectedSperre = true;
			this.dateDatumdesTermines.Size = new System.Drawing.Size(88, 21);
			this.dateDatumdesTermines.TabIndex = 5;
			this.dateDatumdesTermines.TabStop = false;
			// 
			// riBemerkungen
			// 
			this.riBemerkungen.AcceptsTab = true;
			this.riBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.riBemerkungen.BackColor = System.Drawing.Color.Beige;
			this.riBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.riBemerkungen.HideSelection = false;
			this.riBemerkungen.IsBeschreibung = true;
			this.riBemerkungen.Location = new System.Drawing.Point(112, 115);
			this.riBemerkungen.Name = "riBemerkungen";
			this.riBemerkungen.Palette = null;
			this.riBemerkungen.Protected = true;
			this.riBemerkungen.ProtectedSperre = true;
			this.riBemerkungen.ReadOnly = true;
			this.riBemerkungen.Size = new System.Drawing.Size(520, 172);
			this.riBemerkungen.TabIndex = 1;
			this.riBemerkungen.TabStop = false;
			this.riBemerkungen.Text = "";
			// 
			// tbTime
			// 
			this.tbTime.BackColor = System.Drawing.Color.Beige;
			this.tbTime.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTime.Location = new System.Drawing.Point(272, 21);
			this.tbTime.Name = "tbTime";
			this.tbTime.Protected = true;
			this.tbTime.ProtectedSperre = true;
			this.tbTime.ReadOnly = true;
			this.tbTime.Size = new System.Drawing.Size(74, 21);
			this.tbTime.TabIndex = 6;
			this.tbTime.TabStop = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(5, 53);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(97, 21);
			this.label6.TabIndex = 22;
			this.label6.Text = "Teilnehmer";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTeilnehmer
			// 
			this.tbTeilnehmer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbTeilnehmer.BackColor = System.Drawing.Color.Beige;
			this.tbTeilnehmer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTeilnehmer.Location = new System.Drawing.Point(208, 53);
			this.tbTeilnehmer.Name = "tbTeilnehmer";
			this.tbTeilnehmer.Protected = true;
			this.tbTeilnehmer.ProtectedSperre = true;
			this.tbTeilnehmer.ReadOnly = true;
			this.tbTeilnehmer.Size = new System.Drawing.Size(424, 21);
			this.tbTeilnehmer.TabIndex = 21;
			this.tbTeilnehmer.TabStop = false;
			// 
			// tbAnsp
			// 
			this.tbAnsp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbAnsp.BackColor = System.Drawing.Color.Beige;
			this.tbAnsp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnsp.Location = new System.Drawing.Point(112, 85);
			this.tbAnsp.Name = "tbAnsp";
			this.tbAnsp.Protected = true;
			this.tbAnsp.ProtectedSperre = true;
			this.tbAnsp.ReadOnly = true;
			this.tbAnsp.Size = new System.Drawing.Size(280, 21);
			this.tbAnsp.TabIndex = 21;
			this.tbAnsp.TabStop = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(5, 85);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(107, 21);
			this.label7.TabIndex = 22;
			this.label7.Text = "Ansprechpartner";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTelefon
			// 
			this.tbTelefon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTelefon.BackColor = System.Drawing.Color.Beige;
			this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTelefon.Location = new System.Drawing.Point(464, 85);
			this.tbTelefon.Name = "tbTelefon";
			this.tbTelefon.Protected = true;
			this.tbTelefon.ProtectedSperre = true;
			this.tbTelefon.ReadOnly = true;
			this.tbTelefon.Size = new System.Drawing.Size(168, 21);
			this.tbTelefon.TabIndex = 21;
			this.tbTelefon.TabStop = false;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(408, 85);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 21);
			this.label1.TabIndex = 22;
			this.label1.Text = "Telefon";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbTeilnehmerNr
			// 
			this.tbTeilnehmerNr.BackColor = System.Drawing.Color.Beige;
			this.tbTeilnehmerNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTeilnehmerNr.Location = new System.Drawing.Point(112, 53);
			this.tbTeilnehmerNr.Name = "tbTeilnehmerNr";
			this.tbTeilnehmerNr.Protected = true;
			this.tbTeilnehmerNr.ProtectedSperre = true;
			this.tbTeilnehmerNr.ReadOnly = true;
			this.tbTeilnehmerNr.Size = new System.Drawing.Size(88, 21);
			this.tbTeilnehmerNr.TabIndex = 21;
			this.tbTeilnehmerNr.TabStop = false;
			this.tbTeilnehmerNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// NachrichtenWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(648, 548);
			this.Controls.Add(this.gbTerminUhrzeit);
			this.Controls.Add(this.splErinnerungslisteUndDetails);
			this.Controls.Add(this.gbTerminliste);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(656, 512);
			this.Name = "NachrichtenWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Erinnerungen";
			this.gbTerminliste.ResumeLayout(false);
			this.paBestätigung.ResumeLayout(false);
			this.paZusendung.ResumeLayout(false);
			this.gbTerminUhrzeit.ResumeLayout(false);
			this.gbTerminUhrzeit.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
