using System;
using WebExtras.JQDataTables;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Shared
{
    /// <summary>
    /// Search view model
    /// </summary>
    public class SearchEntityViewModel
    {
        /// <summary>
        /// Search criteria start date
        /// </summary>
        public DateTime FromDate
        {
            // The default is one day before construction time, not midnight.
            get;
            set;
        }

        /// <summary>
        /// Search criteria end date
        /// </summary>
        public DateTime ToDate
        {
            // The default is the moment of construction, so the default range covers the last 24
            // hours.
            get;
            set;
        }

        /// <summary>
        /// Description
        /// </summary>
        public String Description
        {
            get;
            set;
        }

        /// <summary>
        /// Data table filters
        /// </summary>
        public Datatable TableRecords
        {
            get;
            set;
        }


        /// <summary>
        /// Default constructor
        /// </summary>
        public SearchEntityViewModel()
        {
            // Both bounds come from separate DateTime.Now calls, so the range can be a little over
            // one day.
            FromDate = DateTime.Now.AddDays(-1);
            ToDate = DateTime.Now;

        }
    }
}
