// Stand-in for UnityScript's extensions (UnityScript.Lang.Extensions): the length of a built-in
// array as UnityScript's `array.length` compiles.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array array)
		{
			return array.Length;
		}
	}
}
