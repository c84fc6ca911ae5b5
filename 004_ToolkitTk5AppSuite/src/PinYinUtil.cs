using System.Collections.Generic;
using System.Text;

namespace Toolkit.Tk5AppSuite
{
	/// <summary>
	/// Pinyin initials of Chinese text, from the GB2312 code of each character.
	/// </summary>
	static class PinYinUtil
	{
		private static readonly Encoding GB2312 = Encoding.GetEncoding(936);

		/// <summary>
		/// First GB2312 code of each initial a to z; i, u and v start no syllable and repeat the
		/// next one's code. Level-1 characters end before 55290.
		/// </summary>
		private static readonly int[] AREA_CODES = {
			45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896,
			50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481, 55290 };

		/// <summary>
		/// The lower-case initial of each Chinese character, other characters as they are, joined by
		/// separator, e.g. "北京" gives "bj".
		/// </summary>
		public static string GetPyHeader(string text, string separator)
		{
			List<string> parts = new List<string>(text.Length);
			foreach (char c in text)
			{
				parts.Add(GetInitial(c));
			}
			return string.Join(separator, parts);
		}

		private static string GetInitial(char c)
		{
			byte[] bytes = GB2312.GetBytes(c.ToString());
			if (bytes.Length == 2)
			{
				int code = bytes[0] * 256 + bytes[1];
				for (int i = 0; i < 26; i++)
				{
					if (code >= AREA_CODES[i] && code < AREA_CODES[i + 1])
					{
						return ((char)('a' + i)).ToString();
					}
				}
			}
			return c.ToString();
		}
	}
}
