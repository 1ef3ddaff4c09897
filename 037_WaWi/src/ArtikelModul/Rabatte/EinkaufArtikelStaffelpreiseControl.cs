/*
 * Shows the purchase graduated prices of one Artikel in the inherited RabatteControl list.
 * Assigning Artikel loads the matching RabattCollection into Rabatte, and GetRabattDialog supplies
 * the edit dialog the base control opens for a Rabatt.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
	public class EinkaufArtikelStaffelpreiseControl : RabatteControl
	{
		private System.ComponentModel.IContainer components;
		private Artikel artikel;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// lvStaffelpreise
			// 
			this.lvStaffelpreise.Size = new System.Drawing.Size(856, 184);
			// 
			// EinkaufArtikelStaffelpreiseControl
			// 
			this.Name = "EinkaufArtikelStaffelpreiseControl";
			this.Size = new System.Drawing.Size(856, 184);
			this.ResumeLayout(false);

		}
		#endregion

		public EinkaufArtikelStaffelpreiseControl()
		{
            InitializeComponent();
			// Removes the inherited chArtikel, chZeichnungsnummer and chArtikelnummer columns, so
			// only per-article columns remain; this has to run after InitializeComponent has set
			// up the list.
			lvStaffelpreise.Columns.Remove(chArtikel);
			lvStaffelpreise.Columns.Remove(chZeichnungsnummer);
			lvStaffelpreise.Columns.Remove(chArtikelnummer);
            
            this.AllowNew = false;
            

		}

        /// <summary>
        /// Hidden keeps the Windows Forms designer from writing this property into generated code,
        /// so it is only assigned at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Artikel Artikel
		{
			get{return artikel;}
			set
			{
				// The field is stored before the null check, so the getter returns null after the
				// list has been cleared.
				artikel=value;
				if(value!=null)
				{
                    // The parent form shows a wait cursor during the load; the finally block sets
                    // the form's cursor to this value, captured from this control, even if the
                    // load throws.
                    Cursor oldCursor = Cursor;
					try
					{
                        if (this.ParentForm != null)
                        {
                            this.ParentForm.Cursor = Cursors.WaitCursor;
                        }
                        Rabatte = RabattCollection.EinkaufArtikelStaffelpreise(artikel);
					}
					finally
					{
                        if (this.ParentForm != null)
                        {
                            this.ParentForm.Cursor = oldCursor;
                        }
					}
				}
				else
				{
					// Null clears the list instead of querying.
					Rabatte=null;
				}
			}
		}

        protected override RabattDialogBase GetRabattDialog(Rabatt rabatt)
        {
            return new EinkaufArtikelStaffelpreiseDialog(rabatt, AnzeigeFilter);
        }
	}
}
