-- ELMAH's errors are recorded through log4net here: no tables are needed.
USE [Expenses];
