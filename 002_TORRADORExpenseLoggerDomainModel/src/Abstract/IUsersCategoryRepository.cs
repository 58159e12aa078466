using System.Linq;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   public interface IUsersCategoryRepository {
      IQueryable<UsersCategory> AllUsersCategories { get; }
      void SaveUsersCategory(UsersCategory usersCategory);
      bool DeleteUsersCategory(UsersCategory usersCategory);
      /// <summary>
      /// Looked up by user id, not by the UsersCategory row's own Id.
      /// </summary>
      UsersCategory GetUsersCategory(int userId);
   }
}
