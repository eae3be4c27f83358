using System;
using System.Text;
using System.Security.Cryptography;

namespace TalbeNix
{
	/// <summary>
	/// Encodes the values kept in the registry (login, password, proxy password) and reads the
	/// key text of the registration form. code/decode and coder/decoder are inverse pairs.
	/// </summary>
	public class crypto
	{
		/// <summary>
		/// Marker that coder appends; decodePass cuts it off again.
		/// </summary>
		private const string marker = ":::11111111111";

		/// <summary>
		/// UTF-8 text as Base64.
		/// </summary>
		public static string code(string data)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
		}

		public static string decode(string data)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(data));
		}

		/// <summary>
		/// Keyed form: the text and the marker, each byte XOR-ed with the key, as Base64.
		/// </summary>
		public static string coder(string data, string key, int mode, ref int len)
		{
			byte[] b = xor(Encoding.UTF8.GetBytes(data + marker), key);
			len = b.Length;
			return Convert.ToBase64String(b);
		}

		/// <summary>
		/// Returns the text with its marker, or null when the data was not written by coder with
		/// this key.
		/// </summary>
		public static string decoder(string data, string key, int mode)
		{
			try
			{
				string text = Encoding.UTF8.GetString(xor(Convert.FromBase64String(data), key));
				if (text.EndsWith(marker)) return text;
			}
			catch (FormatException) { }
			return null;
		}

		private static byte[] xor(byte[] b, string key)
		{
			byte[] k = Encoding.UTF8.GetBytes(key);
			for (int i = 0; i < b.Length; i++) b[i] ^= k[i % k.Length];
			return b;
		}

		/// <summary>
		/// Hex SHA-1 of the machine name: the same on every call on this machine.
		/// </summary>
		public static string createHash()
		{
			byte[] h = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
			return BitConverter.ToString(h).Replace("-", "");
		}

		/// <summary>
		/// Takes the key out of "&lt;hash&gt;key&lt;/hash&gt;&lt;cn&gt;sum&lt;/cn&gt;" (an optional
		/// &lt;type&gt; part before it is skipped). Returns null when the tags are missing or the
		/// sum of the key's character codes differs from cn.
		/// </summary>
		public static string decodeLicenceString(string content)
		{
			int from = content.IndexOf("<hash>"), to = content.IndexOf("</hash>");
			int cnFrom = content.IndexOf("<cn>"), cnTo = content.IndexOf("</cn>");
			if (from < 0 || to < from || cnFrom < to || cnTo < cnFrom) return null;
			string key = content.Substring(from + 6, to - from - 6);
			int cn = 0;
			foreach (char c in key) cn += c;
			return content.Substring(cnFrom + 4, cnTo - cnFrom - 4).Trim() == cn.ToString() ? key : null;
		}

		/// <summary>
		/// Splits the key text into its fields, joined by ":::".
		/// </summary>
		public static string[] splitKey(string key)
		{
			return key.Split(new string[] { ":::" }, StringSplitOptions.None);
		}
	}
}
