/*
 * Shows the resource assignments of a task in the upper list and their project hours in the lower
 * list; selecting a resource filters the hours list to that resource, and with nothing selected
 * all hours are shown. Laden stores the shared collections and the project and task IDs that every
 * add, edit and delete below works on, so it has to run before the handlers act. Additions and
 * edits go through dialogs, write into the shared collections, rewrite the affected rows and raise
 * Änderung. Two flags remember which list was last clicked or selected, so that Löschen deletes
 * from that list only.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using Fenvito.Personen;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul.Projektstunden
{
	#region Klassendeklaration

	/// <summary>
	/// Zeigt die Ressourcen einer Aufgabe und deren Projektstunden an.
	/// </summary>
	public partial class RessourcenListView : ZephirUserControl
	{
		#region Datenmember

		/// <summary>
		/// Die Ressourcen, die von diesem ListView aktualisiert werden.
		/// </summary>
		private RessourcenCollection ressourcen;

		/// <summary>
		/// Die Menge an Projektstunden der Projektstunden listview.
		/// </summary>
		private ProjektstundenCollection stunden;

		/// <summary>
		/// Ob zuletzt die Projektstundenliste gewählt wurde.
		/// </summary>
		private bool isProjektStundenLV;

		/// <summary>
		/// Ob eine Ressourcenzuordnung ausgewählt ist.
		/// </summary>
		private bool isRessourcenLV;

		/// <summary>
		/// Die ID der Aufgabe.
		/// </summary>
		private int aufgabenID;

		/// <summary>
		/// Die ID des Projekts.
		/// </summary>
		private int projektID;

		#endregion

		#region Ereignisse

		/// <summary>
		/// Wird gesendet wenn irgendiene Änderung im ListView ist
		/// </summary>
		public event EventHandler Änderung;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Erzeugt ein neues RessourcenListView.
		/// </summary>
		public RessourcenListView()
			: base()
		{
			InitializeComponent();

            // With no current user the method stops here and no column types are set on either
            // list.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) { return; }

			// The array is sized by the column count and filled through each header's Index, so it
			// follows the actual column order; entries not assigned, such as Nachname, Vorname and
			// Berechnet in the hours list, keep the enum's default value.
			WindowsControlLibrary.ZephirColumnTypes[] typen = new WindowsControlLibrary.ZephirColumnTypes[lvRessourcen.Columns.Count];
			typen[chMAName.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
			typen[chMAVName.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
			typen[chMASaldo.Index] = WindowsControlLibrary.ZephirColumnTypes.Number;
			typen[chMAIst.Index] = WindowsControlLibrary.ZephirColumnTypes.Number;
			typen[chMASoll.Index] = WindowsControlLibrary.ZephirColumnTypes.Number;
			lvRessourcen.SetColumnTypes(typen);

			typen = new WindowsControlLibrary.ZephirColumnTypes[lvProjektstunden.Columns.Count];
			typen[chStunden.Index] = WindowsControlLibrary.ZephirColumnTypes.Number;
			typen[chBemerkungen.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
			typen[chDatum.Index] = WindowsControlLibrary.ZephirColumnTypes.Date;
			lvProjektstunden.SetColumnTypes(typen);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Die aktuell gewählte Ressource
		/// </summary>
		private Ressource GewählteRessource
		{
			get
			{
				// Uses the first selected row; the cast throws if that row's Tag is not a
				// Ressource.
				if (lvRessourcen.SelectedItems.Count != 0)
				{
					return (Ressource)lvRessourcen.SelectedItems[0].Tag;
				}

				return null;
			}
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Lädt die Daten der zeiterfassung in die listviews.
		/// </summary>
		/// <param name="ProjektID">Die ID des Projekts.</param>
		/// <param name="AufgabenID">Die ID der Aufgabe.</param>
		/// <param name="Ressourcen">Die Ressourcen, die von dieser liste verwendet werden.</param>
		/// <param name="Stunden">Die Projektstunden, die von dieser liste verwendet werden.</param>
		public void Laden(int ProjektID, int AufgabenID, RessourcenCollection Ressourcen, ProjektstundenCollection Stunden)
		{
            // The collections are kept as given, so every later Add and Remove works on the
            // caller's collections.
            ressourcen = Ressourcen;
			stunden = Stunden;

			projektID = ProjektID;
			aufgabenID = AufgabenID;

			Neuladen();
		}

		public void Löschen()
		{
			// The flags are set only by the mouse-click and selection handlers; if neither or both
			// are set, nothing is deleted.
			if (isRessourcenLV && !isProjektStundenLV)
			{
				RessourcenLöschen();
			}
			if (!isRessourcenLV && isProjektStundenLV)
			{
				ProjektstundenLöschen();
			}
			// Both flags are cleared afterwards, so a second call without a new click or selection
			// does nothing.
			isRessourcenLV = false;
			isProjektStundenLV = false;

		}

		#region Privat

		/// <summary>
		/// Läd alle Projektstunden der jeweiligen Ressourcen in die listView
		/// </summary>
		private void Neuladen()
		{
			try
			{
				lvRessourcen.Empty();
				foreach(Ressource r in ressourcen)
				{
					// One subitem per column is created up front so that UpdateRessourcenItem can
					// address every column by header index.
					ListViewItem LVI = new ListViewItem(new string[lvRessourcen.Columns.Count]);
					LVI.Tag = r;
					UpdateRessourcenItem(LVI);
					lvRessourcen.Items.Add(LVI);
				}

				// The rebuilt resource list has no selected row, so the hours list is filled with
				// all hours.
				ProjektstundenLaden();
			}
			catch (Exception exc)
			{
				// An exception from UpdateRessourcenItem ends the loop; the rows added so far
				// stay, and the hours list is not reloaded.
				ZephirEvents.Notification(exc.Message);
			}
		}

		/// <summary>
		/// Löst das Ereignis Änderung aus
		/// </summary>
		private void OnÄnderung()
		{
			if (Änderung != null)
			{
				Änderung(this, EventArgs.Empty);
			}
		}

		private void ProjektstundenLaden()
		{
			lvProjektstunden.Empty();
			Ressource selectedRessource = GewählteRessource;
			// Adding hours is allowed only with a selected resource, since the new hour is created
			// for GewählteRessource.
			lvProjektstunden.AllowNew = GewählteRessource != null;
			foreach (Projektstunde p in stunden)
			{
				// Example: with the resource of ID 7 selected, only hours whose Ressource.ID is 7
				// are listed; with no selection, every hour is listed.
				if (selectedRessource == null || selectedRessource.ID == p.Ressource.ID)
				{
					ListViewItem LVI = new ListViewItem(new string[lvProjektstunden.Columns.Count]);
					LVI.Tag = p;
					UpdateProjektstundenItem(LVI);
					lvProjektstunden.Items.Add(LVI);
				}
			}
		}

		/// <summary>
		/// Löscht die ausgewählte Projektstunde
		/// </summary>
		private void ProjektstundenLöschen()
		{
			if (lvProjektstunden.SelectedItems.Count == 0 || lvProjektstunden.SelectedItems[0].Tag == null)
			{
				return;
			}

			try
			{
				Projektstunde Stunden = (Projektstunde)lvProjektstunden.SelectedItems[0].Tag;
				if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Projektstundenzuordnung wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// Delete runs first; if it throws, the collection and the list are left
					// unchanged and the error is reported below.
					Stunden.Delete();
					stunden.Remove(Stunden);
					lvProjektstunden.DeleteItem(Stunden);
					// All resource rows are rewritten so that Soll, Ist and Saldo are shown again
					// after the hour is gone.
					RessourcenAktualisieren();
					OnÄnderung();
				}
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		/// Läd Ressourcenaufstelleung neu
		/// </summary>
		private void RessourcenAktualisieren()
		{
			foreach (ListViewItem LVI in lvRessourcen.Items)
			{
				UpdateRessourcenItem(LVI);
			}
		}

		/// <summary>
		/// Bearbeitet eine Ressourcenzuordnung
		/// </summary>
		private void RessourcenBearbeiten()
		{
			if (lvRessourcen.SelectedItems.Count == 0 || lvRessourcen.SelectedItems[0].Tag == null)
			{
				return;
			}

			// The dialog edits the selected Ressource object itself; on OK only that row is
			// rewritten.
			using (RessourcenDialog d = new RessourcenDialog((Ressource)lvRessourcen.SelectedItems[0].Tag, false, null, null))
			{
				if (d.ShowDialog(this) == DialogResult.OK)
				{
					UpdateRessourcenItem(lvRessourcen.SelectedItems[0]);
					OnÄnderung();
				}
			}
		}

		/// <summary>
		/// Fügt eine neue Ressourcenzuordnung ein
		/// </summary>
		private void RessourcenHinzufügen()
		{
			// The new assignment is built for the project and task stored by Laden.
			using (RessourcenDialog d = new RessourcenDialog(new Ressource(projektID, aufgabenID), false, null, null))
			{
				if (d.ShowDialog(this) == DialogResult.OK)
				{
					ressourcen.Add(d.Ressource);
					// A full reload rebuilds both lists, so the resource selection is lost and all
					// hours are shown.
					Neuladen();
					OnÄnderung();
				}
			}
		}

		/// <summary>
		/// Löscht die ausgewählte Ressource
		/// </summary>
		private void RessourcenLöschen()
		{
			if (lvRessourcen.SelectedItems.Count == 0 || lvRessourcen.SelectedItems[0].Tag == null)
			{
				return;
			}

			try
			{
				Ressource r = (Ressource)lvRessourcen.SelectedItems[0].Tag;
				if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Mitarbeiter wirklich aus dem Projekt entfernen und seine Projektstunden löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					r.Delete();
					ressourcen.Remove(r);
					lvRessourcen.DeleteItem(r);
					// Matching hours are gathered first and removed in a second loop, because
					// removing from stunden while enumerating it would break the foreach.
					List<Projektstunde> entfernt = new List<Projektstunde>();
					foreach (Projektstunde p in stunden)
					{
						if (p.Ressource.ID == r.ID)
						{
							entfernt.Add(p);
						}
					}
					// Only the local hours collection is trimmed here; the hours list is then
					// refilled from it.
					foreach (Projektstunde p in entfernt)
					{
						stunden.Remove(p);
					}
					ProjektstundenLaden();
					OnÄnderung();
				}
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		/// Aktualisiert den ListViewItem mit den Daten aus der Projektstunde.
		/// </summary>
		private void UpdateProjektstundenItem(ListViewItem LVI)
		{
			// Unlike UpdateRessourcenItem there are no null checks, so a missing Ressource,
			// Mitarbeiter or Kontaktdaten throws a NullReferenceException.
			Projektstunde stunden = (Projektstunde)LVI.Tag;
			LVI.SubItems[chVorname.Index].Text = stunden.Ressource.Mitarbeiter.Kontaktdaten.Vorname;
			LVI.SubItems[chNachname.Index].Text = stunden.Ressource.Mitarbeiter.Kontaktdaten.Nachname;
			LVI.SubItems[chBemerkungen.Index].Text = stunden.Bemerkungen;
			// The date is filled even though the designer gives the Datum column a width of zero.
			LVI.SubItems[chDatum.Index].Text = Format.Date(stunden.Datum);
			LVI.SubItems[chStunden.Index].Text = Format.Menge(stunden.Stunden);
			string wert = stunden.Berechnet ? Sprachtools.S_Ja : Sprachtools.S_Nein;
			LVI.SubItems[chBerechnet.Index].Text = wert;
		}

		/// <summary>
		/// Aktualisiert den ListViewItem mit den Daten aus der Ressource.
		/// </summary>
		private void UpdateRessourcenItem(ListViewItem LVI)
		{
			// Rows whose Tag is not a Ressource are left as they are.
			Ressource r = LVI.Tag as Ressource;
			if (r == null)
			{
				return;
			}

			// These checks throw before any cell is written, so a row either gets all its values
			// or none.
			if (r.Mitarbeiter == null)
			{
				throw new Exception(Sprachtools.Translate("Der Mitarbeiter wurde nicht richtig initialisiert."));
			}
			if (r.Mitarbeiter.Kontaktdaten == null)
			{
				throw new Exception(Sprachtools.Translate("Die Kontaktdaten des Personals wurde nicht richtig initialisiert."));
			}

			LVI.SubItems[chMAName.Index].Text = r.Mitarbeiter.Kontaktdaten.Nachname;
			LVI.SubItems[chMAVName.Index].Text = r.Mitarbeiter.Kontaktdaten.Vorname;
			LVI.SubItems[chMASoll.Index].Text = r.SollStunden.ToString("n2");
			LVI.SubItems[chMAIst.Index].Text = r.IstStunden.ToString("n2");
			// Example: Soll 40 and Ist 42.5 give a saldo of -2.50, shown in bold red; Soll 40 and
			// Ist 30 give 10.00 in the row's normal style.
			decimal saldo = r.SollStunden - r.IstStunden;
			LVI.SubItems[chMASaldo.Index].Text = saldo.ToString("n2");

			if (saldo < 0)
			{
				LVI.UseItemStyleForSubItems = false;
				LVI.SubItems[chMASaldo.Index].Font = new Font(LVI.Font, FontStyle.Bold);
				LVI.SubItems[chMASaldo.Index].ForeColor = Color.Red;
			}
			else
			{
				// Both branches turn off the item style for subitems; this one restores font and
				// color, so a row whose saldo goes from negative back to zero or more loses its
				// red marking.
				LVI.UseItemStyleForSubItems = false;
				LVI.SubItems[chMASaldo.Index].Font = LVI.Font;
				LVI.SubItems[chMASaldo.Index].ForeColor = LVI.ForeColor;
			}
		}

		#endregion

		#region Ereignismethoden

		private void lvProjektstunden_gewaehlt(object sender, MouseEventArgs e)
		{
			// A click on the hours list marks it as the target for Löschen.
			isRessourcenLV = false;
			isProjektStundenLV = true;
		}

		private void lvProjektstunden_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (lvProjektstunden.SelectedItems.Count == 0 || lvProjektstunden.SelectedItems[0].Tag == null)
			{
				return;
			}

			using (ProjektstundenDialog d = new ProjektstundenDialog((Projektstunde)lvProjektstunden.SelectedItems[0].Tag))
			{
				if (d.ShowDialog(this) == DialogResult.OK)
				{
					// Only the edited hour row is rewritten, but every resource row is refreshed
					// because their totals are derived from the hours.
					UpdateProjektstundenItem(lvProjektstunden.SelectedItems[0]);
					RessourcenAktualisieren();
					OnÄnderung();
				}
			}
		}

        private void lvProjektstunden_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// The new hour is added to the collection before the dialog opens, and the list is
			// reloaded only if the dialog returns OK. Otherwise the hour is removed again.
			Projektstunde p = new Projektstunde(GewählteRessource);
			// The hours list allows new entries only when a resource is selected, so
			// GewählteRessource is expected to be set here.
			stunden.Add(p);

			using (ProjektstundenDialog d = new ProjektstundenDialog(p))
			{
				if (d.ShowDialog(this) == DialogResult.OK)
				{
					// Reloading the hours list adds the new hour as a row, filtered by the still
					// selected resource.
					ProjektstundenLaden();
					RessourcenAktualisieren();
					OnÄnderung();
				}
				else
				{
					stunden.Remove(p);
				}
			}
		}

        private void lvProjektstunden_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			ProjektstundenLöschen();
		}

        private void lvProjektstunden_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selection changes in the hours list set the same flags as a click, so keyboard
			// selection also targets this list.
			isRessourcenLV = false;
			isProjektStundenLV = true;
		}

		private void lvRessourcen_gewaehlt(object sender, MouseEventArgs e)
		{
			isRessourcenLV = true;
			isProjektStundenLV = false;
		}

        private void lvRessourcen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			RessourcenBearbeiten();
		}

        private void lvRessourcen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			RessourcenHinzufügen();
		}

        private void lvRessourcen_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			RessourcenLöschen();
		}

        private void lvRessourcen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The hours list is refilled for the new selection; when the selection is cleared, it
			// shows all hours again.
			ProjektstundenLaden();
			isRessourcenLV = true;
			isProjektStundenLV = false;
		}

		#endregion

		#endregion
	}

	#endregion
}
