namespace PlateLayoutModels
{
	/// <summary>
	/// Fill direction of a protocol; stored as Int32 in protocol buffers.
	/// </summary>
	public enum Direction
	{
		Horizontal,
		Vertical
	}
}
