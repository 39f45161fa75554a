-- Tables and stored procedures of the news portal (SQL Server).

CREATE TABLE valronex_NewsType (
	newsTypeID int IDENTITY(1,1) PRIMARY KEY,
	newsTypeName nvarchar(50)
)
GO
CREATE TABLE valronex_News (
	newsID int IDENTITY(1,1) PRIMARY KEY,
	newsTypeID int,
	newsTitle nvarchar(100),
	newsContent ntext,
	newsPublisher nvarchar(50),
	newsFrom nvarchar(50),
	newsPubTime datetime
)
GO
CREATE TABLE valronex_DownLoad (
	dlID int IDENTITY(1,1) PRIMARY KEY,
	dlTitle nvarchar(100),
	dlFileName nvarchar(100),
	dlPubTime datetime
)
GO

CREATE PROCEDURE valronex_GetNewsType
AS
SELECT newsTypeID, newsTypeName FROM valronex_NewsType ORDER BY newsTypeID;
GO
CREATE PROCEDURE valronex_GetNewsTypeSingle @newsTypeID int
AS
SELECT newsTypeID, newsTypeName FROM valronex_NewsType WHERE newsTypeID = @newsTypeID;
GO
CREATE PROCEDURE valronex_GetNewsToIndexPage @newsTypeID int
AS
SELECT TOP (10) newsID, newsTypeID, newsTitle, newsPubTime FROM valronex_News
WHERE newsTypeID = @newsTypeID ORDER BY newsPubTime DESC;
GO
CREATE PROCEDURE valronex_GetNewsList @newsTypeID int
AS
SELECT newsID, newsTypeID, newsTitle, newsPublisher, newsFrom, newsPubTime FROM valronex_News
WHERE newsTypeID = @newsTypeID ORDER BY newsPubTime DESC;
GO
CREATE PROCEDURE valronex_News_View @newsID int
AS
SELECT n.newsContent, n.newsTitle, n.newsPublisher, n.newsFrom, n.newsPubTime, n.newsTypeID, t.newsTypeName
FROM valronex_News n JOIN valronex_NewsType t ON t.newsTypeID = n.newsTypeID WHERE n.newsID = @newsID;
GO
CREATE PROCEDURE valronex_GetDownLoadList @dlList_count int
AS
SELECT TOP (@dlList_count) dlID, dlTitle, dlFileName, dlPubTime FROM valronex_DownLoad ORDER BY dlPubTime DESC;
GO
CREATE PROCEDURE valronex_GetDownLoadListByMonth @dlYear int, @dlMonth int
AS
SELECT dlID, dlTitle, dlFileName, dlPubTime FROM valronex_DownLoad
WHERE YEAR(dlPubTime) = @dlYear AND MONTH(dlPubTime) = @dlMonth ORDER BY dlPubTime DESC;
GO
