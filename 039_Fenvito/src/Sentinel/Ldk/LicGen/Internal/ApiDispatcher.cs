/*
 * One interface over the license generator's native calls. Each method mirrors an sntl_lg entry
 * point but takes and returns managed strings, so implementations do the pointer marshalling.
 * Every call except free_memory reports an sntl_lg_status_t instead of throwing.
 */
using System;

namespace Sentinel.Ldk.LicGen.Internal
{
	internal interface ApiDispatcher
	{
		sntl_lg_status_t apidsp_sntl_lg_initialize(string init_param, ref int handle);

		sntl_lg_status_t apidsp_sntl_lg_start(int handle, string start_param, string vendor_code, sntl_lg_license_type_t license_type, string license_definition, string current_state);

		sntl_lg_status_t apidsp_sntl_lg_apply_template(int handle, string license_definition);

		sntl_lg_status_t apidsp_sntl_lg_generate_license(int handle, string generation_param, ref string license, ref string resultant_state);

		sntl_lg_status_t apidsp_sntl_lg_get_info(int handle, sntl_lg_info_type_t info_type, ref string info);

		/// <summary>
		/// The only member that deals in a raw pointer instead of a managed string.
		/// </summary>
		void apidsp_sntl_lg_free_memory(IntPtr memory_reference);

		sntl_lg_status_t apidsp_sntl_lg_cleanup(ref int handle);

		sntl_lg_status_t apidsp_sntl_lg_get_version(ref int major_version, ref int minor_version, ref int build_server, ref int build_number);

		sntl_lg_status_t apidsp_sntl_lg_decode_current_state(int handle, string vendor_code, string current_state, ref string readable_state);
	}
}
