USE [Expenses];

CREATE TABLE [dbo].[Users] (
    [Id] [int] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](100) NOT NULL,
    [Username] [nvarchar](50) NOT NULL,
    [Password] [nvarchar](50) NOT NULL,
    [Email] [nvarchar](100) NOT NULL,
    [SecretQuestion] [nvarchar](200) NULL,
    [SecretAnswer] [nvarchar](100) NULL,
    [MemberSince] [datetime] NOT NULL,
    [VerifyGuid] [nvarchar](50) NULL,
    [Verified] [bit] NOT NULL DEFAULT ((0)),
    CONSTRAINT [PK_Users] PRIMARY KEY CLUSTERED ([Id] ASC),
    CONSTRAINT [UQ_Users_Username] UNIQUE ([Username]),
    CONSTRAINT [UQ_Users_Email] UNIQUE ([Email])
);
