/*
 * Marks code with a numeric ID and summary text; it can be applied repeatedly to any target, and
 * derived members do not inherit it.
 */
namespace TORRADOR.Library.Test.Attributes
{
    using System;

    [AttributeUsage(
        AttributeTargets.All,
        AllowMultiple = true
      , Inherited = false)
    ]
    public class TicketAttribute : System.Attribute
    {
        public int ID { get; set; }
        public string Summary { get; set; }
    }
}
