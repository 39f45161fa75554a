/*
 * Holds one DataFormater, created once by the static constructor, and returns that same instance
 * from every Instance call.
 */
using System.Data.SqlClient;
using valronex.FrameWork;
using valronex.FrameWork.Providers;

namespace valronex.FrameWork.DB {
	public class DbFormater {

		private static readonly IDbFormater df = null;

		private DbFormater() {}

		static DbFormater() {
			df = new DataFormater();
		}

		public static IDbFormater Instance() {
			return df;
		}

	}

}
