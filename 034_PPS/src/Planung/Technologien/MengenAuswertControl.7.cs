/*
 * Holds the helper types and the designer layout for a user control that shows quantities in two
 * tree list views. One view lists positions with variable and fixed quantity, expected scrap, the
 * required amount and the drawing number; the other lists material rows with stock, reserved,
 * ordered and availability figures. Both views are docked to fill the same area and share one
 * image list, and tlvLager starts hidden, so which view is seen depends on code that switches
 * Visible. The comparer orders rows by the hyphen-separated position number in each item's Tag,
 * MengenStruct captures one position's values, and MaterialClassforTreeListView carries one
 * material row's data. InitializeComponent also wires tlvLager mouse moves and a 2 ms timer to the
 * tooltip handlers.
 */
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Technologien
{
	public partial class MengenAuswertControl : WindowsControlLibrary.Base.ZephirUserControl
		,IProtectableControl, IEmptyableControl
		{

        #region Hilfsklassen
		/// <summary>
		/// Sorts by the PositionsNummer of the FertigungsauftragPosition in each item's Tag, not by
		/// the text of the chosen column; Column only serves to check that both items have that
		/// many subitems. SortOrder flips the sign of every unequal result.
		/// </summary>
		private class FertigungsauftragListViewComparer : ITreeListViewItemComparer,IComparer
		{

			int column;
			SortOrder sortOrder;

			public int Column
			{
				set{column = value;}
				get{return column;}
			}

			public SortOrder SortOrder
			{
				get{ return sortOrder;}			
				set{ sortOrder = value; }
			}

			/// <summary>
			/// Compares at most the first two hyphen-separated parts, as integers. Ascending
			/// example: "2-5" against "2-12" both have two parts, the first parts 2 and 2 tie, then
			/// 5 &lt; 12 gives -1, so the order is numeric where text order would put 12 first.
			/// "1-2-3" against "1-2-4" returns 0 because a third part is never read.
			/// </summary>
			public int Compare(object x, object y)
			{
				try
				{
					TreeListViewItem first,second;
					first = x as TreeListViewItem;
					second = y as TreeListViewItem;
					// Arguments that are not items count as equal rather than throwing.
					if(first == null || second == null)
						return 0;
					if(first.SubItems.Count <= column || second.SubItems.Count <= column)
						return 0;
					FertigungsauftragPosition firstPosition;
					FertigungsauftragPosition secondPosition;
					// A Tag that is not a FertigungsauftragPosition yields null here, and the
					// member access that follows throws into the catch, so such rows compare equal
					// to everything.
					firstPosition = (first.Tag as FertigungsauftragPosition);
					secondPosition = (second.Tag as FertigungsauftragPosition);
					string firstPosNr,secondPosNr;
					firstPosNr = firstPosition.PositionsNummer;
					secondPosNr = secondPosition.PositionsNummer;
					string[] firstTok, secondTok;
					firstTok = firstPosNr.Split(new char[]{'-'});
					secondTok = secondPosNr.Split(new char[]{'-'});
					// The part count decides before any value does: in ascending order every
					// single-part number sorts before every two-part one, e.g. "10" before "1-1".
					if(firstTok.Length < secondTok.Length)
						return SortOrder == SortOrder.Ascending?-1:1;
					if(firstTok.Length > secondTok.Length)
						return SortOrder == SortOrder.Ascending?1:-1;
					if(firstTok.Length == 0)
						return 0;
					int first0, second0;
					// A non-numeric or empty part, such as the tail of "5-", makes Convert.ToInt32
					// throw, and the catch turns that into 0.
					first0 = Convert.ToInt32(firstTok[0]);
					second0 = Convert.ToInt32(secondTok[0]);
					if(first0 < second0)
						return SortOrder == SortOrder.Ascending?-1:1;
					if(first0 > second0)
						return SortOrder == SortOrder.Ascending?1:-1;
					// Single-part numbers with the same value are equal.
					if(firstTok.Length == 1) //Position mit 1 Wert
						return 0;
					// Reuses the same locals for the second part.
					first0 = Convert.ToInt32(firstTok[1]);
					second0 = Convert.ToInt32(secondTok[1]);
					if(first0 < second0)
						return SortOrder == SortOrder.Ascending?-1:1;
					if(first0 > second0)
						return SortOrder == SortOrder.Ascending?1:-1;
					return 0;
				}
				catch(Exception)
				{
					// Any failure counts as equality, so malformed rows have no defined order
					// relative to the others.
					return 0;
				}
			}

		}


		/// <summary>
		/// Holds one position row. The constructor builds new WertEinheit objects from the values
		/// passed in instead of keeping the caller's references, and it takes the drawing number as
		/// its last argument even though that field comes before the quantities.
		/// </summary>
		private class MengenStruct
		{
			public PositionsTyp PosTyp;
			public string Nummer;
			public string Bezeichnung;
			public string Bezeichnung2;
			public string ZeichnungsNr;
			public WertEinheit varMenge;
			public WertEinheit geplantFix;
			public WertEinheit erwAusschuss;
			public WertEinheit weFapSollMenge;
			public MengenStruct(PositionsTyp PosTyp, string Nummer,string Bezeichnung,
				string Bezeichnung2, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit varMenge,WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit geplantFix, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit erwAusschuss, WertEinheit weFapSollMenge, string Zeichnungsnummer)
			{
				this.PosTyp = PosTyp;
				this.Nummer = Nummer;
				this.Bezeichnung = Bezeichnung;
				this.Bezeichnung2 = Bezeichnung2;
				this.ZeichnungsNr = Zeichnungsnummer;
				this.varMenge = new WertEinheit(varMenge);
				this.geplantFix = new WertEinheit(geplantFix);
				this.erwAusschuss = new WertEinheit(erwAusschuss);
				this.weFapSollMenge = new WertEinheit(weFapSollMenge);
			}
		}



		/// <summary>
		/// Holds the data for one material row; although it derives from ArrayList, its members
		/// here only store values, and every property is a direct get/set of its backing field with
		/// no checks.
		/// </summary>
		private class MaterialClassforTreeListView : ArrayList 
		{
			// Material Struktur
			#region Materialstruktur

			private string		strBezeichnung;
			private string		strBezeichnung2;
			private string		strNummer;
			private string		strTyp;
			private WertEinheit	weMengeVar;
			private WertEinheit	weMengeFix;
			private WertEinheit	weAusschuss;
			private WertEinheit	weSollMenge;
			/// <summary>
			/// Not set in the constructor, so Vorlaufbestellung returns null until assigned; the
			/// same holds for ePPSEinheit and PPSEinheit.
			/// </summary>
			private WertEinheit	weVorlaufbestellung;
			private DateTime	dateLiefertermin;
            private string strLagerBez;
			private string		strLagerNummer;
			private string		strLagerTyp;
			private Decimal		fpLagerStandard;
			private Decimal		fpLagergesamt;
			private Decimal		fpLagerreserviert;
			private Decimal		fpLagerverfügt;
			private Decimal		fpLagerbestellt;
			private Decimal		fpLagerSollMenge;
			private Decimal		fpLagerProzWert;
			private Decimal		fpLagerProzWertBestelltVerfügt;
			private bool		bLagerBestandführung;
			private bool			bDirektArtikel;
			private int			iTechPosID;
			private Decimal		dFaktorVkZuPPS;
			
			private WertEinheit	weLagerEntnommen;
			private WertEinheit	weLagerBenötigt;
			private Einheit		ePPSEinheit;
			private DateTime	dateDisponiert;

			#endregion

			/// <summary>
			/// Public fields set directly by callers; VKEinheit and LagerBezeichnung start as null,
			/// while the string properties start empty.
			/// </summary>
			public string VKEinheit;
			public string Zeichnungsnummer;
			public bool isKundenbeistellung;
			public int LagerID;
			public int VariantenID;
			public string LagerBezeichnung;
			public string ToolTip;

			/// <summary>
			/// Sets strings to empty, decimals and ids to zero, quantity objects to new WertEinheit
			/// instances and ToolTip to null. dateLiefertermin starts at DateTime.MinValue and
			/// dateDisponiert at DateTime.MaxValue, so the two dates have opposite defaults.
			/// </summary>
			public MaterialClassforTreeListView()
			{
				strBezeichnung				=	"";
				strBezeichnung2				=	"";
				strNummer					=	"";
				strTyp						=	"";
                strLagerBez = "";
				strLagerNummer				=	"";
				strLagerTyp					=	"";
				weMengeVar					=	new WertEinheit();
				weMengeFix					=	new WertEinheit();
				weAusschuss					=	new WertEinheit();
				weSollMenge					=	new WertEinheit();
				dateLiefertermin			=	new DateTime();
				fpLagerStandard				=	0.0000m;
				fpLagergesamt				=	0.0000m;
				fpLagerreserviert			=	0.0000m;
				fpLagerverfügt				=	0.0000m;
				fpLagerbestellt				=	0.0000m;
				fpLagerSollMenge			=	0.0000m;
				fpLagerProzWert				=	0.0000m;
				fpLagerProzWertBestelltVerfügt	=	0.0000m;
				bDirektArtikel				=	false;
				bLagerBestandführung		=	false;
				weLagerEntnommen			=	new WertEinheit();
				weLagerBenötigt				=	new WertEinheit();
				dateDisponiert				=	DateTime.MaxValue;
				iTechPosID					=	0;
				dFaktorVkZuPPS				=	0.0000m;
                LagerID = 0;
				Zeichnungsnummer			= "";
                isKundenbeistellung = false;
				VariantenID					= 0;
				ToolTip						= null;
			}

			#region KLassendeklaration
			public string Bezeichnung
			{
				get
				{
					return strBezeichnung;
				}
				set
				{
					strBezeichnung = value;
				}
			}

			public string Bezeichnung2
			{
				get
				{
					return strBezeichnung2;
				}
				set
				{
					strBezeichnung2 = value;
				}
			}

			public DateTime DateDisponiert
			{
				get
				{
					return dateDisponiert;
				}
				set
				{
					dateDisponiert = value;
				}
			}
			public string Nummer
			{
				get
				{
					return strNummer;
				}
				set
				{
					strNummer = value;
				}
			}
			public string Typ
			{
				get
				{
					return strTyp;
				}
				set
				{
					strTyp = value;
				}
			}

			public WertEinheit MengeVar
			{
				get
				{
					return weMengeVar;
				}
				set
				{
					weMengeVar = value;
				}
			}
			public WertEinheit MengeFix
			{
				get
				{
					return weMengeFix;
				}
				set
				{
					weMengeFix = value;
				}
			}
			public WertEinheit Ausschuss
			{
				get
				{
					return weAusschuss;
				}
				set
				{
					weAusschuss = value;
				}
			}
			public WertEinheit SollMenge
			{
				get
				{
					return weSollMenge;
				}
				set
				{
					weSollMenge = value;
				}
			}
			public WertEinheit Vorlaufbestellung
			{
				get
				{
					return weVorlaufbestellung;
				}
				set
				{
					weVorlaufbestellung = value;
				}
			}
			public DateTime Liefertermin
			{
				get
				{
					return dateLiefertermin;
				}
				set
				{
					dateLiefertermin = value;
				}
			}
			/// <summary>
			/// Backed by strLagerBez, not strBezeichnung; this property and the Bezeichnung
			/// properties hold separate texts.
			/// </summary>
			public string MatBez
			{
				get
				{
					return strLagerBez;
				}
				set
				{
					strLagerBez = value;
				}
			}
			/// <summary>
			/// Reads and writes strLagerNummer, which is separate from the strNummer behind Nummer.
			/// </summary>
			public string ArtikelNummer
			{
				get
				{
					return strLagerNummer;
				}
				set
				{
					strLagerNummer = value;
				}
			}
			public string LagerTyp
			{
				get
				{
					return strLagerTyp;
				}
				set
				{
					strLagerTyp = value;
				}
			}
			public decimal Lagerstandard
			{
				get
				{
					return fpLagerStandard;
				}
				set
				{
					fpLagerStandard = value;
				}
			}
			public decimal Lagergesamt
			{
				get
				{
					return fpLagergesamt;
				}
				set
				{
					fpLagergesamt = value;
				}
			}
			public decimal Lagerreserviert
			{
				get
				{
					return fpLagerreserviert;
				}
				set
				{
					fpLagerreserviert = value;
				}
			}
			public decimal Lagerverfügt
			{
				get
				{
					return fpLagerverfügt;
				}
				set
				{
					fpLagerverfügt = value;
				}
			}
			public decimal Lagerbestellt
			{
				get
				{
					return fpLagerbestellt;
				}
				set
				{
					fpLagerbestellt = value;
				}
			}
			public decimal LagerSollMenge
			{
				get
				{
					return fpLagerSollMenge;
				}
				set
				{
					fpLagerSollMenge = value;
				}
			}
			/// <summary>
			/// Stored as given; nothing in this class derives LagerProzWert or
			/// LagerProzWertBestelltVerfügt from the other stock figures.
			/// </summary>
			public decimal LagerProzWert
			{
				get
				{
					return fpLagerProzWert;
				}
				set
				{
					fpLagerProzWert = value;
				}
			}
			public decimal LagerProzWertBestelltVerfügt
			{
				get
				{
					return fpLagerProzWertBestelltVerfügt;
				}
				set
				{
					fpLagerProzWertBestelltVerfügt = value;
				}
			}
			public bool isDirektArtikel
			{
				get
				{
					return bDirektArtikel;
				}
				set
				{
					bDirektArtikel = value;
				}
			}
			public bool isBestandführung
			{
				get
				{
					return bLagerBestandführung;
				}
				set
				{
					bLagerBestandführung = value;
				}
			}
			public WertEinheit LagerEntnommen
			{
				get
				{
					return weLagerEntnommen;
				}
				set
				{
					weLagerEntnommen = value;
				}
			}
			/// <summary>
			/// Backed by weLagerBenötigt, which starts as a new empty WertEinheit.
			/// </summary>
			public WertEinheit LagerBenötigtPPSEinheit
			{
				get
				{
					return weLagerBenötigt;
				}
				set
				{
					weLagerBenötigt = value;
				}
			}
			public Einheit PPSEinheit
			{
				get
				{
					return ePPSEinheit;
				}
				set
				{
					ePPSEinheit = value;
				}
			}
			/// <summary>
			/// Starts at 0 until set, so multiplying by it before it is assigned gives 0.
			/// </summary>
			public decimal FaktorVkZuPPS
			{
				get
				{
					return dFaktorVkZuPPS;
				}
				set
				{
					dFaktorVkZuPPS = value;
				}
			}
			/// <summary>
			/// Starts at 0 until assigned.
			/// </summary>
			public int TechPosID
			{
				get
				{
					return iTechPosID;
				}
				set
				{
					iTechPosID = value;
				}
			}
			#endregion
			}
		#endregion
		#region Designerkram
		#region Component-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MengenAuswertControl));
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.tlvAnsicht = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
            this.chEmpty = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.chMengeVar = new System.Windows.Forms.ColumnHeader();
            this.chMengeFix = new System.Windows.Forms.ColumnHeader();
            this.chAusschuss = new System.Windows.Forms.ColumnHeader();
            this.chMengeKumuliert = new System.Windows.Forms.ColumnHeader();
            this.chZeichnNr = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tlvLager = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
            this.chLagerRoot = new System.Windows.Forms.ColumnHeader();
            this.chLagerTyp = new System.Windows.Forms.ColumnHeader();
            this.chLagerNummer = new System.Windows.Forms.ColumnHeader();
            this.chLagerBez = new System.Windows.Forms.ColumnHeader();
            this.chLagerBez2 = new System.Windows.Forms.ColumnHeader();
            this.chLagerBenötigt = new System.Windows.Forms.ColumnHeader();
            this.chLagerEntnommen = new System.Windows.Forms.ColumnHeader();
            this.chLagerVerfügbarProzent = new System.Windows.Forms.ColumnHeader();
            this.chLagerStandard = new System.Windows.Forms.ColumnHeader();
            this.chLagerGesamt = new System.Windows.Forms.ColumnHeader();
            this.chLagerReserviert = new System.Windows.Forms.ColumnHeader();
            this.chLagerVerfügt = new System.Windows.Forms.ColumnHeader();
            this.chLagerBestellt = new System.Windows.Forms.ColumnHeader();
            this.chLagerWBZ = new System.Windows.Forms.ColumnHeader();
            this.chLagerLieferdatum = new System.Windows.Forms.ColumnHeader();
            this.chLagerZeichnNr = new System.Windows.Forms.ColumnHeader();
            this.chLagerLagerBez = new System.Windows.Forms.ColumnHeader();
            this.chLagerDatum = new System.Windows.Forms.ColumnHeader();
            this.toolTipTimer = new System.Windows.Forms.Timer(this.components);

            this.SuspendLayout();
			// 
			// tlvAnsicht
			// 
            this.tlvAnsicht.AllowColumnReorder = true;
            this.tlvAnsicht.BackColor = System.Drawing.SystemColors.Window;
            this.tlvAnsicht.CollapseOnDblClick = true;
            this.tlvAnsicht.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEmpty,
            this.chTyp,
            this.chNummer,
            this.chBezeichnung,
            this.chBezeichnung2,
            this.chMengeVar,
            this.chMengeFix,
            this.chAusschuss,
            this.chMengeKumuliert,
            this.chZeichnNr});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.tlvAnsicht.Comparer = treeListViewItemCollectionComparer1;
            this.tlvAnsicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvAnsicht.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvAnsicht.GridLines = true;
            this.tlvAnsicht.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvAnsicht.HideSelection = false;
            this.tlvAnsicht.Location = new System.Drawing.Point(0, 0);
            this.tlvAnsicht.Name = "tlvAnsicht";
            this.tlvAnsicht.Protected = false;
            this.tlvAnsicht.Size = new System.Drawing.Size(688, 240);
            this.tlvAnsicht.SmallImageList = this.imageList1;
            this.tlvAnsicht.SucheErmöglichen = false;
            this.tlvAnsicht.TabIndex = 1;
            this.tlvAnsicht.UseCompatibleStateImageBehavior = false;
			// 
			// chEmpty
			// 
            this.chEmpty.Text = "";
            this.chEmpty.Width = 108;
			// 
			// chTyp
			// 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 82;
			// 
			// chNummer
			// 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 87;
			// 
			// chBezeichnung
			// 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 147;
			// 
			// chBezeichnung2
			// 
            this.chBezeichnung2.Text = "Bezeichnung 2";
            this.chBezeichnung2.Width = 147;
			// 
			// chMengeVar
			// 
            this.chMengeVar.Text = "var. Menge";
            this.chMengeVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeVar.Width = 80;
			// 
			// chMengeFix
			// 
            this.chMengeFix.Text = "fixe Menge";
            this.chMengeFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeFix.Width = 80;
			// 
			// chAusschuss
			// 
            this.chAusschuss.Text = "erw. Ausschuss";
            this.chAusschuss.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAusschuss.Width = 100;
			// 
			// chMengeKumuliert
			// 
            this.chMengeKumuliert.Text = "benötigt";
            this.chMengeKumuliert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeKumuliert.Width = 123;
			// 
			// chZeichnNr
			// 
            this.chZeichnNr.Text = "Zeichnungsnummer";
            this.chZeichnNr.Width = 100;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "materialBezugAufTech.ico");
            this.imageList1.Images.SetKeyName(5, "materialBezugAufAG.ico");
            this.imageList1.Images.SetKeyName(6, "arbeitsgang.ico");
            // 
            // tlvLager
            // 
            this.tlvLager.AllowColumnReorder = true;
            this.tlvLager.BackColor = System.Drawing.SystemColors.Window;
            this.tlvLager.CollapseOnDblClick = true;
            this.tlvLager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLagerRoot,
            this.chLagerTyp,
            this.chLagerNummer,
            this.chLagerBez,
            this.chLagerBez2,
            this.chLagerBenötigt,
            this.chLagerEntnommen,
            this.chLagerVerfügbarProzent,
            this.chLagerStandard,
            this.chLagerGesamt,
            this.chLagerReserviert,
            this.chLagerVerfügt,
            this.chLagerBestellt,
            this.chLagerWBZ,
            this.chLagerLieferdatum,
            this.chLagerZeichnNr,
            this.chLagerLagerBez,
            this.chLagerDatum});
            treeListViewItemCollectionComparer2.Column = 0;
            treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.tlvLager.Comparer = treeListViewItemCollectionComparer2;
            this.tlvLager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvLager.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvLager.GridLines = true;
            this.tlvLager.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvLager.HideSelection = false;
            this.tlvLager.Location = new System.Drawing.Point(0, 0);
            this.tlvLager.Name = "tlvLager";
            this.tlvLager.Protected = false;
            this.tlvLager.Size = new System.Drawing.Size(688, 240);
            this.tlvLager.SmallImageList = this.imageList1;
            this.tlvLager.SucheErmöglichen = false;
            this.tlvLager.TabIndex = 2;
            this.tlvLager.UseCompatibleStateImageBehavior = false;
            this.tlvLager.Visible = false;
            this.tlvLager.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlvLager_MouseMove);
            // 
            // chLagerRoot
            // 
            this.chLagerRoot.Text = "Struktur";
            this.chLagerRoot.Width = 99;
            // 
            // chLagerTyp
            // 
            this.chLagerTyp.Text = "Typ";
            this.chLagerTyp.Width = 74;
            // 
            // chLagerNummer
            // 
            this.chLagerNummer.Text = "Nr.";
            this.chLagerNummer.Width = 88;
            // 
            // chLagerBez
            // 
            this.chLagerBez.Text = "Bezeichnung";
            this.chLagerBez.Width = 147;
            // 
            // chLagerBez2
            // 
            this.chLagerBez2.Text = "Bezeichnung 2";
            this.chLagerBez2.Width = 100;
            // 
            // chLagerBenötigt
            // 
            this.chLagerBenötigt.Text = "noch benötigt";
            this.chLagerBenötigt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLagerBenötigt.Width = 111;
            // 
            // chLagerEntnommen
            // 
            this.chLagerEntnommen.Text = "entnommen";
            this.chLagerEntnommen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLagerEntnommen.Width = 100;
            // 
            // chLagerVerfügbarProzent
            // 
            this.chLagerVerfügbarProzent.Text = "verfügbar";
            this.chLagerVerfügbarProzent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chLagerVerfügbarProzent.Width = 78;
            // 
            // chLagerStandard
            // 
            this.chLagerStandard.Text = "Bestand Entnahmelg.";
            this.chLagerStandard.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLagerStandard.Width = 151;
            // 
            // chLagerGesamt
            // 
            this.chLagerGesamt.Text = "ges. Lagerbestand";
            this.chLagerGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLagerGesamt.Width = 113;
            // 
            // chLagerReserviert
            // 
            this.chLagerReserviert.Text = "reserviert";
            this.chLagerReserviert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLagerReserviert.Width = 100;
            // 
            // chLagerVerfügt
            // 
            this.chLagerVerfügt.Text = "verfügt";
            this.chLagerVerfügt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLagerVerfügt.Width = 100;
            // 
            // chLagerBestellt
            // 
            this.chLagerBestellt.Text = "bestellt";
            this.chLagerBestellt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLagerBestellt.Width = 100;
            // 
            // chLagerWBZ
            // 
            this.chLagerWBZ.Text = "WBZ";
            this.chLagerWBZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chLagerLieferdatum
            // 
            this.chLagerLieferdatum.Text = "bestä. LT";
            this.chLagerLieferdatum.Width = 100;
            // 
            // chLagerZeichnNr
            // 
            this.chLagerZeichnNr.Text = "Zeichnungsnummer";
            this.chLagerZeichnNr.Width = 100;
            // 
            // chLagerLagerBez
            // 
            this.chLagerLagerBez.Text = "Entnahmelager";
            this.chLagerLagerBez.Width = 120;
            // 
            // chLagerDatum
            // 
            this.chLagerDatum.Text = "benötigt bis";
            this.chLagerDatum.Width = 120;
            // 
            // toolTipTimer
            // 
            this.toolTipTimer.Interval = 2;
            this.toolTipTimer.Tick += new System.EventHandler(this.toolTipTimer_Tick);
            // 
            // MengenAuswertControl
            // 
            this.Controls.Add(this.tlvLager);
            this.Controls.Add(this.tlvAnsicht);
            this.Name = "MengenAuswertControl";
            this.Size = new System.Drawing.Size(688, 240);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
