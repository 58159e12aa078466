using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using log4net;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.ExpenseLogger.WebUI.Helpers;
using TORRADOR.ExpenseLogger.WebUI.Models.Expenses;
using TORRADOR.ExpenseLogger.WebUI.Models.Shared;
using TORRADOR.Library.Test.Attributes;
using WebExtras.JQDataTables;
using WebExtras.Mvc.Bootstrap;
using WebExtras.Mvc.Core;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [Authorize]
    [ElmahErrorHandler]
    [HandleError]
    public partial class ExpensesController : ControllerBase
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(ExpensesController));

        public ExpensesController(ISqlRepository sqlRepository) : base(sqlRepository) { }

        [HttpGet]
        public virtual ActionResult Index()
        {
            // Until the database is configured, send the user to setup instead of the expense
            // form.
            if (!AppConstants.DbConfigured)
            {
                Log.Debug("TORRADOR.ExpenseLogger.WebUI.Controllers.ExpensesController.Index: Expenses repository database is not yet configured");
                return RedirectToAction(MVC.Setup.SetupDatabase());
            }

            return RedirectToAction(MVC.Expenses.NewExpense());
        }

        [HttpGet]
        public virtual ActionResult NewExpense()
        {
            // A null setting or an unknown description leaves the category at 0, the "Select One"
            // entry.
            Category defaultCategory = AppConstants.DefaultSelectedCategory == null ? null : m_repo.GetCategory(AppConstants.DefaultSelectedCategory);
            short categoryId = defaultCategory == null ? (short)0 : defaultCategory.Id;
            EditExpenseViewModel viewModel = new EditExpenseViewModel
            {
                ExpenseModel = new Expense { ExpenseDate = DateTime.Now, CategoryID = categoryId },
                CategoryDropDown = GetDisplayCategories(categoryId)
            };

            return NewExpenseView(viewModel);
        }

        [HttpPost]
        public virtual ActionResult NewExpense(EditExpenseViewModel model)
        {
            // Keys are prefixed "ExpenseModel." so the errors attach to the nested form fields.
            ModelState.AddRuleViolations(model.Validate("ExpenseModel."));
            if (!ModelState.IsValid)
            {
                // Rebuild the dropdown so the redisplayed form keeps the chosen category selected.
                model.CategoryDropDown = GetDisplayCategories(model.ExpenseModel.CategoryID);
                return NewExpenseView(model);
            }

            // The owner comes from the repository user, never from the posted form.
            model.ExpenseModel.UserID = m_repo.GetRepositoryUser().Id;
            m_repo.SaveExpense(model.ExpenseModel);

            return this.RedirectToAction(MVC.Expenses.NewExpense(), "Expense added successfully");
        }

        [HttpGet]
        public virtual ActionResult Edit(int id, string sModelId = "")
        {
            Expense expense = m_repo.GetExpense(id);
            EditExpenseViewModel viewModel = new EditExpenseViewModel
            {
                ExpenseModel = expense,
                CategoryDropDown = GetDisplayCategories(expense.CategoryID)
            };
            // Carries the search key through the edit form so the post can return to the same
            // search.
            ViewData["SearchModelId"] = sModelId;

            return View(MVC.Expenses.Views.Edit, viewModel);
        }

        [HttpPost]
        public virtual ActionResult Edit(EditExpenseViewModel viewModel, string sModelId)
        {
            var searchEntityViewModel = TempData[SEARCHMODELPREFIX + sModelId] as SearchEntityViewModel;

            ModelState.AddRuleViolations(viewModel.Validate("ExpenseModel."));
            if (!ModelState.IsValid)
            {
                // TempData entries last only until read, so the search is stored again for the
                // next post.
                TempData[SEARCHMODELPREFIX + sModelId] = searchEntityViewModel;
                viewModel.CategoryDropDown = GetDisplayCategories(viewModel.ExpenseModel.CategoryID);
                ViewData["SearchModelId"] = sModelId;
                return View(MVC.Expenses.Views.Edit, viewModel);
            }

            // Only date, category, description and amount are copied onto the stored expense;
            // owner and Id stay as saved.
            Expense expense = m_repo.GetExpense(viewModel.ExpenseModel.Id);
            expense.ExpenseDate = viewModel.ExpenseModel.ExpenseDate;
            expense.CategoryID = viewModel.ExpenseModel.CategoryID;
            expense.Description = viewModel.ExpenseModel.Description;
            expense.Amount = viewModel.ExpenseModel.Amount;
            m_repo.SaveExpense(expense);

            // With no search key, or no search left in TempData, return to the new expense page.
            if (string.IsNullOrEmpty(sModelId) || searchEntityViewModel == null)
                return this.RedirectToAction(MVC.Expenses.NewExpense(), "Expense edited successfully");

            // Rerun the saved search with the standard page length so the results show the edit.
            DatatableFilters filters = new DatatableFilters { iDisplayLength = SEARCHTABLEDISPLAYLENGTH };
            DatatableRecords records = GetSearchTable(filters, searchEntityViewModel.FromDate, searchEntityViewModel.ToDate, searchEntityViewModel.Description);
            searchEntityViewModel.TableRecords = GetEmptySearchDatatable("expenseSearchResults", records);

            return this.View(MVC.Expenses.Views.Search, searchEntityViewModel, "Expense edited successfully");
        }

        [HttpGet]
        public virtual ContentResult ConfirmDelete(int id)
        {
            MvcHtmlString content = this.GetRenderedPartialView(MVC.Expenses.Views._ConfirmDelete, m_repo.GetExpense(id));

            return Content(content.ToHtmlString());
        }

        [HttpPost]
        public virtual JsonResult Delete(int id)
        {
            Expense expense = m_repo.GetExpense(id);

            // A missing expense counts as success, so deleting twice reports no error.
            ProcessResult result = new ProcessResult(ProcessResult.ECode.Success, "", "");
            if (expense != null && !m_repo.DeleteExpense(expense))
                result = new ProcessResult(ProcessResult.ECode.SaveError, "Unable to delete expense", "");

            return Json(new JsonProcessResult(result), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public virtual ActionResult Search()
        {
            SearchEntityViewModel viewModel = new SearchEntityViewModel();

            viewModel.TableRecords = GetEmptySearchDatatable("expenseSearchResults");

            return View(MVC.Expenses.Views.Search, viewModel);
        }

        [HttpGet]
        public virtual JsonResult GetSearchResults(DatatableFilters filters, string fromDate, string toDate, string description)
        {
            // Dates arrive as strings; DateTime.Parse throws if either is null or unreadable.
            DatatableRecords records = GetSearchTable(filters, DateTime.Parse(fromDate), DateTime.Parse(toDate), description);

            return Json(records, JsonRequestBehavior.AllowGet);
        }

        [NonAction]
        public DatatableRecords GetSearchTable(DatatableFilters filters, DateTime fromDate, DateTime toDate, string description)
        {
            // Every search gets a new key, and its criteria go to TempData so the Edit links can
            // find it again.
            Guid g = Guid.NewGuid();

            TempData[SEARCHMODELPREFIX + g.ToString()] = new SearchEntityViewModel { FromDate = fromDate, ToDate = toDate, Description = description };

            string linksTemplate = "<a title='Edit expense' href='{0}'><i class='icon-edit'></i></a>" +
                                   "  <a title='Delete this expense' href='javascript:confirmDelete({1})'><i class='icon-remove-sign'></i></a>";

            // Filtering, sorting and paging run in memory over all of the user's expenses. Both
            // bounds compare dates only, so 1 to 3 March keeps an expense at 23:59 on the 3rd. An
            // empty description matches everything; Contains is case-sensitive.
            var records = m_repo.GetUserExpenses()
                .Where(e => e.ExpenseDate.Date >= fromDate.Date && e.ExpenseDate.Date <= toDate.Date)
                .Where(e => string.IsNullOrEmpty(description) || e.Description.Contains(description))
                .OrderBy(e => e.ExpenseDate)
                .Select(e => new[]
                            {
                                e.ExpenseDate.ToString("dd TORRADOR yy"), Server.HtmlEncode(e.Category.Description), AppConstants.Currency + e.Amount.ToString("F02"), Server.HtmlEncode(e.Description),
                                MvcHtmlString.Create(string.Format(linksTemplate, Url.Action(MVC.Expenses.Edit(e.Id, g.ToString())), e.Id)).ToHtmlString()
                            })
                .ToList();

            // Both totals count the filtered rows; Skip and Take then cut one page, so start 20
            // and length 10 give rows 21 to 30.
            return new DatatableRecords
            {
                sEcho = filters.sEcho,
                iTotalDisplayRecords = records.Count,
                iTotalRecords = records.Count,
                aaData = records.Sort(filters.iSortCol_0, filters.SortDirection)
                    .Skip(filters.iDisplayStart)
                    .Take(filters.iDisplayLength)
            };
        }

        [NonAction]
        public Datatable GetEmptySearchDatatable(string tableID, DatatableRecords records = null)
        {
            List<DatatableColumn> columns = new List<DatatableColumn>
            {
                new DatatableColumn("Expense Date", "keep-center", 12, true, false),
                new DatatableColumn("Category", null, 15, true, false),
                new DatatableColumn("Amount", "keep-right", 10, true, false),
                new DatatableColumn("Description", null, null, true, true),
                new DatatableColumn("Options", "keep-center", 10, false, false),
            };

            // Sorted by the first column, the date, ascending at first; rows come from
            // GetSearchResults.
            DatatableSettings settings = new DatatableSettings(SEARCHTABLEDISPLAYLENGTH, new AASort(0, SortType.Asc), MVC.Expenses.ActionNames.GetSearchResults, "", "275px");
            settings.sDom = "t<'row-fluid'<'span6'i><'span6'p>>";
            settings.sPaginationType = "bootstrap";

            return new Datatable(tableID, settings, columns, records ?? new DatatableRecords());
        }

        /// <summary>
        /// The category dropdown, "Select One" (0) first.
        /// </summary>
        [NonAction]
        public IEnumerable<SelectListItem> GetDisplayCategories(short selectedId)
        {
            // Value "0" means no category chosen and matches the 0 that NewExpense uses when there
            // is no default.
            var selectList = new List<SelectListItem> { new SelectListItem { Text = "Select One", Value = "0" } };
            selectList.AddRange(from c in m_repo.AllCategories.OrderBy(x => x.Description).ToList()
                                select new SelectListItem
                                {
                                    Text = c.Description,
                                    Value = c.Id.ToString(),
                                    Selected = c.Id == selectedId
                                });
            return selectList;
        }

        /// <summary>
        /// The new expense page, with the running totals beside the form.
        /// </summary>
        private ViewResult NewExpenseView(EditExpenseViewModel viewModel)
        {
            // One clock reading, so today, this month and this year all refer to the same moment.
            DateTime now = DateTime.Now;
            TotalStatisticsViewModel totals = new TotalStatisticsViewModel
            {
                Today = m_repo.GetDailySpend(now),
                ActualSpendThisMonth = m_repo.GetMonthlySpend(now.Month, now.Year),
                ProjectedSpendThisMonth = m_repo.GetProjectedMonthlySpend(),
                ActualSpendThisYear = m_repo.GetYearlySpend(now.Year),
                ProjectedSpendThisYear = m_repo.GetProjectedYearlySpend(),
                GrandTotal = m_repo.GetUserExpenses().Sum(e => e.Amount)
            };
            // Equal spend counts as within the projection; only spend strictly above it shows the
            // over image.
            bool overSpent = totals.ActualSpendThisMonth > totals.ProjectedSpendThisMonth;
            totals.StatusImage = overSpent ? Links.Content.Images.status_over_png : Links.Content.Images.status_ok_png;
            totals.StatusImageTip = overSpent ? "This month's spend is over its projection" : "This month's spend is within its projection";
            ViewData["TotalStatistics"] = totals;

            return View(MVC.Expenses.Views.NewExpense, viewModel);
        }
    }
}
