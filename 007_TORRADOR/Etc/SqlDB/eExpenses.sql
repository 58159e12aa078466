USE [Expenses];

CREATE TABLE [dbo].[Expenses] (
    [Id] [int] IDENTITY(1,1) NOT NULL,
    [UserID] [int] NOT NULL,
    [CategoryID] [smallint] NOT NULL,
    [ExpenseDate] [datetime] NOT NULL,
    [Description] [nvarchar](200) NOT NULL,
    [Amount] [float] NOT NULL,
    CONSTRAINT [PK_Expenses] PRIMARY KEY CLUSTERED ([Id] ASC)
);
