-- Creates the Expenses database from master.
USE [master];
IF DB_ID(N'Expenses') IS NULL CREATE DATABASE [Expenses];
