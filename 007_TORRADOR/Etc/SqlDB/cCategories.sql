USE [Expenses];

-- UserID is NULL for the categories that every user shares.
CREATE TABLE [dbo].[Categories] (
    [Id] [smallint] IDENTITY(1,1) NOT NULL,
    [Description] [nvarchar](50) NOT NULL,
    [UserID] [int] NULL,
    CONSTRAINT [PK_Categories] PRIMARY KEY CLUSTERED ([Id] ASC)
);
