using System;
using System.Linq;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   public interface IUserRepository {
      IQueryable<User> AllUsers { get; }
      /// <summary>
      /// Anything but NONE is a failure; VerifyUser relies on that when saving the verified flag.
      /// </summary>
      Error.ECode SaveUser(User user);
      bool DeleteUser(User user);
      User GetUser(int id);
      User GetUser(string username);
      User GetUser(Guid userGuid);
      Error.ECode CheckUserExists(string username, string email);
   }
}
