/*
 * Serves the recurring-expense pages: a home page that groups weekly, monthly and yearly entries,
 * add and edit forms, a search page whose table rows come from a JSON call, and a
 * confirm-then-delete pair driven from the browser. All data goes through the repository passed to
 * the constructor. Each search call stores its criteria in TempData under a fresh key. That key
 * travels in every row's Edit link, so the Edit post can read the criteria back and return to the
 * search view. The two NonAction helpers at the end build the form dropdowns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using log4net;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Concrete.RecurTypes;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.ExpenseLogger.WebUI.Helpers;
using TORRADOR.ExpenseLogger.WebUI.Models.Expenses;
using TORRADOR.ExpenseLogger.WebUI.Models.RecurringExpenses;
using TORRADOR.ExpenseLogger.WebUI.Models.Shared;
using TORRADOR.Library.Test.Attributes;
using WebExtras.JQDataTables;
using WebExtras.Mvc.Bootstrap;
using WebExtras.Mvc.Core;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [Authorize]
    [HandleError]
    [ElmahErrorHandler]
    public partial class RecurringExpensesController : ControllerBase 
    {
        /// <summary>
        /// One logger shared by every instance; it is used for the setup redirect and for failed
        /// deletes.
        /// </summary>
        private static readonly ILog m_log = LogManager.GetLogger(typeof(RecurringExpensesController));

        /// <summary>
        /// The repository is handed to the base class, and the actions below reach it through
        /// m_repo.
        /// </summary>
        public RecurringExpensesController(ISqlRepository repository) : base(repository) { }

        [HttpGet]
        public virtual ActionResult Index()
        {
            // Until the database is configured, every visit to Index goes to the setup page
            // instead of Home.
            if (!AppConstants.DbConfigured)
            {
                m_log.Debug("TORRADOR.ExpenseLogger.WebUI.Controllers.RecurringExpensesController.Index: Expenses repository database is not yet configured");
                return RedirectToAction(MVC.Setup.SetupDatabase());
            } 
            return RedirectToAction(Actions.Home());
        }
        
        [HttpGet]
        public virtual ViewResult Home()
        {
            var model = new HomeViewModel();
            // Groups weekly entries by the day of the week of their ExpenseDate. For example,
            // entries dated on a Monday and a Friday give two keys, each holding only its own
            // entries. The dictionary values are deferred Where queries, so they are evaluated
            // when the view enumerates them.
            var data = m_repo.GetRecurringExpenses(m_repo.GetRepositoryUser(), ERecurType.Weekly);
            model.WeekDayLevel = (from dow in data.Select(f => f.ExpenseDate.DayOfWeek).Distinct()
                                  select new KeyValuePair<DayOfWeek, IEnumerable<RecurringExpense>>(dow, data.Where(f => f.ExpenseDate.DayOfWeek == dow))).ToDictionary(f => f.Key, v => v.Value);

            data = m_repo.GetRecurringExpenses(m_repo.GetRepositoryUser(), ERecurType.Monthly);
            // Monthly entries are keyed by day of month (1 to 31), so two entries on the 15th of
            // different months share one key.
            model.MonthLevel = (from day in data.Select(f => f.ExpenseDate.Day).Distinct()
                                select new KeyValuePair<int, IEnumerable<RecurringExpense>>(day, data.Where(f => f.ExpenseDate.Day == day))).ToDictionary(f => f.Key, v => v.Value);

            data = m_repo.GetRecurringExpenses(m_repo.GetRepositoryUser(), ERecurType.Yearly);
            // Yearly entries are keyed by the string their date gives under this format. Entries
            // that format to the same text share a key.
            model.YearLevel = (from label in data.Select(f => f.ExpenseDate.Date.ToString("dd-TORRADOR")).Distinct()
                               select new KeyValuePair<string, IEnumerable<RecurringExpense>>(label, data.Where(f => f.ExpenseDate.Date.ToString("dd-TORRADOR") == label))).ToDictionary(f => f.Key, v => v.Value);
          
            return View(MVC.RecurringExpenses.Views.Home, model);
        }
        
        [HttpGet]
        public virtual ActionResult Edit(int id, string sModelId = "")
        {
            // An unknown id yields a 404 instead of an empty form.
            var entity = m_repo.GetRecurringExpense(id);
            if (entity == null)
                return HttpNotFound();
            // SearchModelId carries the search key from the row link, so the post can find the
            // stored search criteria.
            var model = new RecurringExpenseViewModel
                            {
                                RecurringExpense = entity, 
                                SearchModelId = sModelId, 
                                CategoryDropDown = GetDisplayCategories(entity.CategoryId),
                                RecurTypeDropDown = GetDisplayRecurTypes(entity.RecurType)
                            };
            return View(MVC.RecurringExpenses.Views.Edit, model);
        }
      
        [HttpPost]
        public virtual ActionResult Edit(RecurringExpenseViewModel viewModel)
        {
            // TempData entries are dropped after they are read. Each path below that shows the
            // form again must therefore store the search back, or a second submit would lose it.
            var search = TempData[SEARCHMODELPREFIX + viewModel.SearchModelId] as SearchEntityViewModel;

            // The result starts as Success and is replaced by the save result or by an Error built
            // from a thrown exception.
            ProcessResult result = new ProcessResult(ProcessResult.ECode.Success, "", "");

            try
            {
                // The prefix makes the rule-violation keys match the nested RecurringExpense.*
                // form field names, so the errors show next to the right inputs.
                ModelState.AddRuleViolations(viewModel.Validate("RecurringExpense."));

                if (ModelState.IsValid)
                {
                    // Only the editable fields are copied onto the stored entity. Its Id and
                    // UserId stay as loaded from the repository.
                    var entity = m_repo.GetRecurringExpense(viewModel.RecurringExpense.Id);
                    entity.ExpenseDate = viewModel.RecurringExpense.ExpenseDate;
                    entity.CategoryId = viewModel.RecurringExpense.CategoryId;
                    entity.Description = viewModel.RecurringExpense.Description;
                    entity.Amount = viewModel.RecurringExpense.Amount;
                    entity.RecurType = viewModel.RecurringExpense.RecurType;
                    entity.Enabled = viewModel.RecurringExpense.Enabled;
                    
                    result = m_repo.SaveRecurringExpense(entity);
                }
                else
                {
                    TempData[SEARCHMODELPREFIX + viewModel.SearchModelId] = search;
                    // The dropdowns are not posted back, so they are rebuilt with the submitted
                    // values preselected.
                    viewModel.CategoryDropDown = GetDisplayCategories(viewModel.RecurringExpense.CategoryId);
                    viewModel.RecurTypeDropDown = GetDisplayRecurTypes(viewModel.RecurringExpense.RecurType);
                    return View(MVC.RecurringExpenses.Views.Edit,viewModel);
                }
             }
            catch (Exception e)
            {
                // Any exception from validation or saving becomes an Error result and falls
                // through to the failure message below.
                result = new ProcessResult(ProcessResult.ECode.Error, e);
            }
            
            if (result.Code == ProcessResult.ECode.Success)
            {
                // Without a search key the user came from Home, so they are sent back there with
                // the success message.
                if (string.IsNullOrEmpty(viewModel.SearchModelId))
                    return this.RedirectToAction(Actions.Home(), "Recurring expense edited successfully");
                // The stored search keeps its criteria, but its table is replaced with the fresh,
                // empty table settings that the Search action builds.
                search.TableRecords = ((SearchEntityViewModel)Search().Model).TableRecords;
                return this.View(MVC.RecurringExpenses.Views.Search, search, "Recurring expense edited successfully");
            }

            // The message shows the numeric error code and its text from ECodeLookup.
            ModelState.AddModelError("", "Unable to edit Recurring expense. Error code: " + (int)result.Code + ", Description: " + ProcessResult.ECodeLookup[result.Code]);
            TempData[SEARCHMODELPREFIX + viewModel.SearchModelId] = search;
            return this.View(MVC.RecurringExpenses.Views.Edit, viewModel, "Recurring expense editing failed", ActionMessageType.Warning);
        }
        
        [HttpGet]
        public virtual ViewResult Add()
        {
            // A blank form: both dropdowns start on their "Select One" entry.
            var model = new RecurringExpenseViewModel 
            {
                CategoryDropDown = GetDisplayCategories(),
                RecurTypeDropDown = GetDisplayRecurTypes()
            };
            return View(MVC.RecurringExpenses.Views.Add, model);
        }

        [HttpPost]
        public virtual ActionResult Add(RecurringExpenseViewModel model)
        {
            // The same prefixed validation as Edit. On failure the form is shown again with its
            // dropdowns rebuilt.
            ModelState.AddRuleViolations(model.Validate("RecurringExpense."));
            if (!ModelState.IsValid)
            {
                model.CategoryDropDown = GetDisplayCategories(model.RecurringExpense.CategoryId);
                model.RecurTypeDropDown = GetDisplayRecurTypes(model.RecurringExpense.RecurType);
                return View(MVC.RecurringExpenses.Views.Add, model);
            }
            // New entries belong to the repository user, whatever UserId the form posted.
            model.RecurringExpense.UserId = m_repo.GetRepositoryUser().Id;
            var result = m_repo.SaveRecurringExpense(model.RecurringExpense);
            if (result.Code == ProcessResult.ECode.Success) 
                return this.RedirectToAction(Actions.Home(), "Recurring expense added successfully");
            // On a failed save the form is shown again with the code and description of the error.
            ModelState.AddModelError("", "Unable to save recurring expense. Error code: " + (int)result.Code + ", Description: " + ProcessResult.ECodeLookup[result.Code]);
            return View(MVC.RecurringExpenses.Views.Add, model);
        }
      
        [HttpGet]
        public virtual ViewResult Search()
        {
            // The order of these five columns must match the five strings that GetSearchTable
            // builds for each row, because rows are plain arrays.
            var columns = new List<DatatableColumn>
                              {
                                  new DatatableColumn("Expense Date", "keep-center", 15, true, false),
                                  new DatatableColumn("Description"),
                                  new DatatableColumn("Amount", "keep-right", 10),
                                  new DatatableColumn("Enabled", "keep-center", 10, true, false),
                                  new DatatableColumn("Options", "keep-center", 10, true, false)
                              };

            // The table starts sorted on column 0 (Expense Date) ascending, and it loads its rows
            // from the GetSearchResults action.
            var settings = new DatatableSettings(SEARCHTABLEDISPLAYLENGTH, new AASort(0, SortType.Asc), MVC.RecurringExpenses.ActionNames.GetSearchResults, "", "275px") { sDom = "t<'row-fluid'<'span6'i><'span6'p>>", sPaginationType = "bootstrap" };

            // The initial table is empty. Rows arrive only when the browser calls
            // GetSearchResults.
            var records = new DatatableRecords { iTotalDisplayRecords = 0, iTotalRecords = 0 };

            var dataTable = new Datatable("recurringExpenseSearchResults", settings, columns, records);

            var model = new SearchEntityViewModel { TableRecords = dataTable };

            return View(MVC.RecurringExpenses.Views.Search, model);

        }

        [HttpGet]
        public virtual JsonResult GetSearchResults(DatatableFilters filters, string fromDate, string toDate, string description)
        {
            // DateTime.Parse throws a FormatException if either date string cannot be parsed, and
            // ArgumentNullException if it is missing.
            DateTime from = DateTime.Parse(fromDate);
            DateTime to = DateTime.Parse(toDate);
            var records = GetSearchTable(filters, from, to, description);
            return Json(records, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public virtual ContentResult ConfirmDelete(int id)
        {
            // The entity is passed to the partial view even when the id matches nothing.
            RecurringExpense entity = m_repo.GetRecurringExpense(id);

            var model = new ConfirmDeleteViewModel() {RecurringExpense = entity};
            // The partial is rendered to an HTML string and returned as raw content, for the
            // page's script to insert.
            var result =
                this.GetRenderedPartialView(MVC.RecurringExpenses.Views._ConfirmDelete, model);

            return Content(result.ToHtmlString());
        }

        [HttpPost]
        public virtual JsonResult Delete(int id)
        {
            // An unknown id is not an error: nothing is deleted and Success is returned.
            RecurringExpense entity = m_repo.GetRecurringExpense(id);
            ProcessResult result = new ProcessResult(ProcessResult.ECode.Success, "","");
            try
            {
                if (entity != null)
                    m_repo.DeleteRecurringExpense(entity);
                 }
            catch (Exception e)
            {
                // A failed delete is logged here as well as reported to the caller as an Error
                // result.
                m_log.Error("Unable to delete recurring expense", e);
                result = new ProcessResult(ProcessResult.ECode.Error, e);
            }
            JsonProcessResult jsonValidationResult = new JsonProcessResult(result, null);
            // AllowGet lets the JSON be returned whatever the request verb.
            return Json(jsonValidationResult, JsonRequestBehavior.AllowGet);
        }

        #region public helpers

        /// <summary>
        /// Returns a list of categories in a select list item format.
        /// </summary>
        [NonAction]
        public IEnumerable<SelectListItem> GetDisplayCategories(int selectedId = 0)
        {
            // The placeholder uses value -1, so it can never match a real category id.
            var selectList = new List<SelectListItem>();
            selectList.Add(new SelectListItem() { Text = "Select One", Value = "-1" });
            // Categories are listed by description. At most one is marked selected; none are when
            // selectedId is 0 and no category has that id.
            selectList = selectList.Concat(from c in m_repo.AllCategories.OrderBy(x => x.Description)
                           select new SelectListItem
                                      {
                                          Text = c.Description,
                                          Value = c.Id.ToString(),
                                          Selected = c.Id == selectedId
                                      }).ToList();
            return selectList;
        }

        [NonAction]
        public DatatableRecords GetSearchTable(DatatableFilters filters, DateTime fromDate, DateTime toDate, string description)
        {

            // Each call makes a new key. Every Edit link in this page of rows carries it, so Edit
            // can find these criteria in TempData.
            var guid = Guid.NewGuid();
            var searchModel = new SearchEntityViewModel
            {
                FromDate = fromDate,
                ToDate = toDate,
                Description = description
            };
            TempData[SEARCHMODELPREFIX + guid.ToString()] = searchModel;
       
            // Rows are listed by ExpenseDate before any column sort the table requests.
            var data = m_repo.GetRecurringExpenses(fromDate, toDate, null, ERecurType.Never).OrderBy(f => f.ExpenseDate);
            const string linksTemplate = "<a title='Edit this recurring expense' href='{0}'><i class='icon-edit'></i></a>  <a title='Delete this recurring expense' href='javascript:confirmDelete({1})'><i class='icon-remove-sign'></i></a>";
            // The description filter is an ordinal, case-sensitive Contains: "Rent" matches
            // "Monthly Rent" but not "rent". Description text is HTML-encoded, but the links
            // column is left as raw markup.
            var search = from r in data
                         where (string.IsNullOrEmpty(description) || r.Description.Contains(description))
                         select new[]
                                   {
                                       r.ExpenseDate.ToString("dd TORRADOR yy"),
                                       Server.HtmlEncode(r.Description),
                                       AppConstants.Currency + r.Amount.ToString("F02"),
                                       r.Enabled ? "Yes" : "No",
                                       MvcHtmlString.Create(String.Format(linksTemplate, Url.Action(Actions.Edit(r.Id, guid.ToString())), r.Id.ToString())).ToHtmlString()

                                   };
            // The query is deferred, so each Count and the Sort run the filter again. Both totals
            // are the filtered count. aaData is sorted by the requested column, then paged: with
            // iDisplayStart 20 and iDisplayLength 10 it holds rows 21 to 30.
            var records = new DatatableRecords
                              {
                                  sEcho = filters.sEcho,
                                  iTotalDisplayRecords = search.Count(),
                                  iTotalRecords = search.Count(),
                                  aaData = search.Sort(filters.iSortCol_0, filters.SortDirection).Skip(filters.iDisplayStart).Take(filters.iDisplayLength)
                              };
            return records;
        }

        [NonAction]
        public IEnumerable<SelectListItem> GetDisplayRecurTypes(byte selected = RecurType.Select)
        {
            // li keeps the last item built by the loop, so it can be removed afterwards.
            var selectList = new List<SelectListItem>();
            SelectListItem li = null;
            // The placeholder value is RecurType.Select, the same as this method's default, so it
            // is the preselected entry when no value is given.
            selectList.Add(new SelectListItem { Text = "Select One", Value = RecurType.Select.ToString() });

            // One entry per ERecurType value, in the order Enum.GetValues returns them, with its
            // text from ERecurTypeLookup.
            foreach (var rt in Enum.GetValues(typeof(ERecurType)))
            {
                li = new SelectListItem
                         {
                             Text = RecurTypeDefinition.ERecurTypeLookup[(byte) (ERecurType) rt],
                             Value = ((byte) (ERecurType) rt).ToString(),
                             Selected = (((byte) (ERecurType) rt) == selected)
                         };
                selectList.Add(li);
            }
            // The item built last, for the final enum value, is removed, so that recur type never
            // appears in the dropdown.
            selectList.Remove(li);
            return selectList;
        }
        
        #endregion
    }
}
