/*
 * Drives the column-mapping and function pages of the import dialog, using the current script in
 * aktProfil.AktuellesSkript as the shared state that every handler reads and writes. The encoding,
 * separator, header-row and trim controls save their value into the script and then redraw the
 * previews, either through MaskenLaden or directly through the preview writers. File columns are
 * assigned to target fields either with the transfer button or by dragging from lvDateiAnsicht
 * onto lvZephirAnsicht, and each assignment is recorded as a field mapping in the script. Filter
 * and replace functions are built from four combo boxes and two text boxes and kept in the script
 * as one newline-separated string. While Ladevorgang is true, the selection handlers skip their
 * work so that filling the controls does not write back into the script.
 */
using WindowsControlLibrary.Interfaces;
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerimport.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace Benutzerimport.Dialoge
{
	public partial class Importdialog : WindowsControlLibrary.ZephirBaseForm, IImportDialog
	{

		#region 	Maskensteuern
		/// <summary>
		/// Turns the stored additional separator code into a combo index by range, for example 9
		/// gives 33, 50 gives 50 - 43 = 7, 70 gives 70 - 69 = 1 and 100 gives 100 - 95 = 5. Values
		/// from 10 to 47 are offset by 33, and any negative value selects index 0.
		/// </summary>
		private void ZusatzZeichenSelektieren()
		{
			//Selektieren des Zusatztrennzeichens

			if(aktProfil.AktuellesSkript.Zusatztrennzeichen>=0)
			{
				if(aktProfil.AktuellesSkript.Zusatztrennzeichen==9)
				{
					cbZusatztrennzeichen.SelectedIndex = 33;
				}
				if(aktProfil.AktuellesSkript.Zusatztrennzeichen>47)
				{

					if(aktProfil.AktuellesSkript.Zusatztrennzeichen>64)
					{
						if(aktProfil.AktuellesSkript.Zusatztrennzeichen>96)
							cbZusatztrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Zusatztrennzeichen - 95;
						else
							cbZusatztrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Zusatztrennzeichen - 69;
					}
					else
						cbZusatztrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Zusatztrennzeichen - 43;
				}
				else if( aktProfil.AktuellesSkript.Zusatztrennzeichen != 9 )
					cbZusatztrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Zusatztrennzeichen - 33;
			}
			else
			{
				cbZusatztrennzeichen.SelectedIndex=0;
			}
			// Only -1 leaves the combo text as it is; every other value, including other
			// negatives, copies the Zeichensatz entry at the chosen index into the text.
			if(aktProfil.AktuellesSkript.Zusatztrennzeichen!=-1)
			{
				cbZusatztrennzeichen.Text = this.Zeichensatz[cbZusatztrennzeichen.SelectedIndex].ToString();
			}
			
		}//ZusatzZeichenSelektieren()

		/// <summary>
		/// The enum's numeric value is used directly as the index, so Codierung.NULL, ASCII and
		/// ANSI must be 0, 1 and 2 to match the mapping in cbCodierung_SelectedIndexChanged.
		/// </summary>
		private void CodierungSelektieren()
		{
			//Selektieren der Codierung

			this.cbCodierung.SelectedIndex = (int)(aktProfil.AktuellesSkript.Codierung);
		}
		#endregion

		#region Steuerelementereignisse

		/// <summary>
		/// Checking the box sets the script's start index to 1, which treats the first line as
		/// column names; unchecking it sets the index to 0.
		/// </summary>
		private void cbSpaltenNamen_LostFocus(object sender, System.EventArgs e)
		{

			///<summary>
			///Speichern der Option Spaltennamen abspeichern
			///Aktualisieren der Maske und Einstellungen je nach Status
			///</summary>
			if (aktProfil!=null && aktProfil.AktuellesSkript!=null)
			{
				if(this.cbSpaltenNamen.Checked)
				{
					// Returning when the value is unchanged means the previews are only rebuilt on
					// a real change of the option.
					if (aktProfil.AktuellesSkript.Startindex == 1)
						return;
					else
						aktProfil.AktuellesSkript.Startindex = 1; 
				}
				else
				{
					if (aktProfil.AktuellesSkript.Startindex == 0)
						return;
					else
						aktProfil.AktuellesSkript.Startindex = 0; 
				}
				// Without a chosen encoding there is no readable file content, so the three
				// previews are only refreshed when Codierung is not NULL.
				if(aktProfil.AktuellesSkript.Codierung != Codierung.NULL)
				{
					DatenSatzVorAnsicht1Beschreiben();
					DatenSatzVorAnsicht2Beschreiben();
					lvDateiAnsichtBeschreiben();
				}
			}
		}//cbSpaltenNamen_LostFocus()

		/// <summary>
		/// Saves the trim option and rebuilds the previews, but only when the box differs from the
		/// stored value and an encoding has been chosen.
		/// </summary>
		private void cbTrimmen_LostFocus(object sender, System.EventArgs e)
		{
			///<summary>
			///Speichern der Trimm-Option
			///Aktualisieren der Maske und Einstellungen je nach Status
			///</summary>
			if (aktProfil!=null && aktProfil.AktuellesSkript!=null && aktProfil.AktuellesSkript.Codierung != Codierung.NULL)
			{
				if(aktProfil.AktuellesSkript.Trimmen == this.cbTrimmen.Checked)
					return;
				else
					aktProfil.AktuellesSkript.Trimmen = this.cbTrimmen.Checked;
			
				DatenSatzVorAnsicht1Beschreiben();
				DatenSatzVorAnsicht2Beschreiben();
				lvDateiAnsichtBeschreiben();
			}
		}//cbTrimmen_LostFocus()

		/// <summary>
		/// Splits the group box between the two list views and keeps the transfer and remove
		/// buttons centred between them at fixed heights.
		/// </summary>
		private void groupBox3_Resize(object sender, System.EventArgs e)
		{
			///<summary>
			///Vergrößern der Maske
			///</summary>
			this.lvDateiAnsicht.Width = groupBox3.Width/2-26;
			// Adding 1 before halving rounds up for odd widths, so with width 301 the left view is
			// 150 - 26 = 124 wide and the right one 151 - 26 = 125, placed at x = 170.
			this.lvZephirAnsicht.Width = (groupBox3.Width+1)/2 -26;
			this.lvZephirAnsicht.Location = new Point(groupBox3.Width/2 +  20, 16);
			this.buÜbernehmen.Location = new Point(groupBox3.Width/2 - 15, 208);
			this.buEntfernen.Location = new Point (groupBox3.Width/2 - 15, 248);
		}//grupBox3_Resize


		/// <summary>
		/// Ignored while loading, so filling the combo does not overwrite the script's encoding.
		/// </summary>
		private void cbCodierung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			///<summary>
			///Speichern der Codierung
			///Neuladen der Importeinstellungen
			///</summary>
			if (aktProfil!=null && !Ladevorgang)
			{
				// Indices other than 0 to 2 leave the stored encoding unchanged but still reload
				// the page.
				switch(cbCodierung.SelectedIndex)
				{
					case 0:
				aktProfil.AktuellesSkript.Codierung = Codierung.NULL;
						break;
					case 1:
						aktProfil.AktuellesSkript.Codierung = Codierung.ASCII;
						break;
					case 2:
						aktProfil.AktuellesSkript.Codierung = Codierung.ANSI;
						break;
				}
				// The flag is true only while MaskenLaden runs and is reset straight after it, so
				// any code reading it during the reload sees true.
				cbTrennzeichenInRuheLassen=true;
				MaskenLaden();
				cbTrennzeichenInRuheLassen=false;
				UpdateButtons();
			}
		}//cbCodierung_SelectedIndexChanged

		/// <summary>
		/// Index 0 is never saved here, so the stored separator keeps its old value when the empty
		/// entry is picked.
		/// </summary>
		private void cbTrennzeichen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			///<summary>
			///Speichern des Zeichens
			///Aktualisieren der Maske
			///</summary>

			if(!Ladevorgang)
			{
				// The index is turned into a code by range: 1 to 15 add 32, 16 to 22 add 42, 23 to
				// 28 add 68, 34 gives 9, and any other index above 28 adds 94. For example, index
				// 20 gives 20 + 42 = 62.
				if(this.cbTrennzeichen.SelectedIndex>0)
				{
					if(this.cbTrennzeichen.SelectedIndex + 32 > 47)
					{
						if(this.cbTrennzeichen.SelectedIndex + 42 > 64)
						{
							if(this.cbTrennzeichen.SelectedIndex + 68 > 96)
							{
								if(this.cbTrennzeichen.SelectedIndex + 94 == 128)
									aktProfil.AktuellesSkript.Trennzeichen = 9;
								else
									aktProfil.AktuellesSkript.Trennzeichen = this.cbTrennzeichen.SelectedIndex+94;
							}
							else
								aktProfil.AktuellesSkript.Trennzeichen = this.cbTrennzeichen.SelectedIndex+68;
						}
						else
							aktProfil.AktuellesSkript.Trennzeichen = this.cbTrennzeichen.SelectedIndex+42;
					}
					else
						aktProfil.AktuellesSkript.Trennzeichen = this.cbTrennzeichen.SelectedIndex+32;

					MaskenLaden();
					UpdateButtons();

				}
			}
		}//cbTrennzeichen_SelectedIndexChanged


		/// <summary>
		/// Works like cbTrennzeichen_SelectedIndexChanged, but index 0 stores -1 as the additional
		/// separator instead of being ignored.
		/// </summary>
		private void cbZusatztrennzeichen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			///<summary>
			///Speichern des Zusatzzeichens
			///Aktualisieren der Maske
			///</summary>	

			if(!Ladevorgang)
			{
				// A missing profile is checked only after the index test and before the first
				// write to aktProfil.
				if(this.cbZusatztrennzeichen.SelectedIndex>=0)
				{
					if(this.aktProfil == null)
						return;

					// Same ranges as for the main separator: index 5 gives 37, index 25 gives 93
					// and index 34 gives 9.
					if(this.cbZusatztrennzeichen.SelectedIndex + 32 > 47)
					{
						if(this.cbZusatztrennzeichen.SelectedIndex + 42 > 64)
						{
							if(this.cbZusatztrennzeichen.SelectedIndex + 68 > 96)
							{
								if(this.cbZusatztrennzeichen.SelectedIndex + 94 == 128)
									aktProfil.AktuellesSkript.Zusatztrennzeichen = 9;
								else
									aktProfil.AktuellesSkript.Zusatztrennzeichen = this.cbZusatztrennzeichen.SelectedIndex+94;
							}
							else
								aktProfil.AktuellesSkript.Zusatztrennzeichen = this.cbZusatztrennzeichen.SelectedIndex+68;
						}
						else
							aktProfil.AktuellesSkript.Zusatztrennzeichen = this.cbZusatztrennzeichen.SelectedIndex+42;
					}
					else if (this.cbZusatztrennzeichen.SelectedIndex != 0)
							aktProfil.AktuellesSkript.Zusatztrennzeichen = this.cbZusatztrennzeichen.SelectedIndex+32;
						else
							aktProfil.AktuellesSkript.Zusatztrennzeichen = -1;

					// Unlike a change of the main separator, this reload runs with
					// cbTrennzeichenInRuheLassen set, the same as a change of encoding.
					cbTrennzeichenInRuheLassen = true;
					MaskenLaden();
					cbTrennzeichenInRuheLassen = false;
					UpdateButtons();

				}
			}
		}//cbZusatztrennzeichen_SelectedIndexChanged


		/// <summary>
		/// Shows one row per file column for the record chosen in dpDatensatz: the column number
		/// first, then that record's value, trimmed if the script asks for it.
		/// </summary>
		private void lvDateiAnsichtBeschreiben()
		{
			///<summary>
			///Dateiansicht
			///</summary>
			
			if (this.basis == null)
				return;

			// The view is cleared even when there is no content or profile, so stale rows never
			// remain.
			this.lvDateiAnsicht.Items.Clear();
			if( (basis.DateiInhalt != null ) & (aktProfil != null) )
                for (int i = 0; i < basis.AnzahlSpalten; i++)
				{
					ListViewItem insert = new ListViewItem();	
					this.lvDateiAnsicht.Items.Add( insert );
					// The record field is 1-based, so a text of "3" reads row index 2 of
					// DateiInhalt; a non-numeric text makes Int32.Parse throw a FormatException.
					insert.SubItems[0].Text = i.ToString();
					if (aktProfil.AktuellesSkript.Trimmen)
                        insert.SubItems.Add(basis.DateiInhalt[Int32.Parse(dpDatensatz.Text) - 1, i].Trim());
					else
                        insert.SubItems.Add(basis.DateiInhalt[Int32.Parse(dpDatensatz.Text) - 1, i]);
				}
		 }//lvDateiAnsichtBeschreiben()


		 /// <summary>
		 /// Builds one row per target field: the type in the first cell, the field name in the
		 /// second and two empty cells, where the third cell later holds the assigned source
		 /// column.
		 /// </summary>
		 private void lvZephirAnsichtBeschreiben()
		 {
			 ///<summary>
			 ///Zu belegene Felder einlesen
			 ///</summary>

			 this.lvZephirAnsicht.Items.Clear();
			
			 for(int i=0; i<this.Felder.Count;i++)
			 {
				 ListViewItem insert = new ListViewItem();	
				 this.lvZephirAnsicht.Items.Add( insert );
			 	 // Typen may be shorter than Felder; rows beyond it get a translated empty text as
			 	 // their type.
			 	 if(i<this.Typen.Count)
				 	insert.SubItems[0].Text =  Typen[i].ToString();
				 else
				 	insert.SubItems[0].Text = Sprachtools.Translate("");
				 insert.SubItems.Add(this.Felder[i].ToString());
				 insert.SubItems.Add("");
				 insert.SubItems.Add("");
			 }
		 }//lvZephirAnsichtBeschreiben()

		 /// <summary>
		 /// The combo is hidden in every case, because only the default assignment is used.
		 /// </summary>
		 private void GegebenfallsCbBelegeSichtbarMachen()
		 {
		 	
		 	///<summary>
		 	///Jetzt wird immer nur mit der Standardbelegung belegt
		 	///</summary>
		 	this.cbBelege.Visible = false;
		 }
		#region Drag und Drop
		/// <summary>
		/// Assigns the selected file columns to the focused target row, and only acts when both
		/// views have a selection.
		/// </summary>
		private void NeueZuordnungErstellen()
		{
				///<summary>
				///Spalten zuordnen mit noch vorhandenen
				///</summary>
				if(this.lvZephirAnsicht.SelectedItems.Count > 0 &
					this.lvDateiAnsicht.SelectedItems.Count > 0)
				{
					this.aktProfil.SetModified();
					UpdateButtons();
					// With several file columns selected, their numbers are joined with commas,
					// for example "1,3,4", and shown in the target row; this branch adds no
					// mapping to the script.
					if(lvDateiAnsicht.SelectedItems.Count > 1)
					{
						string Vereinigung = null;
						for(int j = 0; j < lvDateiAnsicht.SelectedItems.Count;j++)
						{
							Vereinigung = Vereinigung + 
								lvDateiAnsicht.SelectedItems[j].SubItems[0].Text;

							if(j < lvDateiAnsicht.SelectedItems.Count-1)
								Vereinigung = Vereinigung + ",";
						}
						lvZephirAnsicht.Items[lvZephirAnsicht.FocusedItem.Index].SubItems[2].Text =
							Vereinigung;
					}
					else
					{
						// For a single column, the source index is taken from the selection, while
						// the type texts come from the second cell of each view's focused row.
						int quellfeldindex = lvDateiAnsicht.SelectedItems[0].Index;
						string quellfeldtyp = lvDateiAnsicht.Items[lvDateiAnsicht.FocusedItem.Index].SubItems[1].Text;
						int zielfeldindex = lvZephirAnsicht.SelectedItems[0].Index;
						string zielfeldtyp = lvZephirAnsicht.Items[lvZephirAnsicht.FocusedItem.Index].SubItems[1].Text;

						// Records the mapping in the script first and then shows the source column
						// number in the target's third cell and marks the row beige.
						this.aktProfil.AktuellesSkript.NeueFeldzuordnung(quellfeldindex,quellfeldtyp, zielfeldindex, zielfeldtyp );
						lvZephirAnsicht.Items[lvZephirAnsicht.FocusedItem.Index].SubItems[2].Text =
							lvDateiAnsicht.SelectedItems[0].SubItems[0].Text;
						lvZephirAnsicht.Items[lvZephirAnsicht.FocusedItem.Index].BackColor = Color.Beige;
					}
				}
		}

		private void Zuordnung_Uebernehmen()
		{
			for(int i = 0;i<this.lvZephirAnsicht.Items.Count;i++)
			{
				if(lvZephirAnsicht.Items[i].SubItems[2].Text != "")
				{
					//Suchen im Skript
					for(int k = 0; k<this.aktProfil.AktuellesSkript.Feldzuordnung.Count;k++)
					{
						FeldZuordnung fzu = (FeldZuordnung)aktProfil.AktuellesSkript.Feldzuordnung[k];
						if(fzu.Quellfeldindex.ToString() == lvZephirAnsicht.Items[i].SubItems[2].Text &
							fzu.Zielfeldindex == lvZephirAnsicht.Items[i].Index)
							k = aktProfil.AktuellesSkript.Feldzuordnung.Count;
					}
				}
			}
		}//Zuordnung_Uebernehmen()

		/// <summary>
		/// Must run after both list views are filled, because their item counts limit which stored
		/// mappings can be shown.
		/// </summary>
		private void ZuordnungenLaden()
		{
			///<summary>
			///blendet die im Skript vorhandenen Zuordnungen ein
			///</summary>
			if(this.aktProfil == null || this.aktProfil.AktuellesSkript == null)
				return;

			int anzahlquelle = lvDateiAnsicht.Items.Count;
			int anzahlziel = lvZephirAnsicht.Items.Count;

			foreach(FeldZuordnung fz in aktProfil.AktuellesSkript.Feldzuordnung)
			{
				// Mappings whose source or target index falls outside the current views are
				// skipped; if two mappings name the same target, the later one wins the display.
				if(fz.Quellfeldindex < anzahlquelle &
					fz.Quellfeldindex >= 0 &
					fz.Zielfeldindex < anzahlziel &
					fz.Zielfeldindex >= 0 )
				{
					this.lvZephirAnsicht.Items[fz.Zielfeldindex].SubItems[2].Text = fz.Quellfeldindex.ToString();
					this.lvZephirAnsicht.Items[fz.Zielfeldindex].BackColor = Color.Beige;
				}
			}
		}//ZuordnungenLaden()

		/// <summary>
		/// Removes the mapping of the focused target row from the script and clears its display,
		/// but only when one of its two assignment cells has text.
		/// </summary>
		private void ZuordnungEntfernung()
		{
			///<summary>
			///Datenklasse Importskript aktualisieren
			///Feldzuordnung entfernen
			///</summary>
			if( this.lvZephirAnsicht.SelectedItems.Count == 0 | 
				this.lvZephirAnsicht.FocusedItem == null)
				return;

			// The focused row's index is used as the target field index, so it must match the
			// Zielfeldindex values stored in the script.
			int zielfeld = lvZephirAnsicht.FocusedItem.Index;

			if(lvZephirAnsicht.Items[zielfeld].SubItems[2].Text != "" |
				lvZephirAnsicht.Items[zielfeld].SubItems[3].Text != "")
			{
				//genau dieses FZ aus der Datenstruktur löschen
				//Damit die übrigen Zuordnungen nicht verloren gehen.
				this.aktProfil.AktuellesSkript.FeldZuordnungEntfernen(zielfeld);
				
				lvZephirAnsicht.Items[zielfeld].SubItems[2].Text = Sprachtools.Translate("");
				this.lvZephirAnsicht.Items[zielfeld].SubItems[3].Text = Sprachtools.Translate("");

				// Beige is kept for a protected view; otherwise the row goes back to white to show
				// it has no assignment.
				lvZephirAnsicht.Items[zielfeld].BackColor = (this.lvZephirAnsicht.Protected)? Color.Beige : Color.White;
				
				this.aktProfil.SetModified();
				UpdateButtons();
			}
		}//ZuordnungEntfernung()



		#endregion

		#region 	Statusupdate
		///<param name="maximaleAnzahlAnDatensaetze">
		///Maximalwert für Balken
		///</param>
		///<param name="erfolgreich">
		///Anzahl der bisher erfolgreich verarbeiteten Datensätze
		///</param>
		///<param name="fehlgeschlagen">
		///Anzahl der bisher fehlgeschlagen verarbeiteten Datensätze
		///</param>
		///<param name="aktion">
		///Aktion
		///</param>
		public void obj_fortgeschritten(int maximaleAnzahlAnDatensaetze,int erfolgreich, int fehlgeschlagen,int increment,string aktion)
		{
			// The bar limit is passed on every call, and then the bar advances by increment, not
			// to an absolute position.
			LadebalkenFürSkripte(maximaleAnzahlAnDatensaetze);
			//eintragen
			pBSkripte.Increment(increment);
			// Each Update call repaints the control at once, so progress shows even while the
			// calling code keeps the UI thread busy.
			pBSkripte.Update();
			tbErfolgreich.Text = erfolgreich.ToString();  
			tbErfolgreich.Update();
			tbFehlgeschlagen.Text = fehlgeschlagen.ToString();  
			tbFehlgeschlagen.Update();
			tbStatus.Text = aktion;
			tbStatus.Update();
		}
		#endregion
		#endregion
		
		/// <summary>
		/// Starts a move drag of the dragged file column unless the file view is protected.
		/// </summary>
		private void lvDateiAnsicht_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if(this.lvDateiAnsicht.Protected)
				return;
			DoDragDrop(e.Item,DragDropEffects.Move);
		}

		/// <summary>
		/// Drop coordinates come in screen units and are converted to the list's client area before
		/// looking up the target row.
		/// </summary>
		private void lvZephirAnsicht_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(this.lvZephirAnsicht.Protected)
				return;
			// Point, an dem das Objekt gedroppt wurde
			Point screenPoint = ((Control)((ZephirListView) sender)).PointToClient(new Point(e.X,e.Y));
	
			// ListViewItem an diesem Point
			ListViewItem DropTarget = ((ListView)((ZephirListView) sender)).GetItemAt(screenPoint.X, screenPoint.Y);
			// A drop beside the rows finds no item and changes nothing.
			if(DropTarget!=null)
			{
				this.aktProfil.SetModified();
				UpdateButtons();
				DropTarget.BackColor = Color.Beige;
				// The source is the first selected item of the file view, not the dragged object
				// carried in the drag data.
				DropTarget.SubItems[2].Text = lvDateiAnsicht.SelectedItems[0].SubItems[0].Text;

				int quellfeldindex = lvDateiAnsicht.SelectedItems[0].Index;
				string quellfeldtyp = lvDateiAnsicht.SelectedItems[0].SubItems[1].Text;

				int zielfeldindex = DropTarget.Index;
				string zielfeldtyp = DropTarget.SubItems[1].Text;
				
				this.aktProfil.AktuellesSkript.NeueFeldzuordnung(quellfeldindex,quellfeldtyp, zielfeldindex, zielfeldtyp );
			}
		}

		private void lvZephirAnsicht_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(this.lvZephirAnsicht.Protected)
				return;

			// When the view is protected the effect is left as it was, so the view does not grant
			// the move.
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Remembers the name of the focused target field from its second cell.
		/// </summary>
		private void lvZA_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lvZephirAnsicht.FocusedItem != null)
			{
				this.feldname = lvZephirAnsicht.Items[lvZephirAnsicht.FocusedItem.Index].SubItems[1].Text;
			}
		}


		/// <summary>
		/// Clamps the record number to the range from 1 to the file's row count and redraws the
		/// file view for that record.
		/// </summary>
		private void dpDatensatz_Click(object sender, System.EventArgs e)
		{
			//Ausgabe aktualisieren!
			try
			{
				dpDatensatz.Minimum = 1;
				// The maximum is reset from basis on every click, so it follows a file that was
				// read again.
				dpDatensatz.Maximum = basis.AnzahlZeilen;
				if(Int32.Parse(dpDatensatz.Text)< dpDatensatz.Minimum)
					dpDatensatz.Text = this.dpDatensatz.Minimum.ToString();
				if(Int32.Parse(dpDatensatz.Text)> dpDatensatz.Maximum)
					dpDatensatz.Text = this.dpDatensatz.Maximum.ToString();
				lvDateiAnsichtBeschreiben();
			}
			catch(NullReferenceException)
			{
				// A missing basis shows up here as a NullReferenceException; the number is reset
				// to 1 and a notice says that no import file is present.
				this.dpDatensatz.Text = Sprachtools.Translate("1");
				WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Keine ImportDatei vorhanden!"));
			}
		}

		/// <summary>
		/// Scrolling the wheel goes through the same clamping and redraw as a click.
		/// </summary>
		private void dpDatensatz_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			dpDatensatz_Click(sender,e);
		}

		private void buEntfernen_Click(object sender, System.EventArgs e)
		{
			this.ZuordnungEntfernung();
		}

		private void buÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.NeueZuordnungErstellen();
		}

		#region Funktionen
		/// <summary>
		/// The controls are locked or unlocked before LadelvFunktionen sets the activation box from
		/// the script, so the protection follows the box as it was before loading.
		/// </summary>
		private void InitFunktionen()
		{
			///<summary>
			///Funktionsmöglichkeiten
			///</summary>
			AktiviereFunktionen();
			LadelvFunktionen();
			InitcbAnzDatensätze();
			InitcbSpalten();
			InitcbOperator();
			InitcbAktion();
		}

		/// <summary>
		/// The function controls can be edited only when functions are activated and the dialog is
		/// in edit mode.
		/// </summary>
		private void AktiviereFunktionen()
		{
			if(this.cbFunktionenAktivieren.Checked && editiermodus)
			{
				this.lvFunktionen.Protected = false;
				this.cbDatensätze.Protected = false;
				this.cbSpalte.Protected = false;
				this.cbOperator.Protected = false;
				this.cbAktion.Protected = false;
				this.tbBenutzerwert1.Protected = false;
				// The second user value stays protected in both branches.
				tbBenutzerwert2.Protected = true;
				return;
			}
			this.lvFunktionen.Protected = true;
			this.cbDatensätze.Protected = true;
			this.cbSpalte.Protected = true;
			this.cbOperator.Protected = true;
			this.cbAktion.Protected = true;
			this.tbBenutzerwert1.Protected = true;
			this.tbBenutzerwert2.Protected = true;
		}

		/// <summary>
		/// Fills the function list from the script's FunktionsCode, one item per line, and sets the
		/// activation box; nothing happens while Ladevorgang is true or when there is no code.
		/// </summary>
		private void LadelvFunktionen()
		{
			///<summary>
			///Im Skript stehen die Funktionen zeilenweise
			///</summary>
			string[] Funktionen = null;

			if(!Ladevorgang && aktProfil.AktuellesSkript != null && aktProfil.AktuellesSkript.FunktionsCode != null)
			{
				Funktionen = aktProfil.AktuellesSkript.FunktionsCode.Split('\n');
				lvFunktionen.Items.Clear();
				foreach(string fkt in Funktionen)
				{
					// Empty lines are skipped, including the one after the trailing newline
					// written by FunktionsCodeInSkriptAktualisieren.
					if(fkt != "")
					{
						ListViewItem item = new ListViewItem();
						lvFunktionen.Items.Add(item);
						item.SubItems.Add(fkt);
					}
				}
				FunktionenNummerieren();
					

				if(aktProfil.AktuellesSkript.FunktionenAktiviert)
					this.cbFunktionenAktivieren.Checked=true;
				else
					this.cbFunktionenAktivieren.Checked=false;
			}
		}
		
		
		/// <summary>
		/// The first entry is empty, and AktuelleFunktionÜberprüfen treats an empty choice as an
		/// unfilled field; the same holds for the other function combos.
		/// </summary>
		private void InitcbAnzDatensätze()
		{
			cbDatensätze.Items.Clear();
			cbDatensätze.Items.Add("");
			cbDatensätze.Items.Add("Nur");
			cbDatensätze.Items.Add("Alle außer");
			cbDatensätze.Items.Add("Alle");
		}
		//InitcbAnzDatensätze()

		private void InitcbSpalten()
		{
			// Lists one entry per file column as "Spalte n", counted from 0 to match the column
			// numbers in the file view; with no basis only the empty entry remains.
			cbSpalte.Items.Clear();
			cbSpalte.Items.Add("");
            // Selecting the empty entry here resets the column choice whenever the list is
            // rebuilt.
            cbSpalte.SelectedIndex = 0;
            if (basis != null)
            {
                for (int i = 0; i < basis.AnzahlSpalten; i++)
                {
                    cbSpalte.Items.Add("Spalte " + i.ToString());
                }
            }
		}//InitcbSpalten()

		/// <summary>
		/// The operator texts are stored word for word in the function line, so changing them
		/// changes the lines that FunktionsSatzKonstruieren produces and that the duplicate check
		/// compares.
		/// </summary>
		private void InitcbOperator()
		{
			cbOperator.Items.Clear();
			cbOperator.Items.Add("");
			cbOperator.Items.Add("mit der Bezeichnung");
			cbOperator.Items.Add("mit genau der Bezeichnung");
			cbOperator.Items.Add("die kleiner als");
			cbOperator.Items.Add("die kleiner gleich");
			cbOperator.Items.Add("die gleich");
			cbOperator.Items.Add("die größer gleich");
			cbOperator.Items.Add("die größer als");
		}
		//InitcbOperator()

		private void InitcbAktion()
		{
			// As with the operators, these action texts go into the function line;
			// AktuelleFunktionÜberprüfen tests for the exact text "ersetzen durch".
			cbAktion.Items.Clear();
			cbAktion.Items.Add("");
			cbAktion.Items.Add("importieren");
			cbAktion.Items.Add("nicht importieren");
			cbAktion.Items.Add("ersetzen durch");
		}
		//InitcbAktion()


		#region Datensatzansicht

		private void DatenSatzVorAnsicht2Beschreiben()
		{
			///<summary>
			///Auslesen der Datei und Anzeigen im DatenSatzVorAnsicht2 
			///</summary>
			if (this.basis == null)
				return;

			// Clear removes the columns as well as the rows, so the header is rebuilt each time
			// from the first file row.
			this.lvDatenSatzVorAnsicht2.Clear();
			if( basis.DateiInhalt != null )
			{
				// At most 20 file rows are read; with column names on, row 0 becomes the header,
				// so at most 19 records appear.
				int zeilenanzahl=20;
				if (basis.AnzahlZeilen < 20)
					zeilenanzahl=basis.AnzahlZeilen;

				tbFeldanzahl.Text = basis.AnzahlSpalten.ToString();

				bool firstrow = true;
				try
				{
                    if (basis.TextDateiErfolgreichAusgelesen())
                    {
                        for (int i = 0; i < zeilenanzahl; i++)
                        {
                            ListViewItem insert = new ListViewItem();

                            // With column names on, the first row's item is created but never
                            // added, so its cells only name the columns.
                            if ((!this.cbSpaltenNamen.Checked) || (i > 0))
                                this.lvDatenSatzVorAnsicht2.Items.Add(insert);

                            for (int j = 0; j < basis.AnzahlSpalten; j++)
                            {
                                // Columns are created only while reading the first row, each 70
                                // pixels wide and right aligned.
                                if (firstrow)
                                {
                                    if (this.cbSpaltenNamen.Checked)
                                    {
                                        if (aktProfil.AktuellesSkript.Trimmen)
                                            lvDatenSatzVorAnsicht2.Columns.Add(basis.DateiInhalt[i, j].Trim(), 70, System.Windows.Forms.HorizontalAlignment.Right);
                                        else
                                            lvDatenSatzVorAnsicht2.Columns.Add(basis.DateiInhalt[i, j], 70, System.Windows.Forms.HorizontalAlignment.Right);
                                    }
                                    else
                                        lvDatenSatzVorAnsicht2.Columns.Add("Spalte " + j.ToString(), 70, System.Windows.Forms.HorizontalAlignment.Right);

                                }
                                if ((!this.cbSpaltenNamen.Checked) || (i > 0))
                                {
                                    if (aktProfil.AktuellesSkript.Trimmen)
                                    {
                                        if (j == 0)
                                            insert.SubItems[0].Text = basis.DateiInhalt[i, j].Trim();
                                        else
                                            insert.SubItems.Add(basis.DateiInhalt[i, j].Trim());
                                    }
                                    else
                                    {
                                        if (j == 0)
                                            insert.SubItems[0].Text = basis.DateiInhalt[i, j];
                                        else
                                            insert.SubItems.Add(basis.DateiInhalt[i, j]);
                                    }
                                }
                            }
                            // Cleared after the first row, so later rows only add cells.
                            firstrow = false;

                        }
                        this.lvDatenSatzVorAnsicht2.GridLines = true;
                    }
                    else
                    {
                        // A file that was not read successfully gets one wide column with a note
                        // that it has no records.
                        lvDatenSatzVorAnsicht2.Columns.Add("", 800, HorizontalAlignment.Right);
                        this.lvDatenSatzVorAnsicht2.Items.Add("Die angegebene Datei enthält keine Datensätze");
                    }
				}
				catch(Exception)
				{
					// Any exception while filling the view leaves a single note row instead of the
					// records.
					this.lvDatenSatzVorAnsicht2.Items.Add("Datensätze konnten nicht angezeigt werden");
				}

			}

		}
		#endregion


		/// <summary>
		/// Throws an ApplicationException with a translated message for the first unmet rule, and
		/// returns normally only when the new function may be added.
		/// </summary>
		private void AktuelleFunktionÜberprüfen()
		{
			///<summary>
			///Überprüft Mindestanforderungen für eine neue Funktion
			///</summary>

      if ((this.cbDatensätze.Text == "") | 
				(this.cbSpalte.Text == "") | 
				(this.cbOperator.Text =="") |
				(this.cbAktion.Text == ""))
			{
			   throw new ApplicationException( Sprachtools.Translate("Bitte füllen Sie alle Felder aus!"));
			}
			else
			{
				// The replace action needs the second user value; every other action needs the
				// first one.
				if (this.cbAktion.Text == "ersetzen durch")
				{
					if (this.tbBenutzerwert2.Text == "")
						throw new ApplicationException( Sprachtools.Translate("Bitte füllen Sie auch den Benutzerwert2 aus!"));
				}
				else
				{
					if(this.tbBenutzerwert1.Text == "")
						throw new ApplicationException( Sprachtools.Translate("Bitte füllen Sie auch den Benutzerwert1 aus!"));
				}
				string Funktionscode = FunktionsSatzKonstruieren();
				// The new line is compared with each existing line using a culture-sensitive
				// CompareTo, and an equal line counts as a duplicate.
				for(int i = 0; i < lvFunktionen.Items.Count ;i ++)
				{
					if(this.lvFunktionen.Items[i].SubItems[1].Text.CompareTo( Funktionscode) == 0)
						throw new ApplicationException( Sprachtools.Translate("Die Funkion ist bereits vorhanden!"));
				}
			}
		}//AktuelleFunktionÜberprüfen()

		/// <summary>
		/// Copies the six field values into a Funktion and lets it produce the text line that is
		/// shown in the list and stored in the script.
		/// </summary>
		private string FunktionsSatzKonstruieren()
		{
			//Funktionen
			Funktion neueFunktion = new Funktion();
			neueFunktion.Datensätze = this.cbDatensätze.Text;
			neueFunktion.Spalte = this.cbSpalte.Text;
			neueFunktion.Operator = this.cbOperator.Text;
			neueFunktion.BenutzerWert1 = this.tbBenutzerwert1.Text;
			neueFunktion.BenutzerWert2 = this.tbBenutzerwert2.Text;
			
			neueFunktion.Aktion = this.cbAktion.Text;

			return neueFunktion.FunktionssatzKonstruieren();
		}

		/// <summary>
		/// Does not validate; it appends the new line, renumbers the list and rewrites the script's
		/// function code.
		/// </summary>
		private void FunktionErstellen()
		{
			string neuerFunktionsatz = FunktionsSatzKonstruieren();

			ListViewItem neuesFunktionsItem = new ListViewItem();
			lvFunktionen.Items.Add( neuesFunktionsItem );
			neuesFunktionsItem.SubItems.Add(neuerFunktionsatz);

			FunktionenNummerieren();
			FunktionsCodeInSkriptAktualisieren();

		}//FunktionErstellen()

		/// <summary>
		/// Removes the focused function, then renumbers and rewrites the script so list and script
		/// stay in step.
		/// </summary>
		private void FunktionEntfernen()
		{
			if(this.lvFunktionen.Items.Count > 0 &
			   this.lvFunktionen.FocusedItem != null)
			{
				this.lvFunktionen.Items.RemoveAt(this.lvFunktionen.FocusedItem.Index);
				FunktionenNummerieren();
				FunktionsCodeInSkriptAktualisieren();
			}
		}//FunktionEntfernen()

		/// <summary>
		/// Writes each item's position, counted from 0, into its first cell, so the numbers stay
		/// consecutive after an item is removed.
		/// </summary>
		private void FunktionenNummerieren()
		{
			///<summary>
			///Funktionen hochzählen
			///</summary>
			for(int i = 0; i < lvFunktionen.Items.Count; i++)
			{
				lvFunktionen.Items[i].SubItems[0].Text = i.ToString();
			}
		}

		/// <summary>
		/// Rebuilds the code from nothing: lines A and B give "A\nB\n", while an empty list leaves
		/// the code null.
		/// </summary>
		private void FunktionsCodeInSkriptAktualisieren()
		{
			this.aktProfil.AktuellesSkript.FunktionsCode = null;
			foreach(ListViewItem item in lvFunktionen.Items)
			{
				aktProfil.AktuellesSkript.FunktionsCode = aktProfil.AktuellesSkript.FunktionsCode + item.SubItems[1].Text + '\n';
			}
		}
		#endregion

		/// <summary>
		/// Parses the focused line back into a Funktion and shows its parts in the edit fields, so
		/// a stored function can be copied or changed.
		/// </summary>
		private void lvFunktionen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.lvFunktionen.FocusedItem != null)
			{
				Funktion Zeile = new Funktion(lvFunktionen.FocusedItem.SubItems[1].Text);
				this.cbDatensätze.Text = Zeile.Datensätze;
                this.cbSpalte.Text = Zeile.Spalte;
				this.cbOperator.Text = Zeile.Operator;
				this.cbAktion.Text = Zeile.Aktion;
                this.tbBenutzerwert1.Text = Zeile.BenutzerWert1;
                this.tbBenutzerwert2.Text = Zeile.BenutzerWert2;
			}
		}

	}//class Importdialog
}
