/*
 * Holds a contact person's ID and loads the full Ansprechpartner only when it is first read,
 * caching its address and full name alongside. Changing the ID to a new value drops everything
 * cached. Reading Ansprechpartner with a nonzero ID and nothing cached builds the object for the
 * current user and assigns it through the setter. Assigning an object takes over its ID, address
 * and full name.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace GeschäftspartnerModul
{
    /// <summary>
    /// Container für einen Ansprechpartner
    /// so muss nicht das gesamte Objekt transferiert werden
    /// </summary>
    public class AnsprechpartnerContainer
    {
        #region private members

        /// <summary>
        /// Zero stands for no contact person; the Ansprechpartner getter then returns null.
        /// </summary>
        private int ansprechpartnerID;
        private Ansprechpartner ansprechpartner;
        private Anschrift anschrift;
        /// <summary>
        /// Starts as an empty string and is reset to "" rather than null whenever the contact is
        /// cleared.
        /// </summary>
        private string name="";

        #endregion private members

        #region public properties

    
        /// <summary>
        /// Gibt die Anschrift zurück
        /// </summary>
        public Anschrift Anschrift
        {
            get
            {                
                return anschrift;
            }
            set
            {
                anschrift = value;
            }
        }

        /// <summary>
        /// Gibt den Vollname zurück
        /// </summary>
        public string VollName
        {
            get
            {                
                return name;
            }
            set
            {
                name = value;
            }
        }


        /// <summary>
        /// Die ID des Ansprechpartners
        /// </summary>
        public int AnsprechpartnerID
        {
            get
            {
                return ansprechpartnerID;
            }
            set
            {
                // Only a different ID clears the cache: 5 to 5 keeps everything, 5 to 7 drops the
                // object, address and name.
                if (ansprechpartnerID != value)
                {
                    ansprechpartnerID = value;
                    ansprechpartner = null;
                    anschrift = null;
                    name = "";
                }
            }
        }

        /// <summary>
        /// Der eigentliche Ansprechpartner
        /// </summary>
        public Ansprechpartner Ansprechpartner
        {
            get
            {
                if (ansprechpartnerID == 0)
                {
                    return null;
                };
                if (ansprechpartner == null)
                {
                    // Going through the property setter rather than the field also fills the ID,
                    // address and full name from the loaded object.
                    this.Ansprechpartner = new Ansprechpartner(Benutzerverwaltung.User.Current, ansprechpartnerID);
                }
                return ansprechpartner;
            }
            set
            {
                ansprechpartner = value;
                // A null object maps to ID 0, which matches the getter's zero check.
                ansprechpartnerID = (value == null ? 0 : value.ID);
                if (value == null)
                {                    
                    anschrift = null;
                    name = "";
                }
                else
                {
                    // A cached address is kept when its ID matches the contact's AnschriftID, e.g.
                    // 12 and 12; otherwise the contact's own Anschrift replaces it.
                    if (anschrift == null || anschrift.ID != value.AnschriftID)
                    {
                        anschrift = value.Anschrift;
                        
                    }
                    name = value.VollName;
                    
                }
            }
        }
        #endregion public properties
    }
}
