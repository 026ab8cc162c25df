/*
 * Two small enums: the progress states of an HTTP request and the kinds of a JSON value.
 */
namespace HTTP
{
	public enum RequestState
	{
		Waiting, Reading, Done
	}
}

namespace Boomlagoon.JSON
{
	public enum JSONValueType
	{
		String, Number, Object, Array, Boolean, Null
	}
}
