using System.Collections.Generic;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   /// <summary>
   /// Result codes of the user and authentication services.
   /// </summary>
   public static class Error {
      public enum ECode {
         /// <summary>
         /// NONE is 0, the enum default, and is the only code callers treat as success.
         /// </summary>
         NONE = 0,
         GENERIC = 1,
         UNIQUE_ALIAS = 2,
         UNIQUE_EMAIL = 3,
         UNKNOWN_USER = 4,
         WRONG_PASSWORD = 5,
         NOT_VERIFIED = 6
      }

      /// <summary>
      /// Every ECode needs an entry here, since reading a missing key through the indexer throws
      /// KeyNotFoundException.
      /// </summary>
      public static readonly Dictionary<ECode, string> ECodeLookup = new Dictionary<ECode, string> {
         { ECode.NONE, "Success" },
         { ECode.GENERIC, "An error occurred while saving. Please try again" },
         { ECode.UNIQUE_ALIAS, "Username already exists" },
         { ECode.UNIQUE_EMAIL, "Email address already exists" },
         { ECode.UNKNOWN_USER, "No user with that username exists" },
         { ECode.WRONG_PASSWORD, "The password is incorrect" },
         { ECode.NOT_VERIFIED, "This account has not been verified yet. Please follow the link in the verification email" }
      };
   }
}
