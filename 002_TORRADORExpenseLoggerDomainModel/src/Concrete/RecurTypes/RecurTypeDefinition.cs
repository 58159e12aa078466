using System.Collections.Generic;

namespace TORRADOR.ExpenseLogger.DomainModel.Concrete.RecurTypes {
   /// <summary>
   /// Keyed by byte to match RecurringExpense.RecurType's TinyInt column; each new ERecurType needs
   /// an entry here.
   /// </summary>
   public static class RecurTypeDefinition {
      /// <summary>
      /// Display text of each ERecurType value.
      /// </summary>
      public static readonly Dictionary<byte, string> ERecurTypeLookup = new Dictionary<byte, string> {
         { (byte)ERecurType.Weekly, "Weekly" },
         { (byte)ERecurType.Monthly, "Monthly" },
         { (byte)ERecurType.Yearly, "Yearly" },
         { (byte)ERecurType.Never, "Never" }
      };
   }
}
