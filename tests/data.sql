-- Test rows (loaded by ./run.sh test after the two schemas).
INSERT INTO elrario_SmallType (bigtypeid, smalltypename) VALUES (1, 'Programming');
INSERT INTO elrario_SmallType (bigtypeid, smalltypename) VALUES (1, 'Linux');
INSERT INTO elrario_SmallType (bigtypeid, smalltypename) VALUES (2, 'Travel');
INSERT INTO elrario_Content (bigtypeid, smalltypeid, Title, Intro, Content, PubTime, AllowShow, AllowComment, CommentCount, ViewCount)
VALUES (1, 1, 'Shown programming post', 'Intro of the programming post', 'Body of the programming post', '2024-03-05 10:00:00', 1, 1, 6, 0);
INSERT INTO elrario_Content (bigtypeid, smalltypeid, Title, Intro, Content, PubTime, AllowShow, AllowComment, CommentCount, ViewCount)
VALUES (1, 1, 'Hidden programming post', 'Intro of the hidden post', 'Body of the hidden post', '2024-03-10 10:00:00', 0, 1, 0, 0);
INSERT INTO elrario_Content (bigtypeid, smalltypeid, Title, Intro, Content, PubTime, AllowShow, AllowComment, CommentCount, ViewCount)
VALUES (1, 2, 'Linux post', 'Intro of the Linux post', 'Body of the Linux post', '2024-04-02 09:00:00', 1, 1, 0, 0);
INSERT INTO elrario_Content (bigtypeid, smalltypeid, Title, Intro, Content, PubTime, AllowShow, AllowComment, CommentCount, ViewCount)
VALUES (2, 3, 'Travel post', 'Intro of the travel post', 'Body of the travel post', '2024-03-20 08:00:00', 1, 1, 0, 0);
INSERT INTO elrario_Content (bigtypeid, smalltypeid, Title, Intro, Content, PubTime, AllowShow, AllowComment, CommentCount, ViewCount)
VALUES (1, 1, 'Older programming post', 'Intro of the older post', 'Body of the older post', '2023-11-20 08:00:00', 1, 1, 0, 0);
INSERT INTO elrario_Comment (PostID, CommentTitle, Comment, Commenter, CommenterUrl, PubIP, PubTime) VALUES (1, 'Re 1', 'Comment one', 'Ann', '', '127.0.0.1', '2024-03-06 10:00:00');
INSERT INTO elrario_Comment (PostID, CommentTitle, Comment, Commenter, CommenterUrl, PubIP, PubTime) VALUES (1, 'Re 2', 'Comment two', 'Bob', 'http://bob.example', '127.0.0.1', '2024-03-06 11:00:00');
INSERT INTO elrario_Comment (PostID, CommentTitle, Comment, Commenter, CommenterUrl, PubIP, PubTime) VALUES (1, 'Re 3', 'Comment three', 'Cid', '', '127.0.0.1', '2024-03-06 12:00:00');
INSERT INTO elrario_Comment (PostID, CommentTitle, Comment, Commenter, CommenterUrl, PubIP, PubTime) VALUES (1, 'Re 4', 'Comment four', 'Dee', '', '127.0.0.1', '2024-03-06 13:00:00');
INSERT INTO elrario_Comment (PostID, CommentTitle, Comment, Commenter, CommenterUrl, PubIP, PubTime) VALUES (1, 'Re 5', 'Comment five', 'Eve', '', '127.0.0.1', '2024-03-06 14:00:00');
INSERT INTO elrario_Comment (PostID, CommentTitle, Comment, Commenter, CommenterUrl, PubIP, PubTime) VALUES (1, 'Re 6', 'Comment six', 'Fay', '', '127.0.0.1', '2024-03-06 15:00:00');
GO
INSERT INTO valronex_NewsType (newsTypeName) VALUES ('World');
INSERT INTO valronex_NewsType (newsTypeName) VALUES ('Sports');
INSERT INTO valronex_News (newsTypeID, newsTitle, newsContent, newsPublisher, newsFrom, newsPubTime)
VALUES (1, 'World news', 'Text of the world news', 'Desk', 'Agency', '2024-05-01 08:00:00');
INSERT INTO valronex_News (newsTypeID, newsTitle, newsContent, newsPublisher, newsFrom, newsPubTime)
VALUES (2, 'Sports news', 'Text of the sports news', 'Coach', 'Stadium', '2024-05-02 08:00:00');
INSERT INTO valronex_News (newsTypeID, newsTitle, newsContent, newsPublisher, newsFrom, newsPubTime)
VALUES (1, 'Later world news', 'Text of the later world news', 'Desk', 'Agency', '2024-06-01 08:00:00');
INSERT INTO valronex_DownLoad (dlTitle, dlFileName, dlPubTime) VALUES ('Manual', 'manual.pdf', '2024-05-03 08:00:00');
INSERT INTO valronex_DownLoad (dlTitle, dlFileName, dlPubTime) VALUES ('Sources', 'sources.zip', '2024-06-10 08:00:00');
INSERT INTO valronex_DownLoad (dlTitle, dlFileName, dlPubTime) VALUES ('Sheet', 'sheet.xls', '2024-06-20 08:00:00');
INSERT INTO valronex_DownLoad (dlTitle, dlFileName, dlPubTime) VALUES ('Page', 'page.html', '2024-04-15 08:00:00');
GO
