/*
 * Shows print options for a technology as checkboxes that depend on each other, and packs their
 * states into two integer bit masks. The handlers wired in InitializeComponent enforce the
 * dependencies: each "mit Kurztext" box needs its position box, each position box needs
 * cbTechnologiepositionen, and cbUnterpositionen needs cbTechPos, while clearing a parent clears
 * its dependents. GetFlagTechnologie and GetFlagTechnologieUnterPos read the boxes into masks
 * through the two BitVector32 fields. The two Set methods write a mask back bit by bit, which
 * passes through the same handlers. The Protected property locks or unlocks all fourteen boxes
 * together.
 */
#nullable disable

using WindowsControlLibrary;
using DatabaseLibrary;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;

namespace PPS.Planung.Technologien.Druckoptionen
{
    /// <summary>
    /// Summary description for TechPrintCheckBox.
    /// </summary>
    public class TechPrintCheckBox : UserControl, IProtectableControl, IEmptyableControl
    {
        /// <summary>
        /// Working mask for the eleven technology and position boxes. GetBytesTechnologie rewrites
        /// masks 1 through 1024 on every call, and nothing sets the higher bits, so they stay 0.
        /// </summary>
        private BitVector32 Flag2;
        /// <summary>
        /// Working mask for the three calculation boxes, using masks 1, 2 and 4.
        /// </summary>
        private BitVector32 Flag1;
        private IContainer components;
        private ZephirCheckBox cbTechnologiepositionen;
        private ZephirCheckBox cbUnterpositionen;
        private ZephirCheckBox cbTechKurztext;
        private ZephirCheckBox cbTechLangtext;
        private ZephirCheckBox cbTechPos;
        private ZephirCheckBox cbTechPosKurztext;
        private ZephirCheckBox cbTechPosLangtext;
        private ZephirCheckBox cbMaterialPos;
        private ZephirCheckBox cbMaterialPosKurztext;
        private ZephirCheckBox cbRessourcenPos;
        private ZephirCheckBox cbRessourcenPosKurztext;
        private ZephirCheckBox cbBaugruppenPos;
        private ZephirCheckBox cbBaugruppenPosKurztext;
        private GroupBox focusableGroupBox2;
        private GroupBox focusableGroupBox3;
        private ZephirCheckBox cbTechnologieKurztext;
        private GroupBox groupBox1;

        public TechPrintCheckBox()
        {
            // Every other member dereferences the checkboxes created here, so this call must come
            // first.
            InitializeComponent();
        }

        #region IEmptyableControl Members
        void IEmptyableControl.Empty()
        {
        }

        #endregion

        #region IProtectableControl Members

        /// <summary>
        /// The getter reads only cbTechnologiepositionen, so it reports the shared state only while
        /// the boxes were locked through this setter, which assigns the same value to all fourteen.
        /// </summary>
        bool IProtectableControl.Protected
        {
            get
            {
                return cbTechnologiepositionen.Protected;
            }
            set
            {
                cbBaugruppenPosKurztext.Protected = value;
                cbBaugruppenPos.Protected = value;
                cbMaterialPosKurztext.Protected = value;
                cbMaterialPos.Protected = value;
                cbRessourcenPosKurztext.Protected = value;
                cbRessourcenPos.Protected = value;
                cbTechPosLangtext.Protected = value;
                cbTechPosKurztext.Protected = value;
                cbTechnologiepositionen.Protected = value;
                cbTechLangtext.Protected = value;
                cbTechKurztext.Protected = value;

                cbUnterpositionen.Protected = value;

                cbTechnologieKurztext.Protected = value;
                cbTechPos.Protected = value;
            }
        }
        #endregion

        /// <summary>
        /// Selecting the resource short text also selects the resource position and
        /// cbTechnologiepositionen. Clearing it leaves both unchanged.
        /// </summary>
        private void cbRessourcenPosKurztext_CheckedChanged(object sender, EventArgs e)
        {
            if (cbRessourcenPosKurztext.Checked == true)
            {
                cbRessourcenPos.Checked = true;
                cbTechnologiepositionen.Checked = true;
            }
        }

        /// <summary>
        /// Clearing the resource position also clears its short text, and checking it checks
        /// cbTechnologiepositionen, so the chain Kurztext → position → cbTechnologiepositionen
        /// holds in both directions.
        /// </summary>
        private void cbRessourcenPos_CheckedChanged(object sender, EventArgs e)
        {
            if (cbRessourcenPos.Checked == false)
            {
                cbRessourcenPosKurztext.Checked = false;
            }
            else
            {
                cbTechnologiepositionen.Checked = true;
            }
        }

        /// <summary>
        /// Only clearing propagates here. Checking cbTechPos leaves cbUnterpositionen as it is, and
        /// the reverse rule is in cbUnterpositionen_CheckedChanged.
        /// </summary>
        private void cbTechPos_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbTechPos.Checked)
            {
                cbUnterpositionen.Checked = false;
            }
        }

        /// <summary>
        /// Checking either text option of the positions checks cbTechnologiepositionen. Unchecking
        /// it leaves that box checked.
        /// </summary>
        private void cbTechPosKurztext_CheckedChanged(object sender, EventArgs e)
        {
            if (cbTechPosKurztext.Checked == true)  //RID 17151
            {
                cbTechnologiepositionen.Checked = true;
            }
        }

        private void cbTechPosLangtext_CheckedChanged(object sender, EventArgs e)
        {
            if (cbTechPosLangtext.Checked == true)  //RID 17151
            {
                cbTechnologiepositionen.Checked = true;
            }
        }

        /// <summary>
        /// Same two-way rule as cbRessourcenPos_CheckedChanged, applied to the material pair.
        /// </summary>
        private void cbMaterialPos_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMaterialPos.Checked == false)
            {
                cbMaterialPosKurztext.Checked = false;
            }
            else
            {
                cbTechnologiepositionen.Checked = true;
            }
        }
        /// <summary>
        /// Same rule as cbRessourcenPosKurztext_CheckedChanged, applied to the material pair.
        /// </summary>
        private void cbMaterialPosKurztext_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMaterialPosKurztext.Checked == true)
            {
                cbMaterialPos.Checked = true;
                cbTechnologiepositionen.Checked = true;
            }
        }

        /// <summary>
        /// Same two-way rule as cbRessourcenPos_CheckedChanged, applied to the assembly pair.
        /// </summary>
        private void cbBaugruppenPos_CheckedChanged(object sender, EventArgs e)
        {
            if (cbBaugruppenPos.Checked == false)
            {
                cbBaugruppenPosKurztext.Checked = false;
            }
            else
            {
                cbTechnologiepositionen.Checked = true;
            }
        }
        /// <summary>
        /// Same rule as cbRessourcenPosKurztext_CheckedChanged, applied to the assembly pair.
        /// </summary>
        private void cbBaugruppenPosKurztext_CheckedChanged(object sender, EventArgs e)
        {
            if (cbBaugruppenPosKurztext.Checked == true)
            {
                cbBaugruppenPos.Checked = true;
                cbTechnologiepositionen.Checked = true;
            }
        }
        /// <summary>
        /// Clearing cbTechnologiepositionen clears the five boxes below directly, and the position
        /// handlers then clear their short-text boxes. Checking it selects nothing.
        /// </summary>
        private void cbTechnologiepositionen_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbTechnologiepositionen.Checked)
            {
                cbTechPosKurztext.Checked = false;
                cbTechPosLangtext.Checked = false;
                cbRessourcenPos.Checked = false;
                cbMaterialPos.Checked = false;
                cbBaugruppenPos.Checked = false;
            }
        }

        /// <summary>
        /// Replaces the "Technologie" title of the group holding cbTechKurztext and cbTechLangtext.
        /// </summary>
        public void SetCaption(string tech)
        {
            focusableGroupBox2.Text = tech;
        }

        /// <summary>
        /// Write-only. Hiding the "Kalkulation" group leaves its three boxes' Checked values
        /// intact, and GetFlagTechnologieUnterPos still reads them.
        /// </summary>
        public bool KalkOptionen
        {
            set
            {
                groupBox1.Visible = value;
            }
        }

        /// <summary>
        /// Checking cbUnterpositionen checks cbTechPos. Together with cbTechPos_CheckedChanged,
        /// this keeps sub-positions from being selected without positions.
        /// </summary>
        private void cbUnterpositionen_CheckedChanged(object sender, EventArgs e)
        {
            if (cbUnterpositionen.Checked)
            {
                cbTechPos.Checked = true;
            }
        }

        /// <summary>
        /// Mask bits: 1 Kurztext, 2 Langtext, 4 cbTechnologiepositionen, 8 and 16 position texts,
        /// 32/64 material, 128/256 resources, 512/1024 assemblies. For example,
        /// cbTechnologiepositionen, cbMaterialPos and cbMaterialPosKurztext checked gives 4 + 32 +
        /// 64 = 100.
        /// </summary>
        public int GetFlagTechnologie()
        {
            return this.GetBytesTechnologie();
        }

        /// <summary>
        /// Mask bits: 1 cbTechPos, 2 cbUnterpositionen, 4 cbTechnologieKurztext. For example, both
        /// position boxes checked gives 3.
        /// </summary>
        public int GetFlagTechnologieUnterPos()
        {
            return this.GetBytesTechnologieUnterpositionen();
        }

        /// <summary>
        /// Restores the boxes from a mask in the layout that GetFlagTechnologie returns.
        /// </summary>
        public void SetFlagTechnologie(int Flag)
        {
            this.SetBytesTechnologie(Flag);
        }

        public void SetFlagTechnologieUnterPos(int Flag)
        {
            this.SetBytesTechnologieUnterPos(Flag);
        }

        /// <summary>
        /// Each region writes its bit in both branches, so no state from an earlier call survives
        /// in Flag2.
        /// </summary>
        private int GetBytesTechnologie()
        {
            #region TechKurztext

            if (cbTechKurztext.Checked)
            {
                Flag2[1] = true;
            }
            else
            {
                Flag2[1] = false;
            }

            #endregion

            #region TechLangtext

            if (cbTechLangtext.Checked)
            {
                Flag2[2] = true;
            }
            else
            {
                Flag2[2] = false;
            }

            #endregion

            #region Technologiepositionen

            if (cbTechnologiepositionen.Checked)
            {
                Flag2[4] = true;
            }
            else
            {
                Flag2[4] = false;
            }

            #endregion

            #region TechPosKurztext

            if (cbTechPosKurztext.Checked)
            {
                Flag2[8] = true;
            }
            else
            {
                Flag2[8] = false;
            }

            #endregion

            #region TechPosLangtext

            if (cbTechPosLangtext.Checked)
            {
                Flag2[16] = true;
            }
            else
            {
                Flag2[16] = false;
            }

            #endregion

            #region MaterialPos

            if (cbMaterialPos.Checked)
            {
                Flag2[32] = true;
            }
            else
            {
                Flag2[32] = false;
            }

            #endregion

            #region MaterialPosKurztext

            if (cbMaterialPosKurztext.Checked)
            {
                Flag2[64] = true;
            }
            else
            {
                Flag2[64] = false;
            }

            #endregion

            #region RessourcenPos

            if (cbRessourcenPos.Checked)
            {
                Flag2[128] = true;
            }
            else
            {
                Flag2[128] = false;
            }

            #endregion

            #region RessourcenPosKurztext

            if (cbRessourcenPosKurztext.Checked)
            {
                Flag2[256] = true;
            }
            else
            {
                Flag2[256] = false;
            }

            #endregion

            #region BaugruppenPos

            if (cbBaugruppenPos.Checked)
            {
                Flag2[512] = true;
            }
            else
            {
                Flag2[512] = false;
            }

            #endregion

            #region BaugruppenPosKurztext

            if (cbBaugruppenPosKurztext.Checked)
            {
                Flag2[1024] = true;
            }
            else
            {
                Flag2[1024] = false;
            }

            #endregion

            // Data is already an int, and the conversion through its string form returns that same
            // packed value.
            return Convert.ToInt32(Flag2.Data.ToString());
        }

        private int GetBytesTechnologieUnterpositionen()
        {
            // The BitVector32 indexer with 1, 2 and 4 addresses bits 0, 1 and 2.
            Flag1[1] = cbTechPos.Checked;
            Flag1[2] = cbUnterpositionen.Checked;
            Flag1[4] = cbTechnologieKurztext.Checked;

            return Convert.ToInt32(Flag1.Data.ToString());
        }

        private void SetBytesTechnologie(int n)
        {
            // BitConverter.GetBytes yields the int's bytes in machine order. On little-endian
            // systems index k of bt is bit k of n, so Get(10) reads the 1024 bit written for
            // cbBaugruppenPosKurztext.
            BitArray bt = new BitArray(BitConverter.GetBytes(n));
            // The boxes are set from the highest bit down, and cbTechnologiepositionen comes near
            // the end. If the handlers fire, n = 32 first checks cbMaterialPos and its parent,
            // then bit 2 clears the parent, which clears cbMaterialPos again. n = 36 keeps both
            // checked.
            this.cbBaugruppenPosKurztext.Checked = bt.Get(10); //2^(i-1)
            this.cbBaugruppenPos.Checked = bt.Get(9);         //2^(i-1)
            this.cbRessourcenPosKurztext.Checked = bt.Get(8);    //2^(i-1)
            this.cbRessourcenPos.Checked = bt.Get(7);          //2^(i-1)
            this.cbMaterialPosKurztext.Checked = bt.Get(6); //2^(i-1)
            this.cbMaterialPos.Checked = bt.Get(5);         //2^(i-1)
            this.cbTechPosLangtext.Checked = bt.Get(4);    //2^(i-1)
            this.cbTechPosKurztext.Checked = bt.Get(3);          //2^(i-1)
            this.cbTechnologiepositionen.Checked = bt.Get(2); //2^(i-1)
            this.cbTechLangtext.Checked = bt.Get(1);         //2^(i-1)
            this.cbTechKurztext.Checked = bt.Get(0);    //2^(i-1)
        }

        /// <summary>
        /// Sets cbTechPos before cbUnterpositionen. With n = 2, cbTechPos is first cleared, then
        /// checking cbUnterpositionen checks it again through its handler. With n = 1, only
        /// cbTechPos stays checked.
        /// </summary>
        private void SetBytesTechnologieUnterPos(int n)
        {
            BitArray bt = new BitArray(BitConverter.GetBytes(n));
            if (bt.Count >= 3)
            {
                this.cbTechnologieKurztext.Checked = bt.Get(2); //2^(i-1)
                this.cbTechPos.Checked = bt.Get(0);         //2^(i-1)
                this.cbUnterpositionen.Checked = bt.Get(1);    //2^(i-1)
            }
            else
            {
                this.cbTechnologieKurztext.Checked = false;
                this.cbUnterpositionen.Checked = false;
                this.cbTechPos.Checked = false;
            }
        }

        /// <summary>
        /// Only the components container is disposed explicitly. The base call disposes the control
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every checkbox starts out protected and outside the tab order. Handlers are attached
        /// only to boxes with dependencies, so cbTechKurztext, cbTechLangtext and
        /// cbTechnologieKurztext change nothing else.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbTechnologiepositionen = new ZephirCheckBox();
            this.cbUnterpositionen = new ZephirCheckBox();
            this.cbTechKurztext = new ZephirCheckBox();
            this.cbTechLangtext = new ZephirCheckBox();
            this.cbTechPos = new ZephirCheckBox();
            this.cbTechPosKurztext = new ZephirCheckBox();
            this.cbTechPosLangtext = new ZephirCheckBox();
            this.cbMaterialPos = new ZephirCheckBox();
            this.cbMaterialPosKurztext = new ZephirCheckBox();
            this.cbRessourcenPos = new ZephirCheckBox();
            this.cbRessourcenPosKurztext = new ZephirCheckBox();
            this.cbBaugruppenPos = new ZephirCheckBox();
            this.cbBaugruppenPosKurztext = new ZephirCheckBox();
            this.focusableGroupBox2 = new GroupBox();
            this.focusableGroupBox3 = new GroupBox();
            this.cbTechnologieKurztext = new ZephirCheckBox();
            this.groupBox1 = new GroupBox();
            this.focusableGroupBox2.SuspendLayout();
            this.focusableGroupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbTechnologiepositionen
            // 
            this.cbTechnologiepositionen.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTechnologiepositionen.Location = new Point(10, 20);
            this.cbTechnologiepositionen.Name = "cbTechnologiepositionen";
            this.cbTechnologiepositionen.Protected = true;
            this.cbTechnologiepositionen.Size = new Size(244, 19);
            this.cbTechnologiepositionen.TabIndex = 0;
            this.cbTechnologiepositionen.TabStop = false;
            this.cbTechnologiepositionen.Text = "alle abwählen";
            this.cbTechnologiepositionen.UseVisualStyleBackColor = true;
            this.cbTechnologiepositionen.CheckedChanged += new EventHandler(this.cbTechnologiepositionen_CheckedChanged);
            // 
            // cbUnterpositionen
            // 
            this.cbUnterpositionen.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbUnterpositionen.Location = new Point(28, 36);
            this.cbUnterpositionen.Name = "cbUnterpositionen";
            this.cbUnterpositionen.Protected = true;
            this.cbUnterpositionen.Size = new Size(135, 19);
            this.cbUnterpositionen.TabIndex = 1;
            this.cbUnterpositionen.TabStop = false;
            this.cbUnterpositionen.Text = "Unterpositionen";
            this.cbUnterpositionen.UseVisualStyleBackColor = true;
            this.cbUnterpositionen.CheckedChanged += new EventHandler(this.cbUnterpositionen_CheckedChanged);
            // 
            // cbTechKurztext
            // 
            this.cbTechKurztext.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTechKurztext.Location = new Point(170, 20);
            this.cbTechKurztext.Name = "cbTechKurztext";
            this.cbTechKurztext.Protected = true;
            this.cbTechKurztext.Size = new Size(191, 19);
            this.cbTechKurztext.TabIndex = 2;
            this.cbTechKurztext.TabStop = false;
            this.cbTechKurztext.Text = "Kurztext";
            this.cbTechKurztext.UseVisualStyleBackColor = true;
            // 
            // cbTechLangtext
            // 
            this.cbTechLangtext.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTechLangtext.Location = new Point(14, 20);
            this.cbTechLangtext.Name = "cbTechLangtext";
            this.cbTechLangtext.Protected = true;
            this.cbTechLangtext.Size = new Size(138, 19);
            this.cbTechLangtext.TabIndex = 3;
            this.cbTechLangtext.TabStop = false;
            this.cbTechLangtext.Text = "Langtext";
            this.cbTechLangtext.UseVisualStyleBackColor = true;
            // 
            // cbTechPos
            // 
            this.cbTechPos.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTechPos.Location = new Point(12, 16);
            this.cbTechPos.Name = "cbTechPos";
            this.cbTechPos.Protected = true;
            this.cbTechPos.Size = new Size(151, 19);
            this.cbTechPos.TabIndex = 4;
            this.cbTechPos.TabStop = false;
            this.cbTechPos.Text = "Technologiepositionen";
            this.cbTechPos.UseVisualStyleBackColor = true;
            this.cbTechPos.CheckedChanged += new EventHandler(this.cbTechPos_CheckedChanged);
            // 
            // cbTechPosKurztext
            // 
            this.cbTechPosKurztext.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTechPosKurztext.Location = new Point(10, 40);
            this.cbTechPosKurztext.Name = "cbTechPosKurztext";
            this.cbTechPosKurztext.Protected = true;
            this.cbTechPosKurztext.Size = new Size(150, 19);
            this.cbTechPosKurztext.TabIndex = 5;
            this.cbTechPosKurztext.TabStop = false;
            this.cbTechPosKurztext.Text = "Kurztext";
            this.cbTechPosKurztext.UseVisualStyleBackColor = true;
            this.cbTechPosKurztext.CheckedChanged += new EventHandler(this.cbTechPosKurztext_CheckedChanged);
            // 
            // cbTechPosLangtext
            // 
            this.cbTechPosLangtext.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTechPosLangtext.Location = new Point(166, 40);
            this.cbTechPosLangtext.Name = "cbTechPosLangtext";
            this.cbTechPosLangtext.Protected = true;
            this.cbTechPosLangtext.Size = new Size(150, 19);
            this.cbTechPosLangtext.TabIndex = 6;
            this.cbTechPosLangtext.TabStop = false;
            this.cbTechPosLangtext.Text = "Langtext";
            this.cbTechPosLangtext.UseVisualStyleBackColor = true;
            this.cbTechPosLangtext.CheckedChanged += new EventHandler(this.cbTechPosLangtext_CheckedChanged);
            // 
            // cbMaterialPos
            // 
            this.cbMaterialPos.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbMaterialPos.Location = new Point(10, 80);
            this.cbMaterialPos.Name = "cbMaterialPos";
            this.cbMaterialPos.Protected = true;
            this.cbMaterialPos.Size = new Size(150, 19);
            this.cbMaterialPos.TabIndex = 7;
            this.cbMaterialPos.TabStop = false;
            this.cbMaterialPos.Text = "Materialien";
            this.cbMaterialPos.UseVisualStyleBackColor = true;
            this.cbMaterialPos.CheckedChanged += new EventHandler(this.cbMaterialPos_CheckedChanged);
            // 
            // cbMaterialPosKurztext
            // 
            this.cbMaterialPosKurztext.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbMaterialPosKurztext.Location = new Point(166, 80);
            this.cbMaterialPosKurztext.Name = "cbMaterialPosKurztext";
            this.cbMaterialPosKurztext.Protected = true;
            this.cbMaterialPosKurztext.Size = new Size(191, 19);
            this.cbMaterialPosKurztext.TabIndex = 8;
            this.cbMaterialPosKurztext.TabStop = false;
            this.cbMaterialPosKurztext.Text = "mit Kurztext";
            this.cbMaterialPosKurztext.UseVisualStyleBackColor = true;
            this.cbMaterialPosKurztext.CheckedChanged += new EventHandler(this.cbMaterialPosKurztext_CheckedChanged);
            // 
            // cbRessourcenPos
            // 
            this.cbRessourcenPos.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbRessourcenPos.Location = new Point(10, 60);
            this.cbRessourcenPos.Name = "cbRessourcenPos";
            this.cbRessourcenPos.Protected = true;
            this.cbRessourcenPos.Size = new Size(150, 19);
            this.cbRessourcenPos.TabIndex = 9;
            this.cbRessourcenPos.TabStop = false;
            this.cbRessourcenPos.Text = "Ressourcen";
            this.cbRessourcenPos.UseVisualStyleBackColor = true;
            this.cbRessourcenPos.CheckedChanged += new EventHandler(this.cbRessourcenPos_CheckedChanged);
            // 
            // cbRessourcenPosKurztext
            // 
            this.cbRessourcenPosKurztext.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbRessourcenPosKurztext.Location = new Point(166, 60);
            this.cbRessourcenPosKurztext.Name = "cbRessourcenPosKurztext";
            this.cbRessourcenPosKurztext.Protected = true;
            this.cbRessourcenPosKurztext.Size = new Size(191, 19);
            this.cbRessourcenPosKurztext.TabIndex = 10;
            this.cbRessourcenPosKurztext.TabStop = false;
            this.cbRessourcenPosKurztext.Text = "mit Kurztext";
            this.cbRessourcenPosKurztext.UseVisualStyleBackColor = true;
            this.cbRessourcenPosKurztext.CheckedChanged += new EventHandler(this.cbRessourcenPosKurztext_CheckedChanged);
            // 
            // cbBaugruppenPos
            // 
            this.cbBaugruppenPos.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbBaugruppenPos.Location = new Point(10, 100);
            this.cbBaugruppenPos.Name = "cbBaugruppenPos";
            this.cbBaugruppenPos.Protected = true;
            this.cbBaugruppenPos.Size = new Size(150, 19);
            this.cbBaugruppenPos.TabIndex = 11;
            this.cbBaugruppenPos.TabStop = false;
            this.cbBaugruppenPos.Text = "Baugruppen";
            this.cbBaugruppenPos.UseVisualStyleBackColor = true;
            this.cbBaugruppenPos.CheckedChanged += new EventHandler(this.cbBaugruppenPos_CheckedChanged);
            // 
            // cbBaugruppenPosKurztext
            // 
            this.cbBaugruppenPosKurztext.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbBaugruppenPosKurztext.Location = new Point(166, 100);
            this.cbBaugruppenPosKurztext.Name = "cbBaugruppenPosKurztext";
            this.cbBaugruppenPosKurztext.Protected = true;
            this.cbBaugruppenPosKurztext.Size = new Size(191, 19);
            this.cbBaugruppenPosKurztext.TabIndex = 12;
            this.cbBaugruppenPosKurztext.TabStop = false;
            this.cbBaugruppenPosKurztext.Text = "mit Kurztext";
            this.cbBaugruppenPosKurztext.UseVisualStyleBackColor = true;
            this.cbBaugruppenPosKurztext.CheckedChanged += new EventHandler(this.cbBaugruppenPosKurztext_CheckedChanged);
            // 
            // focusableGroupBox2
            // 
            this.focusableGroupBox2.Controls.Add(this.cbTechKurztext);
            this.focusableGroupBox2.Controls.Add(this.cbTechLangtext);
            this.focusableGroupBox2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.focusableGroupBox2.Location = new Point(0, 0);
            this.focusableGroupBox2.Name = "focusableGroupBox2";
            this.focusableGroupBox2.Size = new Size(368, 44);
            this.focusableGroupBox2.TabIndex = 14;
            this.focusableGroupBox2.TabStop = false;
            this.focusableGroupBox2.Text = "Technologie";
            // 
            // focusableGroupBox3
            // 
            this.focusableGroupBox3.Controls.Add(this.cbTechPosKurztext);
            this.focusableGroupBox3.Controls.Add(this.cbTechnologiepositionen);
            this.focusableGroupBox3.Controls.Add(this.cbTechPosLangtext);
            this.focusableGroupBox3.Controls.Add(this.cbRessourcenPos);
            this.focusableGroupBox3.Controls.Add(this.cbBaugruppenPosKurztext);
            this.focusableGroupBox3.Controls.Add(this.cbBaugruppenPos);
            this.focusableGroupBox3.Controls.Add(this.cbRessourcenPosKurztext);
            this.focusableGroupBox3.Controls.Add(this.cbMaterialPosKurztext);
            this.focusableGroupBox3.Controls.Add(this.cbMaterialPos);
            this.focusableGroupBox3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.focusableGroupBox3.Location = new Point(1, 50);
            this.focusableGroupBox3.Name = "focusableGroupBox3";
            this.focusableGroupBox3.Size = new Size(367, 127);
            this.focusableGroupBox3.TabIndex = 15;
            this.focusableGroupBox3.TabStop = false;
            this.focusableGroupBox3.Text = "Arbeitsgänge";
            // 
            // cbTechnologieKurztext
            // 
            this.cbTechnologieKurztext.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTechnologieKurztext.Location = new Point(12, 56);
            this.cbTechnologieKurztext.Name = "cbTechnologieKurztext";
            this.cbTechnologieKurztext.Protected = true;
            this.cbTechnologieKurztext.Size = new Size(151, 19);
            this.cbTechnologieKurztext.TabIndex = 5;
            this.cbTechnologieKurztext.TabStop = false;
            this.cbTechnologieKurztext.Text = "Technologiekurztext";
            this.cbTechnologieKurztext.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbTechnologieKurztext);
            this.groupBox1.Controls.Add(this.cbTechPos);
            this.groupBox1.Controls.Add(this.cbUnterpositionen);
            this.groupBox1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox1.Location = new Point(373, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(172, 177);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kalkulation";
            // 
            // TechPrintCheckBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.focusableGroupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.focusableGroupBox2);
            this.Name = "TechPrintCheckBox";
            this.Size = new Size(551, 182);
            this.focusableGroupBox2.ResumeLayout(false);
            this.focusableGroupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
