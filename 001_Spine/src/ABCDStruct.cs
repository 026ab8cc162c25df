/// <summary>
/// Four unsigned 32-bit fields, A to D, grouped as one value type.
/// </summary>
internal struct ABCDStruct
{
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}
