/*
 * Shows a stock correction dialog for either a list of single stock objects or a list of stock
 * variant rows. It fills one grid with the matching table and style, and on confirmation writes
 * the edited quantities back. In object mode each row can be flagged for deletion or given a new
 * quantity. Raising the quantity of an article with serial numbers splits the increase into new
 * one-unit objects inserted below the edited row. In variant mode each edited quantity is inserted
 * into or updated in the lagervariante table. Grid rows and the kept lists leoValues and lvValues
 * are matched by index, so row order must stay equal to list order.
 */
using DatabaseLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using LagerModul.Konsistenzcheck;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
	/// <summary>
	/// A form by wich you can correct the lager insistenzfailure.
	/// </summary>
	public class AuswahlPopup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buWeiter;
		private System.Windows.Forms.Button buAbbrechen;
		/// <summary>
		/// Set only after the Weiter confirmation, so the closing handler lets that close through
		/// without asking again.
		/// </summary>
		private bool Next = false;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// The single objects shown in object mode, in row order. Its Count also decides which save
		/// path buWeiter_Click takes, so it stays empty in variant mode.
		/// </summary>
		private LEOList  leoValues  = new LEOList ();
		/// <summary>
		/// Variant rows in grid order; buWeiter_Click writes the quantity of row i into element i.
		/// </summary>
		private List<LagerVariantenAnzeigeObjekt> lvValues = new List<LagerVariantenAnzeigeObjekt>();
		private WindowsControlLibrary.BaseControls.ZephirDataGrid dgList;
		/// <summary>
		/// Becomes true on the first current-cell change and is never reset; until then
		/// dgList_ContentChanged ignores content changes.
		/// </summary>
		private bool CellIsClicket = false;
		private System.Windows.Forms.DataGridTableStyle dgstLeo;
		/// <summary>
		/// Current cell and row captured on the last content change in object mode; LeoÄandern
		/// reads it and does nothing while it is null.
		/// </summary>
		private AktuelleAnzeigeLeo aal;
		private System.Windows.Forms.DataGridTableStyle dgstLv;
		private System.Windows.Forms.DataGridTextBoxColumn Lagerplatz;
		private System.Windows.Forms.DataGridTextBoxColumn Artikelnummer;
		private System.Windows.Forms.DataGridTextBoxColumn Serial;
		private System.Windows.Forms.DataGridTextBoxColumn Charge;
		private System.Windows.Forms.DataGridTextBoxColumn ZN;
		private System.Windows.Forms.DataGridTextBoxColumn Version;
		private System.Windows.Forms.DataGridTextBoxColumn LeoMenge;
		private System.Windows.Forms.DataGridTextBoxColumn Hergestelltam;
		private System.Windows.Forms.DataGridTextBoxColumn Verfälltam;
		private System.Windows.Forms.DataGridTextBoxColumn Gekauftam;
		private System.Windows.Forms.DataGridTextBoxColumn EKP;
		private System.Windows.Forms.DataGridTextBoxColumn Bezeichnung;
		private System.Windows.Forms.DataGridTextBoxColumn Bemerkungen;
		private System.Windows.Forms.DataGridTextBoxColumn Lieferant;
		private System.Windows.Forms.DataGridTextBoxColumn Hersteller;
		private DB_Connection dbConn = null;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.DataGridTextBoxColumn LvLager;
		private System.Windows.Forms.DataGridTextBoxColumn Artikel;
		private System.Windows.Forms.DataGridTextBoxColumn LvMenge;
		private System.Windows.Forms.DataGridBoolColumn LeoLöschen;
		private System.Windows.Forms.Label label3;
		public Label label4;


		/// <summary>
		/// When no user is logged in, the form is built without translation and dbConn stays null.
		/// </summary>
		public AuswahlPopup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            if (User.Current == null)
                return;

            this.dbConn = User.Current.Datenbankverbindung;
            Sprachtools.ControlÜbersetzen(this);
        }

        /// <summary>
        /// Variant mode: the Ist label gets the computed variant total with four decimals. The grid
        /// handlers are attached only after the rows are filled, so filling does not reach them.
        /// </summary>
        public AuswahlPopup(List<LagerVariantenAnzeigeObjekt> Al, string WindowCaption, string StringCaption, string SollCaption) : this()
        {
			this.Text = WindowCaption;
			this.label1.Text = StringCaption;
			this.label3.Text +=  SollCaption;
			this.label2.Text += LagerModul.Konsistenzcheck.Lagerkonsistenz.GetRightLvMenge(Al).ToString("n4");
			LagerVariantenAuswahl(Al);
			this.dgList.CurrentCellChanged += new EventHandler(dgList_CurrentCellChanged);
			this.dgList.ContentChanged += new EventHandler(dgList_ContentChanged);
        }

        /// <summary>
        /// Object mode: same set-up as the variant constructor, but the Ist total uses default
        /// formatting and the grid is filled with single objects.
        /// </summary>
        public AuswahlPopup(LEOList Al, string WindowCaption, string StringCaption, string SollCaption) : this()
        {
			this.Text = WindowCaption;
			this.label1.Text = StringCaption;
			this.label3.Text +=  SollCaption;
			this.label2.Text += LagerModul.Konsistenzcheck.Lagerkonsistenz.GetRightLeoMenge(Al).ToString();
			LagerObjekteAuswahl(Al);
			this.dgList.CurrentCellChanged += new EventHandler(dgList_CurrentCellChanged);
			this.dgList.ContentChanged += new EventHandler(dgList_ContentChanged);
		}

		/// <summary>
		/// The fixed ItemArray indexes in buWeiter_Click rely on the order of these Add calls:
		/// LeoDelete, LeoMenge and Object at 0, 6 and 15, and Menge at 2. Columns must not be
		/// reordered.
		/// </summary>
		private void InitDG(StartArt SA)
		{		
			if(SA == StartArt.Leo)
			{
				this.dgList.FillGrid("Lagerobjekte");
				
				System.Data.DataTable dt = this.dgList.Table;

				dt.Columns.Add("LeoDelete", typeof(System.Boolean));
				dt.Columns.Add("LeoLager", typeof(System.String));
				dt.Columns.Add("Seriennummer", typeof(System.String));
				dt.Columns.Add("Chargennummer", typeof(System.String));
				dt.Columns.Add("Zeichnungsnummer", typeof(System.String));
				dt.Columns.Add("Version", typeof(System.String));
				dt.Columns.Add("LeoMenge", typeof(System.String));
				dt.Columns.Add("Hergestellt am", typeof(System.String));
				dt.Columns.Add("Verfällt am", typeof(System.String));
				dt.Columns.Add("Gekauft am", typeof(System.String));
				dt.Columns.Add("EKP", typeof(System.String));
				dt.Columns.Add("Bezeichnung", typeof(System.String));
				dt.Columns.Add("Bemerkungen", typeof(System.String));
				dt.Columns.Add("Lieferant", typeof(System.String));
				dt.Columns.Add("Hersteller", typeof(System.String));

				// Object is added after FillWidth and holds the source object of each row, so the
				// save code can get it back from the row.
				this.dgList.FillWidth();
				//Recalc the Columwidth
				
				dt.Columns.Add("Object",typeof(object));
				
				// Blocking new and deleted rows in the bound view keeps the row count and order
				// equal to the backing list, which the index-based save code needs.
				CurrencyManager cm = (CurrencyManager)this.dgList.BindingContext[this.dgList.DataSource, this.dgList.DataMember];
				((DataView)cm.List).AllowNew = false;
				((DataView)cm.List).AllowDelete = false;
			}
			else if(SA == StartArt.Lv)
			{
				this.dgList.FillGrid("Lager");

				System.Data.DataTable dt = this.dgList.Table;

				dt.Columns.Add("Lager", typeof(System.String));
				dt.Columns.Add("Artikel", typeof(System.String));
				dt.Columns.Add("Menge", typeof(System.String));

				this.dgList.FillWidth();
				//Recalc the Columwidth

				dt.Columns.Add("Object",typeof(object));

				CurrencyManager cm = (CurrencyManager)this.dgList.BindingContext[this.dgList.DataSource, this.dgList.DataMember];
				((DataView)cm.List).AllowNew = false;
				((DataView)cm.List).AllowDelete = false;
			}
		}

		private void LagerObjekteAuswahl(LEOList AL)
		{
			// Removing the variant style leaves only dgstLeo, which dgList_ContentChanged and
			// ProcessCmdKey test to detect object mode.
			this.dgList.TableStyles.Remove(this.dgstLv);
			this.dgList.DataSource = null;
			InitDG(StartArt.Leo);
			DataTable dt = this.dgList.Table;

			//Disable Events
			dt.BeginLoadData();
			dt.Clear();

			foreach(LagerEinzelobjekt leo in AL)
			{
				System.Data.DataRow dtr = this.dgList.Table.NewRow();
				// Every row starts unflagged, so buWeiter_Click sends the quantity unless the user
				// ticks Löschen.
				dtr["LeoDelete"] = false;
				//Quick And Dirty Lagerort Herausfindung
				if(dbConn.gettext("SELECT aBez FROM lagerplatz WHERE LagerplatzID=" + leo.LagerplatzID.ToString()) == "")
				{
					// If the storage place has no text, the name of the storage location it
					// belongs to is shown instead.
					dtr["LeoLager"] = dbConn.gettext("SELECT lo.aBez FROM lagerort lo JOIN lagerplatz lp ON lp.LagerortID=lo.LagerortID WHERE lp.LagerplatzID=" + leo.LagerplatzID.ToString());
				}
				else
				{
					dtr["LeoLager"] = dbConn.gettext("SELECT aBez FROM lagerplatz WHERE LagerplatzID=" + leo.LagerplatzID.ToString());
				}

				dtr["Seriennummer"] = leo.Serial;
				dtr["Chargennummer"] = leo.Charge;
				dtr["Zeichnungsnummer"] = leo.Zeichnungsnummer;
				dtr["Version"] = leo.Version;
				dtr["LeoMenge"] = leo.Menge.ToString();
				if(leo.HerstellungsDatum != null)
				{
					// The production date keeps its full ToString form, while the expiry and
					// purchase dates below are cut to short dates.
					dtr["Hergestellt am"] = leo.HerstellungsDatum.ToString();
				}
				else
				{
					dtr["Hergestellt am"] = "";
				}
				if(leo.VerfallsDatum != null){dtr["Verfällt am"] = leo.VerfallsDatum.Date.ToShortDateString();}else{dtr["Verfällt am"] = "";}
				if(leo.EinkaufsDatum != null){dtr["Gekauft am"] = leo.EinkaufsDatum.Date.ToShortDateString();}else{dtr["Gekauft am"] = "";}
				dtr["EKP"] = leo.EKP.ToString();
				dtr["Bezeichnung"] = leo.Bezeichnung;
				dtr["Bemerkungen"] = leo.Bemerkungen;
				if(leo.Lieferant != null)
				{
					// Supplier and manufacturer show as number and first company name joined by a
					// space; a missing one gives an empty cell.
					dtr["Lieferant"] = leo.Lieferant.Nummer.ToString() + " " + leo.Lieferant.FirmBez1;
				}
				else
				{
					dtr["Lieferant"] = "";
				}
				if(leo.Hersteller != null)
				{
					dtr["Hersteller"] = leo.Hersteller.Nummer.ToString() + " " + leo.Hersteller.FirmBez1;
				}
				else
				{
					dtr["Hersteller"] = "";
				}

				// The object itself is kept in the row so buWeiter_Click can pair each row's
				// option with its object.
				dtr["Object"] = leo;
				dt.Rows.Add(dtr);
			}

			dt.EndLoadData();
			// Kept so NeueEinträgeErzeugen can map a grid row index back to its object.
			leoValues = AL;
		}

		private void LagerVariantenAuswahl(List<LagerVariantenAnzeigeObjekt> AL)
		{
			// Removing the object style here is what makes dgList_ContentChanged skip variant
			// mode.
			this.dgList.TableStyles.Remove(this.dgstLeo);
			this.dgList.DataSource = null;
			InitDG(StartArt.Lv);
			DataTable dt = this.dgList.Table;

			//Disable Events
			dt.BeginLoadData();
			dt.Clear();

			foreach(LagerVariantenAnzeigeObjekt lvao in AL)
			{
				System.Data.DataRow dtr = this.dgList.Table.NewRow();
				// The article column joins article number and description with a space.
				dtr["Artikel"] = lvao.Artikel.Artikelnummer + " " + lvao.Artikel.Bezeichnung;
				dtr["Object"] = lvao;
				dtr["Lager"] = lvao.Lagerplatzbez;
				dtr["Menge"] = lvao.Menge.ToString();
				dt.Rows.Add(dtr);
			}
			
			dt.EndLoadData();
			lvValues = AL;
		}

		/// <summary>
		/// The increase is split into new objects only when three things hold: the edit is in grid
		/// column 7, the entered quantity is above the stored one, and the article has serial
		/// numbers. Example: stored 2 and entered 5 give differenz -3, negated to 3, so three
		/// one-unit objects follow the edited row.
		/// </summary>
		private void LeoÄandern()
		{
			if(aal != null)
			{
				if(aal.Zelle.ColumnNumber == 7 && aal.LagerObjekt.Menge < decimal.Parse((string)aal.Zeile["LeoMenge"]) && WaWi.Artikel.Artikelstamm.Artikel.Load(aal.LagerObjekt.VariantenID).SeriennummernSindVorhanden())
				{
					decimal differenz = aal.LagerObjekt.Menge - decimal.Parse((string)aal.Zeile["LeoMenge"]);
					this.NeueEinträgeErzeugen(decimal.Negate(differenz), aal.LagerObjekt, this.dgList.CurrentCell.RowNumber);
				}	
			}
		}

		/// <summary>
		/// Options and Leos are parallel by index. A text that parses as a boolean is a delete
		/// flag. Any other text is a new quantity, saved only if it parses as a decimal, so an
		/// unreadable quantity leaves the object unchanged.
		/// </summary>
		private void LeosReparieren(ArrayList Options, LEOList Leos)
		{
			int row = 0;
			foreach(LagerEinzelobjekt leo in Leos)
			{
				bool Del;
				if(Boolean.TryParse((string)Options[row], out Del))
				{
					if(Del)
					{
						//Es kann nur gelöscht werden, wenn zum Zeitpunkt keine anderen offenen Aufträge zugeordnet sind
						bool Archv = true;
						// The object is deleted only if every production order linked to it is
						// archived; with no linked order Archv stays true and it is deleted.
						DataReaderEx dRreader = this.dbConn.getResultReaderEx("SELECT fa.bArchiv FROM fertigungsauftrag fa JOIN entnahmeeinlagerungzuo zuo ON zuo.AuftragID=fa.AuftragID WHERE zuo.LagerEinzelobjektID=" + leo.ID.ToString());
						while(dRreader.Read())
						{
							if(dRreader.GetBoolean("bArchiv") == false)
							{
								Archv = false;
							}
						}
						
						if(Archv)
						{
							leo.Delete();
						}
					}
				}
				else
				{
					decimal Menge;
					
					if(decimal.TryParse((string)Options[row], out Menge))
					{
						leo.Menge = Menge;
						leo.Save();
					}							
				}
				row++;
			}
		}

		/// <summary>
		/// Each loop creates one object of quantity 1, copying the source's data but setting serial
		/// and charge to the translated empty text. The loop runs while the difference is above
		/// zero, so 2.5 yields three objects (at 2.5, 1.5 and 0.5).
		/// </summary>
		private void NeueEinträgeErzeugen(decimal Differenz, LagerEinzelobjekt Leo, int DataRow)
		{
			LEOList temp = new LEOList();
			LEOList back = new LEOList();
			while(Differenz > 0)
			{
				LagerEinzelobjekt NeuesLagerObjekt = new LagerEinzelobjekt(Leo.VariantenID, Leo.LagerplatzID);
				NeuesLagerObjekt.SetIsNew = true;
				NeuesLagerObjekt.FertigungsauftragpositionID = Leo.FertigungsauftragpositionID;
				NeuesLagerObjekt.Bemerkungen = Leo.Bemerkungen;
				NeuesLagerObjekt.Bezeichnung = Leo.Bezeichnung;
				NeuesLagerObjekt.Charge = Sprachtools.Translate("leer");
				NeuesLagerObjekt.EinkaufsDatum = Leo.EinkaufsDatum;
				NeuesLagerObjekt.EKFaktorID = Leo.EKFaktorID;
				NeuesLagerObjekt.Einkaufsfaktor = Leo.Einkaufsfaktor;
				NeuesLagerObjekt.EKP = Leo.EKP;
				NeuesLagerObjekt.Hersteller = Leo.Hersteller;
				NeuesLagerObjekt.HerstellungsDatum = Leo.HerstellungsDatum;
				NeuesLagerObjekt.Lieferant = Leo.Lieferant;
				NeuesLagerObjekt.Verkaufskonsignationskunde = Leo.Verkaufskonsignationskunde;
				NeuesLagerObjekt.Menge = 1.0000M;
				NeuesLagerObjekt.Serial = Sprachtools.Translate("leer");
				NeuesLagerObjekt.VerfallsDatum = Leo.VerfallsDatum;
				NeuesLagerObjekt.Version = Leo.Version;
				NeuesLagerObjekt.Zeichnungsnummer = Leo.Zeichnungsnummer;
				NeuesLagerObjekt.DB = dbConn;
				temp.Add(NeuesLagerObjekt);
				Differenz--;
			}

			// Rebuilds the list in order, putting the new objects directly after the object at
			// position DataRow.
			int count = 0;
			foreach(LagerEinzelobjekt leo in this.leoValues)
			{
				if(count == DataRow)
				{
					back.Add(leo);
					foreach(LagerEinzelobjekt lleo in temp)
					{
						back.Add(lleo);
					}
				}
				else
				{
					back.Add(leo);
				}
				count++;
			}
			this.leoValues.Clear();
			this.leoValues = back;
			// The grid is refilled from the new list, so the edited row shows its stored quantity
			// again and the added rows carry the rest: 2 stored plus three rows of 1 makes 5 in
			// total.
			this.dgList.Table.Clear();
			this.dgList.TableStyles.Add(this.dgstLv);
			LagerObjekteAuswahl(this.leoValues);
		}

		/// <summary>
		/// A variant row with ID 0 has no database row yet and is inserted with its quantity;
		/// otherwise only fpBestand is updated.
		/// </summary>
		private void UpdateLagerVariante(LagerVariantenAnzeigeObjekt Lvao)
		{
			if(Lvao.ID == 0)
			{
				this.dbConn.InsertValues("lagervariante", 
					new DatabaseLibrary.Parameter("VariantenID", Lvao.Artikel.VariantenID),
					new DatabaseLibrary.Parameter("LagerplatzID", Lvao.LagerplatzID),
					new DatabaseLibrary.Parameter("fpBestand", Lvao.Menge));
			}
			else
			{
				this.dbConn.nonquery("UPDATE lagervariante SET fpBestand=" + DatabaseLibrary.DbTools.ValueToDBValue(Lvao.Menge) + " WHERE LagerVarianteID=" + Lvao.ID.ToString());
			}
	
		}


		#region Windows Events
		private void AuswahlPopup_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only closes not started by a confirmed Weiter ask the user. No cancels the close;
			// Yes lets it close with Abort.
			if(!Next)
			{
				if(MessageBox.Show(this, Sprachtools.Translate("Möchten sie die Lagerkorrektur wirklich abbrechen?"), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
				{
					e.Cancel = false;
					this.DialogResult = System.Windows.Forms.DialogResult.Abort;
				}
				else
				{
					e.Cancel = true;
				}
			}		
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void buWeiter_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, das alle Angaben korrekt sind und übernommen werden sollen?"), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
			{
				//Hier nun alle Änderungen an den Lager Objekten ausführen auf ein Einzelobjekte	
				//Now, repair the lager
				int RepInd = 0;
				ArrayList opt = new ArrayList();
				LEOList leos = new LEOList();
				// A non-empty leoValues means object mode. In variant mode it is empty, so the
				// variant branch runs. An empty object list also falls into that branch, which
				// then loops over no rows.
				if(leoValues.Count > 0)
				{
					foreach(DataRow dtr in this.dgList.Table.Rows)
					{
						// A ticked Löschen sends "True", otherwise the quantity text;
						// LeosReparieren tells the two apart by trying to parse a boolean.
						opt.Add(!(bool)dtr.ItemArray[0] ? dtr.ItemArray[6].ToString() : true.ToString());
						leos.Add((LagerEinzelobjekt)dtr.ItemArray[15]);
						RepInd++;
					}
					this.LeosReparieren(opt, leos);
				}
				else
				{
					foreach(DataRow dtr in this.dgList.Table.Rows)
					{
						// Moving the current cell to row RepInd makes CurrentRow that row.
						// decimal.Parse throws on quantity text that is not a number.
						this.dgList.CurrentCell = new DataGridCell(RepInd,2);
						this.dgList.CurrentRowIndex = RepInd;
						this.lvValues[RepInd].Menge = decimal.Parse(this.dgList.CurrentRow.ItemArray[2].ToString());
						this.UpdateLagerVariante(this.lvValues[RepInd]);
						RepInd++;
					}
				}
				// Set before Close so the closing handler does not ask about cancelling.
				Next = true;
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		private void dgList_ContentChanged(object sender, EventArgs e)
		{
			// Reacts only in object mode, where dgstLeo is still a table style, and only after the
			// current cell has been moved once.
			if(this.CellIsClicket && (this.dgList.TableStyles.Contains(this.dgstLeo)))
			{
				this.aal = new AktuelleAnzeigeLeo(this.dgList.CurrentCell, this.dgList.CurrentRow);
				this.LeoÄandern();
			}
		}

		private void dgList_CurrentCellChanged(object sender, EventArgs e)
		{
			this.CellIsClicket = true;
		}
		#endregion

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Enter in the grid is handled here and returns true, so the base handler never sees
			// it. Moving the current cell left and back ends the cell edit, so the typed value
			// reaches the row before LeoÄandern runs.
			if(keyData == Keys.Return && this.dgList.Focused)
			{
				//Neu anzeigen
				this.dgList.CurrentCell = new DataGridCell(this.dgList.CurrentCell.RowNumber, this.dgList.CurrentCell.ColumnNumber - 1);
				this.dgList.CurrentCell = new DataGridCell(this.dgList.CurrentCell.RowNumber, this.dgList.CurrentCell.ColumnNumber + 1);
				if(this.dgList.TableStyles.Contains(this.dgstLeo))
					this.dgList.CurrentRow["LeoMenge"] = this.dgList.CurrentRow["LeoMenge"];

				this.LeoÄandern();
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not when called from the
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuswahlPopup));
			this.label1 = new System.Windows.Forms.Label();
			this.buWeiter = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.dgList = new WindowsControlLibrary.BaseControls.ZephirDataGrid();
			this.dgstLeo = new System.Windows.Forms.DataGridTableStyle();
			this.LeoLöschen = new System.Windows.Forms.DataGridBoolColumn();
			this.Lagerplatz = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Artikelnummer = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Serial = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Charge = new System.Windows.Forms.DataGridTextBoxColumn();
			this.ZN = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Version = new System.Windows.Forms.DataGridTextBoxColumn();
			this.LeoMenge = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Hergestelltam = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Verfälltam = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Gekauftam = new System.Windows.Forms.DataGridTextBoxColumn();
			this.EKP = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Bezeichnung = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Bemerkungen = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Lieferant = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Hersteller = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgstLv = new System.Windows.Forms.DataGridTableStyle();
			this.LvLager = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Artikel = new System.Windows.Forms.DataGridTextBoxColumn();
			this.LvMenge = new System.Windows.Forms.DataGridTextBoxColumn();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dgList)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 12);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(69, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "<Dynamic>";
			// 
			// buWeiter
			// 
			this.buWeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buWeiter.Location = new System.Drawing.Point(740, 408);
			this.buWeiter.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.buWeiter.Name = "buWeiter";
			this.buWeiter.Size = new System.Drawing.Size(75, 23);
			this.buWeiter.TabIndex = 3;
			this.buWeiter.Text = "Weiter";
			this.buWeiter.UseVisualStyleBackColor = true;
			this.buWeiter.Click += new System.EventHandler(this.buWeiter_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.Location = new System.Drawing.Point(824, 408);
			this.buAbbrechen.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buAbbrechen.TabIndex = 4;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.UseVisualStyleBackColor = true;
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(14, 52);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(93, 15);
			this.label2.TabIndex = 6;
			this.label2.Text = "Gesamtwert Ist ";
			// 
			// dgList
			// 
			this.dgList.AllowSorting = false;
			this.dgList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dgList.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgList.CaptionVisible = false;
			this.dgList.DataMember = "";
			this.dgList.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dgList.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgList.Location = new System.Drawing.Point(4, 79);
			this.dgList.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.dgList.Name = "dgList";
			this.dgList.ParentRowsVisible = false;
			this.dgList.Protected = false;
			this.dgList.RowHeadersVisible = false;
			this.dgList.Size = new System.Drawing.Size(919, 323);
			this.dgList.TabIndex = 7;
			this.dgList.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dgstLeo,
            this.dgstLv});
			// 
			// dgstLeo
			// 
			this.dgstLeo.AllowSorting = false;
			this.dgstLeo.DataGrid = this.dgList;
			this.dgstLeo.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.LeoLöschen,
            this.Lagerplatz,
            this.Artikelnummer,
            this.Serial,
            this.Charge,
            this.ZN,
            this.Version,
            this.LeoMenge,
            this.Hergestelltam,
            this.Verfälltam,
            this.Gekauftam,
            this.EKP,
            this.Bezeichnung,
            this.Bemerkungen,
            this.Lieferant,
            this.Hersteller});
			this.dgstLeo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgstLeo.MappingName = "Lagerobjekte";
			// 
			// LeoLöschen
			// 
			this.LeoLöschen.HeaderText = "Löschen";
			this.LeoLöschen.MappingName = "LeoDelete";
			this.LeoLöschen.NullValue = "false";
			this.LeoLöschen.Width = 75;
			// 
			// Lagerplatz
			// 
			this.Lagerplatz.Format = "";
			this.Lagerplatz.FormatInfo = null;
			this.Lagerplatz.HeaderText = "Lagerplatz";
			this.Lagerplatz.MappingName = "LeoLager";
			this.Lagerplatz.ReadOnly = true;
			this.Lagerplatz.Width = 75;
			// 
			// Artikelnummer
			// 
			this.Artikelnummer.Format = "";
			this.Artikelnummer.FormatInfo = null;
			this.Artikelnummer.HeaderText = "Artikelnummer";
			this.Artikelnummer.MappingName = "Artikel";
			this.Artikelnummer.ReadOnly = true;
			this.Artikelnummer.Width = 75;
			// 
			// Serial
			// 
			this.Serial.Format = "";
			this.Serial.FormatInfo = null;
			this.Serial.HeaderText = "Seriennummer";
			this.Serial.MappingName = "Seriennummer";
			this.Serial.Width = 75;
			// 
			// Charge
			// 
			this.Charge.Format = "";
			this.Charge.FormatInfo = null;
			this.Charge.HeaderText = "Chargennummer";
			this.Charge.MappingName = "Chargennummer";
			this.Charge.Width = 75;
			// 
			// ZN
			// 
			this.ZN.Format = "";
			this.ZN.FormatInfo = null;
			this.ZN.HeaderText = "Zeichnungsnummer";
			this.ZN.MappingName = "Zeichnungsnummer";
			this.ZN.ReadOnly = true;
			this.ZN.Width = 75;
			// 
			// Version
			// 
			this.Version.Format = "";
			this.Version.FormatInfo = null;
			this.Version.HeaderText = "Version";
			this.Version.MappingName = "Version";
			this.Version.ReadOnly = true;
			this.Version.Width = 75;
			// 
			// LeoMenge
			// 
			this.LeoMenge.Format = "";
			this.LeoMenge.FormatInfo = null;
			this.LeoMenge.HeaderText = "Menge";
			this.LeoMenge.MappingName = "LeoMenge";
			this.LeoMenge.Width = 75;
			// 
			// Hergestelltam
			// 
			this.Hergestelltam.Format = "";
			this.Hergestelltam.FormatInfo = null;
			this.Hergestelltam.HeaderText = "Hergestellt am";
			this.Hergestelltam.MappingName = "Hergestellt am";
			this.Hergestelltam.ReadOnly = true;
			this.Hergestelltam.Width = 75;
			// 
			// Verfälltam
			// 
			this.Verfälltam.Format = "";
			this.Verfälltam.FormatInfo = null;
			this.Verfälltam.HeaderText = "Verfällt am";
			this.Verfälltam.MappingName = "Verfällt am";
			this.Verfälltam.ReadOnly = true;
			this.Verfälltam.Width = 75;
			// 
			// Gekauftam
			// 
			this.Gekauftam.Format = "";
			this.Gekauftam.FormatInfo = null;
			this.Gekauftam.HeaderText = "Gekauft am";
			this.Gekauftam.MappingName = "Gekauft am";
			this.Gekauftam.ReadOnly = true;
			this.Gekauftam.Width = 75;
			// 
			// EKP
			// 
			this.EKP.Format = "";
			this.EKP.FormatInfo = null;
			this.EKP.HeaderText = "EKP";
			this.EKP.MappingName = "EKP";
			this.EKP.ReadOnly = true;
			this.EKP.Width = 75;
			// 
			// Bezeichnung
			// 
			this.Bezeichnung.Format = "";
			this.Bezeichnung.FormatInfo = null;
			this.Bezeichnung.HeaderText = "Bezeichnung";
			this.Bezeichnung.MappingName = "Bezeichnung";
			this.Bezeichnung.ReadOnly = true;
			this.Bezeichnung.Width = 75;
			// 
			// Bemerkungen
			// 
			this.Bemerkungen.Format = "";
			this.Bemerkungen.FormatInfo = null;
			this.Bemerkungen.HeaderText = "Bemerkung";
			this.Bemerkungen.MappingName = "Bemerkungen";
			this.Bemerkungen.ReadOnly = true;
			this.Bemerkungen.Width = 75;
			// 
			// Lieferant
			// 
			this.Lieferant.Format = "";
			this.Lieferant.FormatInfo = null;
			this.Lieferant.HeaderText = "Lieferant";
			this.Lieferant.MappingName = "Lieferant";
			this.Lieferant.ReadOnly = true;
			this.Lieferant.Width = 75;
			// 
			// Hersteller
			// 
			this.Hersteller.Format = "";
			this.Hersteller.FormatInfo = null;
			this.Hersteller.HeaderText = "Hersteller";
			this.Hersteller.MappingName = "Hersteller";
			this.Hersteller.ReadOnly = true;
			this.Hersteller.Width = 75;
			// 
			// dgstLv
			// 
			this.dgstLv.AllowSorting = false;
			this.dgstLv.DataGrid = this.dgList;
			this.dgstLv.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.LvLager,
            this.Artikel,
            this.LvMenge});
			this.dgstLv.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgstLv.MappingName = "Lager";
			// 
			// LvLager
			// 
			this.LvLager.Format = "";
			this.LvLager.FormatInfo = null;
			this.LvLager.HeaderText = "Lager";
			this.LvLager.MappingName = "Lager";
			this.LvLager.ReadOnly = true;
			this.LvLager.Width = 75;
			// 
			// Artikel
			// 
			this.Artikel.Format = "";
			this.Artikel.FormatInfo = null;
			this.Artikel.HeaderText = "Artikel";
			this.Artikel.MappingName = "Artikel";
			this.Artikel.ReadOnly = true;
			this.Artikel.Width = 75;
			// 
			// LvMenge
			// 
			this.LvMenge.Format = "";
			this.LvMenge.FormatInfo = null;
			this.LvMenge.HeaderText = "Menge";
			this.LvMenge.MappingName = "Menge";
			this.LvMenge.Width = 75;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(205, 52);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(101, 15);
			this.label3.TabIndex = 8;
			this.label3.Text = "Gesamtwert Soll ";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(14, 32);
			this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 15);
			this.label4.TabIndex = 9;
			this.label4.Text = "Artikel";
			// 
			// AuswahlPopup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(927, 438);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.dgList);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buWeiter);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.MinimumSize = new System.Drawing.Size(22, 39);
			this.Name = "AuswahlPopup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AuswahlPopup";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AuswahlPopup_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.dgList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
