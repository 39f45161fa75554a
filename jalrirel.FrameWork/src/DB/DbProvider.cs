/*
 * Holds one shared DataProvider, built in the static constructor and returned by Instance.
 */
namespace jalrirel.FrameWork.DB
{
	using System.Data.SqlClient;

	public class DbProvider
	{

		private static readonly IDbProvider dp = null;

		private DbProvider()
		{
		}

		static DbProvider()
		{
			dp = new DataProvider();
		}

		public static IDbProvider Instance()
		{
			return dp;
		}
	}
}
