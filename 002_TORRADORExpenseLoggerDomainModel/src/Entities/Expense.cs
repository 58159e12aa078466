using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TORRADOR.ExpenseLogger.DomainModel.Entities {
   [Table(Name = "dbo.Expenses")]
   public class Expense {
      /// <summary>
      /// A deferred reference loaded through CategoryID; the search table reads
      /// e.Category.Description for every row.
      /// </summary>
      private EntityRef<Category> _Category;

      /// <summary>
      /// Zero until inserted; AutoSync copies the identity back after the insert.
      /// </summary>
      [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
      public int Id { get; set; }

      [Column(DbType = "Int NOT NULL")]
      public int UserID { get; set; }

      [Column(DbType = "SmallInt NOT NULL")]
      public short CategoryID { get; set; }

      [Column(DbType = "DateTime NOT NULL")]
      public DateTime ExpenseDate { get; set; }

      [Column(DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
      public string Description { get; set; }

      [Column(DbType = "Float NOT NULL")]
      public double Amount { get; set; }

      [Association(Name = "Category_Expense", Storage = "_Category", ThisKey = "CategoryID", OtherKey = "Id", IsForeignKey = true)]
      public Category Category {
         get { return _Category.Entity; }
         set { _Category.Entity = value; }
      }
   }
}
