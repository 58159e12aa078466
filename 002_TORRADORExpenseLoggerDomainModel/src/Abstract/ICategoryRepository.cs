using System.Linq;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   public interface ICategoryRepository {
      IQueryable<Category> AllCategories { get; }
      void SaveCategory(Category category);
      bool DeleteCategory(Category category);
      Category GetCategory(int id);
      /// <summary>
      /// Looked up by description text, as NewExpense does with the configured default category
      /// name.
      /// </summary>
      Category GetCategory(string description);
   }
}
