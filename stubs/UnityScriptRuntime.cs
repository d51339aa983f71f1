// Stand-in for UnityScript's runtime (Boo.Lang.Runtime and UnityScript.Lang), which NuGet does not
// serve: the members that the converted scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's + on a string and any value: the value's text appended.</summary>
		public static string op_Addition (string lhs, object rhs) => lhs + rhs;
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt (int value) => value;
	}
}
