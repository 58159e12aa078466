USE [Expenses];
GO
-- One row per category and month: the user's total in that category and month of @year (of
-- every year when @year is NULL), 0 for a month without expenses. A NULL @categoryDescription
-- takes every category.
CREATE PROCEDURE [dbo].[SP_GetCategoryTotals]
    @categoryDescription nvarchar(50) = NULL,
    @year int = NULL,
    @userId int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT c.[Description] AS CategoryDescription, m.[Month], ISNULL(SUM(e.[Amount]), 0.0) AS Amount
    FROM [dbo].[Categories] AS c
    CROSS JOIN (SELECT 1 AS [Month] UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
                UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8
                UNION ALL SELECT 9 UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12) AS m
    LEFT JOIN [dbo].[Expenses] AS e
        ON e.[CategoryID] = c.[Id] AND e.[UserID] = @userId AND MONTH(e.[ExpenseDate]) = m.[Month]
        AND (@year IS NULL OR YEAR(e.[ExpenseDate]) = @year)
    WHERE @categoryDescription IS NULL OR c.[Description] = @categoryDescription
    GROUP BY c.[Description], m.[Month]
    ORDER BY c.[Description], m.[Month];
END
GO
