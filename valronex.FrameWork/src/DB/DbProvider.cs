/*
 * Keeps one DataProvider, built once by the static constructor, and returns it to every caller.
 */
using System.Data.SqlClient;

namespace valronex.FrameWork.DB {
	public class DbProvider {

		private static readonly IDbProvider dp = null;

		private DbProvider() {}

		static DbProvider() {
			dp = new DataProvider();
		}

		public static IDbProvider Instance() {
			return dp;
		}

	}

}
