using System;

namespace MELLENIAGlobals
{
	/// <summary>
	/// Status codes that save and load return.
	/// </summary>
	public static class Consts
	{
		public const Int16 MELLENIA_OK = 0;
		/// <summary>
		/// The value would not fit within the buffer's size, so it was neither written nor read.
		/// </summary>
		public const Int16 MELLENIA_BUFFER_TOO_SMALL = -1;
	}
}
