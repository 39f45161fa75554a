/*
 * Loads one news article by taking a reader from the shared provider, mapping its first row
 * through DataHelper, and closing the reader even if mapping throws.
 */
using System.Data;
using System.Data.SqlClient;
using valronex.FrameWork;
using valronex.FrameWork.Providers;

namespace valronex.FrameWork.DB {
    public class DataFormater:IDbFormater {
        public DataFormater() {
        }
        public NewsViewProviders GetNewsView(int newsID) {
            IDataReader reader = DbProvider.Instance().GetNewsView(newsID);
            try {
                return DataHelper.LoadNewsView(reader);
            } finally {
                reader.Close();
            }
        }
    }
}
