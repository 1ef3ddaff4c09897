using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The list of check boxes of the program's masks: while Protected a click does not change the checks.
	/// </summary>
	public class ZephirCheckedListBox : CheckedListBox, IProtectableControl
	{
		private bool isProtected = false;
		private bool setzeIntern = false;

		public ZephirCheckedListBox()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set { this.isProtected = value; }
		}

		/// <summary>
		/// Sets the check of an item by the program (also while protected).
		/// </summary>
		public new void SetItemChecked(int Index, bool Value)
		{
			this.setzeIntern = true;
			try { base.SetItemChecked(Index, Value); }
			finally { this.setzeIntern = false; }
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			if (this.isProtected && !this.setzeIntern)
				ice.NewValue = ice.CurrentValue;
			base.OnItemCheck(ice);
		}
	}
}
