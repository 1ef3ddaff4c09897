/*
 * Prints a shipment label. It passes the shipment's ID and the current user's full name as named
 * form parameters to a preview form, which loads the logistics module's label-printer mask and
 * then opens as an MDI child window.
 */
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;

namespace WaWi.Pakete
{
	internal class VersandDruck
	{
		public static void Drucken(Sendung sendung)
		{
			ArrayList formparams = new ArrayList();

			FormularModul.FormParam fparam_ID = new FormularModul.FormParam("ID", sendung.ID);
			FormularModul.FormParam fparam_Benutzer = new FormularModul.FormParam("Benutzer", WindowsControlLibrary.Benutzerverwaltung.User.Current.VollName);

			formparams.Add(fparam_ID);
			formparams.Add(fparam_Benutzer);

			FormularModul.PreviewForm pref = new PreviewForm();
			pref.DatenbankAnmeldung = true;
			// Laden receives the two parameters built above.
			pref.Laden(FormularModul.ModulNummer.LogistikModul, FormularModul.Formular.Maske.Etikettendrucker, FormularModul.Formular.SubMaske.IconPanel1, 2, null, -1, formparams);
			MdiHelper.AddChild(pref);
		}
	}
}
