/*
 * Drives the article import dialog: the user picks a norm (DATANORM 4, DATANORM 5, automatic
 * detection or a user-defined record layout) from a context menu. The user then opens an article
 * file and, optionally, discount and product-group files, and the parsed records are shown as a
 * checkable tree for selection before import. The DataNorm object DN holds the parsed file and a
 * current-record cursor: DN.Index positions it and DN.Daten then exposes that record, and reads of
 * DN.Daten here follow an Index call. The checked state of the three norm menu items encodes the
 * chosen norm and is read back by NormChecked. User-defined record layouts are kept in BD and
 * mirrored in lvSatzdefinition, whose item Tag holds the stored ID.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using System.IO;
using System.Data.SqlClient;
using DatabaseModul;
using WindowsControlLibrary.Globalization;

namespace LieferantenkatalogModul
{
	/// <summary>
	/// Zusammenfassung für Import.
	/// </summary>
	public partial class Import : System.Windows.Forms.Form
	{
		#region Funktionen

		/// <summary>
		/// Switches the dialog to norm 1 (user-defined), 4, 5, or any other value for automatic
		/// detection. Both branches leave all three menu items unchecked before the switch, because
		/// the first branch only runs when NormChecked returned 1, which means none is checked.
		/// Leaving user-defined mode for a DATANORM mode drops the user-defined tab and replaces DN
		/// with a fresh DataNorm. Example: cmNormSetzen(1) checks nothing, so NormChecked later
		/// returns 1 and the title reads 'Benutzerdefinierte Norm'.
		/// </summary>
		private void cmNormSetzen(byte datanorm)
		{
			if (NormChecked() == 1 && datanorm != 1)
			{
				this.tabControl1.TabPages.Remove(this.tpBenutzerdefiniert);
				DN = new DataNorm();
			}
			else
			{
				this.miDatanorm4.Checked = false;
				this.miDatanorm5.Checked = false;
				this.miAutomatischeErkennung.Checked = false;
			}

			this.Text = "Importierung - ";
			switch (datanorm)
			{
				case 1: 
					this.Text += "Benutzerdefinierte Norm"; break;
				case 4: 
					this.miDatanorm4.Checked = true;
					this.Text += "DATANORM 4"; break;
				case 5:
					this.miDatanorm5.Checked = true;
					this.Text += "DATANORM 5"; break;
				default: 
					this.miAutomatischeErkennung.Checked = true;
					this.Text += "automatische DATANORM-Erkennung"; break;
			}
		}

		/// <summary>
		/// Maps the menu state to a norm code: 4, 5, 0 for automatic detection, and 1 when none of
		/// the three items is checked, which is how user-defined mode is represented.
		/// </summary>
		private byte NormChecked()
		{
			if (this.miDatanorm4.Checked) return 4;
			else if (this.miDatanorm5.Checked) return 5;
			else if (this.miAutomatischeErkennung.Checked) return 0; 
				 else return 1;
		}

		#endregion

		#region Ereignisverarbeitung

		/// <summary>
		/// Toggles selection of the whole tree by checking only the top-level nodes;
		/// tvDaten_AfterCheck pushes each change down to their children.
		/// </summary>
		private void buAllesSelektieren_Click(object sender, System.EventArgs e)
		{
			if (this.tvDaten.Nodes.Count == 0) return;

			this.AllesCheck = !this.AllesCheck;
			System.Windows.Forms.TreeNode knoten = this.tvDaten.Nodes[0];

			bool progressbarAnsteuern = false;
			// A progress window is shown only for more than 10000 articles. Its maximum is the
			// number of article groups when groups exist, otherwise the article count, since the
			// loop below steps once per top-level node. The caption is pieced together: 'Uns' +
			// 'elektiere...' when deselecting, 'S' + 'elektiere...' when selecting.
			if (DN.AnzahlArtikel > 10000)
			{
				string wert = "";
				if (this.AllesCheck == false) wert = "Uns";
				else wert = "S";

				uint anzahlArtikel;
				if (this.AnzArtikelstämme == 0) anzahlArtikel = this.DN.AnzahlArtikel;
				else anzahlArtikel = this.AnzArtikelstämme;

				progressbar = progress(wert + "elektiere...", anzahlArtikel);
				progressbar.Parent.Show();

				progressbarAnsteuern = true;
			}

			while ( knoten != null ) 
			{
				knoten.Checked = AllesCheck;
				knoten = knoten.NextNode;
				if (progressbarAnsteuern == true)
				{
					this.Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[1] { 1 });
				}
			}

			// The progress window is hidden and disposed after the walk, so each run creates its
			// own.
			if (progressbarAnsteuern == true)
			{
				progressbar.Parent.Visible = false;
				progressbar.Parent.Dispose();
			}
		}

		private void buSelektionStart_Click(object sender, System.EventArgs e)
		{
			// je mehr Artikel vorhanden sind, desto eher soll die Progressbar angesteuert werden
			bool ansteuern;
			// The threshold here is 4000 articles, lower than the 10000 used when selecting
			// everything.
			if (DN.AnzahlArtikel > 4000) ansteuern = true;
			else ansteuern = false;

			// The returned count of selected articles is what the message below reports.
			int anzahl = ArtikelSelektierenUndZählen(false, ansteuern, "Selektion läuft...");

			MessageBox.Show(Sprachtools.Translate("Selektierung von {0} Artikeln abgeschlossen.", new object[] {anzahl.ToString()}),
				Sprachtools.Translate("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Assigns the unit typed in cobEinheit to the selected unit row: the second column is
		/// added if the row has only its first, otherwise it is overwritten. Nothing happens unless
		/// exactly one row is selected.
		/// </summary>
		private void buÜbernehmen_Click(object sender, System.EventArgs e)
		{
			if (this.lvEinheiten.SelectedItems.Count == 1)
			{
				if (this.lvEinheiten.SelectedItems[0].SubItems.Count == 1)
					this.lvEinheiten.SelectedItems[0].SubItems.Add(this.cobEinheit.Text);
				else
					this.lvEinheiten.SelectedItems[0].SubItems[1].Text = this.cobEinheit.Text;
			}
		}

		private void buÜbernehmen2_Click(object sender, System.EventArgs e)
		{
			if (this.lvKategorien.SelectedItems.Count == 1)
			{
				// Slashes are removed from the product-group text, and the cleaned text is also
				// written back to the box before it is stored in the row's second column. Example:
				// 'A/B' becomes 'AB'.
				this.tbWarengruppen.Text = this.tbWarengruppen.Text.Replace("/", "");

				if (this.lvKategorien.SelectedItems[0].SubItems.Count == 1)
				{
					this.lvKategorien.SelectedItems[0].SubItems.Add(this.tbWarengruppen.Text);
				}
				else
				{
					this.lvKategorien.SelectedItems[0].SubItems[1].Text = this.tbWarengruppen.Text;
				}
			}
		}

		private void buWarengruppenLaden_Click(object sender, System.EventArgs e)
		{
			this.odOpen.Filter = "Warengruppen File (*.WRG)|*.WRG|Alle Datein (*.*)|*.*";
			// The load and the following WarengruppenErsetzen call run only for an existing file
			// chosen with OK.
			if (this.odOpen.ShowDialog() == DialogResult.OK) 
			{
				if (!System.IO.File.Exists(this.odOpen.FileName)) 
				{					
					Console.WriteLine ("FILE not exist.", this.odOpen.FileName);
					return;
				}	
				else DN.laden_S_Daten(this.odOpen.FileName);
				//  Hier Erzeugung des neuen Typs (der Warengruppen)
				this.WarengruppenErsetzen();
			}
		}

		private void tvDaten_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Positions DN on the record whose index the node stores in Tag. Group nodes store -1
			// and have children, so they fall to the else branch, which clears the fields.
			DN.Index((int) e.Node.Tag);			
			this.ReferenzNode = e.Node;

			// ReferenzNodeFlag stays true while the fields are filled, so setting
			// cbArtikelSelektiert below does not write back to the node through
			// cbArtikelSelektiert_CheckedChanged.
			this.ReferenzNodeFlag = true;
			if (e.Node.Nodes.Count == 0)
			{
				this.tbKurztext1.Text = DN.Daten.Kurztext1;
				this.tbKurztext2.Text = DN.Daten.Kurztext2;
				this.rtLangtext.Text = DN.Daten.Langtext;
				this.tbArtikelnummer.Text = DN.Daten.Artikelnummer;
				this.tbMatchcode.Text = DN.Daten.Matchcode;
				this.tbEANnummer.Text = DN.Daten.EAN_Nummer;

				this.tbKatalogSeite.Text = DN.Daten.Katalogseite;
				this.tbKostenart.Text = DN.Daten.Kostenart.ToString();
				this.tbReferenznummer.Text = DN.Daten.Referenznummer;
				this.tbKürzelReferenzNr.Text = DN.Daten.Kürzel_Referenznummer;
				this.tbVerpackungsmenge.Text = DN.Daten.Verpackungsmenge.ToString();

				this.tbPreis.Value = DN.Daten.Preis_Brutto;
				this.tbAlternativeArtikelnummer.Text = DN.Daten.AArtikelnummer;
				this.tbPreiskennzeichen.Text = DN.Daten.Preiskennzeichen;
				this.Einheit.Text = DN.Daten.Einheit;
				// The price unit is used as a power of ten: a Preiseinheit of 2 shows 100 in
				// tbPro.
				this.tbPro.Value = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(DN.Daten.Preiseinheit)));

				this.tbRabattInfo.Text = DN.Daten.RabattInfotext;
				this.tbPreisNachRabatt.Value = DN.Daten.Preis_Netto;
				this.tbRabattFaktor.Value = DN.Daten.Rabattfaktor;

				this.cbArtikelSelektiert.Enabled = true;
				this.cbArtikelSelektiert.Checked = e.Node.Checked;
			}
			else
			{
				DeleteFelder();
			}
			this.ReferenzNodeFlag = false;
		}

		/// <summary>
		/// Copies a node's check state to its direct children. Setting Checked from code raises
		/// AfterCheck again for each child, so the change runs down through groups, subgroups and
		/// articles.
		/// </summary>
		private void tvDaten_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			System.Windows.Forms.TreeNode knoten = e.Node.FirstNode;
			while (knoten != null)
			{
				knoten.Checked = e.Node.Checked;
				knoten = knoten.NextNode;
			}

			// Afterwards the detail checkbox is synced with the selected node under
			// ReferenzNodeFlag, which keeps cbArtikelSelektiert_CheckedChanged from writing the
			// value back.
			if (knoten == null && this.cbArtikelSelektiert.Enabled)
			{
				this.ReferenzNodeFlag = true;
				this.cbArtikelSelektiert.Checked = this.ReferenzNode.Checked;
				this.ReferenzNodeFlag = false;
			}
		}

		private void cbArtikelSelektiert_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only a user change of the checkbox for the selected article leaf is written to the
			// tree; changes made while ReferenzNodeFlag is set, or for group nodes, are ignored.
			if (this.ReferenzNode != null && this.ReferenzNodeFlag == false && 
				this.ReferenzNode.IsSelected && this.ReferenzNode.Nodes.Count == 0)
			{
				this.ReferenzNode.Checked = this.cbArtikelSelektiert.Checked;
			}
		}

		private void cbPreisUmrechnen_CheckedChanged(object sender, System.EventArgs e)
		{
			// The three conversion controls follow the conversion checkbox.
			this.tbUmrechnungsfaktor.Enabled = this.cbPreisUmrechnen.Checked;
			this.cobWährung.Enabled = this.cbPreisUmrechnen.Checked;
			this.Umrechnungsfaktor.Enabled = this.cbPreisUmrechnen.Checked;
		}

		private void cbBasisartikel_CheckedChanged(object sender, System.EventArgs e)
		{
			// Base articles get neither new nor updated barcodes: checking cbBasisartikel unchecks
			// and locks both barcode options, and unchecking it turns both back on and checks
			// them.
			this.cbNeuBarcode.Checked = !this.cbBasisartikel.Checked;
			this.cbNeuBarcode.Enabled = !this.cbBasisartikel.Checked;

			this.cbUpdateBarcode.Checked = !this.cbBasisartikel.Checked;
			this.cbUpdateBarcode.Enabled = !this.cbBasisartikel.Checked;
		}

		private void lvEinheiten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvEinheiten.SelectedItems.Count == 1)
			{
				this.buÜbernehmen.Enabled = true;
				if (this.lvEinheiten.SelectedItems[0].SubItems.Count == 2)
				{
					// A second column of '?' counts as unassigned and is shown as an empty box.
					if (this.lvEinheiten.SelectedItems[0].SubItems[1].Text != "?")
						this.cobEinheit.Text = this.lvEinheiten.SelectedItems[0].SubItems[1].Text;
					else
						this.cobEinheit.Text = "";
				}
				else
				{
					this.cobEinheit.Text = "";
				}
			}
			else
			{
				this.buÜbernehmen.Enabled = false;
				this.cobEinheit.Text = "";
			}
		}

		private void lvKategorien_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvKategorien.SelectedItems.Count == 1)
			{
				this.buÜbernehmen2.Enabled = true;
				// Same pattern as lvEinheiten_SelectedIndexChanged, without the '?' placeholder
				// check.
				if (this.lvKategorien.SelectedItems[0].SubItems.Count == 2)
					this.tbWarengruppen.Text = this.lvKategorien.SelectedItems[0].SubItems[1].Text;
				else
					this.tbWarengruppen.Text = "";
			}
			else
			{
				this.buÜbernehmen2.Enabled = false;
				this.tbWarengruppen.Text = "";
			}
		}

		private void Import_Closed(object sender, EventArgs e)
		{
			// Loaded import data is reset whenever the dialog closes.
			this.GeladeneDatenZurücksetzen();	
		}


		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buNorm) 
			{
				// The norm menu opens just under the toolbar, 4 pixels above its bottom edge.
				this.cmNorm.Show(this, new System.Drawing.Point(0, this.toolBar1.Height - 4));
				return;
			}
			else if (e.Button == buImport)
			{
				Importieren();
				return;
			}
			else if (e.Button == buLaden)
			{
				// miArtikelDatei is switched off once an article file has loaded (see
				// miArtikelDatei_Click), so while it is enabled the file dialog opens without
				// asking.
				if (this.miArtikelDatei.Enabled == true)
				{
					this.miArtikelDatei_Click(sender, e);
					return;
				}

				// A No answer keeps the loaded file; Yes resets the loaded data and then opens the
				// file dialog.
				if (MessageBox.Show(Sprachtools.Translate("Soll eine neue Datei geöffnet und die alte verworfen werden?")
								  ,Sprachtools.Translate("Warnung"),
								  MessageBoxButtons.YesNo,MessageBoxIcon.Information) == DialogResult.No) 
				{
					return;
				}

				this.GeladeneDatenZurücksetzen();
				this.miArtikelDatei_Click(sender, e);
				return;
			}
			else if (e.Button == buBeenden)
			{
				// Setting DialogResult closes the form when it was shown with ShowDialog.
				this.DialogResult = DialogResult.OK;
				return;
			}
		}

		private void miRabattDatei_Click(object sender, System.EventArgs e)
		{
			this.odOpen.Filter = "Rabatt File (*.RAB)|*.RAB|Alle Datein (*.*)|*.*";
			if (this.odOpen.ShowDialog() == DialogResult.OK) 
			{
				if (!System.IO.File.Exists(this.odOpen.FileName)) 
				{					
					Console.WriteLine ("FILE not exist.", this.odOpen.FileName);
					return;
				}	
				else 
				{
					DN.laden_R_Daten(this.odOpen.FileName);
					// The discount menu item is disabled after a discount file loads, so it can be
					// loaded only once.
					this.miRabattDatei.Enabled = false;
				}
			}
		}

		private void miArtikelDatei_Click(object sender, System.EventArgs e)
		{
			// In user-defined mode the record definitions are checked before the file dialog opens
			// and again after a file is chosen.
			if (this.NormChecked() == 1 && this.TestSatzdefinitionen(true) == false) return;

			this.odOpen.Filter = "Alle Datein (*.*)|*.*";
			if (this.odOpen.ShowDialog() == DialogResult.OK) 
			{
				if (!System.IO.File.Exists(this.odOpen.FileName)) 
				{					
					Console.WriteLine("FILE not exist.", this.odOpen.FileName);
					return;
				}

				// Test, ob eine Satzdefintion gewählt wurden
				if (this.NormChecked() == 1)
				{
					// User-defined mode also needs exactly one file-name entry selected; its Tag
					// holds the Dateiname whose price and discount formats are passed to DN.
					if (this.lvDateinamen.SelectedItems.Count == 1)
					{
						if (this.TestSatzdefinitionen(true) == false) return;
					}
					else
					{
						MessageBox.Show(Sprachtools.Translate("Es wurde keine Satzdefinition ausgewählt!"),
							Sprachtools.Translate(" Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				
					// Arrays füllen
					bool[] arraySatztypvorkommen = new bool[this.lvSatzdefinition.Items.Count];
					// Two parallel arrays, one entry per row of lvSatzdefinition: whether the
					// record type may occur more than once (any text other than 'einfach' counts
					// as repeated), and the definition text from the second column.
					string[] arraySatzdefinition = new string[this.lvSatzdefinition.Items.Count];
					for (int i = 0; i < this.lvSatzdefinition.Items.Count; i++)
					{
						if (this.lvSatzdefinition.Items[i].Text == "einfach") 
							arraySatztypvorkommen[i] = false;
						else
							arraySatztypvorkommen[i] = true;
						arraySatzdefinition[i] = this.lvSatzdefinition.Items[i].SubItems[1].Text;
					}

					// Only the first character of the separator box is used, so it must hold at
					// least one character.
					DN.Trennzeichen = this.cobTrennzeichen.Text[0];

					DN.SatztypenVerwenden = this.cbSatztypen.Checked;

					Dateiname mydateiname = (Dateiname) this.lvDateinamen.SelectedItems[0].Tag;

					this.tabControl1.SelectedTab = this.tpInfo;

					DN.setAllListen(arraySatztypvorkommen, arraySatzdefinition, 
									mydateiname.Preisformat, mydateiname.Rabattformat);
				}

				this.Refresh();

				DN.T_DatenWarnung = true;  // Warnung soll immer gesendet werden !!!!!!!!!!!!

				// DN.Version is set from the menu before FileName parses the file, with 0 asking
				// for automatic detection. DN.Version is read again after parsing for the version
				// field and the title.
				DN.Version = this.NormChecked();

				// FileName returns false when no valid version is found; if discount data came
				// with the file, the discount menu item is switched off.
				if (DN.FileName(this.odOpen.FileName) == false)
				{
					MessageBox.Show(Sprachtools.Translate("Keine gültige DATANORM-Version gefunden!"),
						Sprachtools.Translate(" Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				else
				{
					if(DN.R_Daten_vorhanden) 
						this.miRabattDatei.Enabled = false;
				}

				// An empty file returns before the info fields are filled and the import button is
				// enabled.
				if (DN.AnzahlArtikel == 0)
				{
					return;
				}

				this.tbDatum.Text = DN.Datum;
				this.tbAnzahl.Text = DN.AnzahlArtikel.ToString();
				this.tbWährung.Text = DN.Währung;
				this.aktuell.Text = DN.Währung;
				this.rtInfo.Text = DN.Info;
				this.Version.Text = DN.Version.ToString();

				// Währungsumrechnung ermöglichen
				switch (DN.Währung)
				{
					// EUR keeps prices at factor 1 and DEM preloads a fixed factor, both with
					// conversion to Euro switched on. Setting cbPreisUmrechnen.Checked raises
					// cbPreisUmrechnen_CheckedChanged only when the value changes, which is why
					// the default branch disables the three controls itself.
					case "EUR":
						this.tbUmrechnungsfaktor.Value = 1;
						this.cobWährung.Text = Sprachtools.Translate("Euro");
						this.cbPreisUmrechnen.Checked = true;
						break;
					case "DEM":
						this.tbUmrechnungsfaktor.Value = (decimal) 1.95583;
						this.cobWährung.Text = Sprachtools.Translate("Euro");
						this.cbPreisUmrechnen.Checked = true;
						break;
					default:
						this.Umrechnungsfaktor.Enabled = false;
						this.tbUmrechnungsfaktor.Enabled = false;
						this.cobWährung.Enabled = false;
						this.cbPreisUmrechnen.Checked = false;
						break;
				}

				// Both file menu items are locked after a successful load; buLaden then asks
				// before discarding the data.
				this.miRabattDatei.Enabled = false;
				this.miArtikelDatei.Enabled = false;
				this.buImport.Enabled = true;

				// Fehler auslesen
				 this.rtFehler.Clear();
				// At most 101 errors are listed, because the cutoff test follows the append. With
				// 150 errors, entries 0 to 100 are written, then the note, then the loop stops.
				for (int i = 0; i < DN.Error.Count; i++)
				{
					rtFehler.Text += Sprachtools.Translate("{0}\n", new object[] {DN.Error[i].ToString()});

					if (i >= 100)
					{
						this.rtFehler.Text += Sprachtools.Translate("\r\n\r\n -> Fehlerausgabe nach 100 Fehlern abgebrochen.");
						break;
					}
				}

				this.Refresh();
				

				// IDs ermitteln, beachte Gruppierung
				this.tvDaten.BeginUpdate();

				// Repainting stays suspended from BeginUpdate until EndUpdate below while one node
				// per article is added; the progress window steps once per article.
				this.progressbar = this.progress("Artikelbaum wird erzeugt...", DN.AnzahlArtikel);
				this.progressbar.Parent.Show();

				IList toplist = new ArrayList();
				IList subplist = new ArrayList();
				IList rootlist = new ArrayList();
				System.Windows.Forms.TreeNode TN = new System.Windows.Forms.TreeNode();
				Import.merker_top top = new merker_top();
				Import.merker_unter sub = new merker_unter();
				// Builds the tree in one pass. An article without TopBaum becomes a top-level
				// leaf; with TopBaum it goes under a group node, and with Baum as well, under a
				// subgroup inside that group. Leaf text is Artikelnummer_Kurztext1 and its Tag is
				// the record index. Group nodes are looked up by linear search in toplist and stay
				// detached until after the loop.
				for (int treeCounter = 0; treeCounter < DN.AnzahlArtikel; treeCounter++)
				{
					DN.Index(treeCounter);

					if (DN.Daten.TopBaum == null) 
					{
						TN = this.tvDaten.Nodes.Add(DN.Daten.Artikelnummer + "_" + DN.Daten.Kurztext1);
						TN.Tag = treeCounter;	
					}
					else
					{
						bool toepflicontain = false;

						foreach (Import.merker_top top1 in toplist)
						{
							if (top1.Topstamm == DN.Daten.TopBaum) 
							{
								toepflicontain = true;
								top = top1;
								break;
							}
						}

						// A new group node gets Tag -1, marking it as having no record of its own,
						// as tvDaten_BeforeSelect expects.
						if (toepflicontain == false)
						{
							Import.merker_top myTop = new merker_top();
							myTop.Topstamm = DN.Daten.TopBaum;
							myTop.Node = new TreeNode();
							myTop.Node.Text = DN.Daten.TopBaum;
							myTop.Node.Tag = -1;
							rootlist.Add(myTop.Node);
							top = myTop;

							toplist.Add(myTop);
						}
						

						if (DN.Daten.Baum == null) 
						{
							TN = top.Node.Nodes.Add(DN.Daten.Artikelnummer + "_" + DN.Daten.Kurztext1);
							TN.Tag = treeCounter;
						}
						else
						{
							bool unterfqlicontain = false;

							// Subgroups are matched by name within the current group. The same Baum
							// under two different TopBaum values gets its own subgroup node in each
							// group.
							foreach (Import.merker_unter unter1 in subplist)
							{
								if (unter1.Unterstamm == DN.Daten.Baum && unter1.Node.Parent == top.Node) 
								{
									unterfqlicontain = true;
									sub = unter1;
									break;
								}
							}

							if (unterfqlicontain == false)
							{
								Import.merker_unter myUnter = new merker_unter();
								myUnter.Unterstamm = DN.Daten.Baum;
								myUnter.Node = new TreeNode();			
								// Untergruppen sind den Gruppen unter zu ordnen
								myUnter.Node = top.Node.Nodes.Add(DN.Daten.Baum);
								// Subgroup nodes are attached to their group at once and also
								// carry Tag -1.
								myUnter.Node.Tag = -1;
								sub = myUnter;

								subplist.Add(myUnter);
							}
							

							TN = sub.Node.Nodes.Add(DN.Daten.Artikelnummer + "_" + DN.Daten.Kurztext1);
							TN.Tag = treeCounter;
						}
					}

					this.Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[1] { 1 });
				}
				this.progressbar.Parent.Text = Sprachtools.Translate("Artikelstamm wird übertragen...");
				// Groups are appended only now, so all ungrouped articles come first. Example:
				// records A (TopBaum X), B (TopBaum X, Baum Y) and C (no TopBaum), in that order,
				// give root nodes C then X, with X holding A and subgroup Y with B.
				foreach (Import.merker_top top2 in toplist)
				{
					this.tvDaten.Nodes.Add(top2.Node);
				}

				// AnzArtikelstämme counts the groups and sets the progress maximum in
				// buAllesSelektieren_Click.
				AnzArtikelstämme = (uint) toplist.Count;

				this.SucheEinheiten();
				this.SucheKategorien();
				this.WarengruppenErsetzen();

				this.tvDaten.EndUpdate();
				this.progressbar.Parent.Visible = false;
				this.progressbar.Parent.Dispose();

				// Normierung nur bei triggerbarer Datanorm
				if (this.NormChecked() != 0) this.cmNormSetzen(DN.Version);
			}
		}

		/// <summary>
		/// Each norm menu item discards loaded data before switching, so loaded data does not stay
		/// under a changed norm.
		/// </summary>
		private void miDatanorm4_Click(object sender, System.EventArgs e)
		{
			this.GeladeneDatenZurücksetzen();
			this.cmNormSetzen(4);
		}

		private void miDatanorm5_Click(object sender, System.EventArgs e)
		{
			this.GeladeneDatenZurücksetzen();
			this.cmNormSetzen(5);
		}

		private void miAutomatischeErkennung_Click(object sender, System.EventArgs e)
		{
			this.GeladeneDatenZurücksetzen();
			this.cmNormSetzen(0);
		}

		/// <summary>
		/// A new user-defined norm also resets data, then calls SetBenutzerNorm and brings the
		/// user-defined tab forward.
		/// </summary>
		private void miBenutzerdefinierteNormNeu_Click(object sender, System.EventArgs e)
		{
			this.GeladeneDatenZurücksetzen();
			this.SetBenutzerNorm();
			this.tabControl1.SelectedTab = tpBenutzerdefiniert;
		}
		#endregion

		/// <summary>
		/// The button's Tag selects the action: 0 adds, 1 changes and 2 deletes the selected record
		/// definition; its caption is set alongside the Tag elsewhere in this file.
		/// </summary>
		private void buHinzufügenSatzdefinition_Click(object sender, System.EventArgs e)
		{
			switch ((int) this.buHinzufügenSatzdefinition.Tag)
			{
				case 0: // Hinzufügen
					// Without record types only one definition may exist, so adding is refused
					// once the list has one.
					if (this.cbSatztypen.Checked == false && this.lvSatzdefinition.Items.Count > 0)
					{
						MessageBox.Show(Sprachtools.Translate("Wenn keine Satztypen verwendet werden\nist nur eine Satzdefinition zulässig."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					bool satztyp;
					// Index 0 of cobSatzdefinition means a single record type; any other index
					// means it may repeat.
					if (this.cobSatzdefinition.SelectedIndex == 0) satztyp = false;
					else satztyp = true;

					// On a failed check the method returns before the text is cleared at the end,
					// so the entry stays in the focused box for correction.
					if (DN.TestSatzdefinition(this.tbSatzdefinition.Text, satztyp, this.rtSatzdefinitionError, 
						this.cobTrennzeichen.Text[0], this.cbSatztypen.Checked, true) == false)
					{
						this.tbSatzdefinition.Focus();
						return;
					}
					else
					{
						ListViewItem LI;
						if (satztyp == false)
						{
							LI = this.lvSatzdefinition.Items.Add("einfach");
							LI.SubItems.Add(this.tbSatzdefinition.Text);
						}
						else
						{
							LI = this.lvSatzdefinition.Items.Add("mehrfach");
							LI.SubItems.Add(this.tbSatzdefinition.Text);
						}
						// The ID returned by BD.Insert_Satz is kept in the item's Tag for later
						// Update_Satz and Delete_Satz calls.
						LI.Tag = BD.Insert_Satz(this.tbSatzdefinition.Text, satztyp);

						this.tbSatzdefinition.Focus();
					}
					break;
				case 1: // Ändern
					
					// When editing, the edited row is already in the list, so the limit is more
					// than one row.
					if (this.cbSatztypen.Checked == false && this.lvSatzdefinition.Items.Count > 1)
					{
						MessageBox.Show(Sprachtools.Translate("Wenn keine Satztypen verwendet werden\nist nur eine Satzdefinition zulässig."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					bool sztyp;
					if (this.cobSatzdefinition.SelectedIndex == 0) sztyp = false;
					else sztyp = true;

					if (DN.TestSatzdefinition(this.tbSatzdefinition.Text, sztyp, this.rtSatzdefinitionError, 
						this.cobTrennzeichen.Text[0], this.cbSatztypen.Checked, true) == false)
					{
						this.tbSatzdefinition.Focus();
						return;
					}
					else
					{
						if (MessageBox.Show(Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich geändert werden?"), 
											Sprachtools.Translate("Warnung"), 
											MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) 
						{
							return;
						}


						if (sztyp == false)
						{
							this.lvSatzdefinition.SelectedItems[0].Text = "einfach";
						}
						else
						{
							this.lvSatzdefinition.SelectedItems[0].Text = Sprachtools.Translate("mehrfach");
						}

						// The stored definition is found through the ID in the selected item's
						// Tag.
						BD.Update_Satz((int) this.lvSatzdefinition.SelectedItems[0].Tag, this.tbSatzdefinition.Text, sztyp);
						this.lvSatzdefinition.SelectedItems[0].SubItems[1].Text = this.tbSatzdefinition.Text;
						
						this.buHinzufügenSatzdefinition.Enabled = true;
						this.buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Löschen");
						this.buHinzufügenSatzdefinition.Tag = 2;
					}

					break;
				case 2: // Löschen
					if (MessageBox.Show(Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich gelöscht werden?"),
									    Sprachtools.Translate("Warnung"),
									    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) 
						{
							return;
						}

					// Deletes from BD first, then removes the row; removing it changes the
					// selection and so fires lvSatzdefinition_SelectedIndexChanged.
					BD.Delete_Satz((int) this.lvSatzdefinition.SelectedItems[0].Tag);
					this.lvSatzdefinition.SelectedItems[0].Remove();
					this.tbSatzdefinition.Focus();
					break;
			}

			// Clearing the text fires tbSatzdefinition_TextChanged, which puts the button back to
			// 'Hinzufügen' with Tag 0 and disables it; the early returns above skip this.
			this.tbSatzdefinition.Text = "";
		}

		private void lvSatzdefinition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The text is cleared first because that fires tbSatzdefinition_TextChanged, which
			// resets Tag to 0; the delete mode set afterwards then stands.
			this.tbSatzdefinition.Text = "";
			if  (this.lvSatzdefinition.SelectedItems.Count == 1)
			{
				this.buHinzufügenSatzdefinition.Enabled = true;
				this.buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Löschen");
				this.buHinzufügenSatzdefinition.Tag = 2;
			}
			else 
			{
				this.buHinzufügenSatzdefinition.Enabled = false;
				this.buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Hinzufügen");
				this.buHinzufügenSatzdefinition.Tag = 0;
			}
		}

		/// <summary>
		/// Activating a row loads it into the editor and switches the button to change mode;
		/// setting the text enables the button through tbSatzdefinition_TextChanged.
		/// </summary>
		private void lvSatzdefinition_ItemActivate(object sender, System.EventArgs e)
		{
			if (this.lvSatzdefinition.SelectedItems.Count == 1)
			{
				this.cobSatzdefinition.Text = this.lvSatzdefinition.SelectedItems[0].Text;
				this.tbSatzdefinition.Text = this.lvSatzdefinition.SelectedItems[0].SubItems[1].Text;
				this.buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Ändern");
				this.buHinzufügenSatzdefinition.Tag = 1;
			}
		}

		private void tbSatzdefinition_TextChanged(object sender, System.EventArgs e)
		{
			// Leading blanks are stripped by writing the text back, which raises TextChanged once
			// more with a value that no longer changes.
			this.tbSatzdefinition.Text = this.tbSatzdefinition.Text.TrimStart();
			if (this.tbSatzdefinition.Text == "")
			{
				this.buHinzufügenSatzdefinition.Enabled = false;
				this.buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Hinzufügen");
				this.buHinzufügenSatzdefinition.Tag = 0;
			}
			else 
			{
				this.buHinzufügenSatzdefinition.Enabled = true;
			}
		}

		private void tbSatzdefinition_Enter(object sender, System.EventArgs e)
		{
			if (this.tbSatzdefinition.Text.TrimStart() == "")
			{
				this.buHinzufügenSatzdefinition.Enabled = false;
			}
			else 
			{
				this.buHinzufügenSatzdefinition.Enabled = true;
			}

			// Entering the field leaves delete mode for add mode; change mode (Tag 1) is kept so
			// an activated row can still be edited.
			if ((int) this.buHinzufügenSatzdefinition.Tag == 2)
			{
				this.buHinzufügenSatzdefinition.Tag = 0;
				this.buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Hinzufügen");
			}
		}

		/// <summary>
		/// Rebuilds the definition list from BD.Sätze: Vorkommen true shows 'mehrfach', the
		/// definition goes to the second column and the stored ID into Tag.
		/// </summary>
		private void AnzeigenSätze()
		{
			this.lvSatzdefinition.Items.Clear();
			foreach (DatenSatz DS in BD.Sätze)
			{
				ListViewItem myListitem = new ListViewItem();

				if (DS.Vorkommen == true)
					myListitem.Text = "mehrfach";
				else
					myListitem.Text = "einfach";

				myListitem.SubItems.Add(DS.Satzdefinition);
				myListitem.Tag = DS.ID;

				this.lvSatzdefinition.Items.Add(myListitem);
			}
		}


	}
}
