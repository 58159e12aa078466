namespace TORRADOR.ExpenseLogger.DomainModel.Concrete.RecurTypes {
   /// <summary>
   /// How often a recurring expense comes back; the values are the rows of dbo.RecurTypes.
   /// Never stays last: it means "any type" in searches and is left out of the dropdown, which
   /// shows RecurType.Select (4) as its placeholder.
   /// </summary>
   public enum ERecurType : byte {
      Weekly = 1,
      Monthly = 2,
      Yearly = 3,
      Never = 5
   }
}
