/*
 * Calls jalrirel's DbProvider directly against the seeded database and compares the titles it
 * returns. The tests check that hidden articles stay out of public lists, that 0 for a category
 * means no filter, that month and year lists keep to their period, and that a user lookup returns
 * only that user. Titles reads the Title column in row order, so the expected arrays also fix the
 * order of the results.
 */
using System;
using System.Data;
using System.Linq;
using jalrirel.FrameWork.DB;
using Xunit;

public class QueryRulesTests
{
	static string[] Titles(DataTable dt)
	{
		return dt.Rows.Cast<DataRow>().Select(r => (string)r["Title"]).ToArray();
	}

	[Fact]
	public void HiddenArticleIsLeftOutOfPublicListsButNotTheAdminList()
	{
		Assert.DoesNotContain("Hidden programming post", Titles(DbProvider.Instance().GetContentList(0, 0, 100)));
		Assert.DoesNotContain("Hidden programming post", Titles(DbProvider.Instance().GetContentListByMonth(1, 1, 2024, 3)));
		// The admin list includes the hidden article whether called with 1 or 0.
		Assert.Contains("Hidden programming post", Titles(DbProvider.Instance().GetContentAdmin(1)));
		Assert.Contains("Hidden programming post", Titles(DbProvider.Instance().GetContentAdmin(0)));
	}

	[Fact]
	public void CategoryZeroMeansAnyWhileAnIdFilters()
	{
		string[] all = Titles(DbProvider.Instance().GetContentListByYear(0, 0, 2024));
		Assert.Equal(new[] { "Linux post", "Travel post", "Shown programming post" }, all);
		// Big category 1 alone keeps the two technology posts, and small category 2 alone keeps
		// only the Linux post, so either id filters while the other is 0.
		Assert.Equal(new[] { "Linux post", "Shown programming post" }, Titles(DbProvider.Instance().GetContentListByYear(1, 0, 2024)));
		Assert.Equal(new[] { "Linux post" }, Titles(DbProvider.Instance().GetContentListByYear(0, 2, 2024)));

		// The last argument caps the row count, and the rows come newest PubTime first.
		DataTable newest = DbProvider.Instance().GetContentList(0, 0, 2);
		Assert.Equal(2, newest.Rows.Count);
		Assert.True((DateTime)newest.Rows[0]["PubTime"] >= (DateTime)newest.Rows[1]["PubTime"]);
	}

	[Fact]
	public void GetUserGivesTheUsersRowOnly()
	{
		Assert.Equal("admin", DbProvider.Instance().GetUser("admin").Rows[0]["username"]);
		// An unknown user gives an empty table rather than null.
		Assert.Equal(0, DbProvider.Instance().GetUser("nobody").Rows.Count);
	}

	[Fact]
	public void MonthAndYearListsKeepToTheirMonthAndYear()
	{
		Assert.Equal(new[] { "Travel post", "Shown programming post" }, Titles(DbProvider.Instance().GetContentListByMonth(0, 0, 2024, 3)));
		Assert.Equal(new[] { "Older programming post" }, Titles(DbProvider.Instance().GetContentListByYear(0, 0, 2023)));
		Assert.Empty(Titles(DbProvider.Instance().GetContentListByMonth(0, 0, 2023, 3)));
	}
}
