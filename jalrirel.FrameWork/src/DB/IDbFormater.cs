/*
 * Contract for loading one article's display data by post ID.
 */
using jalrirel.FrameWork.Providers;

namespace jalrirel.FrameWork.DB
{
	public interface IDbFormater
	{
        ContentViewProviders GetContentView(int postID);
	}
}
