using System;
using System.Security.Cryptography;
using System.Web.Security;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Entities;

namespace TORRADOR.ExpenseLogger.DomainModel.Concrete {
   /// <summary>
   /// Checks users against the repository and keeps the sign-in in a forms-authentication cookie.
   /// </summary>
   public class SqlAuthenticationService : IAuthenticationService {
      /// <summary>
      /// Look-alike characters (l, I, O, 0, 1) are left out, which leaves 57 characters.
      /// </summary>
      private const string PasswordCharacters = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

      private readonly ISqlRepository m_repo;

      public SqlAuthenticationService(ISqlRepository repository) {
         m_repo = repository;
      }

      /// <summary>
      /// The checks run in this order, so NOT_VERIFIED is only reported once the password matches.
      /// </summary>
      public bool SignIn(string username, string password, out Error.ECode errorCode) {
         User user = m_repo.GetUser(username);
         if (user == null) {
            errorCode = Error.ECode.UNKNOWN_USER;
         } else if (user.Password != password) {
            errorCode = Error.ECode.WRONG_PASSWORD;
         } else if (!user.Verified) {
            errorCode = Error.ECode.NOT_VERIFIED;
         } else {
            errorCode = Error.ECode.NONE;
         }
         return errorCode == Error.ECode.NONE;
      }

      public void SetAuthCookie(string username, bool createPersistentCookie) {
         FormsAuthentication.SetAuthCookie(username, createPersistentCookie);
      }

      public void SignOut() {
         FormsAuthentication.SignOut();
      }

      /// <summary>
      /// Marks the user holding this verification code as verified when the password is theirs.
      /// </summary>
      public bool VerifyUser(string verificationCode, string password) {
         Guid code;
         // A code that is not a GUID fails without touching the repository.
         if (!Guid.TryParse(verificationCode, out code)) { return false; }

         User user = m_repo.GetUser(code);
         if (user == null || user.Password != password) { return false; }

         user.Verified = true;
         // Verification only counts when the save reports NONE.
         return m_repo.SaveUser(user) == Error.ECode.NONE;
      }

      public string GetRandomPassword(int length) {
         byte[] random = new byte[length];
         using (RandomNumberGenerator generator = RandomNumberGenerator.Create()) {
            generator.GetBytes(random);
         }
         char[] password = new char[length];
         for (int i = 0; i < length; i++) {
            // Each random byte picks a character by remainder: byte 60 gives index 60 % 57 = 3,
            // which is 'd'.
            password[i] = PasswordCharacters[random[i] % PasswordCharacters.Length];
         }
         return new string(password);
      }
   }
}
