/*
 * Editable list view that adds no columns or behaviour of its own. It only owns a component
 * container that it releases on disposal, and its public parameterless constructor just calls the
 * base constructor.
 */
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Artikel.Gebindeverwaltung
{
    public class GebindeManagementListView : EditableListView
    {
        private System.ComponentModel.IContainer components;

        #region Dispose ********************************************************
        /// <summary> 
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            // Only disposes the container when it was created, because the constructor shown never
            // calls InitializeComponent.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Vom Komponenten-Designer generierter Code ***********************
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
        
        #region KONSTRUKTOREN ***************************************************
        public GebindeManagementListView()
            : base()
        {
        }
        #endregion

    }
}
