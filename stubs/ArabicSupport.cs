// Stands in for the ArabicSupport plugin's ArabicFixer: no letter shaping, only the text reversed into visual order for a left-to-right text mesh.
using System;

namespace ArabicSupport
{
	public class ArabicFixer
	{
		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			char[] chars = str.ToCharArray();
			Array.Reverse(chars);
			return new string(chars);
		}
	}
}
