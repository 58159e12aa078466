namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   /// <summary>
   /// Signs users in and out and verifies newly registered users.
   /// </summary>
   public interface IAuthenticationService {
      bool SignIn(string username, string password, out Error.ECode errorCode);
      void SetAuthCookie(string username, bool createPersistentCookie);
      void SignOut();
      bool VerifyUser(string verificationCode, string password);
      string GetRandomPassword(int length);
   }
}
