-- Drops the Expenses database, so that the scripts after this one build it anew.
USE [master];
IF DB_ID(N'Expenses') IS NOT NULL DROP DATABASE [Expenses];
