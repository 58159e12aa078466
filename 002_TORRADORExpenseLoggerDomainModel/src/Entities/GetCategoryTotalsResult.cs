using System.Data.Linq.Mapping;

namespace TORRADOR.ExpenseLogger.DomainModel.Entities {
   /// <summary>
   /// A row of SP_GetCategoryTotals: one category's total for one month.
   /// </summary>
   public class GetCategoryTotalsResult {
      [Column(DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
      public string CategoryDescription { get; set; }

      [Column(DbType = "Int NOT NULL")]
      public int Month { get; set; }

      [Column(DbType = "Float")]
      public double? Amount { get; set; }
   }
}
