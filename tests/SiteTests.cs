/*
 * Browses the public pages of the running blog as an anonymous visitor and checks the rendered
 * HTML: the index, category, month and year lists, an article page with its views and comments,
 * comment posting, the RSS feeds and the error page. Links follow the comma patterns UrlFormat
 * builds, such as Content,year,month,day,id.aspx and list,big,small.aspx. The checks rely on
 * seeded articles and comments that other tests add to, so view counts are compared with a value
 * read first and feed sizes are checked as minimums.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

public class SiteTests
{
	Site site = new Site();

	int ViewCount(string html)
	{
		// Throws FormatException when the page has no "Views:" text, because the failed match
		// yields an empty string.
		return int.Parse(Regex.Match(html, @"Views: (\d+)").Groups[1].Value);
	}

	[Fact]
	public void IndexListsTheNewestShownArticles()
	{
		string html = site.Get("");
		Assert.Contains("<a href=\"Content,2024,4,2,3.aspx\">Linux post</a>", html);
		Assert.Contains("<a href=\"Content,2024,3,5,1.aspx\">Shown programming post</a>", html);
		Assert.DoesNotContain("Hidden programming post", html);
	}

	[Fact]
	public void CategoryListsShowNamesSmallCategoriesAndMonthAndYearLinks()
	{
		string html = site.Get("list,1,0.aspx");
		Assert.Contains("<h2>Technology Updates</h2>", html);
		Assert.Contains("<a href=\"list,1,2.aspx\">Linux</a>", html);
		Assert.Contains("Linux post", html);
		Assert.DoesNotContain("Travel post", html);
		// The month and year links are built from the clock, so the expected values come from
		// DateTime.Now.
		Assert.Contains("href=\"content_list_month,1,0," + DateTime.Now.Year + "," + DateTime.Now.Month + ".aspx\"", html);
		Assert.Contains("href=\"content_list_year,1,0," + DateTime.Now.Year + ".aspx\"", html);

		html = site.Get("list,1,1.aspx");
		Assert.Contains("<h2>Programming</h2>", html);
		// A small category page shows its own name as h2 and its big category as h3.
		Assert.Contains("<h3>Technology</h3>", html);
		Assert.Contains("Shown programming post", html);
		Assert.DoesNotContain("Linux post", html);
		Assert.Contains("href=\"content_list_year,1,1," + DateTime.Now.Year + ".aspx\"", html);
	}

	[Fact]
	public void MonthAndYearListsAndTheYearButton()
	{
		string html = site.Get("content_list_month,0,0,2024,3.aspx");
		Assert.Contains("All Updates In 2024/3", html);
		Assert.Contains("Travel post", html);
		Assert.DoesNotContain("Linux post", html);

		html = site.Get("content_list_year,1,0,2024.aspx");
		Assert.Contains("Technology Updates(2024)", html);
		Assert.Contains("Linux post", html);
		Assert.DoesNotContain("Older programming post", html);
		// The year page offers month links up to 12.
		Assert.Contains("href=\"content_list_month,1,0,2024,12.aspx\"", html);

		// Posts the year page's own form, which redirects to the year list for 2023 while keeping
		// category 1,0.
		html = site.Post("tbYear", "2023", "btnYear", "Go");
		Assert.EndsWith("content_list_year,1,0,2023.aspx", site.Url);
		Assert.Contains("Older programming post", html);
	}

	[Fact]
	public void ArticlePageShowsTheArticleCountsAViewAndShowsTheNewestComments()
	{
		// The first Get already counts a view, so the second must read exactly one more.
		int before = ViewCount(site.Get("Content,2024,3,5,1.aspx"));
		string html = site.Get("Content,2024,3,5,1.aspx");
		Assert.Equal(before + 1, ViewCount(html));
		Assert.Contains("<h2>Shown programming post</h2>", html);
		Assert.Contains("Body of the programming post", html);
		Assert.Contains("Comment six", html);
		Assert.Contains("Comment two", html);
		// The article page shows the newest comments but not the oldest, while the link reports
		// all 6.
		Assert.DoesNotContain("Comment one", html);
		Assert.Contains("<a href=\"comment,1.aspx\">More Comments(<strong>6</strong>)</a>", html);
	}

	[Fact]
	public void PostingACommentOnTheArticleStoresItAndAnEmptyNameIsRefused()
	{
		site.Get("Content,2024,4,2,3.aspx");
		// An empty name is refused, and the comment page confirms nothing was stored.
		string html = site.Post("tbCommenter", "", "tbComment", "Nameless words", "btnSubmit", "Post");
		Assert.Contains("Enter your name", html);
		Assert.DoesNotContain("Nameless words", site.Get("comment,3.aspx"));

		site.Get("Content,2024,4,2,3.aspx");
		html = site.Post("tbCommenter", "Gus", "tbCommentUrl", "gus.example", "tbComment", "Nice <b>post</b>", "cbRemember", "on", "btnSubmit", "Post");
		Assert.EndsWith("Content,2024,4,2,3.aspx#bottom", site.Url);
		Assert.Contains("<a href=\"http://gus.example\" target=\"_blank\">Gus</a>", html);
		Assert.Contains("Nice &lt;b&gt;post&lt;/b&gt;", html);
		Cookie remembered = site.Cookies.GetCookies(new Uri(site.Url))["CommentUser"];
		Assert.Contains("Name=Gus", remembered.Value);
		// Another article's form is prefilled with the remembered name.
		Assert.Contains("value=\"Gus\"", site.Get("Content,2024,3,20,4.aspx"));
	}

	[Fact]
	public void CommentPageListsAllCommentsAndPostsOne()
	{
		string html = site.Get("comment,1.aspx");
		Assert.Contains("Comments(6):<a href=\"content,2024,3,5,1.aspx\">Shown programming post</a>", html);
		Assert.Contains("Comment one", html);
		Assert.Contains("Comment six", html);

		site.Get("comment,5.aspx");
		// Carriage returns are removed so the check holds with either line ending.
		Assert.Contains("<ul>\n<li>No comments posted yet.</li></ul>", site.Html.Replace("\r", ""));
		html = site.Post("tbCommentTitle", "Hal's thoughts", "tbCommenter", "Hal", "tbComment", "First words", "btnSubmit", "Post");
		Assert.EndsWith("Comment,5.aspx#bottom", site.Url);
		Assert.Contains("Comments(1):", html);
		// The apostrophe in the title is rendered as &#39;.
		Assert.Contains("<li><h5>Hal&#39;s thoughts&nbsp;", html);
		Assert.Contains("First words", html);
	}

	/// <summary>
	/// Each row gives a feed address, the expected channel title (the "All " title ends with a
	/// space) and how many items at least must link to articles.
	/// </summary>
	[Theory]
	[InlineData("Rss,0,0.aspx", "All ", 4)]
	[InlineData("rss_year,1,0,2024.aspx", "Technology", 2)]
	[InlineData("rss_month,1,1,2024,3.aspx", "Programming", 1)]
	public void FeedsAreRssWithAnItemPerArticleLinkingTheArticle(string feed, string title, int items)
	{
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(site.Get(feed));
		Assert.Equal("2.0", xml.DocumentElement.GetAttribute("version"));
		Assert.Equal(title, xml.SelectSingleNode("/rss/channel/title").InnerText);
		XmlNodeList found = xml.SelectNodes("/rss/channel/item");
		Assert.True(found.Count >= items);
		foreach (XmlNode item in found.Cast<XmlNode>().Take(items))
		{
			// ParseExact with "r" throws unless pubDate is in RFC 1123 form.
			DateTime.ParseExact(item["pubDate"].InnerText, "r", CultureInfo.InvariantCulture);
			// Each item's link must open a page showing that item's title as an h2.
			Assert.Contains("<h2>" + item["title"].InnerText + "</h2>", site.Get(item["link"].InnerText));
		}
	}

	[Fact]
	public void ErrorPageShowsTheMessageOfTheError()
	{
		// Big category 99 has no row, so the error page shows the DataTable's "no row at position
		// 0" message.
		string html = site.Get("list,99,0.aspx");
		Assert.Contains("<h2>Error</h2>", html);
		Assert.Contains("no row at position 0", html);
		// The unknown page's path is echoed HTML-encoded.
		Assert.Contains("/Tom&amp;Jerry.aspx", site.Get("Tom&Jerry.aspx"));
	}
}
