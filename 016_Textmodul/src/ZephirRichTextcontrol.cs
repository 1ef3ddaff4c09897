/*
 * Wraps a rich text box with a toolbar and with font, size and colour combo boxes, so the user can
 * format the current selection. Formatting flows two ways: RichSelectionChanged copies the
 * selection's font, size, colour, alignment and styles into the combos and buttons, while the
 * combo and toolbar handlers write the chosen formatting back onto the selection. The shared
 * isLoading flag is set whenever the control itself changes a combo, so the combo handlers skip
 * applying that change to the text. Protected hides the toolbar and lets the text box fill the
 * control. Text changes are passed on as ContentChanged, and the load button, its hotkey and an
 * optional context-menu entry insert RTF from dialogs.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Textmodul
{
	public class ZephirRichTextControl : System.Windows.Forms.UserControl, IProtectableControl, IContentchangeableControl
	{
		private bool isProtected=false;
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung = null;
		/// <summary>
		/// Fetched on first access and cached in einrichtung, so GetEinrichtung runs at most once
		/// per control unless it returns null.
		/// </summary>
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung
		{
			get{
				if(einrichtung==null)
					einrichtung=WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
				return einrichtung;
			}
		}
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobFontSizeChooser;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.ColorComboBox cobColorChooser;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem miWeitereSprachen;
		protected WindowsControlLibrary.BaseControls.ZephirRichTextBox riText;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton buBold;
		private System.Windows.Forms.ToolBarButton buItalic;
		private System.Windows.Forms.ToolBarButton buUnderline;
		private System.Windows.Forms.ToolBarButton buStrikeout;
		private System.Windows.Forms.ToolBarButton buSeparator1;
		private System.Windows.Forms.ToolBarButton buLeft;

		private System.Windows.Forms.ToolBarButton buCenter;
		private System.Windows.Forms.ToolBarButton buRight;
		private System.Windows.Forms.ToolBarButton buSeparator2;
		private System.Windows.Forms.ToolBarButton buBullet;
		private WindowsControlLibrary.FontsComboBox cobFontChooser;
		private System.Windows.Forms.Button buLoad;
		/// <summary>
		/// While true, the combo SelectedIndexChanged handlers return at once, so items the control
		/// fills or selects itself are not applied to the text.
		/// </summary>
		private bool isLoading=false;

		public void FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen voreinstellungen)
		{
			
			if (!cobFontSizeChooser.Items.Contains(voreinstellungen.FontSize))
				cobFontSizeChooser.Items.Add(voreinstellungen.FontSize);
			cobFontSizeChooser.SelectedItem = voreinstellungen.FontSize;
			// Wraps the family in the combo's item type so the Contains check and the selection
			// compare against the font combo's items.
			FontComboFontFamily ff = new FontComboFontFamily(voreinstellungen.Font.FontFamily);
			if( !cobFontChooser.Items.Contains(ff))
				cobFontChooser.Items.Add(ff);
			cobFontChooser.SelectedItem = ff;
			riText.FontVorgabe(voreinstellungen);

		}
		public bool Modified
		{
			get{return riText.Modified;}
		}
		private System.ComponentModel.IContainer components;

		public ZephirRichTextControl()
		{
			

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// With no current user, the control keeps only its designer setup: the combos stay
			// empty and the selection and text-changed handlers are never attached, so
			// ContentChanged never fires.
			if(User.Current==null)
				return;
			riText.SelectionChanged+=new System.EventHandler(RichSelectionChanged);
			isLoading=true;
			cobFontChooser.FillWithAvailableFonts();

			// Fills the size list with 8, 9, 10, 11, then 12 to 28 in steps of 2, then 36, 48 and
			// 72.
			for(int c=8;c<12;c++)
				cobFontSizeChooser.Items.Add(c);
			for(int c=12;c<=28;c+=2)
				cobFontSizeChooser.Items.Add(c);
			cobFontSizeChooser.Items.Add(36);
			cobFontSizeChooser.Items.Add(48);
			cobFontSizeChooser.Items.Add(72);
			
			cobFontSizeChooser.Text=riText.Font.Size.ToString();
			// Index 2 of the list built above is the value 10.
			cobFontSizeChooser.SelectedIndex=2;

			cobColorChooser.FillWithDefaultColors();
			// Runs while isLoading is still true, so syncing the combos to the initial selection
			// does not reformat the text.
			RichSelectionChanged(this.riText,null);
			isLoading=false;
            ToolTip tt = new ToolTip();
            tt.AutomaticDelay = 250;
			tt.SetToolTip(buLoad,"Laden von Textbausteinen - F3");

			// The extra-language entry is merged into the text box's context menu only when a
			// short or a long description text ID is set.
			if(MehrSprachenRichtextAuswahlDialog.KurzBeschTexteID!=0 ||
				MehrSprachenRichtextAuswahlDialog.LangBeschTexteID!=0)
			{
				this.riText.ContextMenu.MenuItems.Add("-");
				this.riText.ContextMenu.MergeMenu(contextMenu1);
			}
			riText.TextChanged+=new EventHandler(riText_TextChanged);
			this.ActiveControl=riText;

		}


		private void cobFontChooser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(isLoading)
				return;
			if(cobFontChooser.SelectedItem!=null)
			{
				FontFamily ff = ((FontComboFontFamily)cobFontChooser.SelectedItem).ff;
				// A null SelectionFont means the selection mixes fonts. The selected RTF is copied
				// into a scratch box and split into runs: from each start the length grows until
				// the font turns mixed or passes the end, then steps back one to the longest
				// uniform run. That run gets the new family with its own size and style. Example
				// with max 4, "ab" in one font and "CD" in another: length 3 at start 0 is mixed,
				// so the run is 2; at start 2, length 3 passes the end, so the run is again 2.
				if(riText.SelectionFont==null)//wenn Auswahl mehrere Schriftarten enthält, muss diese aufgesplittet werden
				{//und für jeden Einzelteil die Schriftart gesetzt werden
                    RichTextBox rText = new System.Windows.Forms.RichTextBox();
                    rText.Rtf = riText.SelectedRtf;
                    rText.SelectAll();
                    int max = rText.SelectionLength;
                    int selStart=0;
                    int selLength;
                    do
                    {
                        selLength = 1;
                        do
                        {
                            selLength++;
                            rText.Select(selStart, selLength);
                        }
                        while (rText.SelectionFont != null && selStart + selLength <= max);
                        selLength--;
                        rText.Select(selStart, selLength);
                        rText.SelectionFont = riText.CreateFont(ff, rText.SelectionFont.Size, rText.SelectionFont.Style);
                        selStart = selStart + selLength;
                    }
                    while (selStart < max);
                    rText.SelectAll();
                    // The original range is read before SelectedRtf is replaced, and then
                    // reselected, because replacing the RTF moves the selection.
                    selStart = riText.SelectionStart;
                    selLength = riText.SelectionLength;
                    riText.SelectedRtf = rText.SelectedRtf;
                    riText.Select(selStart, selLength);
                    rText.Dispose();
					
				}
				else
					riText.SelectionFont = riText.CreateFont(ff, 
						riText.SelectionFont.Size, riText.SelectionFont.Style);
			}
			riText.Focus(); 
		}

		/// <summary>
		/// Same run-splitting as the font handler, but it keeps each run's family and style and
		/// sets the size parsed from the combo item's text.
		/// </summary>
		private void cobFontSizeChooser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(isLoading || cobFontSizeChooser.SelectedItem==null)
				return;
			if(this.cobFontChooser.SelectedItem!=null)
			{
				float sel =
					float.Parse(cobFontSizeChooser.SelectedItem.ToString());
				if(riText.SelectionFont==null)//wenn Auswahl mehrere Schriftarten enthält, muss diese aufgesplittet werden
				{//und für jeden Einzelteil die Schriftart gesetzt werden
                    RichTextBox rText = new System.Windows.Forms.RichTextBox();
                    rText.Rtf = riText.SelectedRtf;
                    rText.SelectAll();
                    int max = rText.SelectionLength;
                    int selStart=0;
                    // An empty scratch selection skips the run walk, and the selection is left
                    // unchanged.
                    if (max > 0)
                    {

                        int selLength;
                        do
                        {
                            selLength = 1;
                            do
                            {
                                selLength++;
                                rText.Select(selStart, selLength);
                            }
                            while (rText.SelectionFont != null && selStart + selLength <= max);
                            selLength--;
                            rText.Select(selStart, selLength);
                            rText.SelectionFont = riText.CreateFont(rText.SelectionFont.FontFamily, sel, rText.SelectionFont.Style);
                            selStart = selStart + selLength;
                        }
                        while (selStart < max);
                        rText.SelectAll();
                        selStart = riText.SelectionStart;
                        selLength = riText.SelectionLength;
                        riText.SelectedRtf = rText.SelectedRtf;
                        riText.Select(selStart, selLength);
                    }
                    rText.Dispose();
				}
				else
                    riText.SelectionFont = riText.CreateFont(riText.SelectionFont.FontFamily, sel, 
						riText.SelectionFont.Style);
			}	
			riText.Focus(); 
		}

		/// <summary>
		/// Applies the chosen colour to the selection unless the control is setting the combo
		/// itself.
		/// </summary>
		private void cobColorChooser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(isLoading )
				return;
			if(this.cobColorChooser.SelectedItem!=null)
			{
				Color curC =riText.SelectionColor;
				riText.SelectionColor=
					(Color)cobColorChooser.SelectedItem;
			}
			riText.Focus(); 
		}
		
		/// <summary>
		/// Mirrors the selection's formatting into the combos and toolbar buttons; the text box
		/// raises it on each selection change, and the constructor calls it once.
		/// </summary>
		private void RichSelectionChanged(object sender,System.EventArgs e)
		{
			if(riText.SelectionFont!=null)
			{
				string fonttype_name=riText.SelectionFont.FontFamily.Name;
				if(this.cobFontChooser.Text!=fonttype_name)
					this.cobFontChooser.Text=fonttype_name;
				// Rounds with Math.Round's default to-even rule: a size of 10.5 is shown as 10,
				// and 11.5 as 12.
				string fs_short=Convert.ToInt32(Math.Round((double)riText.SelectionFont.Size,0)).ToString();
				if(this.cobFontSizeChooser.Text!=fs_short)
				{
					// The earlier isLoading value is kept and restored, so a call made during
					// construction leaves the flag set.
					bool wasLoading=isLoading;
					isLoading=true;
					this.cobFontSizeChooser.Text=fs_short;
					isLoading=wasLoading;
				}
			}
			// Compares only R, G and B, so combo colours are matched without regard to alpha or
			// named-colour identity; isLoading stops the colour handler from writing the colour
			// back.
			foreach(Color curC in this.cobColorChooser.Items)
			{
				if(curC.R==riText.SelectionColor.R)
					if(curC.G==riText.SelectionColor.G)
						if(curC.B==riText.SelectionColor.B)
						{
							isLoading=true;
							this.cobColorChooser.SelectedIndex=this.cobColorChooser.Items.IndexOf(curC);
							isLoading=false;
						}
			}
			// For a mixed-font selection the method stops here, so alignment, bullet and style
			// buttons keep their previous pushed states.
			if(buLeft==null || buRight==null ||buCenter==null ||	buBold==null ||	buItalic==null ||
								buBullet == null || buStrikeout==null ||buUnderline==null ||	riText==null 
								|| riText.SelectionFont==null)
			{
				return;
			}
			// The three alignment buttons act as a group, with exactly one pushed for left, center
			// or right alignment.
			if(riText.SelectionAlignment==HorizontalAlignment.Center)
			{
				this.buLeft.Pushed=false;
				this.buRight.Pushed=false;
				this.buCenter.Pushed=true;
			}
			else if(riText.SelectionAlignment==HorizontalAlignment.Left)
			{
				this.buRight.Pushed=false;
				this.buCenter.Pushed=false;
				this.buLeft.Pushed=true;
			}
			else if(riText.SelectionAlignment==HorizontalAlignment.Right)
			{
				this.buLeft.Pushed=false;
				this.buCenter.Pushed=false;
				this.buRight.Pushed=true;
			}
			if(riText.SelectionBullet)
				this.buBullet.Pushed=true;
			else 
				this.buBullet.Pushed=false;
	
			if(riText.SelectionFont.Bold)
				this.buBold.Pushed=true;
			else 
				this.buBold.Pushed=false;
			
			if(riText.SelectionFont.Strikeout)
				this.buStrikeout.Pushed=true;
			else 
				this.buStrikeout.Pushed=false;
			
			if(riText.SelectionFont.Underline)
				this.buUnderline.Pushed=true;
			else 
				this.buUnderline.Pushed=false;
			
			if(riText.SelectionFont.Italic)
				this.buItalic.Pushed=true;
			else 
				this.buItalic.Pushed=false;

		}
			


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZephirRichTextControl));
			this.riText = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.buLoad = new System.Windows.Forms.Button();
			this.cobFontSizeChooser = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cobColorChooser = new WindowsControlLibrary.ColorComboBox();
			this.cobFontChooser = new WindowsControlLibrary.FontsComboBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.miWeitereSprachen = new System.Windows.Forms.MenuItem();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.buBold = new System.Windows.Forms.ToolBarButton();
			this.buItalic = new System.Windows.Forms.ToolBarButton();
			this.buUnderline = new System.Windows.Forms.ToolBarButton();
			this.buStrikeout = new System.Windows.Forms.ToolBarButton();
			this.buSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.buLeft = new System.Windows.Forms.ToolBarButton();
			this.buCenter = new System.Windows.Forms.ToolBarButton();
			this.buRight = new System.Windows.Forms.ToolBarButton();
			this.buSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.buBullet = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// riText
			// 
			this.riText.AcceptsTab = true;
			this.riText.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.riText.HideSelection = false;
			this.riText.Location = new System.Drawing.Point(0, 88);
			this.riText.Name = "riText";
			this.riText.Protected = false;
			this.riText.Size = new System.Drawing.Size(508, 128);
			this.riText.TabIndex = 0;
			this.riText.TabStop = false;
			this.riText.Text = "";
			// 
			// buLoad
			// 
			this.buLoad.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buLoad.Image = ((System.Drawing.Image)(resources.GetObject("buLoad.Image")));
			this.buLoad.Location = new System.Drawing.Point(32, 56);
			this.buLoad.Name = "buLoad";
			this.buLoad.Size = new System.Drawing.Size(24, 22);
			this.buLoad.TabIndex = 1;
			this.buLoad.Click += new System.EventHandler(this.buLoad_Click);
			// 
			// cobFontSizeChooser
			// 
			this.cobFontSizeChooser.BackColor = System.Drawing.SystemColors.Window;
			this.cobFontSizeChooser.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobFontSizeChooser.Location = new System.Drawing.Point(288, 56);
			this.cobFontSizeChooser.Name = "cobFontSizeChooser";
			this.cobFontSizeChooser.Size = new System.Drawing.Size(56, 21);
			this.cobFontSizeChooser.TabIndex = 3;
			this.cobFontSizeChooser.SelectedIndexChanged += new System.EventHandler(this.cobFontSizeChooser_SelectedIndexChanged);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			// 
			// cobColorChooser
			// 
			this.cobColorChooser.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cobColorChooser.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cobColorChooser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobColorChooser.DropDownWidth = 140;
			this.cobColorChooser.Location = new System.Drawing.Point(360, 56);
			this.cobColorChooser.Name = "cobColorChooser";
			this.cobColorChooser.Size = new System.Drawing.Size(140, 21);
			this.cobColorChooser.TabIndex = 4;
			this.cobColorChooser.SelectedIndexChanged += new System.EventHandler(this.cobColorChooser_SelectedIndexChanged);
			// 
			// cobFontChooser
			// 
			this.cobFontChooser.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cobFontChooser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobFontChooser.DropDownWidth = 200;
			this.cobFontChooser.Location = new System.Drawing.Point(88, 56);
			this.cobFontChooser.Name = "cobFontChooser";
			this.cobFontChooser.Size = new System.Drawing.Size(186, 21);
			this.cobFontChooser.TabIndex = 2;
			this.cobFontChooser.SelectedIndexChanged += new System.EventHandler(this.cobFontChooser_SelectedIndexChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.miWeitereSprachen});
			// 
			// miWeitereSprachen
			// 
			this.miWeitereSprachen.Index = 0;
			this.miWeitereSprachen.Text = "Weitere Sprachen...";
			this.miWeitereSprachen.Click += new System.EventHandler(this.miWeitereSprachen_Click);
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.buBold,
																					   this.buItalic,
																					   this.buUnderline,
																					   this.buStrikeout,
																					   this.buSeparator1,
																					   this.buLeft,
																					   this.buCenter,
																					   this.buRight,
																					   this.buSeparator2,
																					   this.buBullet});
			this.toolBar.Divider = false;
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList1;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(508, 40);
			this.toolBar.TabIndex = 5;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// buBold
			// 
			this.buBold.ImageIndex = 0;
			this.buBold.Name = "buBold";
			this.buBold.Text = " Fett";
			this.buBold.ToolTipText = "Fett";
			// 
			// buItalic
			// 
			this.buItalic.ImageIndex = 1;
			this.buItalic.Name = "buItalic";
			this.buItalic.Text = "Kursiv";
			this.buItalic.ToolTipText = "Kursiv";
			// 
			// buUnderline
			// 
			this.buUnderline.ImageIndex = 2;
			this.buUnderline.Name = "buUnderline";
			this.buUnderline.Text = "Unterstrichen";
			this.buUnderline.ToolTipText = "Unterstrichen";
			// 
			// buStrikeout
			// 
			this.buStrikeout.ImageIndex = 3;
			this.buStrikeout.Name = "buStrikeout";
			this.buStrikeout.Text = "Durchgestrichen ";
			this.buStrikeout.ToolTipText = "Durchgestrichen";
			// 
			// buSeparator1
			// 
			this.buSeparator1.Name = "buSeparator1";
			this.buSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.buSeparator1.Text = "-";
			// 
			// buLeft
			// 
			this.buLeft.ImageIndex = 4;
			this.buLeft.Name = "buLeft";
			this.buLeft.Text = "Links";
			this.buLeft.ToolTipText = "Linksbündig";
			// 
			// buCenter
			// 
			this.buCenter.ImageIndex = 5;
			this.buCenter.Name = "buCenter";
			this.buCenter.Text = "Zentriert";
			this.buCenter.ToolTipText = "Zentriert";
			// 
			// buRight
			// 
			this.buRight.ImageIndex = 6;
			this.buRight.Name = "buRight";
			this.buRight.Text = "Rechts";
			this.buRight.ToolTipText = "Rechtsbündig";
			// 
			// buSeparator2
			// 
			this.buSeparator2.Name = "buSeparator2";
			this.buSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// buBullet
			// 
			this.buBullet.ImageIndex = 7;
			this.buBullet.Name = "buBullet";
			this.buBullet.Text = "Auflistung";
			this.buBullet.ToolTipText = "Auflistung";
			// 
			// ZephirRichTextControl
			// 
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.riText);
			this.Controls.Add(this.buLoad);
			this.Controls.Add(this.cobFontSizeChooser);
			this.Controls.Add(this.cobColorChooser);
			this.Controls.Add(this.cobFontChooser);
			this.Name = "ZephirRichTextControl";
			this.Size = new System.Drawing.Size(508, 216);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Draws a 3-pixel inset strip directly below the toolbar, across the full width.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			ControlPaint.DrawBorder(e.Graphics,
				new Rectangle(0,toolBar.Height,this.Width,3),
				SystemColors.Control,ButtonBorderStyle.Inset);

		}
		#region IProtectableControl-Member

		/// <summary>
		/// Setting it also sets the text box's Protected flag and switches the layout between a
		/// full-size text box and the toolbar layout.
		/// </summary>
		public bool Protected
		{
			get{return isProtected;}
			set
			{
				this.isProtected = value;
				this.riText.Protected=value;
				if(value)
				{
					this.toolBar.Visible = false;
                    this.riText.Dock = System.Windows.Forms.DockStyle.Fill;
				}

				else
				{
					// Docking is removed and the anchors restored, then the box is resized from
					// its own top edge to the bottom of the control, so the toolbar area shows
					// again.
					this.riText.Dock=DockStyle.None;
					this.riText.Anchor=(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
					this.riText.Size=
					new Size(Width,Height-riText.Location.Y);
					this.toolBar.Visible = true;
				}
			}
		}

		#endregion

		/// <summary>
		/// Opens the text-module dialog for the current user; on OK its RTF replaces the current
		/// selection or is inserted at the caret.
		/// </summary>
		private void buLoad_Click(object sender, System.EventArgs e)
		{
			TextModulFormular te=new TextModulFormular(User.Current,true);
			if(te.ShowDialog()==DialogResult.OK)
				this.riText.SelectedRtf=te.SelectedRtf;
			te.Dispose();

		}

		/// <summary>
		/// Does nothing for a mixed-font selection. After any button's action, the four style
		/// buttons are re-read from the selection font so their pushed states match the result of
		/// the toggle.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(buLeft==null || buRight==null ||buCenter==null ||	buBold==null ||	buItalic==null ||
					buBullet == null || buStrikeout==null ||buUnderline==null ||	riText==null 
					|| riText.SelectionFont==null)
			{
				return;
			}
			if(e.Button==buBold)
			{
				riText.RichTextBox_ToggleBold(null,null);
			}
			else if(e.Button==buItalic)
			{
				riText.RichTextBox_ToggleItalic(null,null);
			}

			else if(e.Button==buUnderline)
			{
				riText.RichTextBox_ToggleUnderline(null,null);
			}
			else if(e.Button==buStrikeout)
			{
				riText.RichTextBox_ToggleStrikeOut(null,null);
			}
			else if(e.Button==buCenter)
			{
				riText.SelectionAlignment=HorizontalAlignment.Center;
				this.buLeft.Pushed=false;
				this.buRight.Pushed=false;
				this.buCenter.Pushed=true;
			}
			else if(e.Button==buLeft)
			{
				riText.SelectionAlignment=HorizontalAlignment.Left;
				this.buRight.Pushed=false;
				this.buCenter.Pushed=false;
				this.buLeft.Pushed=true;
			}
			else if(e.Button==buRight)
			{
				riText.SelectionAlignment=HorizontalAlignment.Right;
				this.buLeft.Pushed=false;
				this.buCenter.Pushed=false;
				this.buRight.Pushed=true;
			}
			else if(e.Button==buBullet)
			{	riText.BulletIndent=20;
				riText.SelectionBullet=!riText.SelectionBullet;
				if(riText.SelectionBullet)
					this.buBullet.Pushed=true;
				else 
					this.buBullet.Pushed=false;
	
			}
			if(riText.SelectionFont.Bold)
				this.buBold.Pushed=true;
			else 
				this.buBold.Pushed=false;
			
			if(riText.SelectionFont.Strikeout)
				this.buStrikeout.Pushed=true;
			else 
				this.buStrikeout.Pushed=false;
			
			if(riText.SelectionFont.Underline)
				this.buUnderline.Pushed=true;
			else 
				this.buUnderline.Pushed=false;
			
			if(riText.SelectionFont.Italic)
				this.buItalic.Pushed=true;
			else 
				this.buItalic.Pushed=false;
			riText.Focus();
		}

		/// <summary>
		/// The base class handles the key first. The configured text-module key then clicks the
		/// load button and always reports the key as handled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool result =  base.ProcessCmdKey (ref msg, keyData);
			if(keyData==ZephirTastenBelegung.GetKey(ZephirKeyActions.Textmodul))
			{   
				this.buLoad.PerformClick();
				return true;
			}
			else
				return result;

		}

		#region IContentchangeableControl Members
		/// <summary>
		/// Backing delegate for ContentChanged; the explicit add and remove accessors route
		/// subscriptions to it.
		/// </summary>
		private EventHandler onContentChanged;
		
		public event EventHandler ContentChanged
		{
			add { onContentChanged+=value;
				  }
			
			remove{ onContentChanged-=value;
				   }	 	
		}
		/// <summary>
		/// Raised on every text change of the inner box, including changes made through the Rtf
		/// setter.
		/// </summary>
		private void riText_TextChanged(object sender, EventArgs e)
		{
			if(onContentChanged!=null)
				onContentChanged(this, EventArgs.Empty);
		}
		#endregion

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Rtf
		{
			get{
				// Trailing NUL characters are removed from the returned RTF.
				return riText.Rtf.TrimEnd('\0');
			}
			// Modified is reset after loading, so newly assigned content does not count as a user
			// edit.
			set{riText.Rtf=value;
			   riText.Modified=false;}
		}
		
		private void miWeitereSprachen_Click(object sender, System.EventArgs e)
		{
			MehrSprachenRichtextAuswahlDialog MSRAD; 
			// LangOderKurzText false opens the dialog with the short description text ID, and true
			// with the long one.
			if(MehrSprachenRichtextAuswahlDialog.LangOderKurzText==false)
			{//über das context-menu wurde kurzer Text aufgerufen
				MSRAD=new MehrSprachenRichtextAuswahlDialog(
					MehrSprachenRichtextAuswahlDialog.KurzBeschTexteID);
			}
			else
			{//dann also über das contextmenu langer Text aufgerufen
				MSRAD=new MehrSprachenRichtextAuswahlDialog(
					MehrSprachenRichtextAuswahlDialog.LangBeschTexteID);
			}
			if( MSRAD.ShowDialog()== DialogResult.OK)
			{
				// When inserting, the dialog's RTF is combined with the existing RTF at the caret
				// position; otherwise it replaces the whole text.
				if(MSRAD.TextErsetzenStattEinfügen==false)
				{
					riText.Rtf = Converter.ConcatRtf(riText.Rtf,MSRAD.SelectedRtf, riText.SelectionStart);
				}
				else
					riText.Rtf=MSRAD.SelectedRtf;
			}
			MSRAD.Dispose();
		}
	}
}
