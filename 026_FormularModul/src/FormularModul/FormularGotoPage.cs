/*
 * Asks for a page number from 1 to the maximum passed to the constructor, which is shown in the
 * "von {0}" label. Clicking OK parses the text box and closes with DialogResult.OK only when the
 * value is in range. Otherwise a warning is shown and the dialog stays open.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Base = WindowsControlLibrary.Base;
using BaseControls = WindowsControlLibrary.BaseControls;
using Globalization = WindowsControlLibrary.Globalization;

#endregion Using directives

namespace FormularModul
{
    /// <summary>
    /// Dialog zur Auswahl der anzuzeigenden Seite.
    /// </summary>
    public class FormularGotoPage : System.Windows.Forms.Form
    {
        /// <summary>
        /// Inclusive upper bound for accepted page numbers; it is set once in the constructor.
        /// </summary>
        private int maxpage;

        private System.ComponentModel.IContainer components;
        private BaseControls.ZephirLabel label1;
        protected internal BaseControls.ZephirLabel label2;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        protected internal BaseControls.ZephirTextBox tbPage;
        private System.Windows.Forms.GroupBox groupBox1;

        public FormularGotoPage(int maxPage)
        {
            InitializeComponent();
            maxpage = maxPage;
            label2.Text = Globalization.Sprachtools.Translate("von {0}", maxpage.ToString());
        }

        private void btOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // int.Parse throws on empty text, non-digits or overflow, and the catch handles
                // those the same way as a value out of range. With maxpage 10, the inputs "0",
                // "11" and "x" are rejected and "10" is accepted. MaxLength 4 caps the input at
                // four characters.
                int i = int.Parse(tbPage.Text);
                if (i < 1 || i > maxpage)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch
            {
                var str = "Es sind nur Werte zwischen 1 und " + maxpage.ToString() + " zulässig!";
                _ = MessageBox.Show(Base.ZephirBaseForm4.MainWindow, str, Globalization.Sprachtools.Translate(" Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // btOK carries DialogResult.OK from the designer, so resetting it to None here is
                // what keeps the form open after a rejected value.
                DialogResult = DialogResult.None;
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tbPage = new BaseControls.ZephirTextBox();
            label1 = new BaseControls.ZephirLabel();
            btCancel = new System.Windows.Forms.Button();
            btOK = new System.Windows.Forms.Button();
            label2 = new BaseControls.ZephirLabel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox1.SuspendLayout();
            SuspendLayout();
            //
            // tbPage
            //
            tbPage.BackColor = System.Drawing.SystemColors.Window;
            tbPage.ForeColor = System.Drawing.SystemColors.ControlText;
            tbPage.Location = new System.Drawing.Point(54, 24);
            tbPage.MaxLength = 4;
            tbPage.Name = "tbPage";
            tbPage.Size = new System.Drawing.Size(48, 21);
            tbPage.TabIndex = 0;
            //
            // label1
            //
            label1.Location = new System.Drawing.Point(16, 24);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(37, 20);
            label1.TabIndex = 1;
            label1.Text = "Seite";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // btCancel
            //
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new System.Drawing.Point(99, 70);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(76, 24);
            btCancel.TabIndex = 2;
            btCancel.Text = "Abbrechen";
            //
            // btOK
            //
            btOK.DialogResult = DialogResult.OK;
            btOK.Location = new System.Drawing.Point(17, 70);
            btOK.Name = "btOK";
            btOK.Size = new System.Drawing.Size(76, 24);
            btOK.TabIndex = 1;
            btOK.Text = "OK";
            btOK.Click += new System.EventHandler(btOK_Click);
            //
            // label2
            //
            label2.Location = new System.Drawing.Point(110, 24);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(68, 20);
            label2.TabIndex = 4;
            label2.Text = "von 1";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // groupBox1
            //
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(tbPage);
            groupBox1.Controls.Add(label1);
            groupBox1.Location = new System.Drawing.Point(4, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(184, 60);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            //
            // FormularGotoPage
            //
            AcceptButton = btOK;
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            CancelButton = btCancel;
            ClientSize = new System.Drawing.Size(192, 103);
            Controls.Add(btCancel);
            Controls.Add(groupBox1);
            Controls.Add(btOK);
            Font = new System.Drawing.Font("Arial", 12.0f, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormularGotoPage";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Gehe zu Seite";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
