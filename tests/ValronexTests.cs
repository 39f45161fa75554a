/*
 * Queries the valronex news portal's provider and formatter directly against its seeded database:
 * news types, per-type news lists, the mapping of one article and the download lists. Column turns
 * any column into strings in row order, so each expected array fixes both content and order.
 */
using System;
using System.Data;
using System.Linq;
using valronex.FrameWork.DB;
using valronex.FrameWork.Providers;
using Xunit;

public class ValronexTests
{
	static string[] Column(DataTable dt, string name)
	{
		return dt.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
	}

	[Fact]
	public void NewsTypesAndOneType()
	{
		Assert.Equal(new[] { "World", "Sports" }, Column(DbProvider.Instance().GetNewsType(), "newsTypeName"));
		Assert.Equal(new[] { "Sports" }, Column(DbProvider.Instance().GetNewsTypeSingle(2), "newsTypeName"));
	}

	[Fact]
	public void IndexPageNewsAndFullListKeepToTheirType()
	{
		// The index list for type 1 gives the later article first.
		Assert.Equal(new[] { "Later world news", "World news" }, Column(DbProvider.Instance().GetNewsToIndexPage(1), "newsTitle"));
		Assert.Equal(new[] { "Sports news" }, Column(DbProvider.Instance().GetNewsList(2), "newsTitle"));
	}

	[Fact]
	public void NewsViewFillsEveryFieldAndUnknownIdLeavesDefaults()
	{
		// Every field is copied from the article's row, including the type name taken from its
		// type.
		NewsViewProviders news = DbFormater.Instance().GetNewsView(1);
		Assert.Equal("World news", news.newsTitle);
		Assert.Equal("Text of the world news", news.newsContent);
		Assert.Equal("Desk", news.newsPublisher);
		Assert.Equal("Agency", news.newsFrom);
		Assert.Equal(new DateTime(2024, 5, 1, 8, 0, 0), news.newsPubTime);
		Assert.Equal(1, news.newsTypeID);
		Assert.Equal("World", news.newsTypeName);

		// An id with no row leaves the fields at their defaults, a null title and
		// DateTime.MinValue, instead of throwing.
		NewsViewProviders none = DbFormater.Instance().GetNewsView(999);
		Assert.Null(none.newsTitle);
		Assert.Equal(DateTime.MinValue, none.newsPubTime);
	}

	[Fact]
	public void DownLoadListGivesAtMostTheCountNewestFirst()
	{
		// A count of 2 returns only the two newest downloads.
		Assert.Equal(new[] { "sheet.xls", "sources.zip" }, Column(DbProvider.Instance().GetDownLoadList(2), "dlFileName"));
	}

	[Fact]
	public void DownLoadListByMonthKeepsToItsMonth()
	{
		Assert.Equal(new[] { "sheet.xls", "sources.zip" }, Column(DbProvider.Instance().GetDownLoadListByMonth(2024, 6), "dlFileName"));
		// April holds just the html file, so the month filter keeps June's files out.
		Assert.Equal(new[] { "page.html" }, Column(DbProvider.Instance().GetDownLoadListByMonth(2024, 4), "dlFileName"));
	}
}
