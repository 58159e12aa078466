using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TORRADOR.ExpenseLogger.DomainModel.Entities {
   /// <summary>
   /// A user's default category.
   /// </summary>
   [Table(Name = "dbo.UsersCategories")]
   public class UsersCategory {
      private EntityRef<Category> _Category;

      [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
      public int Id { get; set; }

      [Column(DbType = "Int NOT NULL")]
      public int UserID { get; set; }

      /// <summary>
      /// Joined to Category by the association below; it is short to match the SmallInt category
      /// key.
      /// </summary>
      [Column(DbType = "SmallInt NOT NULL")]
      public short DefaultCategoryID { get; set; }

      [Association(Name = "Category_UsersCategory", Storage = "_Category", ThisKey = "DefaultCategoryID", OtherKey = "Id", IsForeignKey = true)]
      public Category Category {
         get { return _Category.Entity; }
         set { _Category.Entity = value; }
      }
   }
}
