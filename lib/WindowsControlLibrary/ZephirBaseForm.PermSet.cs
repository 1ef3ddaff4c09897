using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The rights of the mask's role (Rolle) for the records it shows: Read, Edit, New, Delete (none without the
	/// licence of the mask's LizenzTyp). A DatensatzPermSet made for the mask becomes its PermSet.
	/// </summary>
	public partial class ZephirBaseForm
	{
		internal DatensatzPermSet permSet;

		/// <summary>
		/// The user's rights at the mask's role (a mask without role grants every right).
		/// </summary>
		[Browsable(false)]
		public DatensatzPermSet PermSet
		{
			get
			{
				if (this.permSet == null)
					this.RollenRechteAnlegen();
				return this.permSet;
			}
		}

		partial void RollenRechteAnlegen()
		{
			if (this.permSet != null)
				return;
			CallaTia.LizenzTyp lizenz = this.lizenzTypen != null && this.lizenzTypen.Length > 0 ? this.lizenzTypen[0] : CallaTia.LizenzTyp.Init;
			this.permSet = new DatensatzPermSet(this.rolle ?? "", lizenz, false, this);
			this.Disposed += (s, e) =>
			{
				if (this.permSet != null)
				{
					this.permSet.Dispose();
					this.permSet = null;
				}
			};
		}
	}
}
