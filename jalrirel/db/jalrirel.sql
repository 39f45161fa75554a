-- Tables and stored procedures of the weblog (SQL Server). Seed rows: the big categories and the
-- admin user (user name admin, password admin, stored as LoginChk.Encrypt of it).

CREATE TABLE elrario_BigType (
	bigtypeid int IDENTITY(1,1) PRIMARY KEY,
	bigtypename nvarchar(50)
)
GO
CREATE TABLE elrario_SmallType (
	smalltypeid int IDENTITY(1,1) PRIMARY KEY,
	bigtypeid int,
	smalltypename nvarchar(50)
)
GO
CREATE TABLE elrario_Content (
	PostID int IDENTITY(1,1) PRIMARY KEY,
	bigtypeid int,
	smalltypeid int,
	Title nvarchar(100),
	Intro nvarchar(500),
	Content ntext,
	PubTime datetime,
	AllowShow bit,
	AllowComment bit,
	CommentCount int,
	ViewCount int
)
GO
CREATE TABLE elrario_Comment (
	CommentID int IDENTITY(1,1) PRIMARY KEY,
	PostID int,
	CommentTitle nvarchar(100),
	Comment ntext,
	Commenter nvarchar(50),
	CommenterUrl nvarchar(50),
	PubIP varchar(15),
	PubTime datetime
)
GO
CREATE TABLE elrario_User (
	userid int IDENTITY(1,1) PRIMARY KEY,
	username nvarchar(50),
	password nvarchar(50)
)
GO
INSERT INTO elrario_BigType (bigtypename) VALUES ('Technology');
INSERT INTO elrario_BigType (bigtypename) VALUES ('Life');
INSERT INTO elrario_User (username, password) VALUES ('admin', '21232F297A57A5A743894A0E4A801FC3');
GO

CREATE PROCEDURE elrario_GetContentList @bigTypeID int, @smallTypeID int, @List_count int
AS
SELECT TOP (@List_count) PostID, Title, Intro, PubTime, bigtypeid, smalltypeid, CommentCount, ViewCount FROM elrario_Content
WHERE AllowShow = 1 AND (@bigTypeID = 0 OR bigtypeid = @bigTypeID) AND (@smallTypeID = 0 OR smalltypeid = @smallTypeID)
ORDER BY PubTime DESC;
GO
CREATE PROCEDURE elrario_GetContentListByMonth @bigTypeID int, @smallTypeID int, @postYear int, @postMonth int
AS
SELECT PostID, Title, Intro, PubTime, bigtypeid, smalltypeid, CommentCount, ViewCount FROM elrario_Content
WHERE AllowShow = 1 AND (@bigTypeID = 0 OR bigtypeid = @bigTypeID) AND (@smallTypeID = 0 OR smalltypeid = @smallTypeID)
AND YEAR(PubTime) = @postYear AND MONTH(PubTime) = @postMonth
ORDER BY PubTime DESC;
GO
CREATE PROCEDURE elrario_GetContentListByYear @bigTypeID int, @smallTypeID int, @postYear int
AS
SELECT PostID, Title, Intro, PubTime, bigtypeid, smalltypeid, CommentCount, ViewCount FROM elrario_Content
WHERE AllowShow = 1 AND (@bigTypeID = 0 OR bigtypeid = @bigTypeID) AND (@smallTypeID = 0 OR smalltypeid = @smallTypeID)
AND YEAR(PubTime) = @postYear
ORDER BY PubTime DESC;
GO
CREATE PROCEDURE elrario_GetContentView @postID int
AS
SELECT PostID, Title, Content, PubTime, AllowComment, CommentCount, ViewCount FROM elrario_Content WHERE PostID = @postID;
GO
CREATE PROCEDURE elrario_ViewCount @postID int
AS
UPDATE elrario_Content SET ViewCount = ViewCount + 1 WHERE PostID = @postID;
GO
CREATE PROCEDURE elrario_GetContentType @bigTypeID int
AS
SELECT smalltypeid, bigtypeid, smalltypename FROM elrario_SmallType WHERE @bigTypeID = 0 OR bigtypeid = @bigTypeID;
GO
CREATE PROCEDURE elrario_GetSmallTypeInfo @smallTypeID int
AS
SELECT smalltypeid, bigtypeid, smalltypename FROM elrario_SmallType WHERE smalltypeid = @smallTypeID;
GO
CREATE PROCEDURE elrario_GetBigTypeInfo @bigTypeID int
AS
SELECT bigtypeid, bigtypename FROM elrario_BigType WHERE bigtypeid = @bigTypeID;
GO
CREATE PROCEDURE elrario_GetCommentTop5 @postID int
AS
SELECT TOP (5) CommentID, CommentTitle, Commenter, CommenterUrl, PubTime, Comment FROM elrario_Comment
WHERE PostID = @postID ORDER BY PubTime DESC;
GO
CREATE PROCEDURE elrario_GetComment @postID int
AS
SELECT CommentID, CommentTitle, Commenter, CommenterUrl, PubTime, Comment FROM elrario_Comment
WHERE PostID = @postID ORDER BY PubTime;
GO
CREATE PROCEDURE elrario_AddComment @postID int, @CommentTitle nvarchar(100), @Comment ntext, @Commenter nvarchar(50), @CommenterUrl nvarchar(50), @PubIP varchar(15)
AS
INSERT INTO elrario_Comment (PostID, CommentTitle, Comment, Commenter, CommenterUrl, PubIP, PubTime)
VALUES (@postID, @CommentTitle, @Comment, @Commenter, @CommenterUrl, @PubIP, GETDATE());
UPDATE elrario_Content SET CommentCount = CommentCount + 1 WHERE PostID = @postID;
GO
CREATE PROCEDURE elrario_DelComment @commentID int
AS
UPDATE elrario_Content SET CommentCount = CommentCount - 1
WHERE PostID = (SELECT PostID FROM elrario_Comment WHERE CommentID = @commentID);
DELETE FROM elrario_Comment WHERE CommentID = @commentID;
GO
CREATE PROCEDURE elrario_GetUser @userName nvarchar(50)
AS
SELECT username, password FROM elrario_User WHERE username = @userName;
GO
CREATE PROCEDURE elrario_ModifyUser @password nvarchar(50), @username nvarchar(50)
AS
UPDATE elrario_User SET password = @password WHERE username = @username;
GO
CREATE PROCEDURE elrario_GetContentAdmin @smallTypeID int
AS
SELECT PostID, Title, PubTime, AllowShow, AllowComment, CommentCount, ViewCount FROM elrario_Content
WHERE @smallTypeID = 0 OR smalltypeid = @smallTypeID ORDER BY PubTime DESC;
GO
CREATE PROCEDURE elrario_GetBigTypeList
AS
SELECT bigtypeid, bigtypename FROM elrario_BigType ORDER BY bigtypeid;
GO
CREATE PROCEDURE elrario_GetSmallTypeList @bigTypeID int
AS
SELECT smalltypeid, bigtypeid, smalltypename FROM elrario_SmallType WHERE bigtypeid = @bigTypeID ORDER BY smalltypeid;
GO
CREATE PROCEDURE elrario_GetSmallTypeListAll
AS
SELECT smalltypeid, bigtypeid, smalltypename FROM elrario_SmallType ORDER BY smalltypeid;
GO
CREATE PROCEDURE elrario_AddContent @bigTypeID int, @smallTypeID int, @title nvarchar(100), @intro nvarchar(500), @content ntext, @allowshow bit, @allowComment bit
AS
INSERT INTO elrario_Content (bigtypeid, smalltypeid, Title, Intro, Content, PubTime, AllowShow, AllowComment, CommentCount, ViewCount)
VALUES (@bigTypeID, @smallTypeID, @title, @intro, @content, GETDATE(), @allowshow, @allowComment, 0, 0);
GO
CREATE PROCEDURE elrario_ModifyContent @postID int, @bigTypeID int, @smallTypeID int, @title nvarchar(100), @intro nvarchar(500), @content ntext, @allowshow bit, @allowComment bit
AS
UPDATE elrario_Content SET bigtypeid = @bigTypeID, smalltypeid = @smallTypeID, Title = @title, Intro = @intro, Content = @content,
AllowShow = @allowshow, AllowComment = @allowComment WHERE PostID = @postID;
GO
CREATE PROCEDURE elrario_GetModifyContent @postID int
AS
SELECT bigtypeid, smalltypeid, title, intro, content, AllowShow, AllowComment FROM elrario_Content WHERE PostID = @postID;
GO
CREATE PROCEDURE elrario_DelContent @postID int
AS
DELETE FROM elrario_Comment WHERE PostID = @postID;
DELETE FROM elrario_Content WHERE PostID = @postID;
GO
CREATE PROCEDURE elrario_AddSmallType @bigTypeID int, @smallTypeName nvarchar(50)
AS
INSERT INTO elrario_SmallType (bigtypeid, smalltypename) VALUES (@bigTypeID, @smallTypeName);
GO
CREATE PROCEDURE elrario_ModifySmallType @smalltypeid int, @bigtypeid int, @smalltypename nvarchar(50)
AS
UPDATE elrario_SmallType SET bigtypeid = @bigtypeid, smalltypename = @smalltypename WHERE smalltypeid = @smalltypeid;
UPDATE elrario_Content SET bigtypeid = @bigtypeid WHERE smalltypeid = @smalltypeid;
GO
CREATE PROCEDURE elrario_DelSmallType @smalltypeid int
AS
DELETE FROM elrario_SmallType WHERE smalltypeid = @smalltypeid;
GO
