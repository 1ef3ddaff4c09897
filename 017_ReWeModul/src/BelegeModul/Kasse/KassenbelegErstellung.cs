/*
 * Creates cash receipts for a Kassenblatt session. Each new receipt is filled from the cash book's
 * template receipt, marked as a cash payment and opened in an MDI edit form. When that form
 * closes, either the next receipt is started or the closed form's receipt is deleted if it is not
 * already deleted.
 */
using WindowsControlLibrary.Base;
using System;
using BuchungModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using System.Windows.Forms;

namespace BelegeModul.Kasse
{
	/// <summary>
	/// Speziell für Kassenbelege etwas angepasst.
	/// </summary>
	public class KassenbelegErstellung
	{
		private Kassenblatt		sitzung;
		
		public KassenbelegErstellung(Kassenblatt sitzung)
		{
			this.sitzung			= sitzung;
		}

		public void Start()
		{
			NeuenBelegBearbeiten();
		}
		
		/// <summary>
		/// Erzeugt einen Beleg ohne ihn anzeigen.
		/// </summary>
		/// <returns>Der neue Beleg.</returns>
		public IBeleg BelegErzeugen()
		{
			var UF = new Belegüberführung();
			
			var newBeleg = Belege.BelegErzeugen(BelegTyp.Kassenbeleg);
			
			UF.ÜberführungStarten(null, sitzung.Kassenbuch.VorlageBeleg, ÜberführungsTyp.ÖH, newBeleg, false, true);
			newBeleg.Barzahlung = true;
			
			return newBeleg;
		}

		public void NeuenBelegBearbeiten()
		{
			var newBeleg = BelegErzeugen();
			
			var form = new KassenBelegEditFormular(newBeleg, sitzung);
			MdiHelper.AddChild(form);
			// The handler is attached to every new form, so each form chains the next one, and the
			// loop runs for as long as the user asks for new receipts.
			form.Closed += f_Closed;
		}
		
		void f_Closed(object sender, EventArgs e)
		{
			var f = (KassenBelegEditFormular)sender;
			
			if(f.NeuenBonErstellen)
			{
				NeuenBelegBearbeiten();
				return;
			}
			
			if (! f.Beleg.IsDeleted)
				f.Beleg.Delete();
		}
	}
}
