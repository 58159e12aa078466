using System.Data.Linq.Mapping;

namespace TORRADOR.ExpenseLogger.DomainModel.Entities {
   /// <summary>
   /// An expense category; UserID is null for the categories every user shares.
   /// </summary>
   [Table(Name = "dbo.Categories")]
   public class Category {
      [Column(AutoSync = AutoSync.OnInsert, DbType = "SmallInt NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
      public short Id { get; set; }

      [Column(DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
      public string Description { get; set; }

      [Column(DbType = "Int")]
      public int? UserID { get; set; }
   }
}
