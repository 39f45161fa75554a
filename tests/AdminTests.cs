/*
 * Drives the admin pages of the running blog: signing in, adding, changing and deleting articles,
 * managing small categories, changing the password, removing a comment and signing out. xUnit
 * builds a new AdminTests for each test, so each test has its own Site and cookie jar, and every
 * admin action starts with SignIn. The tests change the shared database, so they add articles
 * under their own titles and find them again by title, not by fixed ids.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public class AdminTests
{
	Site site = new Site();

	string AddArticle(string title)
	{
		// The first post is a postback of the big-category drop-down that only reloads the small
		// categories for big category 2. The second post sends the filled form with small category
		// 3 and returns the page reached after saving.
		site.SignIn("admin");
		site.Get("admin/add.aspx");
		// Naming ddBigType in __EVENTTARGET makes the post a change event of that drop-down rather
		// than a button press.
		site.Post("ddBigType", "2", "__EVENTTARGET", "ddBigType");
		// Site.Post never collects submit inputs, so the Button1 pair must be given for the page
		// to see the Save button pressed.
		return site.Post("tbTitle", title, "tbIntro", "Intro of " + title, "ftbContent", "<p>Body of " + title + "</p>", "ddSmallType", "3", "Button1", "Save");
	}

	string PostID(string title)
	{
		// Returns the id from the admin list link whose text is exactly this title, or an empty
		// string when no row matches. The title is pasted into the pattern as it is, so it must
		// hold no regex metacharacters.
		return Regex.Match(site.Get("admin/list.aspx"), @"modify\.aspx\?postID=(\d+)"">" + title + "<").Groups[1].Value;
	}

	[Fact]
	public void AnonymousAdminRequestGoesToLoginWhereOnlyTheRightPasswordSignsIn()
	{
		// With no auth cookie the admin list redirects to the login page, and Url records the
		// address reached after redirects.
		site.Get("admin/list.aspx");
		Assert.Contains("admin/login.aspx?ReturnUrl=", site.Url);
		Assert.Contains("Wrong user name or password.", site.Post("tbUserName", "admin", "tbPassWord", "wrong", "btnLogin", "Sign in"));
		// A correct password redirects back to the ReturnUrl target, so the list itself is the
		// landing page.
		site.SignIn("admin");
		Assert.EndsWith("admin/list.aspx", site.Url);
		Assert.Contains("Shown programming post", site.Html);
	}

	[Fact]
	public void AddReloadsSmallCategoriesAndAddsTheArticle()
	{
		site.SignIn("admin");
		site.Get("admin/add.aspx");
		Assert.Contains(">Programming</option>", site.Html);
		// After the postback for big category 2, the small list holds Travel and no longer holds
		// Programming.
		string html = site.Post("ddBigType", "2", "__EVENTTARGET", "ddBigType");
		Assert.Contains(">Travel</option>", html);
		Assert.DoesNotContain(">Programming</option>", html);

		html = AddArticle("Added travel post");
		Assert.EndsWith("admin/list.aspx", site.Url);
		Assert.Contains(">Added travel post</a>", html);
		// The new article shows both on the public index and on the list for big category 2, small
		// category 3.
		Assert.Contains("Added travel post", site.Get(""));
		Assert.Contains("Added travel post", site.Get("list,2,3.aspx"));
	}

	[Fact]
	public void ModifyShowsTheValuesAndSavesChangedOnes()
	{
		AddArticle("Post to modify");
		string html = site.Get("admin/modify.aspx?postID=" + PostID("Post to modify"));
		Assert.Contains("value=\"Post to modify\"", html);
		// The edit form carries the body back HTML-encoded inside its editor field.
		Assert.Contains("&lt;p&gt;Body of Post to modify&lt;/p&gt;", html);
		// A null value drops chkAllowShow from the post, as for an unticked box, so the saved
		// article stays in the admin list but leaves the public index.
		site.Post("tbTitle", "Modified post", "chkAllowShow", null, "Button1", "Save");
		Assert.Contains(">Modified post</a>", site.Html);
		Assert.DoesNotContain("Modified post", site.Get(""));
	}

	[Fact]
	public void DeleteFromTheListRemovesTheArticle()
	{
		AddArticle("Post to delete");
		string id = PostID("Post to delete");
		Assert.NotEqual("", id);
		// Finds, within the row whose first cell is the id, the control named in the first
		// __doPostBack call. &#39; is the encoded quote around that name, and Singleline lets .*?
		// cross line breaks.
		string row = Regex.Match(site.Html, "<td>" + id + @"</td>.*?__doPostBack\(&#39;([^&]*)&#39;", RegexOptions.Singleline).Groups[1].Value;
		// Only __EVENTTARGET is set, because Post already resends the page's hidden fields.
		string html = site.Post("__EVENTTARGET", row);
		Assert.EndsWith("admin/list.aspx", site.Url);
		Assert.DoesNotContain("Post to delete", html);
		Assert.DoesNotContain("Post to delete", site.Get(""));
	}

	[Fact]
	public void SmallCategoriesAreAddedRenamedMovedAndRemoved()
	{
		site.SignIn("admin");
		site.Get("admin/smalltype_manage.aspx");
		site.Post("ddBigType", "2", "tbSmallType", "Gardening", "Button1", "Add");
		string html = site.Get("admin/smalltype_manage.aspx");
		// The new small category's id is read from its option in the reloaded manage page.
		string id = Regex.Match(html, @"<option value=""(\d+)"">Gardening</option>").Groups[1].Value;
		Assert.Contains("Gardening", site.Get("list,2,0.aspx"));

		site.Get("admin/smalltype_manage.aspx");
		// Moves the small category to big category 1 and renames it in one post, so its link
		// appears under list,1,0 with the same id.
		site.Post("ddSmallType", id, "ddBigType1", "1", "tbNewTypeName", "Woodwork", "btnModify", "Modify");
		Assert.Contains("<a href=\"list,1," + id + ".aspx\">Woodwork</a>", site.Get("list,1,0.aspx"));
		Assert.DoesNotContain("Gardening", site.Get("list,2,0.aspx"));

		site.Get("admin/smalltype_manage.aspx");
		site.Post("ddSmallType", id, "btnRemove", "Remove");
		Assert.DoesNotContain("Woodwork", site.Get("admin/smalltype_manage.aspx"));
	}

	[Fact]
	public void UserPageRefusesAWrongOldPasswordAndChangesThePassword()
	{
		site.SignIn("admin");
		site.Get("admin/user.aspx");
		// The page is loaded again before each post because Post submits the form of the last page
		// read.
		Assert.Contains("您的旧密码输入有误", site.Post("tbPassWord_Old", "wrong", "tbPassWord_New_1", "secret1", "tbPassWord_New_2", "secret1", "btSubmit", "Change"));
		site.Get("admin/user.aspx");
		Assert.Contains("密码已更新", site.Post("tbPassWord_Old", "admin", "tbPassWord_New_1", "secret1", "tbPassWord_New_2", "secret1", "btSubmit", "Change"));

		// A fresh Site has no cookies, so this sign-in proves the stored password changed, not
		// just the session.
		Site other = new Site();
		Assert.Contains("Wrong user name or password.", other.SignIn("admin"));
		other.SignIn("secret1");
		Assert.EndsWith("admin/list.aspx", other.Url);
		other.Get("admin/user.aspx");
		// Sets the password back to admin; every later SignIn("admin") depends on this step
		// succeeding.
		other.Post("tbPassWord_Old", "secret1", "tbPassWord_New_1", "admin", "tbPassWord_New_2", "admin", "btSubmit", "Change");
	}

	[Fact]
	public void SignedInUserRemovesACommentAndTheCountFalls()
	{
		// The anonymous comment goes on the article with id 4, and the count is read from the page
		// returned after posting.
		site.Get("Content,2024,3,20,4.aspx");
		site.Post("tbCommenter", "Ivy", "tbComment", "Words to remove", "btnSubmit", "Post");
		string count = Regex.Match(site.Html, @"More Comments\(<strong>(\d+)</strong>\)").Groups[1].Value;
		// Anonymous visitors get no Remove link.
		Assert.DoesNotContain(">Remove</a>", site.Html);

		site.SignIn("admin");
		string html = site.Get("Content,2024,3,20,4.aspx");
		string remove = Regex.Match(html, @"href=""(admin/delcomment\.aspx\?commentid=\d+)"">Remove</a></h5>Words to remove").Groups[1].Value;
		// The article page is sent as the referer, and the test expects the delete request to end
		// on that article page.
		html = site.Get(remove, "Content,2024,3,20,4.aspx");
		Assert.DoesNotContain("Words to remove", html);
		// For example, a count of 7 before removal must read 6 afterwards.
		Assert.Contains("More Comments(<strong>" + (int.Parse(count) - 1) + "</strong>)", html);
	}

	[Fact]
	public void LoginoutSignsOut()
	{
		site.SignIn("admin");
		site.Get("admin/loginout.aspx");
		// Signing out lands on the login page, and the next admin request is redirected there
		// again with a ReturnUrl.
		Assert.Contains("admin/login.aspx", site.Url);
		site.Get("admin/list.aspx");
		Assert.Contains("admin/login.aspx?ReturnUrl=", site.Url);
	}
}
