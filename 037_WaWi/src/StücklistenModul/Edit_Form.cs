using WindowsControlLibrary.Interfaces;
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls.ListViewControl;
using BelegeModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using ArtikelModul;
using AdressenModul;
using LieferantenkatalogModul;
using Fenvito.Base;
using WindowsControlLibrary.Globalization;
using Benutzerimport.Base;
using UserDialogs = Fenvito.Utilities.UserDialogs.UserDialogs;
#if CRYSTAL_NET_1
using ReportDocument = CrystalDecisions.CrystalReports.Engine.ReportDocument;
using Formulas = CrystalDecisions.CrystalReports.Engine.Formulas;
#else
using CrystalDecisions.CrystalReports.Engine;
#endif

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace StücklistenModul
{
	/// <summary>
	/// Zusammenfassung für Stücklistenschreibfeld.
	/// </summary>
	public partial class Edit_Form : FenvitoBaseForm, ICloseNotification
	{
		private strukturBLN BerechneListeNeu(String id, bool bRecursiv)
		{
		    FenvitoDataTable HauptTabelle;
		    FenvitoDataTable UnterTabelle;
			if(bRecursiv && rek_tiefe != 0)
			{
				HauptTabelle = new FenvitoDataTable(dbConn, "Stuecklisten", "SELECT StuecklistenID,PreislisteID,fpEKpreis,fpNetto FROM Stuecklisten WHERE StuecklistenID=" + id,null,new string[]{"StuecklistenID"} );
				UnterTabelle = new FenvitoDataTable(dbConn, StklstPosDbObj.TABBELEN_NAME, "SELECT Stklst_PosID,Art,ArtikelID,fpMenge,fpEK,fpEinzelpreis,fpEPMenge,fpGesamtpreis,DSZ,deziLohnminuten FROM "+StklstPosDbObj.TABBELEN_NAME+" WHERE StuecklistenID=" + id + " AND Art<>"+(sbyte)PositionsTyp.Text,null,new string[]{"Stklst_PosID"});
			}
			else
			{
				HauptTabelle = stklst.SL_DataTable;
				UnterTabelle = stklst.DataTable;
			}

			strukturBLN strStrukt = new strukturBLN(); 

		    decimal menge, posTotal, aEpMenge, artEinzelpreis, artEk, aRabatt, aLohn;
			int artikelId;
			bool ignoreTotal, noError;
		    int prlId = HauptTabelle.GetInt32("PreislisteID");

			UnterTabelle.First();  // so wir sind schonmal am Anfang
			while (!UnterTabelle.EOF)
			{
				PositionsTyp art = (PositionsTyp)UnterTabelle.GetSByte("Art");
				if (art == PositionsTyp.Artikel || art == PositionsTyp.Lieferposition || art == PositionsTyp.Stückliste || art == PositionsTyp.Arbeitszeit)
				{
					posTotal = 0;
					artEinzelpreis = 0;
					aLohn = 0;
					artEk = 0;
					aRabatt = 0;

					menge = UnterTabelle.GetDecimal("fpMenge");
					posTotal = UnterTabelle.GetDecimal("fpGesamtpreis");
					aEpMenge = UnterTabelle.GetDecimal("fpEPMenge");
					artikelId = UnterTabelle.GetNullsafeInt("ArtikelID");
					if (artikelId == 0)
					{
						artikelId = -1;
					}
					ignoreTotal = (UnterTabelle.GetInt32("DSZ") & (int)StklstPosDbObj.DszFlags.IgnorierePreise) != 0;

					noError = false;

					if (art == PositionsTyp.Artikel && artikelId != -1)
					{
						aRabatt = Stückliste.sCalcRabatt(UnterTabelle.GetDecimal("fpEinzelpreis"), aEpMenge, posTotal, menge);
						try
						{
							Artikel a = Artikel.Load(artikelId);
							BasisArtikel bk = a.BasisArtikel;

							aLohn = bk.Lohnminuten;
							artEk = FMath.Round(((bk.VKMenge == 0) ? 1 : bk.VKMenge) / ((bk.EKMenge == 0) ? 1 : bk.EKMenge) * a.EP / ((bk.FaktorEkZuVKZurBerechnung == 0) ? 1 : bk.FaktorEkZuVKZurBerechnung), 4);

							if (bNachPLrechnen)
							{
								artEinzelpreis = a.GetVK(a.PreisListe[prlId], BruttoNetto.Netto);
								aEpMenge = bk.VKMenge;
							}
							else
							{
								artEinzelpreis = UnterTabelle.GetDecimal("fpEinzelpreis");
								aEpMenge = UnterTabelle.GetDecimal("fpEPMenge");
							}
							noError = true;
						}
						catch (FenvitoRecordNotFoundException)
						{
							UnterTabelle["ArtikelID"] = -1;
						}
					}
					if (art == PositionsTyp.Lieferposition)
					{
						aRabatt = Stückliste.sCalcRabatt(UnterTabelle.GetDecimal("fpEinzelpreis"), aEpMenge, posTotal, menge);
						try
						{
							Lieferantenkatalog la = new Lieferantenkatalog(artikelId);
							artEk = FMath.Round(la.Einkaufspreis / (la.FaktorEkZuVKZurBerechnung * aEpMenge), 4);

							if (bNachPLrechnen)
							{
								aEpMenge = la.PreisPro;
								artEinzelpreis = la.EVP;
							}
							else
							{
								aEpMenge = UnterTabelle.GetDecimal("fpEPMenge");
								artEinzelpreis = UnterTabelle.GetDecimal("fpEinzelpreis");
							}

							aLohn = la.Lohnminuten;

							noError = true;
						}
						catch (FenvitoRecordNotFoundException)
						{
							UnterTabelle["ArtikelID"] = -1;
						}
					}
					else if (art == PositionsTyp.Stückliste)
					{
						if (bRecursiv)
						{
							rek_tiefe += 1;
							strukturBLN strut = this.BerechneListeNeu(artikelId.ToString(), true);
							rek_tiefe -= 1;
							artEk = strut.sum_ArtikelEK;
							artEinzelpreis = strut.sum_ArtikelEP;
							posTotal = strut.sum_ArtikelGP;
							aLohn = strut.sum_ArtikelLM;
							aEpMenge = 1;

							noError = true;
						}
					}

					if (noError)
					{
						if (!ignoreTotal)
						{
							decimal gesPre = posTotal;

							posTotal = Stückliste.sCalcGsPreis(artEinzelpreis, aEpMenge, menge, aRabatt);
							if (gesPre != posTotal)
							{
								UnterTabelle["fpGesamtpreis"] = posTotal;
							}

							if (bNachPLrechnen)
							{
								artEinzelpreis = Stückliste.sRecalcEzPr_Rabatt(artEinzelpreis, aEpMenge, posTotal, menge, ref aRabatt);

								if (UnterTabelle.GetDecimal("fpEinzelpreis") != artEinzelpreis)
									UnterTabelle["fpEinzelpreis"] = artEinzelpreis;

								if (UnterTabelle.GetDecimal("fpEPMenge") != aEpMenge)
									UnterTabelle["fpEPMenge"] = aEpMenge;

								if ((int) (aLohn*menge*10) != UnterTabelle.GetInt32("deziLohnminuten"))
									UnterTabelle["deziLohnminuten"] = (int) (aLohn*menge*10);								
							}
						}
						
						if (UnterTabelle.GetDecimal("fpEK") != artEk)
						{
							UnterTabelle["fpEK"] = artEk;
						}
					}
					else
					{
						artEk = UnterTabelle.GetDecimal("fpEK");
						artEinzelpreis = UnterTabelle.GetDecimal("fpEinzelpreis");
					}

					strStrukt.sum_ArtikelEK += artEk * menge;
					strStrukt.sum_ArtikelEP += (artEinzelpreis / aEpMenge) * menge;
					strStrukt.sum_ArtikelGP += posTotal;					
					strStrukt.sum_ArtikelLM += aLohn * menge;
				}
				UnterTabelle.Next();
			} //while

			if (HauptTabelle.GetDecimal("fpEKpreis") != strStrukt.sum_ArtikelEK)
			{
				HauptTabelle["fpEKpreis"] = strStrukt.sum_ArtikelEK;
			} 

			if (bNachPLrechnen && HauptTabelle.GetDecimal("fpNetto") != strStrukt.sum_ArtikelGP)
			{
				HauptTabelle["fpNetto"] = strStrukt.sum_ArtikelGP;
			}

			if(bRecursiv)
			{
				HauptTabelle.Update(false);
				UnterTabelle.Update(false); // Update 1. Ebene
			}
			return strStrukt;
		}

        private int UnterStülis(int einzufügende_id)
        {
            IList field = dbConn.getSingleRow_Raw("SELECT COUNT(*) FROM Stklst_Positionen WHERE StuecklistenID=" + einzufügende_id + " AND Art=" + (int)PositionsTyp.Stückliste, new Parameter[0]);
            return Convert.ToInt32(field[0]);
        }

		#region GUI und Listview Handling

		/// <summary>
		/// Reagiert auf die Mausklicks in der Toolbar.
		/// </summary>
		/// <param name="e">Argumente für den Mausklick</param>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if(e.Button == buImport)
			{
				if(stklst == null)
				{
					return;
				}

				if (ztbNummer.Text == "")
				{
					MessageBox.Show(Sprachtools.Translate("Bitte vergeben Sie zunächst eine Stücklistennummer."), Sprachtools.Translate(" Import."),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				if (stklst.DataTable.RowCount != 0)
				{
					if (MessageBox.Show(Sprachtools.Translate("Die Stückliste enthält bereits Positionen. Möchten Sie dennoch weitere importieren?"), Sprachtools.Translate("Import"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return;
					}
				}
				if (stklst.Modified)
				{
					if (!ztbNummer.Protected)
					{
						if (!Speichern())
							return;
					}
					else
					{
						DialogResult res = MessageBox.Show(Sprachtools.Translate("Möchten Sie die Änderungen an der Stückliste vor dem Import speichern?"), Sprachtools.Translate("Stückliste wurde verändert"),
							MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
						if (res == DialogResult.Yes)
						{
							if (!Speichern())
								return;
						}
						else if (res == DialogResult.No)
						{
							Verwerfen();
						}
						else
						{
							return;
						}
					}
					UpdateButtons();
				}

				using (IImportDialog import = (IImportDialog) WindowsControlLibrary.Interfaces.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.AsciiImport,
					"Benutzerimport.Dialoge.Importdialog", ImportModus.StücklistenImport))
				{
					import.Stückliste = stklst;
					import.ShowDialog(this);
				}
				stklst.Load();

				if (!stklst.Editiermodus)
				{
					stklst.QueryEditmode();
				}

				stücklisteEditLV.Items.Clear();
				Refresh_ListView();
				bNachPLrechnen = false;
				NeuBerechnen(false);
				UpdateButtons();
				return;
			}
			if(e.Button == buBeenden)
			{
				beendenFlag = true;
			}
			if(e.Button == buNeuberechnen)
			{
				cmBerechnen.Show(toolBar, new Point(buNeuberechnen.Rectangle.Left, buNeuberechnen.Rectangle.Height));
			}
			else
			{
				base.OnToolbarButtonClick (e);
			}
		}

		/// <summary>
		/// Übernimmt die gewählte Kostenstelle.
		/// </summary>
		/// <param name="sender">Auslöser</param>
		/// <param name="e">Ereignisargumente</param>
		private void kostenstellePicker_AuswahlGeändert(object sender, EventArgs e)
		{
			if (stklst.SL_KostenstelleID != kostenstellePicker.KostenstelleID)
			{
				stklst.SL_KostenstelleID = kostenstellePicker.KostenstelleID;
			}
		}

		/// <summary>
		/// Übernimmt den gewählten Kostenträger.
		/// </summary>
		/// <param name="sender">Auslöser</param>
		/// <param name="e">Ereignisargumente</param>
		private void kostenträgerPicker_AuswahlGeändert(object sender, EventArgs e)
		{
			if (stklst.SL_KostenträgerID != kostenträgerPicker.KostenstelleID)
			{
				stklst.SL_KostenträgerID = kostenträgerPicker.KostenstelleID;
			}
		}

		/// <summary>
		/// Ermittelt die Nummer des Steuerschlüssels.
		/// </summary>
		/// <param name="sender">Auslöser</param>
		/// <param name="e">Ereignisargumente</param>
		private void steuerschlüsselPicker1_AuswahlGeändert(object sender, EventArgs e)
		{
			if(stklst.SL_StSchl_VK != steuerschlüsselPicker1.StSchlID)
			{
				stklst.SL_StSchl_VK = steuerschlüsselPicker1.StSchlID;
				if (steuerschlüsselPicker1.Steuerschlüssel != null)
					dtbBrutto.Value = FMath.Round_1c(FMath.NettoSteuernAufschlagen(stklst.SL_GsNetto, steuerschlüsselPicker1.Steuerschlüssel.Steuersatz));
			}
		}

		/// <summary>
		/// Berechnet den Bruttopreis mit dem gewählten Steuerschlüssel.
		/// </summary>
		/// <param name="sender">Auslöser</param>
		/// <param name="e">Ereignisargumente</param>
		private void steuerschlüsselPicker1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (steuerschlüsselPicker1.Steuerschlüssel != null)
			{
				dtbBrutto.Value = FMath.Round_1c(FMath.NettoSteuernAufschlagen(stklst.SL_GsNetto, steuerschlüsselPicker1.Steuerschlüssel.Steuersatz));
			}
		}

		/// <summary>
		/// Ermittelt die Nummer der Preisliste.
		/// </summary>
		/// <param name="sender">Auslöser</param>
		/// <param name="e">Ereignisargumente</param>
		private void zcbPreisliste_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PreislisteID = zcbPreisliste.SelectedIndex;
			if (stklst.SL_PreislisteID != PreislisteID)
			{
				stklst.SL_PreislisteID = PreislisteID;
				stklst.SetModified();
				UpdateButtons();
				stklst.History.LogUpdate("Preisliste '" + zcbPreisliste.Text + "'", false);
			}
		}

		/// <summary>
		/// Gibt die Liste zurück, die zur Zeit die Positionen anzeigt.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				if (stücklisteEditLV != null)
				{
					return this.stücklisteEditLV;
				}
				return null;
			}
		}

		/// <summary>
		/// Reagiert auf Eingaben, die auf die Anwendung gegeben werden.
		/// </summary>
		/// <param name="msg">die Windows-Nachricht</param>
		/// <param name="keyData">die gedrückte Taste</param>
		/// <returns>true, wenn die Taste behandelt wurde, sonst false</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(this.editiermodus)
			{
				if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Add) || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Menu))
				{
					Point p = new Point();
					p.X = 0;
					p.Y = 36;
					cmNeu.Show(this,p);
					return true;
				}
				else if(keyData == (Keys.D1 | Keys.Alt))
				{
					Neuer_Artikel(false);
					return true;
				}
				else if(keyData == (Keys.D2 | Keys.Alt))				
				{
					Neuer_Lieferantenartikel(false);
					return true;
				}
				else if(keyData == (Keys.D3 | Keys.Alt))				
				{
					Neue_Stückliste(false);
					return true;
				}
				else if(keyData == (Keys.D4 | Keys.Alt))				
				{
					Neuer_Text(false);
					return true;
				}
				else if(keyData == (Keys.Control | Keys.Oemplus)
					|| keyData == (Keys.Control | Keys.Add))
				{
					if (stücklisteEditLV.SelectedItems != null && stücklisteEditLV.SelectedItems.Count > 0)
					{
						int i = stücklisteEditLV.SelectedItems[0].Index;
						i++;
						if (i < this.stücklisteEditLV.Items.Count)
						{
							this.MoveItem(stücklisteEditLV.SelectedItems[0], this.stücklisteEditLV.Items[i]);
						}
					}
					return true;
				}
				else if(keyData == (Keys.Control | Keys.OemMinus)
					|| keyData == (Keys.Subtract | Keys.Control))
				{
					if (stücklisteEditLV.SelectedItems != null && stücklisteEditLV.SelectedItems.Count > 0)
					{
						int i = stücklisteEditLV.SelectedItems[0].Index;
						i--;
						if (i >= 0)
						{
							this.MoveItem(stücklisteEditLV.SelectedItems[0], this.stücklisteEditLV.Items[i]);
						}
					}
					return true;
				}
			}
			bool handled = base.ProcessCmdKey(ref msg, keyData);
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NextField))	// Weiter-Taste
			{
				// ist der Fokus im Bereich der Stüli-Position?
				if(gbAllgemein.ContainsFocus)
				{
					// den letzten Fokus erst ermitteln und nach
					// der Rückkehr diesen in Focus geben.
					if (!validateFocus(gbAllgemein))
					{
						if (!this.ztbNummer.Protected)
						{
							this.merkeControlFocus = this.ztbNummer;
						}
						else
						{
							this.merkeControlFocus = this.ztbBezeichnung;
						}
					}
					// ist ein Eintrag in der Listview?
					if (stücklisteEditLV.Items.Count > 0)
					{
						// setzt den Fokus auf die Listview
						stücklisteEditLV.Focus();
						// ist noch kein Eintrag angewählt?
						if (stücklisteEditLV.SelectedIndices.Count == 0)
							stücklisteEditLV.Items[0].Selected = true;
						// nicht weitermachen
						return false;
					}
				}

				// den letzten Focus an den Aufrufer zurückgeben.
				if (this.merkeControlFocus != null)
					this.merkeControlFocus.Focus();
				// alles erledigt
				return true;				
			}
			return handled;
		}

		/// <summary>
		/// Sucht in der übergebenen Control und ihren untergeordneten Controls
		/// die Control mit dem Focus und merkt sie sich.
		/// </summary>
		/// <param name="c">zu überprüfende Control</param>
		/// <returns>true, wenn eine Control mit Fokus gefunden wurde, sonst false</returns>
		private bool validateFocus(Control c)
		{
			// Controls der übergebenen Control überprüfen
			foreach (Control ctrl in c.Controls)
			{
				// ist diese Control eine ValidatableControl mit Fokus?
				if (ctrl is IValidatableControl && ctrl.Focused == true)
				{
					// gibt true zurück, da der Focus in dieser Control gesetzt ist
					this.merkeControlFocus = ctrl;
					return true;
				}
				// untergeordnete Controls prüfen
				if (validateFocus(ctrl))
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Ereignisse der Pictureholder und HTML-Editoren

		/// <summary>
		/// Ereignis tritt auf bei Änderung des Bildes.
		/// </summary>
		/// <param name="sender">Auslöser</param>
		/// <param name="e">EventArgs-Objekt dieses Ereignisses</param>
		private void pictureHolder1_ContentChanged(object sender, EventArgs e)
		{
			DatensatzWurdeVerändert();
			stklst.SetModified();
			if (stklst.SL_BildTag == 0)
			{
				stklst.SL_BildTag = 1;
			}
			else if (stklst.SL_BildTag >= 3)
			{
				if (pictureHolder1.ImageData == null)
				{
					stklst.SL_BildTag = 3;
				}
				else
				{
					stklst.SL_BildTag = 2;
				}
			}
		}

		/// <summary>
		/// Ereignis tritt auf bei Änderung des HTML-Textes.
		/// </summary>
		/// <param name="sender">Auslöser</param>
		/// <param name="e">EventArgs-Objekt dieses Ereignisses</param>
		private void mehrsprachenTextTab1_ContentChanged(object sender, EventArgs e)
		{
			if (!Datensatz.Modified)
			{
				DatensatzWurdeVerändert();
			}
		}

		#endregion

		#region Hilfsmethoden

		private void checkBox36_Click(object sender, EventArgs e)
		{
			CheckBox chkBox = (CheckBox)sender;
			BitVector32 dszBits = new BitVector32(stklstpos.DSZ);
			int bit = 1 << Convert.ToInt32((string)chkBox.Tag);
			dszBits[bit] = chkBox.Checked;
			stklstpos.DSZ = dszBits.Data;
			Update_ListView();

			DatensatzWurdeVerändert();
		}

		/// <summary>
		/// Behandelt das KeyDown Event des Edit_Forms.
		/// </summary>
		private void Edit_Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (stücklisteEditLV.SelectedItems.Count == 0)
				return;

			switch (e.KeyData)
			{
				case Keys.F11:
					if (checkBox31.Enabled)
					{
						CheckBox chbBox = (CheckBox)checkBox31;
						chbBox.Checked = !chbBox.Checked;
						checkBox36_Click(checkBox31, null);
					}
					else
						cbCalcLock_Click(null, null);
					break;
				case Keys.F12:
					cbSelect_Click(null, null);
					break;
				default:
					break;
			}
		}

		private void cbSelect_Click(object sender, EventArgs e)
		{
			if (stklst.DataTable.Cursor != -1)
			{
				CheckBox cb = (CheckBox) cbSelect;
				cb.Checked = !cb.Checked;
				stklst.Current.Markiert = cbSelect.Checked;
				ListViewItem lvi = stücklisteEditLV.SelectedItems[0];
				if (((ST1) lvi.Tag).scn == SCNr.Nr)
				{
					lvi = this.stücklisteEditLV.Items[lvi.Index - 1];
				}
				lvi.BackColor = stklst.Current.Markiert ? WindowsControlLibrary.Misc.FenvitoColors.SelectionColor_A : WindowsControlLibrary.Misc.FenvitoColors.DefaultBackColor;
				lvi.SubItems[2].Text = cbSelect.Checked ? "*" : String.Empty;
				DatensatzWurdeVerändert();
			}
		}

		private void cbCalcLock_Click(object sender, EventArgs e)
		{
			if (stklst.DataTable.Cursor != -1 && stklst.Current.Art != PositionsTyp.Titel)
			{
				CheckBox cb = (CheckBox) cbCalcLock;
				cb.Checked = !cb.Checked;
				stklst.Current.KalkulationsSperre = cbCalcLock.Checked;
				ListViewItem lvi = stücklisteEditLV.SelectedItems[0];
				if (((ST1) lvi.Tag).scn == SCNr.Nr)
				{
					lvi = this.stücklisteEditLV.Items[lvi.Index - 1];
				}
				lvi.SubItems[1].Text = cbCalcLock.Checked ? "*" : String.Empty;
				DatensatzWurdeVerändert();
			}
		}

		private void SyncDszControls()
		{
		    BitVector32 dszBits = new BitVector32(stklst.Current.DSZ);
			foreach (Control control in gbDSZ_Pos.Controls)
			{
				if (control is CheckBox)
				{
					(control as CheckBox).Checked = dszBits[1 << Convert.ToInt32((string)control.Tag)];
				}
				else if (control is GroupBox || control is Panel)
				{
					foreach (Control control2 in control.Controls)
					{
						if (control2 is CheckBox)
						{
							(control2 as CheckBox).Checked = dszBits[1 << Convert.ToInt32((string)control2.Tag)];
						}
					}
				}
			}
		}

		private void rbPositionsInfo_Click(object sender, EventArgs e)
		{
			stklst.SL_ImportOptionen = (ExportType) Convert.ToInt32((sender as RadioButton).Tag);
			DatensatzWurdeVerändert();
		}

		private void zcbObjektInfo_CheckedChanged(object sender, EventArgs e)
		{
			stklst.SL_ImportObjekte = zcbObjektInfo.Checked ? 1 : 0;
			DatensatzWurdeVerändert();
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControl1.SelectedIndex == 2)
			{
				if (pictureHolder1.Tag.Equals(false))
				{
					pictureHolder1.Tag = true;
					IList stats = dbConn.getSingleRow_Raw("SELECT blBild FROM StklstBild WHERE StklstBildID=" + this.stklst.SL_ID, new Parameter[0]);
					if (stats != null)
					{
						pictureHolder1.ImageData = (byte[]) stats[0];
						stklst.SL_BildTag = 4;
					}
					else
					{
						pictureHolder1.ImageData = null;
						stklst.SL_BildTag = 0;
					}
				}
			}
		}

		private void SetProtected(bool bProtect)
		{
			foreach (Control control in gbPosInfo.Controls)
			{
				if (control is FenvitoRadioButton)
				{
					(control as FenvitoRadioButton).Protected = bProtect;
				}
			}

			foreach (Control control in gbDSZ_Pos.Controls)
			{
				if (control is FenvitoCheckBox)
				{
					(control as FenvitoCheckBox).Protected = bProtect;
				}
				else if (control is GroupBox || control is Panel)
				{
					foreach (Control control2 in control.Controls)
					{
						if (control2 is FenvitoCheckBox)
						{
							(control2 as FenvitoCheckBox).Protected = bProtect;
						}
					}
				}
			}
			pictureHolder1.Protected = bProtect;
			mehrsprachenTextTab1.Protected = bProtect;
		}

		private void Edit_Form_Load(object sender, EventArgs e)
		{
			if (isnew)
			{
				ztbNummer.Select();
			}
		}

		private void stücklisteEditLV_DoubleClick(object sender, EventArgs e)
		{
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer(components);
			t.Tick += new EventHandler(timer_Tick);
			t.Interval = 50; // der Rest muss im Timerticket stattfinden...
			t.Enabled = true;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if (stücklisteEditLV.IsDisposed)
			{
				return;
			}

			if (stücklisteEditLV.SelectedIndices.Count == 0 && !stücklisteEditLV.Protected)
			{
				cmRechteMaustaste.Show(stücklisteEditLV, stücklisteEditLV.PointToClient(Cursor.Position));
			}
			((System.Windows.Forms.Timer)sender).Dispose();
		}

		#endregion
		private void Edit_Form_Closed(object sender, EventArgs e)
		{
			if (stklst != null)
			{
				if (stklst.Editiermodus)
				{
					stklst.LeaveEditmode();
				}
			}

			if(ucStücklistenKategorien.KategorienListe == null || ucStücklistenKategorien.KategorienListe.Items == null || ucStücklistenKategorien.KategorienListe.Items.Count == 0)
				OnCloseNotification(new XEventArgs(stklst, ""));
			else
			{
				KategorienCollection kat = ucStücklistenKategorien.KategorienListe.Items;
				OnCloseNotification(new XEventArgs(stklst, kat[kat.Count - 1].Bezeichnung));
			}
		}

		private void btRabattAnwenden_Click(object sender, EventArgs e)
		{
			int sel = -1;
			if(stücklisteEditLV.SelectedIndices.Count > 0)
				sel = stücklisteEditLV.SelectedIndices[0];
			// gibt es Änderungen?
			bool bChanged = false;
			// neuen Rabatt in der Objektvariablen zwischenspeichern
			decimal newRabatte = dtbRabatt.Value;
			// im Screen den Rabatt löschen, damit der Benutzer beim
			// nächsten Mal nicht mehr den Rabatt angewählt bekommt
			dtbRabatt.Value = 0;

			// alle Positionen durchgehen
			foreach(StücklistenPosition sp in stklst)
			{
				// ist der Datensatz gesperrt?
				if (!sp.KalkulationsSperre)
				{
					// Gesamtpreis neu berechnen
					decimal newGsP = Stückliste.sCalcGsPreis(sp.Einzelpreis, sp.PreisProMenge, sp.Menge, newRabatte);
					// vergleichen, ob der neu berechnete Gesamtpreis anders ist

					if(newGsP != sp.Gesamtpreis)
					{
						// wenn ja, Variable ändern
						sp.Gesamtpreis = newGsP;
						bChanged = true;
					}
				}
			}
			// gab es Änderungen?
			if (bChanged)
			{
				// dann die Stückliste in der Variablen aktualisieren
				this.Update_Stückliste();
				// die Listview bereinigen.
				this.stücklisteEditLV.CleanListView();
				// die Listview wieder anzeigen. 
				this.Refresh_ListView();
				if(sel != -1)
				{
					ListViewItem lvi = this.stücklisteEditLV.Items[sel];
					lvi.Selected = true;
					Update_Faktura(((ST1)lvi.Tag).cursor);
				}
				else if(stücklisteEditLV.SelectedIndices.Count > 0)
				{
					stücklisteEditLV.SelectedItems[0].Selected = false;
				}

				// Sorgt dafür, dass beim Schließen des Programms gefragt
				// wird, ob gespeichert werden soll.
				stklst.SetModified();
				UpdateButtons();
				stklst.History.LogUpdate(newRabatte.ToString("N3")+"% Rabatt auf alle Positionen, Gesamtpreis", false);
			}
		}

		private void stücklisteEditLV_Enter(object sender, System.EventArgs e)
		{
		}

		private void stücklisteEditLV_Leave(object sender, System.EventArgs e)
		{
			if(!editiermodus)
			{
				return;
			}
			System.Diagnostics.Trace.WriteLine("LeaveFocus", "StüLi LV");
			buNeuberechnen.Enabled = editiermodus;
			buNeuberechnen.Text = Sprachtools.Translate("Stückliste");
			buNeuberechnen.ToolTipText = Sprachtools.Translate("Berechnet die Positionen der aktuellen Stückliste neu.");
		}

		private void stücklisteEditLV_GotFocus(object sender, System.EventArgs e)
		{
			System.Diagnostics.Trace.WriteLine("GotFocus", "StüLi LV");
		}

		private void stücklisteEditLV_LostFocus(object sender, System.EventArgs e)
		{
			System.Diagnostics.Trace.WriteLine("LostFocus", "StüLi LV");
		}

		private void miEKneu_rechnen_Click(object sender, System.EventArgs e)
		{
			if (stücklisteEditLV.SelectedItems.Count > 0)
			{
				stücklisteEditLV.SelectedItems[0].Selected = false;
			}

			bool rechne = true;
			if (this.isnew)
			{
				rechne = Speichern();
			}

			if (rechne)
			{
				this.bNachPLrechnen = false;
				NeuBerechnen(true);
				this.stklst.History.LogUpdate("EK neu berechnet, Stückliste", true);
			}
		}
	}
}
