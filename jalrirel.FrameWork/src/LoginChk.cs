/*
 * One-way hash of the admin password, as it is stored in the user table's password column.
 */
using System.Web.Security;

namespace jalrirel.FrameWork
{
	public class LoginChk
	{
		public static string Encrypt(string text)
		{
			return FormsAuthentication.HashPasswordForStoringInConfigFile(text, "MD5");
		}
	}
}
