using System.Data.Linq.Mapping;

namespace TORRADOR.ExpenseLogger.DomainModel.Entities {
   /// <summary>
   /// The recurrence types (see ERecurType). Select is the dropdown's "Select One" placeholder,
   /// which no stored row has.
   /// </summary>
   [Table(Name = "dbo.RecurTypes")]
   public class RecurType {
      public const byte Select = 4;

      [Column(DbType = "TinyInt NOT NULL", IsPrimaryKey = true)]
      public byte Id { get; set; }

      [Column(DbType = "NVarChar(20) NOT NULL", CanBeNull = false)]
      public string Description { get; set; }
   }
}
