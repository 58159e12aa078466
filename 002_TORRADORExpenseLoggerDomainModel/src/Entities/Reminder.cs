using System;
using System.Data.Linq.Mapping;

namespace TORRADOR.ExpenseLogger.DomainModel.Entities {
   [Table(Name = "dbo.Reminders")]
   public class Reminder {
      [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
      public int Id { get; set; }

      /// <summary>
      /// Nullable, unlike the user columns of the other entities, so a reminder can have no user.
      /// </summary>
      [Column(DbType = "Int")]
      public int? UserId { get; set; }

      [Column(DbType = "DateTime NOT NULL")]
      public DateTime Date { get; set; }

      [Column(DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
      public string Description { get; set; }

      [Column(DbType = "Bit NOT NULL")]
      public bool SendEmail { get; set; }
   }
}
