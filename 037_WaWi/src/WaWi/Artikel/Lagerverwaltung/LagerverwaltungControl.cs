using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WaWi;

namespace WaWi.Artikel.Lagerverwaltung
{
    /// <summary>
    /// Basis Klasse für steuerung von Lager Varianten
    /// </summary>
    public partial class LagerverwaltungControl : WindowsControlLibrary.Base.ZephirUserControl, WindowsControlLibrary.IProtectableControl
    {
        /// <summary>
        /// Variaben die zeigt ob das Control als Geschützt gilt
        /// </summary>
        private bool isProtected = false;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public LagerverwaltungControl()
        {
            InitializeComponent();
            // The lock is only set when a user is logged in, so it is skipped wherever
            // User.Current is null.
            if (User.Current != null)
                ucGebindeAnzeige.buGebindedefinitionen.ProtectedSperre = true;
        }

        /// <summary>
        /// Gibt an ob ein Control als Geschützt gilt
        /// </summary>
        /// <value>true wenn das control als geschützt gilt, false andernfalls</value>
        public bool Protected
        {
            get { return isProtected; }
            set
            {
                isProtected = value || ProtectedSperre;
                // Protecting switches every child control to read-only, and clearing it makes them
                // editable again (not while ProtectedSperre holds), so the flag and the controls always change together.
                ZephirDialogHelper.SetEditable(this, !isProtected);
            }
        }

        /// <summary>Holds the control read-only whatever Protected is set to (the tools' stock view).</summary>
        public bool ProtectedSperre { get; set; }

        /// <summary>
        /// Ändert ein Bezeichnungs Text in allen Spalten die mit %@ gefüllt sind.
        /// </summary>
        /// <param name="Einheit">Einheit in den der Preis angezeigt werden soll.</param>
        public void ChangeVKPEinheit(String Einheit)
        {
            ucLagerVarianten.VKPEinheit = Einheit;
        }

        /// <summary>
        /// Wird eine Gebindesperrung durchgeführt werden die Bearbeitungs funktione gesperrt
        /// </summary>
        /// <param name="Sperre"></param>
        public void GebindeSperre(bool Sperre)
        {
            // Sperre true disables the definitions button and protects the list, and false undoes
            // both, so the two settings never get out of step.
            ucGebindeAnzeige.buGebindedefinitionen.Enabled = !Sperre;
            ucGebindeAnzeige.lvGebinde.Protected = Sperre;
        }

        /// <summary>
        /// Initialisiert das Lagerverwaltungscontrol und lädt alles weitere in den LagerVariantenKomponenten
        /// </summary>
        public void Init()
        {
            InitGebinde();
        }

        /// <summary>
        /// Initialisiert die Gebindeverwaltung(ohne Production)
        /// </summary>
        public void InitGebinde()
        {
            ucGebindeAnzeige.Init();
        }

        /// <summary>
        /// Lädt die Objekte in die Variantenmasken
        /// </summary>
        /// <param name="Artikel">Artikelobjekt</param>
        public void MaskenLaden(Artikelstamm.Artikel Artikel)
        {
            // isLoaded is reset first so the variant control handles the article as a fresh load,
            // not as a leftover from the previous one.
            ucLagerVarianten.isLoaded = false;
            ucLagerVarianten.LagerVariantenLaden(Artikel);
            ucArtikelSeriennummern.ArtikelSeriennummernLaden(Artikel);
            ucLagerplanung.LagerplanungLaden(Artikel);
            ucGebindeAnzeige.Init(Artikel);
        }

        /// <summary>
        /// Entfernt den Gebindetab
        /// </summary>
        public void RemoveGebinde()
        {
            tcLagerZuordnung.TabPages.Remove(tabGebinde);
        }

        /// <summary>
        /// Wandelt die Produktionseinheit in Gebindeanzeige um
        /// </summary>
        /// <param name="Show"></param>
        public void ShowPdoduktionsInfo(bool Show)
        {
            ucLagerVarianten.ShowProduktionsInfo = Show;
        }

        /// <summary>
        /// Lädt den letzten Ausgewählten Tab in den Benutzereinstellungen
        /// </summary>
        public void TabIndexLaden()
        {
            // The saved index is clamped to 0..TabCount-1 because tabs can be removed after it was
            // stored, e.g. by RemoveGebinde. With three tabs left, a saved 3 becomes 2 and a
            // negative value becomes 0.
            tcLagerZuordnung.SelectedIndex = FMath.Clamp(User.Current.GetIntValue(this.GetType(), "TabLagerSelectedIndex", 0), 0, tcLagerZuordnung.TabCount - 1);
        }

        /// <summary>
        /// Setzt den Selektierten Tab in den Benutzereinstellungen
        /// </summary>
        public void TabIndexSpeichern()
        {
            // The value is stored per control type under one key, so every instance shares the
            // last selected tab.
            User.Current.SetIntValue(this.GetType(), "TabLagerSelectedIndex", tcLagerZuordnung.SelectedIndex);
        }
    }
}
