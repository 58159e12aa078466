using System;
using System.Data.Linq.Mapping;

namespace TORRADOR.ExpenseLogger.DomainModel.Entities {
   /// <summary>
   /// An expense that comes back every week, month or year (RecurType holds an ERecurType).
   /// </summary>
   [Table(Name = "dbo.RecurringExpenses")]
   public class RecurringExpense {
      [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
      public int Id { get; set; }

      [Column(DbType = "Int NOT NULL")]
      public int UserId { get; set; }

      /// <summary>
      /// SmallInt, hence short, matching Expense.CategoryID and the category keys.
      /// </summary>
      [Column(DbType = "SmallInt NOT NULL")]
      public short CategoryId { get; set; }

      [Column(DbType = "DateTime NOT NULL")]
      public DateTime ExpenseDate { get; set; }

      [Column(DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
      public string Description { get; set; }

      [Column(DbType = "Float NOT NULL")]
      public double Amount { get; set; }

      /// <summary>
      /// Holds the ERecurType as a byte, the same key RecurTypeDefinition.ERecurTypeLookup uses.
      /// </summary>
      [Column(DbType = "TinyInt NOT NULL")]
      public byte RecurType { get; set; }

      /// <summary>
      /// Bit NOT NULL, so every row must state whether it is enabled.
      /// </summary>
      [Column(DbType = "Bit NOT NULL")]
      public bool Enabled { get; set; }
   }
}
