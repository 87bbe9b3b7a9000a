/*
 * Saves a well as two Int16 values, row then column, so each well takes 4 bytes, and loads them
 * back in that same order; the two methods must keep the order matched.
 */
using System;

using MELLENIAGlobals;
using MELLENIASerialize;

namespace Basic_Microplate_Objects
{
	/// <summary>
	/// A plate well, saved and loaded as its row and then its column.
	/// </summary>
	public class Well : COMSerialize
	{
		public Int16 row;
		public Int16 column;

		public Well()
		{
		}
		/// <summary>
		/// Copies both coordinates from another well; the ref parameter is only read.
		/// </summary>
		public Well(ref Well well)
		{
			this.row = well.row;
			this.column = well.column;
		}

		public override Int16 AppendBlobFromObject(ref IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
		{
			MELLENIASerialSave(this.row, ref unmanagedBuffer, size, ref pos, calcSizeOnly);
			MELLENIASerialSave(this.column, ref unmanagedBuffer, size, ref pos, calcSizeOnly);

			return Consts.MELLENIA_OK;
		}

		public override Int16 InitializeObjectFromBlob(IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
		{
			MELLENIASerialLoad(ref this.row, unmanagedBuffer, size, ref pos);
			MELLENIASerialLoad(ref this.column, unmanagedBuffer, size, ref pos);

			return Consts.MELLENIA_OK;
		}
	}
}
