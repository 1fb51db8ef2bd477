using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GalviDex.Base
{
	public static class Hashing
	{
		/// <summary>
		/// MD5 of the UTF-8 bytes of the text, as 32 lower-case hex digits.
		/// </summary>
		public static string ComputeMD5ForString(string text)
		{
			using (var md5 = MD5.Create())
				return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
		}

		/// <summary>
		/// The maintenance master code is the maker's secret and is not part of this build: there
		/// is no code, so asking for it throws.
		/// </summary>
		public static string GetLanriNorSecurityCode()
		{
			throw new NotSupportedException("The maintenance master code is not available.");
		}
	}
}
