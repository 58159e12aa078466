using System;
using System.Collections.Generic;

namespace TORRADOR.ExpenseLogger.DomainModel.Abstract {
   /// <summary>
   /// Outcome of a repository operation: a code, a message, and the details (such as the
   /// exception's text) of a failure.
   /// </summary>
   public class ProcessResult {
      public enum ECode {
         Success = 0,
         Error = 1,
         SaveError = 2
      }

      public static readonly Dictionary<ECode, string> ECodeLookup = new Dictionary<ECode, string> {
         { ECode.Success, "Success" },
         { ECode.Error, "An error occurred" },
         { ECode.SaveError, "Unable to save changes" }
      };

      public ECode Code { get; private set; }
      public string Message { get; private set; }
      public string Details { get; private set; }

      public ProcessResult(ECode code, string message, string details) {
         Code = code;
         Message = message;
         Details = details;
      }

      public ProcessResult(ECode code, Exception exception)
         : this(code, exception.Message, exception.ToString()) {
      }
   }
}
