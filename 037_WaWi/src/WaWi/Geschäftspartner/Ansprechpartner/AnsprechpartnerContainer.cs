/*
 * Holds a reference to a contact person by ID and builds the full object on first read, using the
 * current user. Setting the object keeps the ID, address and display name in step with it, and
 * null clears all of them. Setting a different ID drops the cached object, address and name, so
 * the next read reloads them.
 */
namespace WaWi.Geschäftspartner.Ansprechpartner
{
   public class AnsprechpartnerContainer
   {
      private Ansprechpartner ansprechpartner;
      private WindowsControlLibrary.AnschriftControls.Anschrift anschrift;
      private int ansprechpartnerID;

      private string name="";

      public WindowsControlLibrary.AnschriftControls.Anschrift Anschrift { get { return anschrift; } set { anschrift = value; } } 
      public Ansprechpartner Ansprechpartner 
      { 
         get 
         {
            if (ansprechpartnerID == 0)
               return null;

            if (ansprechpartner == null)
               this.Ansprechpartner = new Ansprechpartner(WindowsControlLibrary.Benutzerverwaltung.User.Current, ansprechpartnerID);
            
            return ansprechpartner;
         } 
         set 
         {
            ansprechpartner = value;
            ansprechpartnerID = value == null ? 0 : value.ID;
            if (value == null)
            {
               this.Anschrift = null;
               name = "";
            }
            else
            {
               // An address that already matches the contact's AnschriftID is kept rather than
               // replaced.
               if (this.Anschrift == null || Anschrift.ID != value.AnschriftID)
                  this.Anschrift = value.Anschrift;
               name = value.VollName;
            }
         } 
      }
      /// <summary>
      /// Assigning the same ID does nothing, so the cached object, address and name stay valid.
      /// </summary>
      public int AnsprechpartnerID { get { return ansprechpartnerID; } set { if (ansprechpartnerID != value) { ansprechpartnerID = value; ansprechpartner = null; anschrift = null; name = ""; } } }
      public string VollName { get { return name; } set { name = value; } }
   }
}
