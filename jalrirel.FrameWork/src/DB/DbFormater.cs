/*
 * Holds one shared DataFormater, built in the static constructor and returned by Instance.
 */
namespace jalrirel.FrameWork.DB
{
	using System.Data.SqlClient;

	public class DbFormater
	{

		private static readonly IDbFormater df = null;

		private DbFormater()
		{
		}

		static DbFormater()
		{
			df = new DataFormater();
		}

		public static IDbFormater Instance()
		{
			return df;
		}
	}
}
