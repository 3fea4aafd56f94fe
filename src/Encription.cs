using System.Security.Cryptography;
using System.Text;

namespace EldaDor
{
	public static class Encription
	{
		/// <summary>The MD5 hash of the text's UTF-8 bytes, as lower-case hex.</summary>
		public static string Md5Sum(string text)
		{
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
			StringBuilder hex = new StringBuilder();
			foreach (byte b in hash)
				hex.Append(b.ToString("x2"));
			return hex.ToString();
		}
	}
}
