/*
 * Implements a WinForms dialog where the user picks the per-minute and fixed cost rates for a
 * resource of a technology position. There are three radio-button sources: a resource of the same
 * human/machine kind already on the operation, the resource's own cost object, or typed values.
 * The constructor sets the currency labels and the default choice, then Init formats the decimal
 * boxes and FillView fills the header label, the resource list and the read-only master boxes. The
 * CheckedChanged handlers lock the inputs of the sources not chosen. The KostenTS, KostenTA and
 * KostenFix getters each return the value from whichever source is checked when they are read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Ressourcen;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Fertigungsaufträge.Kalkulation
{
    public class KostenAuswahlDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Currency text for every unit label and list cell; it keeps the designer's "?"
        /// placeholder if no user is logged in.
        /// </summary>
        string wkz = "?";
        /// <summary>
        /// Its operation's Eigenleistung resources are the candidates shown in the list.
        /// </summary>
        TechnologiePosition techPos;
        /// <summary>
        /// Supplies the master cost values and the human/machine kind that filters the list.
        /// </summary>
        IRessourcenInterface iri;
        User user;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbRessourcenGleichenTyps;
        private System.Windows.Forms.RadioButton rbAusStamm;
        private System.Windows.Forms.RadioButton rbManuell;
        private WindowsControlLibrary.BaseControls.ZephirRadioListView rlvRessourcen;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chKostenTA;
        private System.Windows.Forms.ColumnHeader chKostenTS;
        private System.Windows.Forms.ColumnHeader chKostenFix;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel lKostenTA;
        private WindowsControlLibrary.BaseControls.ZephirLabel lKostenTS;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenFixManuell;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTAManuell;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTSManuell;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenFixStamm;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTAStamm;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTSStamm;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel labAGundRessource;

        public KostenAuswahlDialog(TechnologiePosition techPos, IRessourcenInterface iri)
        {
            // Must run first, because every following step writes to controls it creates.
            InitializeComponent();
            //Zugriff prüfen
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            user = User.Current;
            this.techPos = techPos;
            this.iri = iri;


            // Uses the currency's WKZ unless it is empty, in which case Kurzbez is used.
            wkz = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            label4.Text = wkz;
            label5.Text = wkz;
            label6.Text = wkz;
            label7.Text = wkz;
            label8.Text = wkz;
            label10.Text = wkz;

            //falls es keine Ressourcen im Arbeitsgang gibt sorgen wir mal für eine vernünftige Radiobuttonauswahl
            if (this.techPos.Arbeitsgang.Eigenleistung.Ressourcen.Count == 0)
            {
                // Example: with no resources, this selects the master option, then
                // FillRessourcenView adds no rows and switches to manual entry, so manual entry is
                // the final default.
                rbAusStamm.Checked = true;
                rbRessourcenGleichenTyps.Enabled = false;
                // Protected so no list row can be chosen while the list option is disabled.
                rlvRessourcen.Protected = true;
            }
            
            // Runs after the defaults above, so FillRessourcenView can still override them.
            Init();
            FillView();


        }

        #region Getter


        public decimal KostenTS
        {
            get
            {
                if (rbRessourcenGleichenTyps.Checked)
                {
                    // The list only holds rows whose kind equals iri's kind, so this test picks
                    // the same branch that iri.IsHumanRessource would.
                    if ((rlvRessourcen.GetMarkedItem().Tag as EigenleistungRessourcen).Ressource.IsHumanRessource == false)
                        return (rlvRessourcen.GetMarkedItem().Tag as EigenleistungRessourcen).KostenTSminMasch;
                    else
                        return (rlvRessourcen.GetMarkedItem().Tag as EigenleistungRessourcen).KostenTSminLohn;
                }
                else if (rbAusStamm.Checked)
                {
                    // Chooses the same property that FillAusStamm shows in tbKostenTSStamm, so the
                    // displayed and returned values agree.
                    if (iri.IsHumanRessource == false) return iri.Kostenobjekt.KostenTPMasch;
                    else return iri.Kostenobjekt.KostenTPLohn;
                }
                else if (rbManuell.Checked)
                {
                    // Init sets this box's MinValue to 0.
                    return tbKostenTSManuell.Value;
                }
                else throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Radiobutton gecheckt!"));
            }
        }

        public decimal KostenTA
        {
            get
            {
                if (rbRessourcenGleichenTyps.Checked)
                {
                    // Same KostenTAmin value the list shows in its chKostenTA column.
                    return (rlvRessourcen.GetMarkedItem().Tag as EigenleistungRessourcen).KostenTAmin;
                }
                else if (rbAusStamm.Checked)
                {
                    // Reads Kostenobjekt.KostenTS, the value FillAusStamm puts into
                    // tbKostenTAStamm.
                    return iri.Kostenobjekt.KostenTS;
                }
                else if (rbManuell.Checked)
                {
                    return tbKostenTAManuell.Value;
                }
                else throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Radiobutton gecheckt!"));
            }
        }

        public decimal KostenFix
        {
            get
            {
                if (rbRessourcenGleichenTyps.Checked)
                {
                    // Reads the Tag that FillRessourcenView attached to each row.
                    return (rlvRessourcen.GetMarkedItem().Tag as EigenleistungRessourcen).KostenFix;
                }
                else if (rbAusStamm.Checked)
                {
                    return iri.Kostenobjekt.KostenFix;
                }
                else if (rbManuell.Checked)
                {
                    return tbKostenFixManuell.Value;
                }
                else throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Radiobutton gecheckt!"));
            }
        }

        #endregion
        #region diverses
        private void Init()
        {
            // Repeats the designer's "n4" format for the master boxes.
            tbKostenTAStamm.Format = "n4";
            tbKostenTSStamm.Format = "n4";
            tbKostenFixStamm.Format = "n4";

            tbKostenTAManuell.Format = "n4";
            tbKostenTSManuell.Format = "n4";
            tbKostenFixManuell.Format = "n4";

            // Replaces the designer's lower bound with 0 for the three editable manual boxes only;
            // the master boxes are read-only and filled from data.
            tbKostenTAManuell.MinValue = 0.0m;
            tbKostenTSManuell.MinValue = 0.0m;
            tbKostenFixManuell.MinValue = 0.0m;
        }

        private void FillView()
        {
            // Cleared first because the two lines below append to the text.
            labAGundRessource.Text = "";
            // The trailing newline puts the operation and the resource on separate lines.
            labAGundRessource.Text += WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgang: {0} - {1}\n", new object[] { techPos.Arbeitsgang.Nummer, techPos.Arbeitsgang.Bezeichnung });
            labAGundRessource.Text += WindowsControlLibrary.Globalization.Sprachtools.Translate("Ressource: {0} - {1}", new object[] { iri.Nummer, iri.Bezeichnung });
            FillRessourcenView();
            FillAusStamm();
        }

        private void FillRessourcenView()
        {
            // Becomes true once the first matching row is added, so only that row gets image index
            // 1.
            bool isFirst = false;
            foreach (EigenleistungRessourcen er in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
            {
                // Keeps only resources of the same kind as iri; for example, a machine resource
                // lists only machine resources.
                if (er.Ressource.IsHumanRessource == iri.IsHumanRessource)
                {
                    // Sized to the column count so that each SubItems index taken from a column
                    // header's Index exists.
                    ListViewItem lvi = new ListViewItem(new string[rlvRessourcen.Columns.Count]);
                    if (!isFirst)
                    {
                        lvi.ImageIndex = 1;
                        isFirst = true;
                    }
                    else
                    {
                        lvi.ImageIndex = 0;
                    }

                    lvi.SubItems[chNummer.Index].Text = er.Ressource.Nummer;
                    lvi.SubItems[chBezeichnung.Index].Text = er.Ressource.Bezeichnung;
                    lvi.SubItems[chTyp.Index].Text = er.Ressource.StrukturTyp.ToString();
                    // The decimal places come from EinzelpreiseNKS_PPS. For example, a value of 2
                    // gives format "n2", so 12.3456 shows as 12.35 followed by the currency text.
                    lvi.SubItems[chKostenTA.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", new object[] { er.KostenTAmin.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()), wkz});
                    // Shows machine or wage rates by the row's own kind, matching the choice the
                    // KostenTS getter makes.
                    if (er.Ressource.IsHumanRessource == false) lvi.SubItems[chKostenTS.Index].Text = er.KostenTSminMasch.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()) + " " + wkz;
                    else lvi.SubItems[chKostenTS.Index].Text = er.KostenTSminLohn.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()) + " " + wkz;
                    lvi.SubItems[chKostenFix.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", new object[] { er.KostenFix.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()), wkz });

                    // The getters read this object back through GetMarkedItem.
                    lvi.Tag = er;

                    rlvRessourcen.Items.Add(lvi);
                }
            }
            // No rows means either no resources at all or none of the matching kind; in both cases
            // only the master and manual options remain, and manual is chosen.
            if (rlvRessourcen.Items.Count == 0)
            {
                rbManuell.Checked = true;
                rbRessourcenGleichenTyps.Enabled = false;
            }
        }



        private void FillAusStamm()
        {
            // The TA box shows KostenTS, the same property the KostenTA getter returns for this
            // option.
            tbKostenTAStamm.Value = iri.Kostenobjekt.KostenTS;
            tbKostenTSStamm.Value =  iri.IsHumanRessource ? iri.Kostenobjekt.KostenTPLohn : iri.Kostenobjekt.KostenTPMasch;
            tbKostenFixStamm.Value = iri.Kostenobjekt.KostenFix;
        }


        #endregion
        #region events
        /// <summary>
        /// WinForms also raises CheckedChanged on the button being unchecked, so each handler acts
        /// only when its own button becomes checked.
        /// </summary>
        private void rbRessourcenGleichenTyps_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // The list option locks all manual inputs and unlocks the list so a row can be
                // chosen.
                tbKostenTAManuell.Protected = true;
                tbKostenTSManuell.Protected = true;
                tbKostenFixManuell.Protected = true;

                rlvRessourcen.Protected = false;
            }
        }

        private void rbAusStamm_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // With master values chosen, both the manual boxes and the list are locked; the
                // master boxes are read-only from the designer.
                tbKostenTAManuell.Protected = true;
                tbKostenTSManuell.Protected = true;
                tbKostenFixManuell.Protected = true;

                rlvRessourcen.Protected = true;
            }
        }

        private void rbManuell_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // Only manual entry unlocks the three manual boxes; the list stays locked.
                tbKostenTAManuell.Protected = false;
                tbKostenTSManuell.Protected = false;
                tbKostenFixManuell.Protected = false;

                rlvRessourcen.Protected = true;
            }
        }
        #endregion

        #region Windows-Code



        /// <summary>
        /// Bereinigung aller verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components holds the designer-created components and is disposed only on an
                // explicit dispose, not from a finalizer.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KostenAuswahlDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labAGundRessource = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKostenFixStamm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKostenTAStamm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKostenTSStamm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKostenFixManuell = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lKostenTA = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKostenTAManuell = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lKostenTS = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKostenTSManuell = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rlvRessourcen = new WindowsControlLibrary.BaseControls.ZephirRadioListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chKostenTA = new System.Windows.Forms.ColumnHeader();
            this.chKostenTS = new System.Windows.Forms.ColumnHeader();
            this.chKostenFix = new System.Windows.Forms.ColumnHeader();
            this.rbManuell = new System.Windows.Forms.RadioButton();
            this.rbAusStamm = new System.Windows.Forms.RadioButton();
            this.rbRessourcenGleichenTyps = new System.Windows.Forms.RadioButton();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(372, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(284, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 485);
            this.buttonPanel.Size = new System.Drawing.Size(458, 40);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labAGundRessource);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbKostenFixStamm);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbKostenTAStamm);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbKostenTSStamm);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.tbKostenFixManuell);
            this.groupBox1.Controls.Add(this.lKostenTA);
            this.groupBox1.Controls.Add(this.tbKostenTAManuell);
            this.groupBox1.Controls.Add(this.lKostenTS);
            this.groupBox1.Controls.Add(this.tbKostenTSManuell);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.rlvRessourcen);
            this.groupBox1.Controls.Add(this.rbManuell);
            this.groupBox1.Controls.Add(this.rbAusStamm);
            this.groupBox1.Controls.Add(this.rbRessourcenGleichenTyps);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(458, 485);
            this.groupBox1.TabIndex = 1002;
            this.groupBox1.TabStop = false;
            // 
            // labAGundRessource
            // 
            this.labAGundRessource.Location = new System.Drawing.Point(8, 81);
            this.labAGundRessource.Name = "labAGundRessource";
            this.labAGundRessource.Size = new System.Drawing.Size(440, 40);
            this.labAGundRessource.TabIndex = 38;
            this.labAGundRessource.Text = "AG und Ressource";
            this.labAGundRessource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(440, 65);
            this.label11.TabIndex = 37;
            this.label11.Text = resources.GetString("label11.Text");
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(9, 124);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(440, 8);
            this.groupBox5.TabIndex = 36;
            this.groupBox5.TabStop = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(424, 418);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 25);
            this.label10.TabIndex = 35;
            this.label10.Text = "?";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(224, 450);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 25);
            this.label8.TabIndex = 34;
            this.label8.Text = "?";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(224, 418);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 25);
            this.label7.TabIndex = 33;
            this.label7.Text = "?";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(424, 316);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 25);
            this.label6.TabIndex = 32;
            this.label6.Text = "?";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(224, 348);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 25);
            this.label5.TabIndex = 31;
            this.label5.Text = "?";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(224, 316);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 25);
            this.label4.TabIndex = 30;
            this.label4.Text = "?";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(264, 316);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 25);
            this.label1.TabIndex = 29;
            this.label1.Text = "fixe Kosten";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKostenFixStamm
            // 
            this.tbKostenFixStamm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenFixStamm.Format = "n4";
            this.tbKostenFixStamm.Location = new System.Drawing.Point(336, 316);
            this.tbKostenFixStamm.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbKostenFixStamm.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbKostenFixStamm.Name = "tbKostenFixStamm";
            this.tbKostenFixStamm.Protected = true;
            this.tbKostenFixStamm.ReadOnly = true;
            this.tbKostenFixStamm.Size = new System.Drawing.Size(88, 21);
            this.tbKostenFixStamm.TabIndex = 26;
            this.tbKostenFixStamm.TabStop = false;
            this.tbKostenFixStamm.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(25, 316);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 25);
            this.label2.TabIndex = 28;
            this.label2.Text = "Kosten TS / min";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKostenTAStamm
            // 
            this.tbKostenTAStamm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenTAStamm.Format = "n4";
            this.tbKostenTAStamm.Location = new System.Drawing.Point(136, 316);
            this.tbKostenTAStamm.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbKostenTAStamm.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbKostenTAStamm.Name = "tbKostenTAStamm";
            this.tbKostenTAStamm.Protected = true;
            this.tbKostenTAStamm.ReadOnly = true;
            this.tbKostenTAStamm.Size = new System.Drawing.Size(88, 21);
            this.tbKostenTAStamm.TabIndex = 24;
            this.tbKostenTAStamm.TabStop = false;
            this.tbKostenTAStamm.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(25, 348);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 25);
            this.label3.TabIndex = 27;
            this.label3.Text = "Kosten TP / min";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKostenTSStamm
            // 
            this.tbKostenTSStamm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenTSStamm.Format = "n4";
            this.tbKostenTSStamm.Location = new System.Drawing.Point(136, 348);
            this.tbKostenTSStamm.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbKostenTSStamm.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbKostenTSStamm.Name = "tbKostenTSStamm";
            this.tbKostenTSStamm.Protected = true;
            this.tbKostenTSStamm.ReadOnly = true;
            this.tbKostenTSStamm.Size = new System.Drawing.Size(88, 21);
            this.tbKostenTSStamm.TabIndex = 25;
            this.tbKostenTSStamm.TabStop = false;
            this.tbKostenTSStamm.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(264, 418);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 25);
            this.label9.TabIndex = 23;
            this.label9.Text = "fixe Kosten";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKostenFixManuell
            // 
            this.tbKostenFixManuell.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenFixManuell.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenFixManuell.Format = "n4";
            this.tbKostenFixManuell.Location = new System.Drawing.Point(336, 418);
            this.tbKostenFixManuell.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbKostenFixManuell.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbKostenFixManuell.Name = "tbKostenFixManuell";
            this.tbKostenFixManuell.Size = new System.Drawing.Size(88, 21);
            this.tbKostenFixManuell.TabIndex = 20;
            this.tbKostenFixManuell.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // lKostenTA
            // 
            this.lKostenTA.Location = new System.Drawing.Point(24, 418);
            this.lKostenTA.Name = "lKostenTA";
            this.lKostenTA.Size = new System.Drawing.Size(96, 25);
            this.lKostenTA.TabIndex = 22;
            this.lKostenTA.Text = "Kosten TS / min";
            this.lKostenTA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKostenTAManuell
            // 
            this.tbKostenTAManuell.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenTAManuell.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenTAManuell.Format = "n4";
            this.tbKostenTAManuell.Location = new System.Drawing.Point(136, 418);
            this.tbKostenTAManuell.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbKostenTAManuell.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbKostenTAManuell.Name = "tbKostenTAManuell";
            this.tbKostenTAManuell.Size = new System.Drawing.Size(88, 21);
            this.tbKostenTAManuell.TabIndex = 18;
            this.tbKostenTAManuell.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // lKostenTS
            // 
            this.lKostenTS.Location = new System.Drawing.Point(24, 450);
            this.lKostenTS.Name = "lKostenTS";
            this.lKostenTS.Size = new System.Drawing.Size(96, 25);
            this.lKostenTS.TabIndex = 21;
            this.lKostenTS.Text = "Kosten TP / min";
            this.lKostenTS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKostenTSManuell
            // 
            this.tbKostenTSManuell.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenTSManuell.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenTSManuell.Format = "n4";
            this.tbKostenTSManuell.Location = new System.Drawing.Point(136, 450);
            this.tbKostenTSManuell.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbKostenTSManuell.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbKostenTSManuell.Name = "tbKostenTSManuell";
            this.tbKostenTSManuell.Size = new System.Drawing.Size(88, 21);
            this.tbKostenTSManuell.TabIndex = 19;
            this.tbKostenTSManuell.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(8, 376);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(440, 8);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Location = new System.Drawing.Point(8, 276);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(440, 8);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(0, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(440, 8);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            // 
            // rlvRessourcen
            // 
            this.rlvRessourcen.AllowColumnReorder = true;
            this.rlvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.rlvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chTyp,
            this.chKostenTA,
            this.chKostenTS,
            this.chKostenFix});
            this.rlvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rlvRessourcen.FullRowSelect = true;
            this.rlvRessourcen.GridLines = true;
            this.rlvRessourcen.HideSelection = false;
            this.rlvRessourcen.Location = new System.Drawing.Point(24, 164);
            this.rlvRessourcen.Name = "rlvRessourcen";
            this.rlvRessourcen.Protected = false;
            this.rlvRessourcen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.rlvRessourcen.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.rlvRessourcen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.rlvRessourcen.RecoverText = "";
            this.rlvRessourcen.Size = new System.Drawing.Size(424, 104);
            this.rlvRessourcen.SpalteAnpassen = true;
            this.rlvRessourcen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0};
            this.rlvRessourcen.TabIndex = 3;
            this.rlvRessourcen.UseCompatibleStateImageBehavior = false;
            this.rlvRessourcen.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            // 
            // chKostenTA
            // 
            this.chKostenTA.Text = "Kosten TS/min";
            // 
            // chKostenTS
            // 
            this.chKostenTS.Text = "Kosten TP/min";
            // 
            // chKostenFix
            // 
            this.chKostenFix.Text = "fixe Kosten";
            // 
            // rbManuell
            // 
            this.rbManuell.Location = new System.Drawing.Point(8, 386);
            this.rbManuell.Name = "rbManuell";
            this.rbManuell.Size = new System.Drawing.Size(136, 24);
            this.rbManuell.TabIndex = 2;
            this.rbManuell.Text = "manuelle Eingabe";
            this.rbManuell.CheckedChanged += new System.EventHandler(this.rbManuell_CheckedChanged);
            // 
            // rbAusStamm
            // 
            this.rbAusStamm.Location = new System.Drawing.Point(8, 284);
            this.rbAusStamm.Name = "rbAusStamm";
            this.rbAusStamm.Size = new System.Drawing.Size(432, 24);
            this.rbAusStamm.TabIndex = 1;
            this.rbAusStamm.Text = "Kosten aus Ressourcenstamm heranziehen";
            this.rbAusStamm.CheckedChanged += new System.EventHandler(this.rbAusStamm_CheckedChanged);
            // 
            // rbRessourcenGleichenTyps
            // 
            this.rbRessourcenGleichenTyps.Checked = true;
            this.rbRessourcenGleichenTyps.Location = new System.Drawing.Point(8, 132);
            this.rbRessourcenGleichenTyps.Name = "rbRessourcenGleichenTyps";
            this.rbRessourcenGleichenTyps.Size = new System.Drawing.Size(312, 24);
            this.rbRessourcenGleichenTyps.TabIndex = 0;
            this.rbRessourcenGleichenTyps.TabStop = true;
            this.rbRessourcenGleichenTyps.Text = "von Ressource aus Arbeitsgang übernehmen";
            this.rbRessourcenGleichenTyps.CheckedChanged += new System.EventHandler(this.rbRessourcenGleichenTyps_CheckedChanged);
            // 
            // KostenAuswahlDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(458, 525);
            this.Controls.Add(this.groupBox1);
            this.Name = "KostenAuswahlDialog";
            this.Text = "Kostenauswahldialog";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
