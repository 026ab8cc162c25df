// Stand-in for UnityEngine's KeyCode (the keys the code names).
namespace UnityEngine
{
	public enum KeyCode { None = 0, Return = 13 }
}
