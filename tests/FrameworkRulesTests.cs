/*
 * Checks helper methods from both frameworks directly, without the server: cutting and cleaning
 * strings, building page links, normalising a link and choosing file icons. The assembly attribute
 * in this file turns off parallel runs for every test class in the assembly, so tests sharing the
 * running site and its database run one at a time.
 */
using System;
using jalrirel.FrameWork;
using valronex.FrameWork;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrameworkRulesTests
{
	[Fact]
	public void CutStringKeepsShortTextAndCutsLongText()
	{
		// Text longer than the limit keeps its first 3 characters and gains "..."; shorter or
		// empty text comes back unchanged.
		Assert.Equal("abc...", StrFormat.CutString("abcdef", 3));
		Assert.Equal("ab", StrFormat.CutString("ab", 3));
		Assert.Equal("", StrFormat.CutString("", 3));
	}

	[Fact]
	public void ReplaceDangerStringDeletesTheCharacters()
	{
		// Quotes, equals, angle brackets, plus, ampersand and percent are deleted while letters
		// and the space stay.
		Assert.Equal("ab c", StrFormat.ReplaceDangerString("a='b' <c>+&\"%"));
	}

	[Fact]
	public void UrlFormatJoinsTheLinkParts()
	{
		Assert.Equal("Content,2005,3,8,12.aspx", UrlFormat.ContentUrl(new DateTime(2005, 3, 8), 12));
		Assert.Equal("list,1,2.aspx", UrlFormat.ContentTypeUrl(1, 2));
		Assert.Equal("Rss,1,2.aspx", UrlFormat.RssUrl(1, 2));
	}

	[Fact]
	public void CheckForUrlKeepsAnHttpsLink()
	{
		Assert.Equal("https://gus.example", Common.CheckForUrl("https://gus.example"));
	}

	[Fact]
	public void ToImagePicksTheIconOfTheEnding()
	{
		// The ending is matched without regard to case; html uses the htm icon, zip shares the rar
		// icon, and any other ending gets unknown.gif.
		Assert.Equal("<img src=\"images/pdf.gif\">", FileNameDeal.ToImage("Manual.PDF"));
		Assert.Equal("<img src=\"images/htm.gif\">", FileNameDeal.ToImage("page.html"));
		Assert.Equal("<img src=\"images/rar.gif\">", FileNameDeal.ToImage("sources.zip"));
		Assert.Equal("<img src=\"images/unknown.gif\">", FileNameDeal.ToImage("setup.exe"));
	}
}
