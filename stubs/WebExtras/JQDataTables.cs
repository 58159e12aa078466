// Stand-in for the WebExtras library's jQuery DataTables classes (no registry here serves
// WebExtras): only the members the web app calls. They carry what the DataTables 1.10 plug-in
// needs in its legacy server-side protocol (sEcho, iDisplayStart, iDisplayLength, iSortCol_0,
// sSortDir_0 in; sEcho, iTotalRecords, iTotalDisplayRecords, aaData out); the views turn a
// Datatable into the table and its script.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WebExtras.JQDataTables
{
    public enum SortType
    {
        Asc,
        Desc
    }

    public class AASort
    {
        public AASort(int column, SortType sortType)
        {
            Column = column;
            SortType = sortType;
        }

        public int Column { get; private set; }
        public SortType SortType { get; private set; }
    }

    public class DatatableColumn
    {
        public DatatableColumn(string sTitle, string cssClass = null, int? widthPercent = null, bool bSortable = true, bool bSearchable = true)
        {
            this.sTitle = sTitle;
            CssClass = cssClass;
            WidthPercent = widthPercent;
            this.bSortable = bSortable;
            this.bSearchable = bSearchable;
        }

        public string sTitle { get; private set; }
        public string CssClass { get; private set; }
        public int? WidthPercent { get; private set; }
        public bool bSortable { get; private set; }
        public bool bSearchable { get; private set; }
    }

    public class DatatableSettings
    {
        public DatatableSettings(int iDisplayLength, AASort aaSorting, string sAjaxSource, string sScrollX, string sScrollY)
        {
            this.iDisplayLength = iDisplayLength;
            this.aaSorting = aaSorting;
            this.sAjaxSource = sAjaxSource;
            this.sScrollY = sScrollY;
        }

        public int iDisplayLength { get; private set; }
        public AASort aaSorting { get; private set; }
        public string sAjaxSource { get; private set; }
        public string sScrollY { get; private set; }
        public string sDom { get; set; }
        public string sPaginationType { get; set; }
    }

    /// <summary>
    /// One page of rows answering a DataTables request.
    /// </summary>
    public class DatatableRecords
    {
        public DatatableRecords()
        {
            aaData = new string[0][];
        }

        public string sEcho { get; set; }
        public int iTotalRecords { get; set; }
        public int iTotalDisplayRecords { get; set; }
        public IEnumerable<string[]> aaData { get; set; }
    }

    /// <summary>
    /// The paging and sorting of a DataTables request, bound from its query string.
    /// </summary>
    public class DatatableFilters
    {
        public string sEcho { get; set; }
        public int iDisplayStart { get; set; }
        public int iDisplayLength { get; set; }
        public int iSortCol_0 { get; set; }
        public string sSortDir_0 { get; set; }

        public SortType SortDirection
        {
            get { return string.Equals(sSortDir_0, "desc", StringComparison.OrdinalIgnoreCase) ? SortType.Desc : SortType.Asc; }
        }
    }

    public class Datatable
    {
        public Datatable(string id, DatatableSettings settings, IEnumerable<DatatableColumn> columns, DatatableRecords records)
        {
            ID = id;
            Settings = settings;
            Columns = columns.ToList();
            Records = records;
        }

        public string ID { get; private set; }
        public DatatableSettings Settings { get; private set; }
        public List<DatatableColumn> Columns { get; private set; }
        public DatatableRecords Records { get; private set; }
    }

    public static class DatatableExtensions
    {
        /// <summary>
        /// Orders rows by the text of one column.
        /// </summary>
        public static IEnumerable<string[]> Sort(this IEnumerable<string[]> rows, int column, SortType direction)
        {
            return direction == SortType.Desc
                ? rows.OrderByDescending(r => r[column], StringComparer.CurrentCulture)
                : rows.OrderBy(r => r[column], StringComparer.CurrentCulture);
        }
    }
}
