USE [Expenses];

INSERT INTO [dbo].[RecurTypes] ([Id], [Description]) VALUES (1, N'Weekly');
INSERT INTO [dbo].[RecurTypes] ([Id], [Description]) VALUES (2, N'Monthly');
INSERT INTO [dbo].[RecurTypes] ([Id], [Description]) VALUES (3, N'Yearly');
INSERT INTO [dbo].[RecurTypes] ([Id], [Description]) VALUES (5, N'Never');

-- Category 1 is every new user's default category.
INSERT INTO [dbo].[Categories] ([Description], [UserID]) VALUES (N'General', NULL);
INSERT INTO [dbo].[Categories] ([Description], [UserID]) VALUES (N'Food', NULL);
INSERT INTO [dbo].[Categories] ([Description], [UserID]) VALUES (N'Rent', NULL);
INSERT INTO [dbo].[Categories] ([Description], [UserID]) VALUES (N'Travel', NULL);
INSERT INTO [dbo].[Categories] ([Description], [UserID]) VALUES (N'Utilities', NULL);
INSERT INTO [dbo].[Categories] ([Description], [UserID]) VALUES (N'Entertainment', NULL);
