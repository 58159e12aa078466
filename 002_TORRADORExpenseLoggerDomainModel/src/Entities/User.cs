using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TORRADOR.ExpenseLogger.DomainModel.Entities {
   [Table(Name = "dbo.Users")]
   public class User {
      /// <summary>
      /// Created up front so UsersCategories is never null; the setter assigns into this set rather
      /// than replacing it.
      /// </summary>
      private EntitySet<UsersCategory> _UsersCategories = new EntitySet<UsersCategory>();

      [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
      public int Id { get; set; }

      [Column(DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
      public string Name { get; set; }

      [Column(DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
      public string Username { get; set; }

      [Column(DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
      public string Password { get; set; }

      [Column(DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
      public string Email { get; set; }

      [Column(DbType = "NVarChar(200)")]
      public string SecretQuestion { get; set; }

      [Column(DbType = "NVarChar(100)")]
      public string SecretAnswer { get; set; }

      [Column(DbType = "DateTime NOT NULL")]
      public DateTime MemberSince { get; set; }

      /// <summary>
      /// Stored as text, while VerifyUser looks users up by a parsed Guid.
      /// </summary>
      [Column(DbType = "NVarChar(50)")]
      public string VerifyGuid { get; set; }

      /// <summary>
      /// SignIn refuses users with this false and returns NOT_VERIFIED; VerifyUser sets it.
      /// </summary>
      [Column(DbType = "Bit NOT NULL")]
      public bool Verified { get; set; }

      [Association(Name = "User_UsersCategory", Storage = "_UsersCategories", ThisKey = "Id", OtherKey = "UserID")]
      public EntitySet<UsersCategory> UsersCategories {
         get { return _UsersCategories; }
         set { _UsersCategories.Assign(value); }
      }
   }
}
