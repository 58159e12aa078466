-- The recurrence types, reminders and recurring expenses.
USE [Expenses];

CREATE TABLE [dbo].[RecurTypes] (
    [Id] [tinyint] NOT NULL,
    [Description] [nvarchar](20) NOT NULL,
    CONSTRAINT [PK_RecurTypes] PRIMARY KEY CLUSTERED ([Id] ASC)
);

CREATE TABLE [dbo].[Reminders] (
    [Id] [int] IDENTITY(1,1) NOT NULL,
    [UserId] [int] NULL,
    [Date] [datetime] NOT NULL,
    [Description] [nvarchar](200) NOT NULL,
    [SendEmail] [bit] NOT NULL DEFAULT ((0)),
    CONSTRAINT [PK_Reminders] PRIMARY KEY CLUSTERED ([Id] ASC)
);

CREATE TABLE [dbo].[RecurringExpenses] (
    [Id] [int] IDENTITY(1,1) NOT NULL,
    [UserId] [int] NOT NULL,
    [CategoryId] [smallint] NOT NULL,
    [ExpenseDate] [datetime] NOT NULL,
    [Description] [nvarchar](200) NOT NULL,
    [Amount] [float] NOT NULL,
    [RecurType] [tinyint] NOT NULL,
    [Enabled] [bit] NOT NULL DEFAULT ((1)),
    CONSTRAINT [PK_RecurringExpenses] PRIMARY KEY CLUSTERED ([Id] ASC)
);
