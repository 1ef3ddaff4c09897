/*
 * Lets the user pick a profile and keeps its ID, name and type in fields that back the number and
 * name text boxes. Suchen opens EdifactProfilDialog, passing ProfilTyp when it is not null, and on
 * OK copies the dialog's choice into the fields and boxes. PickerValidating goes the other way: it
 * parses the number box back into the ID and sets -1 when parsing fails. The DatensatzID setter
 * writes both the ID and the number text, while EintragLöschen clears only the text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using XMLExport;
using EDIFACT.Dialoge;


namespace EDIFACT.Controls
{
    public class ProfilPicker : WindowsControlLibrary.Base.BasePicker
    {
        /// <summary>
        /// Held only for callers through XDoc; nothing in this class reads it.
        /// </summary>
        private XmlDocument xDoc;
        private int profilID;
        /// <summary>
        /// Starts empty rather than null, so Suchen passes the type to the dialog unless a caller
        /// sets ProfilTyp to null.
        /// </summary>
        private string profilTyp = "";
        private string profilName = "";

        /// <summary>
        /// Container for component designs
        /// </summary>
        private System.ComponentModel.IContainer components;

        public ProfilPicker()
            : base(true)
        {
            InitializeComponent();
        }

        public string ProfilName
        {
            get { return profilName; }
            set { profilName = value; }
        }

        public string ProfilTyp
        {
            get { return profilTyp; }
            set { profilTyp = value; }
        }

        public int ProfilID
        {
            get { return profilID; }
            set { profilID = value; }
        }

        public XmlDocument XDoc
        {
            get { return xDoc; }
            set { xDoc = value; }
        }

        /// <summary>
        /// Declared without override, so it hides the base member. The getter reads
        /// base.Bezeichnung and the setter writes tbBezeichnung directly, while code holding a base
        /// reference uses the base property instead.
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                return base.Bezeichnung;
            }
            set
            {
                tbBezeichnung.Text = value;
            }
        }

        protected override bool Suchen()
        {
            // The two branches differ only in how the dialog is built, with or without the type.
            // On OK both copy name, ID and type back and show the name and ID in the text boxes.
            if (profilTyp != null)
            {
                using (EdifactProfilDialog dlg = new EdifactProfilDialog(User, ProfilTyp))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        profilName = dlg.ProfilName;
                        profilID = dlg.ProfilID;
                        ProfilTyp = dlg.ProfilTyp;
                        tbBezeichnung.Text = this.ProfilName;
                        tbNummer.Text = ProfilID.ToString();
                    }
                }
            }
            else
            {
                using (EdifactProfilDialog dlg = new EdifactProfilDialog(User))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        profilName = dlg.ProfilName;
                        profilID = dlg.ProfilID;
                        ProfilTyp = dlg.ProfilTyp;
                        tbBezeichnung.Text = this.ProfilName;
                        tbNummer.Text = ProfilID.ToString();
                    }
                }
            }

            // Returns true whether the dialog was confirmed or cancelled; on cancel the previous
            // values stay.
            return true;
        }

        /// <summary>
        /// Clears only the text boxes; profilID, profilName and profilTyp keep their values until
        /// validation or a new search.
        /// </summary>
        public void EintragLöschen()
        {
            tbNummer.Clear();
            tbBezeichnung.Clear();
        }

        public override string Nummer
        {
            // Returns "" while tbNummer is null; the setter has no such check.
            get { return (tbNummer == null ? "" : tbNummer.Text); }
            set { tbNummer.Text = value; }
        }

        public ZephirTextBox TbNummer
        {
            get { return this.tbNummer; }
        }

        public override int DatensatzID
        {
            get
            {
                return this.profilID;
            }
            // Keeps the ID and the number box in step. For example, DatensatzID = 42 sets profilID
            // to 42 and tbNummer to "42".
            set
            {
                this.profilID = value;
                this.Nummer = value.ToString();
            }
        }

        protected override void PickerValidating()
        {
            try
            {
                // int.Parse fails with FormatException or OverflowException, which are not
                // ApplicationException, so on empty or non-numeric text they are passed on
                // unchanged after profilID is set to -1 (the base allows an empty number).
                this.profilID = int.Parse(this.tbNummer.Text);
            }
            catch (ApplicationException)
            {
                // Each of the three handlers marks the ID as -1 and rethrows, so a failed
                // validation leaves no stale profile ID behind. For example, "7x" raises
                // FormatException and leaves profilID at -1.
                this.profilID = -1;
                throw;
            }
            catch (FormatException)
            {
                this.profilID = -1;
                throw;
            }
            catch (OverflowException)
            {
                this.profilID = -1;
                throw;
            }
        }
        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the ProfilPicker resources to tbNummer, with BeginInit and EndInit on error
        /// bracketing the setup while layout is suspended.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ProfilPicker));
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            resources.ApplyResources(this.tbNummer, "tbNummer");
            // 
            // ProfilPicker
            // 
            this.Name = "ProfilPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
