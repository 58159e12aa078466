-- User-defined functions: the Expenses database has none.
USE [Expenses];
