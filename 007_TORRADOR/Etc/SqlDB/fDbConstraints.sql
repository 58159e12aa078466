USE [Expenses];

ALTER TABLE [dbo].[UsersCategories] ADD CONSTRAINT [FK_UsersCategories_Users] FOREIGN KEY ([UserID]) REFERENCES [dbo].[Users] ([Id]);
ALTER TABLE [dbo].[UsersCategories] ADD CONSTRAINT [FK_UsersCategories_Categories] FOREIGN KEY ([DefaultCategoryID]) REFERENCES [dbo].[Categories] ([Id]);
ALTER TABLE [dbo].[Expenses] ADD CONSTRAINT [FK_Expenses_Users] FOREIGN KEY ([UserID]) REFERENCES [dbo].[Users] ([Id]);
ALTER TABLE [dbo].[Expenses] ADD CONSTRAINT [FK_Expenses_Categories] FOREIGN KEY ([CategoryID]) REFERENCES [dbo].[Categories] ([Id]);
ALTER TABLE [dbo].[Reminders] ADD CONSTRAINT [FK_Reminders_Users] FOREIGN KEY ([UserId]) REFERENCES [dbo].[Users] ([Id]);
ALTER TABLE [dbo].[RecurringExpenses] ADD CONSTRAINT [FK_RecurringExpenses_Users] FOREIGN KEY ([UserId]) REFERENCES [dbo].[Users] ([Id]);
ALTER TABLE [dbo].[RecurringExpenses] ADD CONSTRAINT [FK_RecurringExpenses_Categories] FOREIGN KEY ([CategoryId]) REFERENCES [dbo].[Categories] ([Id]);
ALTER TABLE [dbo].[RecurringExpenses] ADD CONSTRAINT [FK_RecurringExpenses_RecurTypes] FOREIGN KEY ([RecurType]) REFERENCES [dbo].[RecurTypes] ([Id]);
