using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Concrete {
   [Database(Name = "Expenses")]
   public class ExpensesDataContext : DataContext {
      private static readonly MappingSource mappingSource = new AttributeMappingSource();

      public ExpensesDataContext(string connection) : base(connection, mappingSource) {
      }

      /// <summary>
      /// One row per category and month of the year (every year when null) for one user; a null
      /// categoryDescription takes every category.
      /// </summary>
      [Function(Name = "dbo.SP_GetCategoryTotals")]
      public ISingleResult<GetCategoryTotalsResult> SP_GetCategoryTotals(
         [Parameter(DbType = "NVarChar(50)")] string categoryDescription,
         [Parameter(DbType = "Int")] int? year,
         [Parameter(DbType = "Int")] int? userId) {
         IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), categoryDescription, year, userId);
         return (ISingleResult<GetCategoryTotalsResult>)result.ReturnValue;
      }
   }
}
