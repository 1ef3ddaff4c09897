/*
 * A user control that places a row of five buttons near the bottom right of a host form. Its
 * clicks go either to hidden buttons of that form or to the form's DialogResult. The full
 * constructor takes a list of ButtonZuordnung pairs, hides each ParentButton and copies image
 * settings to the expand button. It then adds itself to the host and routes all five buttons to
 * one click handler. The handler matches the clicked button's Name against each pair's
 * ControlButton.Name, while pairs with no ControlButton turn Weiter, Zurück, Abbrechen and Save
 * clicks into dialog results.
 */
namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    // *** verwendete Namespaces ***
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using WindowsControlLibrary;




    public class MaterialEntnahmeDialogButtonPanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buZurück;
        private System.Windows.Forms.Button buWeiter_Entnahme;
        private System.Windows.Forms.Button buAbbrechen;
        private WindowsControlLibrary.BaseControls.ZephirButton buExpand;
        private System.Windows.Forms.Button buSave_Close;
        /// <summary>
        /// Every element must be a ButtonZuordnung, because both foreach loops cast each item;
        /// another type throws InvalidCastException.
        /// </summary>
        private ArrayList Buttons;
        /// <summary>
        /// Set only by the full constructor, which is also the only place the click handlers are
        /// attached, so the handler never runs on a panel built with the parameterless constructor.
        /// </summary>
        private System.Windows.Forms.Form parentForm;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht über den Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.buZurück = new System.Windows.Forms.Button();
            this.buWeiter_Entnahme = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.buExpand = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buSave_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buZurück
            // 
            this.buZurück.Location = new System.Drawing.Point(95, 5);
            this.buZurück.Name = "buZurück";
            this.buZurück.Size = new System.Drawing.Size(85, 23);
            this.buZurück.TabIndex = 0;
            this.buZurück.Text = "Zurück";
            this.buZurück.UseVisualStyleBackColor = true;
            // 
            // buWeiter_Entnahme
            // 
            this.buWeiter_Entnahme.Location = new System.Drawing.Point(185, 5);
            this.buWeiter_Entnahme.Name = "buWeiter_Entnahme";
            this.buWeiter_Entnahme.Size = new System.Drawing.Size(85, 23);
            this.buWeiter_Entnahme.TabIndex = 1;
            this.buWeiter_Entnahme.Text = "Weiter";
            this.buWeiter_Entnahme.UseVisualStyleBackColor = true;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(275, 5);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(85, 23);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            // 
            // buExpand
            // 
            this.buExpand.Location = new System.Drawing.Point(5, 5);
            this.buExpand.Name = "buExpand";
            this.buExpand.Size = new System.Drawing.Size(85, 23);
            this.buExpand.TabIndex = 3;
            this.buExpand.Text = "erweitern";
            this.buExpand.UseVisualStyleBackColor = true;
            // 
            // buSave_Close
            // 
            this.buSave_Close.Location = new System.Drawing.Point(365, 5);
            this.buSave_Close.Name = "buSave_Close";
            this.buSave_Close.Size = new System.Drawing.Size(120, 23);
            this.buSave_Close.TabIndex = 4;
            this.buSave_Close.Text = "Buchen + Schließen";
            this.buSave_Close.UseVisualStyleBackColor = true;
            // 
            // MaterialEntnahmeDialogButtonPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buSave_Close);
            this.Controls.Add(this.buExpand);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buWeiter_Entnahme);
            this.Controls.Add(this.buZurück);
            this.Name = "MaterialEntnahmeDialogButtonPanel";
            this.Size = new System.Drawing.Size(490, 31);
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Konstruktor
        /// </summary>
        public MaterialEntnahmeDialogButtonPanel()
        {
            //
            // Für die Windows Form-Designerunterstützung ist dieser Aufruf erforderlich.
            //
            InitializeComponent();
        }

        /// <summary>
        /// The indexes decide navigation: with gesamtindex 3, matindex 0 disables Zurück and
        /// matindex 3 disables Weiter. The bt argument becomes the Weiter caption, and an empty one
        /// falls back to "Weiter".
        /// </summary>
        public MaterialEntnahmeDialogButtonPanel(ArrayList ButtonZuo, Form parent, int gesamtindex, int matindex, string bt)
            : this()
        {
            this.parentForm = parent;
            this.Buttons = ButtonZuo;
            Execute_Button_Zuo();
            parent.Controls.Add(this);
            // With the designer size of 490×31, Top is parent.Bottom − 58 and Left is parent.Width
            // − 500.
            this.Top = parent.Bottom - (this.Height + 27);
            this.Left = parent.Width - (this.Width + 10);
            this.Visible = true;
            buExpand.Click += new System.EventHandler(ControlButton_Click);
            buAbbrechen.Click += new System.EventHandler(ControlButton_Click);
            buWeiter_Entnahme.Click += new System.EventHandler(ControlButton_Click);
            buZurück.Click += new System.EventHandler(ControlButton_Click);
            buSave_Close.Click += new System.EventHandler(ControlButton_Click);
            if (matindex >= gesamtindex)
            {
                this.buWeiter_Entnahme.Enabled=false;
            }
            if (matindex < 1)
            {
                this.buZurück.Enabled = false;
            }
            // The caption matters later: the click handler sets Ignore only while the text is
            // exactly "Weiter" and OK for any other caption.
            if (bt != "")
            {
                this.buWeiter_Entnahme.Text = bt;
            }
            else
            {
                this.buWeiter_Entnahme.Text = "Weiter";
            }

        }

        /// <summary>
        /// Hides every non-null ParentButton. For a pair with OnlyUnAble false whose ControlButton
        /// has buExpand's Name, it copies that parent button's image list, index and alignment to
        /// buExpand. Pairs with a null ParentButton are skipped.
        /// </summary>
        private void Execute_Button_Zuo()
        {
            foreach (ButtonZuordnung a in Buttons)
            {
                if (a.ParentButton != null)
                {
                    a.ParentButton.Visible = false;
                    if (!a.OnlyUnAble && a.ControlButton!=null && a.ControlButton.Name == this.buExpand.Name)
                    {
                        buExpand.ImageList = a.ParentButton.ImageList;
                        buExpand.ImageIndex = a.ParentButton.ImageIndex;
                        buExpand.ImageAlign = a.ParentButton.ImageAlign;
                    }
                }

            }
        }

        /// <summary>
        /// A pair whose ControlButton matches the sender acts only when it is buExpand. A pair with
        /// a non-null ControlButton that does not match is ignored. Pairs with no ControlButton set
        /// the dialog result, but only if the host is a ZephirBaseDialog.
        /// </summary>
        private void ControlButton_Click(object sender, System.EventArgs e)
        {
            if (sender is Button)
            {
                foreach (ButtonZuordnung a in Buttons)
                {
                    if (a.ControlButton != null && a.ControlButton.Name == ((Button)sender).Name)
                    {
                        if (a.ControlButton.Name == "buExpand")
                        {
                            Control actControl = parentForm.ActiveControl;
                            // X stores Height and Y stores Width; the restore below assigns them
                            // back crosswise, so the original size returns.
                            Point p = new Point(a.ParentButton.Height, a.ParentButton.Width);
                            // Button.PerformClick raises Click only when the button can be
                            // selected, which needs it visible; shrinking it to zero first keeps
                            // the brief showing from being seen.
                            a.ParentButton.Width = 0;
                            a.ParentButton.Height = 0;
                            a.ParentButton.Visible = true;
                            a.ParentButton.Select();
                            a.ParentButton.PerformClick();
                            a.ParentButton.Visible = false;
                            a.ParentButton.Width = p.Y;
                            a.ParentButton.Height = p.X;
                            actControl.Select();
                            // Toggles between two states: image index 1 switches to "verringern"
                            // and index 2, and any other index switches to "erweitern" and index
                            // 1.
                            if (buExpand.ImageIndex == 1)
                            {
                                buExpand.Text = "verringern";
                                buExpand.ImageIndex = 2;

                            }
                            else
                            {
                                buExpand.Text = "erweitern";
                                buExpand.ImageIndex = 1;
                            }
                        }
                    }
                    else if (a.ControlButton == null)
                    {
                        if (((Button)sender).Name == "buWeiter_Entnahme")
                        {
                            if (parentForm is ZephirBaseDialog)
                            {
                                if (this.buWeiter_Entnahme.Text == "Weiter")
                                {
                                    parentForm.DialogResult = System.Windows.Forms.DialogResult.Ignore;
                                }
                                else
                                {
                                    parentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
                                }
                            }
                            break;
                        }
                        else if (((Button)sender).Name == "buZurück")
                        {
                            if (parentForm is ZephirBaseDialog)
                            {
                                parentForm.DialogResult = System.Windows.Forms.DialogResult.Retry;
                            }
                            break;
                        }
                        else if (((Button)sender).Name == "buAbbrechen")
                        {
                            if (parentForm is ZephirBaseDialog)
                            {
                                parentForm.DialogResult = System.Windows.Forms.DialogResult.Abort;
                            }
                            break;
                        }
                        else if (((Button)sender).Name == "buSave_Close" && parentForm is ZephirBaseDialog)
                        {
                            parentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        }

                    }
                }


            }

        }

        public Button Weiter
        {
            get { return this.buWeiter_Entnahme; }
            set { this.buWeiter_Entnahme = value; }
        }

        public ZephirButton Expand
        {
            get { return this.buExpand; }
            set { this.buExpand = value; }
        }
    }
}
