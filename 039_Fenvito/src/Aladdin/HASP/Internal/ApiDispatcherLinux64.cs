/*
 * Implements the ApiDispatcher operations for 64-bit Linux. Nearly every method forwards to the
 * matching entry point in NativeMethodsLinux64.NativeMethods and returns that call's HaspStatus
 * unchanged; disp_set_lib_path is the exception and makes no native call. Where the native side
 * needs raw memory, managed strings and arrays are first copied into unmanaged blocks through
 * Marshal. For in-place operations the data is copied back into the caller's array only on
 * StatusOk, and each block is then freed. Native result strings are read as ANSI text into ref
 * string parameters. The class has no fields, so the only thing linking calls is the int handle
 * that disp_login writes and the other methods accept.
 */
namespace Aladdin.HASP.Internal
{
	using System;
	using System.Text;
	using System.Runtime.InteropServices;

	using Aladdin.HASP;
	using Marshal = System.Runtime.InteropServices.Marshal;
	using IntPtr = System.IntPtr;
	using NativeMethodsLinux64;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds no state, so one instance can serve any number of handles. Most methods allocate their
	/// unmanaged buffers on each call and free them before returning instead of keeping them
	/// between calls.
	/// </summary>
	internal class ApiDispatcherLinux64 : ApiDispatcher
	{
		/// <summary>
		/// Copies the vendor code into a null-terminated ANSI block and passes it with feature_id
		/// to hasp_login, which writes the session handle into handle. The block is freed whatever
		/// status comes back. A null vendor_code makes StringToHGlobalAnsi return IntPtr.Zero,
		/// which is passed through as is.
		/// </summary>
		public HaspStatus disp_login(int feature_id, string vendor_code, ref int handle)
		{
			IntPtr vendor_code_ptr = IntPtr.Zero;
			vendor_code_ptr = Marshal.StringToHGlobalAnsi(vendor_code);
			HaspStatus ret = NativeMethods.hasp_login(feature_id, vendor_code_ptr, ref handle);
			// The zero check skips the free only in the null vendor_code case, because nothing was
			// allocated then.
			if (vendor_code_ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_ptr);
			}
			return ret;

		} // end disp_login

		/// <summary>
		/// The bytes are first decoded with Encoding.ASCII, which turns any byte above 0x7F into
		/// '?'. The result is then copied as ANSI, so this overload sends the same buffer the
		/// string overload would send for that text. A null array makes GetString throw before
		/// anything is allocated.
		/// </summary>
		public HaspStatus disp_login(int feature_id, byte[] vendor_code, ref int handle)
		{
			IntPtr vendor_code_ptr = IntPtr.Zero;
			vendor_code_ptr = Marshal.StringToHGlobalAnsi(System.Text.Encoding.ASCII.GetString(vendor_code));
			HaspStatus ret = NativeMethods.hasp_login(feature_id, vendor_code_ptr, ref handle);
			if (vendor_code_ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_ptr);
			}
			return ret;

		} // end disp_login

		/// <summary>
		/// Works like disp_login but also marshals scope as a second ANSI block. Both blocks are
		/// freed after hasp_login_scope returns, and neither free depends on the other or on the
		/// status.
		/// </summary>
		public HaspStatus disp_login_scope(int feature_id, string scope, string vendor_code, ref int handle)
		{
			IntPtr vendor_code_ptr = IntPtr.Zero;
			IntPtr scope_ptr = IntPtr.Zero;
			vendor_code_ptr = Marshal.StringToHGlobalAnsi(vendor_code);
			scope_ptr = Marshal.StringToHGlobalAnsi(scope);
			HaspStatus ret = NativeMethods.hasp_login_scope(feature_id, scope_ptr, vendor_code_ptr, ref handle);
			if (vendor_code_ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_ptr);
			}
			if (scope_ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(scope_ptr);
			}
			return ret;

		} // end disp_login_scope

		/// <summary>
		/// Byte-array variant of disp_login_scope. The vendor code goes through the same ASCII
		/// decoding as the byte-array disp_login, so bytes above 0x7F reach the native call as '?'.
		/// </summary>
		public HaspStatus disp_login_scope(int feature_id, string scope, byte[] vendor_code, ref int handle)
		{
			IntPtr vendor_code_ptr = IntPtr.Zero;
			IntPtr scope_ptr = IntPtr.Zero;
			vendor_code_ptr = Marshal.StringToHGlobalAnsi(System.Text.Encoding.ASCII.GetString(vendor_code));
			scope_ptr = Marshal.StringToHGlobalAnsi(scope);
			HaspStatus ret = NativeMethods.hasp_login_scope(feature_id, scope_ptr, vendor_code_ptr, ref handle);
			if (vendor_code_ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_ptr);
			}
			if (scope_ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(scope_ptr);
			}
			return ret;

		} // end disp_login_scope

		/// <summary>
		/// No memory is marshaled here; the handle is passed through unchanged and the status is
		/// returned as is.
		/// </summary>
		public HaspStatus disp_logout(int handle)
		{
			HaspStatus ret = NativeMethods.hasp_logout(handle);
			return ret;

		} // end disp_logout

		/// <summary>
		/// In-place transform. The method copies data into a fresh unmanaged block of data.Length
		/// bytes and lets hasp_encrypt rewrite that block. It copies the block back over data only
		/// on StatusOk, so after any failure the caller's array still holds its input. For byte
		/// arrays the byte count and the element count are the same number.
		/// </summary>
		public HaspStatus disp_encrypt(int handle, byte[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length);
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			// The length argument is always a byte count. For byte[] it is data.Length, while the
			// other overloads multiply by the element size.
			HaspStatus ret = NativeMethods.hasp_encrypt(handle, data_to_pass, data.Length);
			// Copying back only on success keeps a half-processed block from overwriting the
			// caller's values.
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_encrypt

		/// <summary>
		/// Native code sees the doubles only as raw bytes. For 3 doubles the method allocates 3 * 8
		/// = 24 bytes and passes 24 as the length. Both Marshal.Copy calls take the element count
		/// 3, not 24.
		/// </summary>
		public HaspStatus disp_encrypt(int handle, double[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(double));
			if (data_to_pass != IntPtr.Zero)
			{
				// Marshal.Copy counts in elements of the array's type, so this copies data.Length
				// doubles, which fills the whole block.
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_encrypt(handle, data_to_pass, data.Length * sizeof(double));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_encrypt

		/// <summary>
		/// Same pattern for short. For 5 elements the block and the native length are 5 * 2 = 10
		/// bytes, and the round trip copies 5 shorts.
		/// </summary>
		public HaspStatus disp_encrypt(int handle, short[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(short));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_encrypt(handle, data_to_pass, data.Length * sizeof(short));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_encrypt

		/// <summary>
		/// Same pattern for int. For 4 elements the block is 4 * 4 = 16 bytes, and the values come
		/// back as whatever bit patterns the native call leaves.
		/// </summary>
		public HaspStatus disp_encrypt(int handle, int[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(int));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_encrypt(handle, data_to_pass, data.Length * sizeof(int));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_encrypt

		/// <summary>
		/// Same pattern for long. For 2 elements the block is 2 * 8 = 16 bytes, so an int[] of 4
		/// and a long[] of 2 hand the native side the same byte count.
		/// </summary>
		public HaspStatus disp_encrypt(int handle, long[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(long));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_encrypt(handle, data_to_pass, data.Length * sizeof(long));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_encrypt

		/// <summary>
		/// Same pattern for float. For 6 elements the block is 6 * 4 = 24 bytes, the same size as 3
		/// doubles.
		/// </summary>
		public HaspStatus disp_encrypt(int handle, float[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(float));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_encrypt(handle, data_to_pass, data.Length * sizeof(float));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_encrypt

		/// <summary>
		/// Mirror of the byte[] disp_encrypt that calls hasp_decrypt instead. It follows the same
		/// order: copy in, transform, copy back on StatusOk, then free. A failed decrypt leaves
		/// data exactly as it was passed in.
		/// </summary>
		public HaspStatus disp_decrypt(int handle, byte[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;

			data_to_pass = Marshal.AllocHGlobal(data.Length);
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_decrypt(handle, data_to_pass, data.Length);
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_decrypt

		/// <summary>
		/// Decrypt for double[]. Block size and native length are data.Length * 8 bytes, and the
		/// round trip copies data.Length elements.
		/// </summary>
		public HaspStatus disp_decrypt(int handle, double[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;

			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(double));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}

			HaspStatus ret = NativeMethods.hasp_decrypt(handle, data_to_pass, data.Length * sizeof(double));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_decrypt

		/// <summary>
		/// Decrypt for short[]. It uses two bytes per element, so 7 shorts give a 14-byte block.
		/// </summary>
		public HaspStatus disp_decrypt(int handle, short[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;

			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(short));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}

			HaspStatus ret = NativeMethods.hasp_decrypt(handle, data_to_pass, data.Length * sizeof(short));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_decrypt

		/// <summary>
		/// Decrypt for int[]. It uses four bytes per element, matching the int[] encrypt overload,
		/// so the two calls handle the same byte count.
		/// </summary>
		public HaspStatus disp_decrypt(int handle, int[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;

			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(int));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_decrypt(handle, data_to_pass, data.Length * sizeof(int));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_decrypt

		/// <summary>
		/// Decrypt for long[]. It uses eight bytes per element, and data is changed only on
		/// StatusOk.
		/// </summary>
		public HaspStatus disp_decrypt(int handle, long[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;

			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(long));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_decrypt(handle, data_to_pass, data.Length * sizeof(long));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_decrypt

		/// <summary>
		/// Decrypt for float[]. It uses four bytes per element, and the block is freed whatever
		/// status comes back.
		/// </summary>
		public HaspStatus disp_decrypt(int handle, float[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;

			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(float));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_decrypt(handle, data_to_pass, data.Length * sizeof(float));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_decrypt

		/// <summary>
		/// Reads length bytes of file fileid, starting at offset, into an unmanaged block sized by
		/// buffer.Length. On StatusOk it copies length bytes into the start of buffer. Nothing is
		/// copied into the block beforehand, and buffer must be at least length bytes long for the
		/// copy-back to succeed. Bytes of buffer past length are left untouched.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, int length, byte[] buffer)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(buffer.Length);
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, length, data_to_pass);
			if (ret == HaspStatus.StatusOk)
			{
				// The copy uses length, not buffer.Length. Asking for 4 bytes into a 16-byte
				// buffer fills indexes 0 to 3 only.
				Marshal.Copy(data_to_pass, buffer, 0, length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_read

		/// <summary>
		/// Scalar reads need no unmanaged block. The variable is passed by reference with a byte
		/// count equal to its size, so the native call writes straight into the caller's variable.
		/// Here the count is 1.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref bool buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, 1, ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// One byte is read straight into the caller's byte.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref byte buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, 1, ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// sizeof(char) is 2 in C#, so two bytes are read; the factor 1 does not change that.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref char buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, 1 * sizeof(char), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// Reads 8 bytes into the caller's double by reference.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref double buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, sizeof(double), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// Reads 2 bytes into the caller's short by reference.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref short buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, sizeof(short), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// Reads 4 bytes into the caller's int by reference.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref int buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, sizeof(int), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// Reads 8 bytes into the caller's long by reference.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref long buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, sizeof(long), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// Reads 2 bytes; the count is the same as for short, but the value is seen as unsigned.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref ushort buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, sizeof(ushort), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// Reads 4 bytes into the caller's uint by reference.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref uint buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, sizeof(uint), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// Reads 8 bytes into the caller's ulong by reference.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref ulong buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, sizeof(ulong), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// Reads 4 bytes into the caller's float by reference.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref float buffer)
		{
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, sizeof(float), ref buffer);
			return ret;
		} // end disp_read

		/// <summary>
		/// The native call gets the address of the pointer variable data_to_pass and a count of 1.
		/// On StatusOk, the pointer left there is read as a string up to its terminator with
		/// PtrToStringAuto. On any other status, buffer keeps its previous value.
		/// </summary>
		public HaspStatus disp_read(int handle, int fileid, int offset, ref string buffer)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			HaspStatus ret = NativeMethods.hasp_read(handle, fileid, offset, 1, ref data_to_pass);
			if (ret == HaspStatus.StatusOk)
			{
				buffer = Marshal.PtrToStringAuto(data_to_pass);
			}
			// The free runs only when the native call left a non-zero pointer in data_to_pass.
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_read

		/// <summary>
		/// Copies the whole buffer into an unmanaged block and writes buffer.Length bytes at offset
		/// of file fileid. Unlike disp_read, the count comes from the array and not from a separate
		/// parameter. The block is not copied back because writing leaves the caller's data
		/// unchanged.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, byte[] buffer)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(buffer.Length);
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(buffer, 0, data_to_pass, buffer.Length);
			}
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, buffer.Length, data_to_pass);
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_write

		/// <summary>
		/// Scalar writes pass their value parameter by reference with its byte size. The parameter
		/// is a by-value copy, so ref only gives the native call an address to read from and cannot
		/// change the caller's variable.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, bool buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, 1, ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes one byte taken straight from the parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, byte buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, 1, ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Two bytes are written, because sizeof(char) is 2.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, char buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, 1 * sizeof(char), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes the 8 bytes of the double parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, double buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, sizeof(double), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes the 2 bytes of the short parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, short buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, sizeof(short), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes the 4 bytes of the int parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, int buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, sizeof(int), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes the 8 bytes of the long parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, long buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, sizeof(long), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes the 2 bytes of the ushort parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, ushort buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, sizeof(ushort), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes the 4 bytes of the uint parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, uint buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, sizeof(uint), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes the 8 bytes of the ulong parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, ulong buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, sizeof(ulong), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// Writes the 4 bytes of the float parameter.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, float buffer)
		{
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, sizeof(float), ref buffer);
			return ret;
		} // end disp_write

		/// <summary>
		/// The string is marshaled with StringToCoTaskMemAuto. The address of that pointer variable
		/// goes to hasp_write with a count of 1, and a non-zero pointer is released before
		/// returning.
		/// </summary>
		public HaspStatus disp_write(int handle, int fileid, int offset, string buffer)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.StringToCoTaskMemAuto(buffer);
			HaspStatus ret = NativeMethods.hasp_write(handle, fileid, offset, 1, ref data_to_pass);
			if (ret == HaspStatus.StatusOk)
			{
				buffer = Marshal.PtrToStringAnsi(data_to_pass);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_write

		/// <summary>
		/// Direct forward with no marshaling; the size of file fileid arrives through the ref
		/// parameter.
		/// </summary>
		public HaspStatus disp_get_size(int handle, int fileid, ref int size)
		{
			HaspStatus ret = NativeMethods.hasp_get_size(handle, fileid, ref size);
			return ret;
		} // end disp_get_size

		/// <summary>
		/// Direct forward; the 64-bit clock value arrives through time, and the caller should check
		/// the status before using it.
		/// </summary>
		public HaspStatus disp_get_rtc(int handle, ref long time)
		{
			HaspStatus ret = NativeMethods.hasp_get_rtc(handle, ref time);
			return ret;
		} // end disp_get_rtc

		/// <summary>
		/// Same copy in, transform, copy back on StatusOk, then free sequence as disp_encrypt, but
		/// routed to hasp_legacy_encrypt. For byte[] the byte count equals data.Length.
		/// </summary>
		public HaspStatus disp_legacy_encrypt(int handle, byte[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length);
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_encrypt(handle, data_to_pass, data.Length);
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_encrypt

		/// <summary>
		/// Legacy encrypt for double[]. The byte count is data.Length * 8, so 3 elements become 24
		/// bytes.
		/// </summary>
		public HaspStatus disp_legacy_encrypt(int handle, double[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(double));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_encrypt(handle, data_to_pass, data.Length * sizeof(double));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_encrypt

		/// <summary>
		/// Legacy encrypt for short[]. The byte count is data.Length * 2.
		/// </summary>
		public HaspStatus disp_legacy_encrypt(int handle, short[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(short));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_encrypt(handle, data_to_pass, data.Length * sizeof(short));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_encrypt

		/// <summary>
		/// Legacy encrypt for int[]. The byte count is data.Length * 4.
		/// </summary>
		public HaspStatus disp_legacy_encrypt(int handle, int[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(int));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_encrypt(handle, data_to_pass, data.Length * sizeof(int));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_encrypt

		/// <summary>
		/// Legacy encrypt for long[]. The byte count is data.Length * 8.
		/// </summary>
		public HaspStatus disp_legacy_encrypt(int handle, long[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(long));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_encrypt(handle, data_to_pass, data.Length * sizeof(long));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_encrypt

		/// <summary>
		/// Legacy encrypt for float[]. The byte count is data.Length * 4, and data changes only on
		/// StatusOk.
		/// </summary>
		public HaspStatus disp_legacy_encrypt(int handle, float[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(float));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_encrypt(handle, data_to_pass, data.Length * sizeof(float));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;
		} // end disp_legacy_encrypt

		/// <summary>
		/// Counterpart of the byte[] disp_legacy_encrypt that calls hasp_legacy_decrypt, with the
		/// same rule of leaving data untouched on failure.
		/// </summary>
		public HaspStatus disp_legacy_decrypt(int handle, byte[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length);
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_decrypt(handle, data_to_pass, data.Length);
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_decrypt

		/// <summary>
		/// Legacy decrypt for double[]. It uses eight bytes per element.
		/// </summary>
		public HaspStatus disp_legacy_decrypt(int handle, double[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(double));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_decrypt(handle, data_to_pass, data.Length * sizeof(double));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_decrypt

		/// <summary>
		/// Legacy decrypt for short[]. It uses two bytes per element.
		/// </summary>
		public HaspStatus disp_legacy_decrypt(int handle, short[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(short));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_decrypt(handle, data_to_pass, data.Length * sizeof(short));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_decrypt

		/// <summary>
		/// Legacy decrypt for int[]. It uses four bytes per element.
		/// </summary>
		public HaspStatus disp_legacy_decrypt(int handle, int[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(int));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_decrypt(handle, data_to_pass, data.Length * sizeof(int));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_decrypt

		/// <summary>
		/// Legacy decrypt for long[]. It uses eight bytes per element.
		/// </summary>
		public HaspStatus disp_legacy_decrypt(int handle, long[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(long));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_decrypt(handle, data_to_pass, data.Length * sizeof(long));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;

		} // end disp_legacy_decrypt

		/// <summary>
		/// Legacy decrypt for float[]. It uses four bytes per element.
		/// </summary>
		public HaspStatus disp_legacy_decrypt(int handle, float[] data)
		{
			IntPtr data_to_pass = IntPtr.Zero;
			data_to_pass = Marshal.AllocHGlobal(data.Length * sizeof(float));
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.Copy(data, 0, data_to_pass, data.Length);
			}
			HaspStatus ret = NativeMethods.hasp_legacy_decrypt(handle, data_to_pass, data.Length * sizeof(float));
			if (ret == HaspStatus.StatusOk)
			{
				Marshal.Copy(data_to_pass, data, 0, data.Length);
			}
			if (data_to_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(data_to_pass);
			}
			return ret;
		} // end disp_legacy_decrypt

		/// <summary>
		/// Passes new_time to the native call unchanged. No range check is done here, so which
		/// values are allowed is decided natively.
		/// </summary>
		public HaspStatus disp_legacy_set_rtc(int handle, long new_time)
		{
			HaspStatus ret = NativeMethods.hasp_legacy_set_rtc(handle, new_time);
			return ret;
		} // end disp_legacy_set_rtc

		/// <summary>
		/// idle_time is a short and is passed unchanged. Any limit on its value comes from the
		/// native side, since this method checks none.
		/// </summary>
		public HaspStatus disp_legacy_set_idletime(int handle, short idle_time)
		{
			HaspStatus ret = NativeMethods.hasp_legacy_set_idletime(handle, idle_time);
			return ret;
		} // end disp_legacy_set_idletime

		/// <summary>
		/// Marshals scope, format and vendor code as ANSI blocks and lets hasp_get_info set
		/// info_pass to a result string. That string is converted into info only on StatusOk, so
		/// info keeps its previous value on failure. All four pointers are then released, each only
		/// if non-zero.
		/// </summary>
		public HaspStatus disp_get_info(string scope, string format, string vendor_code, ref string info)
		{
			IntPtr scope_pass = IntPtr.Zero;
			IntPtr format_pass = IntPtr.Zero;
			IntPtr vendor_code_pass = IntPtr.Zero;
			IntPtr info_pass = IntPtr.Zero;

			scope_pass = Marshal.StringToHGlobalAnsi(scope);
			format_pass = Marshal.StringToHGlobalAnsi(format);
			vendor_code_pass = Marshal.StringToHGlobalAnsi(vendor_code);

			// info_pass starts as IntPtr.Zero and is passed by reference, so if the native call
			// writes nothing, the zero check below skips its release.
			HaspStatus ret = NativeMethods.hasp_get_info(scope_pass, format_pass, vendor_code_pass, ref info_pass);
			if (ret == HaspStatus.StatusOk)
			{
				info = Marshal.PtrToStringAnsi(info_pass);
			}

			if (scope_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(scope_pass);
			}
			if (format_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(format_pass);
			}
			if (vendor_code_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_pass);
			}
			if (info_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(info_pass);
			}
			return ret;

		} // end disp_get_info

		/// <summary>
		/// Byte-array variant of disp_get_info. The vendor code is ASCII-decoded to a string before
		/// the ANSI copy, and the rest of the flow is the same.
		/// </summary>
		public HaspStatus disp_get_info(string scope, string format, byte[] vendor_code, ref string info)
		{
			IntPtr scope_pass = IntPtr.Zero;
			IntPtr format_pass = IntPtr.Zero;
			IntPtr vendor_code_pass = IntPtr.Zero;
			IntPtr info_pass = IntPtr.Zero;

			scope_pass = Marshal.StringToHGlobalAnsi(scope);
			format_pass = Marshal.StringToHGlobalAnsi(format);
			vendor_code_pass = Marshal.StringToHGlobalAnsi(System.Text.Encoding.ASCII.GetString(vendor_code));

			HaspStatus ret = NativeMethods.hasp_get_info(scope_pass, format_pass, vendor_code_pass, ref info_pass);
			if (ret == HaspStatus.StatusOk)
			{
				info = Marshal.PtrToStringAnsi(info_pass);
			}

			if (scope_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(scope_pass);
			}
			if (format_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(format_pass);
			}
			if (vendor_code_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_pass);
			}
			if (info_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(info_pass);
			}
			return ret;

		} // end disp_get_info

		/// <summary>
		/// Like disp_get_info but scoped to an open login handle instead of a scope and vendor
		/// code, so only format is marshaled in. The result text reaches info only on StatusOk.
		/// </summary>
		public HaspStatus disp_get_sessioninfo(int handle, string format, ref string info)
		{
			IntPtr format_pass = IntPtr.Zero;
			IntPtr info_ptr = IntPtr.Zero;

			format_pass = Marshal.StringToHGlobalAnsi(format);

			HaspStatus ret = NativeMethods.hasp_get_sessioninfo(handle, format_pass, ref info_ptr);
			if (ret == HaspStatus.StatusOk)
			{
				info = Marshal.PtrToStringAnsi(info_ptr);
			}

			if (format_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(format_pass);
			}
			if (info_ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(info_ptr);
			}
			return ret;

		} // end disp_get_sessioninfo

		/// <summary>
		/// Forwards the pointer unchanged to hasp_free. It returns no status, so the caller cannot
		/// learn from this method whether the release worked.
		/// </summary>
		public void disp_free(IntPtr info)
		{
			NativeMethods.hasp_free(info);
		} // end disp_free

		/// <summary>
		/// Sends update_data as ANSI text and, on StatusOk, places the native acknowledgement text
		/// in ack_data. On any other status ack_data is left as passed in. Both pointers are
		/// released afterwards if non-zero.
		/// </summary>
		public HaspStatus disp_update(string update_data, ref string ack_data)
		{
			IntPtr update_data_pass = IntPtr.Zero;
			IntPtr ack_data_pass = IntPtr.Zero;

			update_data_pass = Marshal.StringToHGlobalAnsi(update_data);

			HaspStatus ret = NativeMethods.hasp_update(update_data_pass, ref ack_data_pass);
			if (ret == HaspStatus.StatusOk)
			{
				ack_data = Marshal.PtrToStringAnsi(ack_data_pass);
			}

			if (update_data_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(update_data_pass);
			}
			if (ack_data_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(ack_data_pass);
			}
			return ret;

		} // end disp_update

		/// <summary>
		/// Marshals four input strings as ANSI. The locals are allocated scope first, but the
		/// native argument order is detach_action, scope, vendor code, recipient. On StatusOk the
		/// result pointer is read into info. Null inputs become IntPtr.Zero and are passed through
		/// as is.
		/// </summary>
		public HaspStatus disp_detach(string detach_action,
									  string scope,
									  string vendor_code,
									  string recipient,
									  ref string info)
		{
			IntPtr scope_pass = IntPtr.Zero;
			IntPtr detach_action_pass = IntPtr.Zero;
			IntPtr vendor_code_pass = IntPtr.Zero;
			IntPtr info_pass = IntPtr.Zero;
			IntPtr recipient_pass = IntPtr.Zero;

			scope_pass = Marshal.StringToHGlobalAnsi(scope);
			detach_action_pass = Marshal.StringToHGlobalAnsi(detach_action);
			vendor_code_pass = Marshal.StringToHGlobalAnsi(vendor_code);
			recipient_pass = Marshal.StringToHGlobalAnsi(recipient);

			// The argument order must match the native declaration; swapping scope_pass and
			// detach_action_pass would compile but send each value in the other's position.
			HaspStatus ret = NativeMethods.hasp_detach(detach_action_pass,
													 scope_pass,
													 vendor_code_pass,
													 recipient_pass,
													 ref info_pass);
			if (ret == HaspStatus.StatusOk)
			{
				info = Marshal.PtrToStringAnsi(info_pass);
			}

			if (scope_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(scope_pass);
			}
			if (detach_action_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(detach_action_pass);
			}
			if (vendor_code_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_pass);
			}
			if (info_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(info_pass);
			}
			if (recipient_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(recipient_pass);
			}
			return ret;

		} // end disp_detach

		/// <summary>
		/// Unlike the string overload, the native call here is the hasp_detach overload that takes
		/// managed arguments: the strings, the vendor_code array itself and result by reference.
		/// info is set from result only on StatusOk.
		/// </summary>
		public HaspStatus disp_detach(string detach_action,
									  string scope,
									  byte[] vendor_code,
									  string recipient,
									  ref string info)
		{
			string result = "";
			IntPtr scope_pass = IntPtr.Zero;
			IntPtr detach_action_pass = IntPtr.Zero;
			IntPtr vendor_code_pass = IntPtr.Zero;
			IntPtr recipient_pass = IntPtr.Zero;

			scope_pass = Marshal.StringToHGlobalAnsi(scope);
			detach_action_pass = Marshal.StringToHGlobalAnsi(detach_action);
			vendor_code_pass = Marshal.StringToHGlobalAnsi(System.Text.Encoding.ASCII.GetString(vendor_code));
			recipient_pass = Marshal.StringToHGlobalAnsi(recipient);

			// Because result starts as an empty string, info stays at its prior value unless the
			// call reports StatusOk.
			HaspStatus ret = NativeMethods.hasp_detach(detach_action,
													 scope,
													 vendor_code,
													 recipient,
													 ref result);
			if (ret == HaspStatus.StatusOk)
			{
				info = result;
			}

			if (!string.IsNullOrEmpty(result))
			{
				result = "";
			}

			if (scope_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(scope_pass);
			}
			if (detach_action_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(detach_action_pass);
			}
			if (vendor_code_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_pass);
			}
			if (recipient_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(recipient_pass);
			}
			return ret;

		} // end disp_detach

		/// <summary>
		/// Same flow as the string disp_detach but through hasp_transfer. The four inputs are ANSI
		/// blocks sent in the order action, scope, vendor code, recipient, and the result text
		/// reaches info only on StatusOk.
		/// </summary>
		public HaspStatus disp_transfer(string action,
										string scope,
										string vendor_code,
										string recipient,
										ref string info)
		{
			IntPtr scope_pass = IntPtr.Zero;
			IntPtr action_pass = IntPtr.Zero;
			IntPtr vendor_code_pass = IntPtr.Zero;
			IntPtr info_pass = IntPtr.Zero;
			IntPtr recipient_pass = IntPtr.Zero;

			scope_pass = Marshal.StringToHGlobalAnsi(scope);
			action_pass = Marshal.StringToHGlobalAnsi(action);
			vendor_code_pass = Marshal.StringToHGlobalAnsi(vendor_code);
			recipient_pass = Marshal.StringToHGlobalAnsi(recipient);

			HaspStatus ret = NativeMethods.hasp_transfer(action_pass,
													   scope_pass,
													   vendor_code_pass,
													   recipient_pass,
													   ref info_pass);
			if (ret == HaspStatus.StatusOk)
			{
				info = Marshal.PtrToStringAnsi(info_pass);
			}

			if (scope_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(scope_pass);
			}
			if (action_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(action_pass);
			}
			if (vendor_code_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_pass);
			}
			if (info_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(info_pass);
			}
			if (recipient_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(recipient_pass);
			}
			return ret;

		} // end disp_transfer

		/// <summary>
		/// Passes the managed arguments, including the raw vendor_code array, straight to a
		/// hasp_transfer overload with info by reference. There is no StatusOk check here, so info
		/// holds whatever that call leaves in it.
		/// </summary>
		public HaspStatus disp_transfer(string action,
										string scope,
										byte[] vendor_code,
										string recipient,
										ref string info)
		{
			IntPtr scope_pass = IntPtr.Zero;
			IntPtr action_pass = IntPtr.Zero;
			IntPtr vendor_code_pass = IntPtr.Zero;
			IntPtr info_pass = IntPtr.Zero;
			IntPtr recipient_pass = IntPtr.Zero;

			scope_pass = Marshal.StringToHGlobalAnsi(scope);
			action_pass = Marshal.StringToHGlobalAnsi(action);
			vendor_code_pass = Marshal.StringToHGlobalAnsi(System.Text.Encoding.ASCII.GetString(vendor_code));
			recipient_pass = Marshal.StringToHGlobalAnsi(recipient);

			HaspStatus ret = NativeMethods.hasp_transfer(action,
													   scope,
													   vendor_code,
													   recipient,
													   ref info);

			if (scope_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(scope_pass);
			}
			if (action_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(action_pass);
			}
			if (vendor_code_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_pass);
			}
			if (info_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(info_pass);
			}
			if (recipient_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(recipient_pass);
			}
			return ret;

		} // end disp_transfer

		/// <summary>
		/// The four version numbers are filled through their ref parameters. The vendor code is
		/// marshaled as ANSI and freed after the call, and a null vendor code reaches the native
		/// side as IntPtr.Zero.
		/// </summary>
		public HaspStatus disp_get_version(ref int major_version,
										   ref int minor_version,
										   ref int build_server,
										   ref int build_number,
										   String vendor_code)
		{
			IntPtr vendor_code_pass;
			vendor_code_pass = Marshal.StringToHGlobalAnsi(vendor_code);

			HaspStatus ret = NativeMethods.hasp_get_version(ref major_version,
																	ref minor_version,
																	ref build_server,
																	ref build_number,
																	vendor_code_pass);

			if (vendor_code_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_pass);
			}

			return ret;
		} // end disp_get_version

		/// <summary>
		/// ASCII-decodes the vendor code before the ANSI copy, and the rest matches the string
		/// overload.
		/// </summary>
		public HaspStatus disp_get_version(ref int major_version,
										   ref int minor_version,
										   ref int build_server,
										   ref int build_number,
										   byte[] vendor_code)
		{
			IntPtr vendor_code_pass;
			vendor_code_pass = Marshal.StringToHGlobalAnsi(System.Text.Encoding.ASCII.GetString(vendor_code));

			HaspStatus ret = NativeMethods.hasp_get_version(ref major_version,
																	ref minor_version,
																	ref build_server,
																	ref build_number,
																	vendor_code_pass);

			if (vendor_code_pass != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(vendor_code_pass);
			}

			return ret;
		} // end disp_get_version

		/// <summary>
		/// A pure conversion forwarded with no marshaling. The six calendar fields go in as day,
		/// month, year, hour, minute and second, and the combined value comes out through time.
		/// </summary>
		public HaspStatus disp_datetime_to_hasptime(int day,
													int month,
													int year,
													int hour,
													int minute,
													int second,
													ref long time)
		{
			return NativeMethods.hasp_datetime_to_hasptime(day, month, year, hour, minute, second, ref time);
		} // end disp_datetime_to_hasptime

		/// <summary>
		/// The inverse of disp_datetime_to_hasptime: time goes in and the six fields come back
		/// through their ref parameters in the same order.
		/// </summary>
		public HaspStatus disp_hasptime_to_datetime(long time,
													ref int day,
													ref int month,
													ref int year,
													ref int hour,
													ref int minute,
													ref int second)
		{
			return NativeMethods.hasp_hasptime_to_datetime(time, ref day, ref month, ref year, ref hour, ref minute, ref second);
		} // end disp_hasptime_to_datetime

		/// <summary>
		/// Always returns HaspStatus.NotImplemented without reading path or calling any native
		/// method.
		/// </summary>
		public HaspStatus disp_set_lib_path(string path)
		{
			HaspStatus status = HaspStatus.NotImplemented;
			return status;
		}

	} // end class ApiDispatcherLinux64
}
