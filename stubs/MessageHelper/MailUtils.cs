// Stand-in for MessageHelper.MailUtils (from the feedback-mail package): the MD5 digest the mail script checks.
using System.Security.Cryptography;
using System.Text;

namespace MessageHelper
{
	public static class MailUtils
	{
		// The MD5 digest of the text's UTF-8 bytes, as 32 lower-case hex digits (as PHP's md5()).
		public static string getMD5(string input)
		{
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in hash)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}
}
