/*
 * Shared enums for serialized value kinds, update direction, outcomes and nearness.
 */
#region ENUMS
public enum eSerializeDatatype
{
	INT, STRING, FLOAT, BOOLEAN,
	OBJECT, DELEGATE,
	BOOLEAN_ARRAY, INT_ARRAY, STRING_ARRAY, FLOAT_ARRAY, OBJECT_ARRAY, ENUM_ARRAY, DELEGATE_ARRAY,
	UNKNOWN
}

public enum eSerializeUpdateType
{
	ReferenceToSerialize,
	SerializeToReference
}

public enum eUpdateState
{
	Success, Error, Unknown
}

public enum eStatus
{
	Success, Canceled, Started
}

public enum eItemStatus
{
	Success, Cancelled, Bought, Failed, Unknown
}

public enum eNearness
{
	/// <summary>
	/// The explicit values make casting to int give 100, 90 and 80, not 0, 1 and 2.
	/// </summary>
	Near = 100, Mid = 90, Far = 80
}
#endregion
