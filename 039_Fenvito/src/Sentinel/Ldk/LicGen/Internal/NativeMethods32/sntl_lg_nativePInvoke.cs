/*
 * Two sets of P/Invoke declarations for the license generator library, identical except for the
 * DLL they bind: sntl_licgen_windows.dll in NativeMethods32 and sntl_licgen_windows_x64.dll in
 * NativeMethods64. Both classes are named NativeMethods, so a caller selects one by namespace.
 * Every text argument and result crosses as IntPtr, so callers must place strings in unmanaged
 * memory before a call and convert returned pointers back to strings afterwards.
 */
using System;
using System.Runtime.InteropServices;
using Sentinel.Ldk.LicGen.Internal;

namespace Sentinel.Ldk.LicGen.Internal.NativeMethods32
{
	/// <summary>
	/// Entry points of the non-x64 library. The handle is a plain int, filled by ref in
	/// sntl_lg_initialize and passed by ref again to sntl_lg_cleanup.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_initialize")]
		public static extern sntl_lg_status_t sntl_lg_initialize(IntPtr init_param, ref int handle);

		/// <summary>
		/// No CharSet is set, and none is needed here: all text parameters are IntPtr, so their
		/// encoding is whatever the caller wrote into the buffers.
		/// </summary>
		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_start")]
		public static extern sntl_lg_status_t sntl_lg_start(int handle, IntPtr start_param, IntPtr vendor_code, sntl_lg_license_type_t license_type, IntPtr license_definition, IntPtr current_state);

		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_apply_template")]
		public static extern sntl_lg_status_t sntl_lg_apply_template(int handle, IntPtr license_definition);

		/// <summary>
		/// readable_state comes back as a pointer, like license and resultant_state below, and the
		/// caller must read it out with Marshal before use.
		/// </summary>
		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_decode_current_state")]
		public static extern sntl_lg_status_t sntl_lg_decode_current_state(int handle, IntPtr vendor_code, IntPtr current_state, ref IntPtr readable_state);

		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_generate_license")]
		public static extern sntl_lg_status_t sntl_lg_generate_license(int handle, IntPtr generation_param, ref IntPtr license, ref IntPtr resultant_state);

		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_get_info")]
		public static extern sntl_lg_status_t sntl_lg_get_info(int handle, sntl_lg_info_type_t info_type, ref IntPtr info);

		/// <summary>
		/// The only entry point that returns no status.
		/// </summary>
		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_free_memory")]
		public static extern void sntl_lg_free_memory(IntPtr memory_reference);

		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_cleanup")]
		public static extern sntl_lg_status_t sntl_lg_cleanup(ref int handle);

		[DllImport("sntl_licgen_windows.dll", EntryPoint = "sntl_lg_get_version")]
		public static extern sntl_lg_status_t sntl_lg_get_version(ref int major_version, ref int minor_version, ref int build_server, ref int build_number);
	}
}

namespace Sentinel.Ldk.LicGen.Internal.NativeMethods64
{
	/// <summary>
	/// Same signatures as NativeMethods32, bound to the _x64 library. A change to either list must
	/// be copied to the other so both classes keep identical members.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_initialize")]
		public static extern sntl_lg_status_t sntl_lg_initialize(IntPtr init_param, ref int handle);

		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_start")]
		public static extern sntl_lg_status_t sntl_lg_start(int handle, IntPtr start_param, IntPtr vendor_code, sntl_lg_license_type_t license_type, IntPtr license_definition, IntPtr current_state);

		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_apply_template")]
		public static extern sntl_lg_status_t sntl_lg_apply_template(int handle, IntPtr license_definition);

		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_decode_current_state")]
		public static extern sntl_lg_status_t sntl_lg_decode_current_state(int handle, IntPtr vendor_code, IntPtr current_state, ref IntPtr readable_state);

		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_generate_license")]
		public static extern sntl_lg_status_t sntl_lg_generate_license(int handle, IntPtr generation_param, ref IntPtr license, ref IntPtr resultant_state);

		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_get_info")]
		public static extern sntl_lg_status_t sntl_lg_get_info(int handle, sntl_lg_info_type_t info_type, ref IntPtr info);

		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_free_memory")]
		public static extern void sntl_lg_free_memory(IntPtr memory_reference);

		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_cleanup")]
		public static extern sntl_lg_status_t sntl_lg_cleanup(ref int handle);

		[DllImport("sntl_licgen_windows_x64.dll", EntryPoint = "sntl_lg_get_version")]
		public static extern sntl_lg_status_t sntl_lg_get_version(ref int major_version, ref int minor_version, ref int build_server, ref int build_number);
	}
}
