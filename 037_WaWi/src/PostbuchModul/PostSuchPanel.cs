/*
 * Searches the entries of one chosen post book and shows them in a virtual list view.
 * SucheBeginnen builds a single SQL query from the search text, the chosen search field, the
 * incoming/outgoing radio buttons, the archive checkbox, the document type and the address type.
 * It hands the query to lvPostbuch.Init, and the list view then calls lvPostbuch_QueryItem once
 * per row to fill the cells. The document-type combo, address-type combo, radio buttons and post
 * book picker rerun the search themselves, while search-text, field and archive changes only go to
 * OnBenutzereingabe. UpdateListViewItem redraws one row from an edited entry object without
 * querying again.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WaWi.Postbuch;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PersonalModul;
using WindowsControlLibrary.SpecialControls;


namespace PostbuchModul
{
	/// <summary>
	/// Zusammenfassung für PostSuchPanel.
	/// </summary>
	public class PostSuchPanel : SuchPanel
	{
		/// <summary>
		/// These texts are both the entries shown in cobSuchFelder and the keys that SucheBeginnen
		/// compares against, so changing one text changes which search branch is taken.
		/// </summary>
		private const string AlleFelder="Alle Felder";
		private const string Datum		= "Datum";
		private const string Dokumenttyp="Dokumenttyp";
		private const string Adresstyp  = "Adresstyp";
		private const string Firma		= "Firma";
		private const string Ansprechpartner = "Ansprechpartner";
		private const string UnserZeichen    = "Unser Zeichen";
		private const string IhrZeichen      = "Ihr Zeichen";
		private const string Betreff    = "Betreff";
		private const string Typ        = "Posttyp";
		private const string PostbuchWählen    = "Wählen Sie bitte ein Postbuch aus.";
		private System.ComponentModel.IContainer components;
		private GroupBox gbSuche;
		private GroupBox gbPostbuch;
		private ZephirLabel laSuche;
		private ZephirComboBox cobSuchFelder;
		protected internal ZephirTextBox tbSuchText;
		private ZephirLabel laText;
		private ZephirButton buErweitern;
		private ZephirLabel laPostbuch;
		protected internal PostbuchPicker ucPostbuchPicker;
		private ZephirRadioButton raPosteingang;
		private ZephirRadioButton raPostausgang;
		private ZephirRadioButton raBeides;
		private EditableComboBox cobTyp;
		private ZephirLabel laTyp;
		private ZephirLabel laAdresstyp;
		private ZephirComboBox cobAdresstyp;
		private ZephirVirtualListView lvPostbuch;
		public ColumnHeader chBetreff;
		public ColumnHeader chPosttyp;
		public ColumnHeader chDatum;
		public ColumnHeader chDokumenttyp;
		public ColumnHeader chAdresstyp;
		public ColumnHeader chAnsprechpartner;
		public ColumnHeader chIhrZeichen;
		public ColumnHeader chUnserZeichen;
		public ColumnHeader chFirma;
		public ColumnHeader chEmail;
		private ImageList imageList;
		private ZephirCheckBox cbArchiv;
		/// <summary>
		/// Passed as the last argument of lvPostbuch.Init on every search.
		/// </summary>
		private int displayMax = 500;
		
		public PostSuchPanel() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Without a current user the constructor stops here, so the column captions, field
			// list, combo contents and the picker, radio and combo handlers are never set up.
			if(User.Current == null)
				return;

			ucPostbuchPicker.User = User.Current;

			chDatum.Text = Datum;
			chDokumenttyp.Text = Dokumenttyp;
			chAdresstyp.Text = Adresstyp;			
			chFirma.Text = "Firma/Name";			
			chAnsprechpartner.Text = Ansprechpartner;
			chIhrZeichen.Text = IhrZeichen;
			chUnserZeichen.Text = UnserZeichen;
			chBetreff.Text = Betreff;
			chPosttyp.Text = Typ;

			// Clearing first removes the designer's empty placeholder entry, and setting Text
			// preselects the all-fields search.
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Ansprechpartner);
			cobSuchFelder.Items.Add(Betreff);			
			cobSuchFelder.Items.Add(Firma);
			cobSuchFelder.Items.Add(IhrZeichen);
			cobSuchFelder.Items.Add(UnserZeichen);
			cobSuchFelder.Text = AlleFelder;

			// The texts loaded here are later matched against d.aBezeichnung when a document type
			// is selected.
			cobTyp.SetContent("Postdokumenttyp", User.Current.Datenbankverbindung, "Postdokumenttyp", "PostdokumenttypID", "aBezeichnung");
			cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;

			// The items are PostAdresstyp objects, which SucheBeginnen casts SelectedItem back to;
			// the designer's empty entry stays in the list and means no address filter.
			cobAdresstyp.Items.AddRange(WindowsControlLibrary.PostAdresstyp.GetValues());
			cobAdresstyp.DropDownStyle = ComboBoxStyle.DropDownList;

			laText.Text = PostbuchWählen;
			// The list stays protected until the picker reports a post book.
			lvPostbuch.Protected = true;

			ucPostbuchPicker.AuswahlGeändert +=new EventHandler(ucPostbuchPicker_AuswahlGeändert);
			raPostausgang.CheckedChanged +=new EventHandler(raPosttyp_CheckedChanged);
			raPosteingang.CheckedChanged +=new EventHandler(raPosttyp_CheckedChanged);
			raBeides.CheckedChanged +=new EventHandler(raPosttyp_CheckedChanged);
			cobTyp.SelectedIndexChanged +=new EventHandler(cobTyp_SelectedIndexChanged);
			cobAdresstyp.SelectedIndexChanged +=new EventHandler(cobAdresstyp_SelectedIndexChanged);
		}

		public int DisplayMax
		{
			set
			{
				displayMax = value;
			}

			get
			{
				return displayMax;
			}
		}

		public override ZephirListView ActiveListView { get { return lvPostbuch; } }

		public ZephirVirtualListView PostbuchListView { get{ return lvPostbuch; } }

		public override void SucheBeginnen()
		{
			// The query embeds Postbuch.ID, so no search may run before a post book is chosen.
			if(ucPostbuchPicker.Postbuch == null)
				return;
			// The address-type text is passed a second time as spalte2, where it decides which
			// name expression leads the select list.
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text, cobAdresstyp.Text);
		}

		public override void SuchfeldFokussieren()
		{			
			tbSuchText.Focus();
		}

		#region Explizite Suche
     
		// Führt eine explizite Suche durch
		private void SucheBeginnen(string suchstring, string spalte, string spalte2)
		{
			// Without a connection the list and status label keep their previous contents.
			if(dbConn == null) return;

			string personalAdd = "CONCAT(s1.aVName,' ',s1.aName) AS pName, ";
			string leiharbeiterAdd = "CONCAT(s2.aVName,' ',s2.aName) AS lName, ";
			string manuellAdd = "p.aFirma, ";
			string ansprechpartnerAdd = "CONCAT(s4.afirmBez1,' ',s4.aFirmBez2) AS afName, ";
			string FkundenAdd =  "CONCAT(s3.afirm1,' ',s3.aFirm2) AS fName, ";

			// Exactly one of the five name expressions is placed right after dateDatum, and its
			// variable is then emptied. When all five are appended further down, that one is not
			// added twice. For example, with spalte2 "Personal", pName comes second and the other
			// four follow bBestaetigt.
			string strSQL = "SELECT p.dateDatum, ";

			// Any text that matches none of the four branches, including an empty selection, takes
			// the customer name expression.
			if(spalte2 == "Personal"){
				strSQL += personalAdd;
				personalAdd="";
			}else
			if(spalte2 =="Fremdpersonal"){
				strSQL += leiharbeiterAdd;
				leiharbeiterAdd = "";
			}else
			if(spalte2 =="Manuell"){
				strSQL += manuellAdd;
				manuellAdd = "";
			}else
			if(spalte2 == Ansprechpartner){
				strSQL += ansprechpartnerAdd;
				ansprechpartnerAdd = "";							
			}else{
				strSQL += FkundenAdd;
				FkundenAdd = "";
			}
						
			strSQL += 
				"p.aAnsprechpartner, p.aUnserZeichen, p.aIhrZeichen, p.aBetreff, d.aBezeichnung, p.eAdresstyp, p.ePosttyp, " +
				"p.bBestaetigt, p.posteintragID, p.postbuchID, " + personalAdd + leiharbeiterAdd + manuellAdd + ansprechpartnerAdd + FkundenAdd +
				" COALESCE( s1.aEMail, s2.aEMail, s3.aEMail, s4.aEMail ) AS Email ";
				// Drops surrounding spaces and any trailing comma so the select list ends cleanly
				// before FROM is appended.
				strSQL = strSQL.Trim().TrimEnd(',');
				// Each person table is joined only when eAdresstyp matches its type, with aFirma
				// holding that table's key. At most one alias per row therefore finds a row, and
				// the COALESCE above picks that row's e-mail. The string ends in "AND ", so a
				// criterion must always follow.
				strSQL +=
				" FROM (posteintraege p, postdokumenttyp d, postbuecher u) " +
				" LEFT JOIN ansprechpartner s4 ON p.eAdresstyp=" + WindowsControlLibrary.PostAdresstyp.Ansprechpartner.ID + " AND s4.anspID=p.aFirma" +
				" LEFT JOIN personal s1 ON p.eAdresstyp=" + WindowsControlLibrary.PostAdresstyp.Personal.ID + " AND s1.persID=p.aFirma" +
				" LEFT JOIN leiharbeiter s2 ON p.eAdresstyp=" + WindowsControlLibrary.PostAdresstyp.Leiharbeiter.ID+ " AND s2.leihArbID=p.aFirma" +
				" LEFT JOIN kunden s3 ON (p.eAdresstyp=" + WindowsControlLibrary.PostAdresstyp.LieferantHersteller.ID + " OR p.eAdresstyp=" + 
				WindowsControlLibrary.PostAdresstyp.KundeInteressent.ID + ") AND s3.kundenID=p.aFirma" +
				" WHERE p.postbuchID=u.postbuchID AND d.postdokumenttypID=p.PostdokumenttypID " +
				" AND u.postbuchID=" + ucPostbuchPicker.Postbuch.ID + " AND ";			
			
			// An empty search text becomes "*", so GetSuchString always receives a pattern after
			// the trailing AND.
			if(suchstring == String.Empty) suchstring ="*";
			if(spalte == String.Empty) spalte = AlleFelder;

			if(spalte == Ansprechpartner){
				strSQL += SucheToolkit.GetSuchString(new string[]{"p.aAnsprechpartner"}, suchstring);
			}else if(spalte == Firma){
				// All four joined name expressions and the raw p.aFirma are searched, so manually
				// entered names are found as well as referenced ones.
				strSQL += SucheToolkit.GetSuchString(new string[]{
																														"CONCAT(s1.aVName,' ',s1.aName)",
																														"CONCAT(s2.aVName,' ',s2.aName)",
                                                                                                                        "CONCAT(s3.afirm1,' ',s3.aFirm2)",
																														"CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)",
																														//Firma/Name
																														"p.aFirma"
																													}, suchstring.ToString());
			}else if(spalte == UnserZeichen){
				strSQL += SucheToolkit.GetSuchString(new string[]{"p.aUnserZeichen"}, suchstring);			
			}else if(spalte == IhrZeichen){
				strSQL += SucheToolkit.GetSuchString(new string[]{"p.aIhrZeichen"}, suchstring);			
			}else if(spalte == Betreff){
				strSQL += SucheToolkit.GetSuchString(new string[]{"p.aBetreff"}, suchstring);			
			}else		
				//Alle Felder:				
				strSQL += SucheToolkit.GetSuchString(new string[]{"p.dateDatum",
																													"p.aFirma",
																													"p.aAnsprechpartner","p.aUnserZeichen","p.aIhrZeichen","p.aBetreff",
																													"CONCAT(s1.aVName,' ',s1.aName)",
																													"CONCAT(s2.aVName,' ',s2.aName)",
                                                                                                                   "CONCAT(s3.afirm1,' ',s3.aFirm2)",
																													"CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)"
																												  }, suchstring);

			// Postbuch
			if(raPosteingang.Checked)
				strSQL += " AND p.ePosttyp = " + Posttyp.Posteingang.ID;
			else if(raPostausgang.Checked)
				strSQL += " AND p.ePosttyp = " + Posttyp.Postausgang.ID;

			// Archived entries are excluded unless the archive checkbox is ticked.
			if(!cbArchiv.Checked)
			  strSQL += " AND p.bArchiv = 0";

			// Dokumenttyp
			if(cobTyp.Text != "")
				strSQL += " AND d.aBezeichnung = '" + cobTyp.Text.Replace("\\", "\\\\").Replace("'", "''") + "'";

			// Adresstyp
			if(cobAdresstyp.Text != "")
				strSQL += " AND p.eAdresstyp=" + ((PostAdresstyp)this.cobAdresstyp.SelectedItem).ID;

			// Entries that are not marked visible never appear, whatever the other filters are.
			strSQL +=" AND p.bSichtbar=1";

			// Rows are keyed by PosteintragID and drawn later through lvPostbuch_QueryItem.
			lvPostbuch.Init(dbConn, strSQL, "PosteintragID", displayMax);

			// Writes the number of rows found into laText.
			DisplayResultStatus(laText, lvPostbuch.ItemCount);
		}

		#endregion

		#region Eventhandler

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Field and text changes are reported to the base class instead of starting a search
			// directly.
			OnBenutzereingabe(sender, e);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void ucPostbuchPicker_AuswahlGeändert(object sender, EventArgs e)
		{
      // Choosing a post book unlocks the list and searches at once. Clearing it empties the list,
      // locks it again and shows the prompt in red.
      if(ucPostbuchPicker.Postbuch != null)
			{
				laText.ForeColor = Color.Black;
				lvPostbuch.Protected = false;
				SucheBeginnen();
			}
			else
			{
				laText.ForeColor = Color.Red;
				laText.Text = PostbuchWählen;
				lvPostbuch.Items.Clear();
				lvPostbuch.Protected = true;
			}
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			OnErweitern(buErweitern);
		}

		/// <summary>
		/// Switching radio buttons raises CheckedChanged on both the unchecked and the newly
		/// checked one, so a single click runs the search twice.
		/// </summary>
		private void raPosttyp_CheckedChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cobTyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cobAdresstyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}
		#endregion

		#region Listview-Anzeige und Schreiben

		/// <summary>
		/// Runs once per displayed row and reads columns by their SQL aliases. Entries that are not
		/// confirmed get image 0, and confirmed ones get no image.
		/// </summary>
		void lvPostbuch_QueryItem(ListViewItem lvi, DataRecordEx rd)
		{
			PostAdresstyp type = PostAdresstyp.GetByID(rd.GetInt32("eAdresstyp"));
			Posttyp typI = Posttyp.GetByID(rd.GetInt32("ePosttyp"));
			lvi.SubItems[chPosttyp.Index].Text = typI.Abkürzung;					
			lvi.SubItems[chBetreff.Index].Text = rd.GetString("aBetreff");
			// A null date is shown as an empty cell.
			lvi.SubItems[chDatum.Index].Text = (rd.GetZephirDate("dateDatum") == null )?String.Empty :rd.GetZephirDate("dateDatum").Date.ToShortDateString();
			lvi.SubItems[chDokumenttyp.Index].Text = rd.GetString("aBezeichnung");
			lvi.SubItems[chAdresstyp.Index].Text = type.Bezeichnung;
			lvi.SubItems[chAnsprechpartner.Index].Text = rd.GetString("aAnsprechpartner");
			lvi.SubItems[chUnserZeichen.Index].Text = rd.GetString("aUnserZeichen");		
			lvi.SubItems[chIhrZeichen.Index].Text = rd.GetString("aIhrZeichen");			
			lvi.SubItems[chEmail.Index].Text = rd.GetString("Email");
						
			if(rd.GetBoolean("bBestaetigt")) 
				lvi.ImageIndex = -1;
			else 
				lvi.ImageIndex = 0;

			// The Firma cell takes whichever alias belongs to the row's address type. The query
			// selects all five aliases, so every branch finds its column, and Sonstige shows the
			// stored aFirma text unchanged.
			if(type == PostAdresstyp.Personal)
				lvi.SubItems[chFirma.Index].Text = rd.GetString("pName");
			else if(type == PostAdresstyp.Leiharbeiter)
				lvi.SubItems[chFirma.Index].Text = rd.GetString("lName");
			else if(type == PostAdresstyp.Sonstige)
				lvi.SubItems[chFirma.Index].Text = rd.GetString("aFirma");
			else if(type == PostAdresstyp.Ansprechpartner)				
				lvi.SubItems[chFirma.Index].Text = rd.GetString("afName");				
			else
				lvi.SubItems[chFirma.Index].Text = rd.GetString("fName");				
			
			// The entry ID in Tag is what UpdateListViewItem uses to find this row.
			lvi.Tag = rd.GetInt32("posteintragID");
		}		

		// Ersetzt dasw ListViewItem eines Postbucheintrags akt. abhängig von Änderungen am Eintrag
		public void UpdateListViewItem(Postbucheintrag aktEintrag)
		{
			// A null entry, or one whose row is not currently loaded, leaves the list unchanged.
			if(aktEintrag == null) return;

			// Postbucheintrag in ListView finden
			ListViewItem lvi = this.PostbuchListView.FindByTag(aktEintrag.ID);
			
			if(lvi != null) // Postbucheintrag gefunden
			{								
				// The unconfirmed marker is removed for every updated row, whatever the entry's
				// state.
				lvi.ImageIndex = -1;

				PostAdresstyp type = aktEintrag.Adresstyp;
				Posttyp typI = aktEintrag.Posttyp;
				lvi.SubItems[this.chBetreff.Index].Text = aktEintrag.Betreff;
				lvi.SubItems[this.chPosttyp.Index].Text = (typI == null)?String.Empty:typI.Abkürzung;
				lvi.SubItems[this.chDatum.Index].Text = aktEintrag.Datum.Date.ToShortDateString();
				lvi.SubItems[this.chDokumenttyp.Index].Text = aktEintrag.GetDokumenttypByID(aktEintrag.Dokumenttyp);
				lvi.SubItems[this.chAdresstyp.Index].Text = (type == null)?String.Empty:type.Bezeichnung;
				lvi.SubItems[this.chAnsprechpartner.Index].Text = aktEintrag.Ansprechpartner;
				lvi.SubItems[this.chUnserZeichen.Index].Text = aktEintrag.UnserZeichen;		
				lvi.SubItems[this.chIhrZeichen.Index].Text = aktEintrag.IhrZeichen;										
							
				string firmaName;
				// For referenced address types Firma holds a numeric ID, and the name is loaded
				// through the matching class. A non-numeric value makes Int32.Parse throw a
				// FormatException.
				if(type == PostAdresstyp.Personal)
					firmaName = new Personal(Int32.Parse(aktEintrag.Firma)).VollName;
					else if(type == PostAdresstyp.Leiharbeiter)
						firmaName = new Leiharbeiter(Int32.Parse(aktEintrag.Firma)).VollName;					
					else if(type == PostAdresstyp.KundeInteressent)
						firmaName = new KundenModul.Kunden(Int32.Parse(aktEintrag.Firma)).Firmenname;
					else if(type == PostAdresstyp.LieferantHersteller)
						firmaName = new LieferantenModul.Lieferant(Int32.Parse(aktEintrag.Firma)).Firmenname;
					else if(type == PostAdresstyp.Ansprechpartner){
						GeschäftspartnerModul.Ansprechpartner ansp = new GeschäftspartnerModul.Ansprechpartner(user, Int32.Parse(aktEintrag.Firma));
						firmaName = ansp.FirmBez1 + " " + ansp.FirmBez2;
					}
					else
						firmaName = aktEintrag.Firma;
				// The e-mail cell is not touched here and keeps the value from the last query.
				lvi.SubItems[this.chFirma.Index].Text = firmaName;				
			} // ende wenn lvi wahr
		}//ende methode

		#endregion

		/// <summary>
		/// Toggling the archive filter is reported to the base class instead of searching directly.
		/// </summary>
		private void cbArchiv_CheckedChanged(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			// Only the components container created in InitializeComponent is disposed here, and
			// only when called with disposing set to true.
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Vom Windows-Forms Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostSuchPanel));
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cobAdresstyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laAdresstyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobTyp = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.raBeides = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raPostausgang = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raPosteingang = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.ucPostbuchPicker = new WaWi.Postbuch.PostbuchPicker();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.laText = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laPostbuch = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbPostbuch = new System.Windows.Forms.GroupBox();
			this.lvPostbuch = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chFirma = new System.Windows.Forms.ColumnHeader();
			this.chAnsprechpartner = new System.Windows.Forms.ColumnHeader();
			this.chUnserZeichen = new System.Windows.Forms.ColumnHeader();
			this.chIhrZeichen = new System.Windows.Forms.ColumnHeader();
			this.chBetreff = new System.Windows.Forms.ColumnHeader();
			this.chDokumenttyp = new System.Windows.Forms.ColumnHeader();
			this.chAdresstyp = new System.Windows.Forms.ColumnHeader();
			this.chPosttyp = new System.Windows.Forms.ColumnHeader();
			this.chEmail = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.gbSuche.SuspendLayout();
			this.gbPostbuch.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.cbArchiv);
			this.gbSuche.Controls.Add(this.cobAdresstyp);
			this.gbSuche.Controls.Add(this.laAdresstyp);
			this.gbSuche.Controls.Add(this.laTyp);
			this.gbSuche.Controls.Add(this.cobTyp);
			this.gbSuche.Controls.Add(this.raBeides);
			this.gbSuche.Controls.Add(this.raPostausgang);
			this.gbSuche.Controls.Add(this.raPosteingang);
			this.gbSuche.Controls.Add(this.ucPostbuchPicker);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.laText);
			this.gbSuche.Controls.Add(this.cobSuchFelder);
			this.gbSuche.Controls.Add(this.laPostbuch);
			this.gbSuche.Controls.Add(this.tbSuchText);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(681, 104);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// cbArchiv
			// 
			this.cbArchiv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbArchiv.Location = new System.Drawing.Point(536, 77);
			this.cbArchiv.Name = "cbArchiv";
			this.cbArchiv.Size = new System.Drawing.Size(72, 24);
			this.cbArchiv.TabIndex = 17;
			this.cbArchiv.Text = "Archiv";
			this.cbArchiv.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
			// 
			// cobAdresstyp
			// 
			this.cobAdresstyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAdresstyp.Items.AddRange(new object[] {
            ""});
			this.cobAdresstyp.Location = new System.Drawing.Point(536, 48);
			this.cobAdresstyp.Name = "cobAdresstyp";
			this.cobAdresstyp.Size = new System.Drawing.Size(136, 23);
			this.cobAdresstyp.Sorted = true;
			this.cobAdresstyp.TabIndex = 15;
			// 
			// laAdresstyp
			// 
			this.laAdresstyp.Location = new System.Drawing.Point(464, 48);
			this.laAdresstyp.Name = "laAdresstyp";
			this.laAdresstyp.Size = new System.Drawing.Size(66, 23);
			this.laAdresstyp.TabIndex = 14;
			this.laAdresstyp.Text = "Adresstyp";
			this.laAdresstyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laTyp
			// 
			this.laTyp.Location = new System.Drawing.Point(464, 16);
			this.laTyp.Name = "laTyp";
			this.laTyp.Size = new System.Drawing.Size(35, 23);
			this.laTyp.TabIndex = 13;
			this.laTyp.Text = "Typ";
			this.laTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobTyp
			// 
			this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTyp.IsReadOnly = false;
			this.cobTyp.Items.AddRange(new object[] {
            ""});
			this.cobTyp.Location = new System.Drawing.Point(536, 16);
			this.cobTyp.Name = "cobTyp";
			this.cobTyp.Size = new System.Drawing.Size(136, 23);
			this.cobTyp.Sorted = true;
			this.cobTyp.TabIndex = 12;
			// 
			// raBeides
			// 
			this.raBeides.Location = new System.Drawing.Point(384, 64);
			this.raBeides.Name = "raBeides";
			this.raBeides.Size = new System.Drawing.Size(64, 24);
			this.raBeides.TabIndex = 11;
			this.raBeides.Text = "beides";
			// 
			// raPostausgang
			// 
			this.raPostausgang.Location = new System.Drawing.Point(384, 40);
			this.raPostausgang.Name = "raPostausgang";
			this.raPostausgang.Size = new System.Drawing.Size(50, 24);
			this.raPostausgang.TabIndex = 10;
			this.raPostausgang.Text = "PA";
			// 
			// raPosteingang
			// 
			this.raPosteingang.Location = new System.Drawing.Point(384, 16);
			this.raPosteingang.Name = "raPosteingang";
			this.raPosteingang.Size = new System.Drawing.Size(50, 24);
			this.raPosteingang.TabIndex = 9;
			this.raPosteingang.Text = "PE";
			// 
			// ucPostbuchPicker
			// 
			this.ucPostbuchPicker.Location = new System.Drawing.Point(72, 48);
			this.ucPostbuchPicker.Name = "ucPostbuchPicker";
			this.ucPostbuchPicker.Postbuch = null;
			this.ucPostbuchPicker.Size = new System.Drawing.Size(208, 21);
			this.ucPostbuchPicker.TabIndex = 8;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(288, 48);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(72, 23);
			this.buErweitern.TabIndex = 7;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// laText
			// 
			this.laText.Location = new System.Drawing.Point(72, 80);
			this.laText.Name = "laText";
			this.laText.Size = new System.Drawing.Size(288, 16);
			this.laText.TabIndex = 6;
			this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
			this.cobSuchFelder.Location = new System.Drawing.Point(256, 16);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 4;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// laPostbuch
			// 
			this.laPostbuch.Location = new System.Drawing.Point(8, 48);
			this.laPostbuch.Name = "laPostbuch";
			this.laPostbuch.Size = new System.Drawing.Size(65, 21);
			this.laPostbuch.TabIndex = 3;
			this.laPostbuch.Text = "Postbuch";
			this.laPostbuch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(72, 16);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(184, 21);
			this.tbSuchText.TabIndex = 2;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 16);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(45, 21);
			this.laSuche.TabIndex = 1;
			this.laSuche.Text = "Suche";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbPostbuch
			// 
			this.gbPostbuch.Controls.Add(this.lvPostbuch);
			this.gbPostbuch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPostbuch.Location = new System.Drawing.Point(0, 104);
			this.gbPostbuch.Name = "gbPostbuch";
			this.gbPostbuch.Size = new System.Drawing.Size(681, 272);
			this.gbPostbuch.TabIndex = 1;
			this.gbPostbuch.TabStop = false;
			this.gbPostbuch.Text = "Postbuch";
			// 
			// lvPostbuch
			// 
			this.lvPostbuch.AllowColumnReorder = true;
			this.lvPostbuch.BackColor = System.Drawing.SystemColors.Window;
			this.lvPostbuch.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDatum,
            this.chFirma,
            this.chAnsprechpartner,
            this.chUnserZeichen,
            this.chIhrZeichen,
            this.chBetreff,
            this.chDokumenttyp,
            this.chAdresstyp,
            this.chPosttyp,
            this.chEmail});
			this.lvPostbuch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPostbuch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPostbuch.FullRowSelect = true;
			this.lvPostbuch.GridLines = true;
			this.lvPostbuch.HideSelection = false;
			this.lvPostbuch.Location = new System.Drawing.Point(3, 17);
			this.lvPostbuch.Name = "lvPostbuch";
         this.lvPostbuch.Protected = false;
         this.lvPostbuch.SekundärSortierung = null;
			this.lvPostbuch.Size = new System.Drawing.Size(675, 252);
			this.lvPostbuch.SmallImageList = this.imageList;
			this.lvPostbuch.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvPostbuch.TabIndex = 1;
			this.lvPostbuch.UseCompatibleStateImageBehavior = false;
			this.lvPostbuch.View = System.Windows.Forms.View.Details;
			this.lvPostbuch.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvPostbuch_QueryItem);
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 84;
			// 
			// chFirma
			// 
			this.chFirma.Text = "Firma/Name";
			this.chFirma.Width = 140;
			// 
			// chAnsprechpartner
			// 
			this.chAnsprechpartner.Text = "Ansprechpartner";
			this.chAnsprechpartner.Width = 104;
			// 
			// chUnserZeichen
			// 
			this.chUnserZeichen.Text = "Unser Zeichen";
			this.chUnserZeichen.Width = 94;
			// 
			// chIhrZeichen
			// 
			this.chIhrZeichen.Text = "Ihr Zeichen";
			this.chIhrZeichen.Width = 75;
			// 
			// chBetreff
			// 
			this.chBetreff.Text = "Betreff";
			this.chBetreff.Width = 100;
			// 
			// chDokumenttyp
			// 
			this.chDokumenttyp.Text = "Dokumenttyp";
			this.chDokumenttyp.Width = 85;
			// 
			// chAdresstyp
			// 
			this.chAdresstyp.Text = "Adresstyp";
			this.chAdresstyp.Width = 67;
			// 
			// chPosttyp
			// 
			this.chPosttyp.Text = "Posttyp";
			this.chPosttyp.Width = 52;
			// 
			// chEmail
			// 
			this.chEmail.Text = "E-mail";
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			// 
			// PostSuchPanel
			// 
			this.Controls.Add(this.gbPostbuch);
			this.Controls.Add(this.gbSuche);
			this.Name = "PostSuchPanel";
			this.Size = new System.Drawing.Size(681, 376);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.gbPostbuch.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
