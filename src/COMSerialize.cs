using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using MELLENIAGlobals;

namespace MELLENIASerialize
{
	/// <summary>
	/// Base class of objects that save themselves into an unmanaged buffer and load back from it.
	/// Each value is written or read at pos, which then advances by its width: Int16 2 bytes, Int32 4,
	/// Boolean 1, String an Int32 byte count followed by its UTF-16 bytes. With calcSizeOnly set a save
	/// touches no memory and only advances pos, so a caller can measure before it allocates. A value
	/// that would not fit within size is neither written nor read, pos stays, and
	/// MELLENIA_BUFFER_TOO_SMALL is returned.
	/// </summary>
	public class COMSerialize
	{
		public virtual Int16 AppendBlobFromObject(ref IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
		{
			return Consts.MELLENIA_OK;
		}

		public virtual Int16 InitializeObjectFromBlob(IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
		{
			return Consts.MELLENIA_OK;
		}

		public Int16 MELLENIASerialSave(Int16 value, ref IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
		{
			return SaveBytes(BitConverter.GetBytes(value), unmanagedBuffer, size, ref pos, calcSizeOnly);
		}
		public Int16 MELLENIASerialSave(Int32 value, ref IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
		{
			return SaveBytes(BitConverter.GetBytes(value), unmanagedBuffer, size, ref pos, calcSizeOnly);
		}
		public Int16 MELLENIASerialSave(Boolean value, ref IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
		{
			return SaveBytes(BitConverter.GetBytes(value), unmanagedBuffer, size, ref pos, calcSizeOnly);
		}
		public Int16 MELLENIASerialSave(String value, ref IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
		{
			Byte[] text = Encoding.Unicode.GetBytes(value);
			return SaveBytes(BitConverter.GetBytes(text.Length).Concat(text).ToArray(), unmanagedBuffer, size, ref pos, calcSizeOnly);
		}

		public Int16 MELLENIASerialLoad(ref Int16 value, IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
		{
			return LoadValue(ref value, sizeof(Int16), BitConverter.ToInt16, unmanagedBuffer, size, ref pos);
		}
		public Int16 MELLENIASerialLoad(ref Int32 value, IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
		{
			return LoadValue(ref value, sizeof(Int32), BitConverter.ToInt32, unmanagedBuffer, size, ref pos);
		}
		public Int16 MELLENIASerialLoad(ref Boolean value, IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
		{
			return LoadValue(ref value, sizeof(Boolean), BitConverter.ToBoolean, unmanagedBuffer, size, ref pos);
		}
		public Int16 MELLENIASerialLoad(ref String value, IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
		{
			Int32 start = pos;
			Int32 length = 0;
			if (MELLENIASerialLoad(ref length, unmanagedBuffer, size, ref pos) != Consts.MELLENIA_OK)
				return Consts.MELLENIA_BUFFER_TOO_SMALL;
			Int16 result = LoadValue(ref value, length, (bytes, index) => Encoding.Unicode.GetString(bytes), unmanagedBuffer, size, ref pos);
			if (result != Consts.MELLENIA_OK)
				pos = start;
			return result;
		}

		static Int16 SaveBytes(Byte[] bytes, IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
		{
			if (!calcSizeOnly)
			{
				if ((Int64)pos + bytes.Length > size)
					return Consts.MELLENIA_BUFFER_TOO_SMALL;
				Marshal.Copy(bytes, 0, unmanagedBuffer + pos, bytes.Length);
			}
			pos += bytes.Length;
			return Consts.MELLENIA_OK;
		}

		/// <summary>
		/// Converts the count bytes at pos into value and advances pos past them, unless they lie past size.
		/// </summary>
		static Int16 LoadValue<T>(ref T value, Int32 count, Func<Byte[], Int32, T> convert, IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
		{
			if ((Int64)pos + count > size)
				return Consts.MELLENIA_BUFFER_TOO_SMALL;
			Byte[] bytes = new Byte[count];
			Marshal.Copy(unmanagedBuffer + pos, bytes, 0, count);
			pos += count;
			value = convert(bytes, 0);
			return Consts.MELLENIA_OK;
		}
	}
}
