/*
 * Contract for loading one news article's display data by its ID.
 */
using valronex.FrameWork.Providers;

namespace valronex.FrameWork.DB {
	public interface IDbFormater {
		NewsViewProviders GetNewsView( int newsID );
	}
}
