USE [Expenses];

-- Each user's default category.
CREATE TABLE [dbo].[UsersCategories] (
    [Id] [int] IDENTITY(1,1) NOT NULL,
    [UserID] [int] NOT NULL,
    [DefaultCategoryID] [smallint] NOT NULL DEFAULT ((1)),
    CONSTRAINT [PK_UsersCategories] PRIMARY KEY CLUSTERED ([Id] ASC)
);
