namespace WindowsControlLibrary.Interop
{
	/// <summary>Konstanten der Windows-API für Listenansichten (ListView) und Benachrichtigungen.</summary>
	public static class Environment
	{
		public const int LVM_FIRST = 0x1000;
		public const int LVM_SETITEMSTATE = LVM_FIRST + 43;
		public const int LVM_ENSUREVISIBLE = LVM_FIRST + 19;
		public const int LVM_SETITEMCOUNT = LVM_FIRST + 47;

		public const int LVN_FIRST = -100;
		public const int LVN_BEGINDRAG = LVN_FIRST - 9;
		public const int LVN_BEGINRDRAG = LVN_FIRST - 11;
		public const int LVN_ODCACHEHINT = LVN_FIRST - 13;
		public const int LVN_GETDISPINFOA = LVN_FIRST - 50;
		public const int LVN_GETDISPINFOW = LVN_FIRST - 77;

		public const int LVIF_TEXT = 0x0001;
		public const int LVIF_IMAGE = 0x0002;
		public const int LVIF_STATE = 0x0008;

		public const int LVIS_FOCUSED = 0x0001;
		public const int LVIS_SELECTED = 0x0002;

		public const int LVS_OWNERDATA = 0x1000;

		public const int WM_NOTIFY = 0x004E;
		public const int WM_REFLECT = 0x2000;
		public const int OCM_NOTIFY = WM_REFLECT + WM_NOTIFY;

		public const int NM_CLICK = -2;
		public const int NM_DBLCLK = -3;
	}
}
