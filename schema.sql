-- 站点数据库(SQLite),列名与代码中的写法一致
CREATE TABLE [jcms_normal_system] ([Id] INTEGER PRIMARY KEY, [Info] TEXT);
CREATE TABLE [jcms_normal_master] ([Id] INTEGER PRIMARY KEY, [Name] TEXT, [UserFolder] TEXT, [Password] TEXT, [Regtime] TEXT, [Question] TEXT, [Answer] TEXT,
	[Setting] TEXT, [LastTime] TEXT, [LastIP] TEXT, [Cookiess] TEXT, [State] INTEGER DEFAULT 0);
CREATE TABLE [jcms_normal_user] ([Id] INTEGER PRIMARY KEY, [UserName] TEXT, [UserPass] TEXT, [Question] TEXT, [Answer] TEXT, [Sex] INTEGER DEFAULT 0,
	[Email] TEXT, [Group] INTEGER DEFAULT 0, [State] INTEGER DEFAULT 0, [Cookies] TEXT, [RegTime] TEXT, [RegIp] TEXT, [LastTime] TEXT, [LastIp] TEXT,
	[HomePage] TEXT, [TrueName] TEXT, [QQ] TEXT, [ICQ] TEXT, [MSN] TEXT, [BirthDay] TEXT, [ComeFrom] TEXT, [Login] INTEGER DEFAULT 0);
CREATE TABLE [jcms_normal_usergroup] ([Id] INTEGER PRIMARY KEY, [GroupName] TEXT);
CREATE TABLE [jcms_normal_templateproject] ([Id] INTEGER PRIMARY KEY, [Title] TEXT, [Dir] TEXT, [Info] TEXT, [IsDefault] INTEGER DEFAULT 0);
CREATE TABLE [jcms_normal_channel] ([Id] INTEGER PRIMARY KEY, [Title] TEXT, [Dir] TEXT, [Type] TEXT);
CREATE TABLE [jcms_normal_class] ([Id] INTEGER PRIMARY KEY, [ChannelId] INTEGER, [Title] TEXT, [IsOut] INTEGER DEFAULT 0);
CREATE TABLE [jcms_normal_tag] ([Id] INTEGER PRIMARY KEY, [ChannelId] INTEGER, [Title] TEXT);
CREATE TABLE [jcms_normal_pagelog] ([Id] INTEGER PRIMARY KEY, [Type] INTEGER, [Url] TEXT, [IP] TEXT, [AddDate] TEXT);
CREATE TABLE [jcms_module_video] ([Id] INTEGER PRIMARY KEY, [ChannelId] INTEGER, [ClassId] INTEGER, [Title] TEXT, [TColor] TEXT, [SourceFrom] TEXT,
	[Author] TEXT, [Editor] TEXT, [UserId] INTEGER DEFAULT 0, [Tags] TEXT, [Img] TEXT, [IsImg] INTEGER DEFAULT 0, [IsTop] INTEGER DEFAULT 0,
	[IsPass] INTEGER DEFAULT 0, [ReadGroup] INTEGER DEFAULT 0, [PageSize] INTEGER DEFAULT 0, [Summary] TEXT, [AddDate] TEXT, [VideoUrl] TEXT);

-- 站点设置:16项以'§'分隔,第12项"0"为生成静态页面
INSERT INTO [jcms_normal_system] VALUES (1, 'IxvaVia§1§§0§§1§0§0§20§http://127.0.0.1:8080§视频,教程§视频站点§1§/§.html§');
-- 默认管理员与会员;Cookiess/Cookies是登录cookie的值(见README)
INSERT INTO [jcms_normal_master] ([Id], [Name], [Setting], [Cookiess], [State]) VALUES (1, 'admin', '1-00,1-01,1-02,1-03', 'admin-cookie-1', 1);
INSERT INTO [jcms_normal_usergroup] VALUES (0, '游客'), (1, '普通会员'), (2, 'VIP会员');
INSERT INTO [jcms_normal_user] ([Id], [UserName], [Group], [State], [Cookies]) VALUES (1, 'member1', 1, 0, 'member1-cookie'), (2, 'member2', 2, 0, 'member2-cookie');
INSERT INTO [jcms_normal_templateproject] VALUES (1, '默认方案', 'default', '', 1);
INSERT INTO [jcms_normal_channel] VALUES (1, '视频', 'video', 'video');
INSERT INTO [jcms_normal_class] VALUES (1, 1, '默认栏目', 0), (2, 1, '精选视频', 0);
