/*
 * Handles a signed-in user's reminders: listing them for a day, week or month, adding, editing,
 * deleting, emailing one to its owner, and searching by date range and description. Listing and
 * search read through the shared repository `m_repo`, and emails go through the injected
 * `IEmailer`. The chosen display mode is kept in session, so later actions that do not receive a
 * mode reuse the last one picked on `Home`. Search criteria are parked in TempData under a fresh
 * GUID, and that GUID travels in each result row's edit link. This lets a successful edit return
 * to the same search results instead of the reminders home page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using log4net;
using TORRADOR.ExpenseLogger.DomainModel.Abstract;
using TORRADOR.ExpenseLogger.DomainModel.Concrete;
using TORRADOR.ExpenseLogger.DomainModel.Entities;
using TORRADOR.ExpenseLogger.WebUI.Helpers;
using TORRADOR.ExpenseLogger.WebUI.Models.Reminders;
using TORRADOR.ExpenseLogger.WebUI.Models.Shared;
using TORRADOR.Library.Email;
using TORRADOR.Library.Test.Attributes;
using WebExtras.JQDataTables;
using WebExtras.Mvc.Bootstrap;
using WebExtras.Mvc.Core;

namespace TORRADOR.ExpenseLogger.WebUI.Controllers
{
    [Ticket(ID = 8, Summary = "Add reminder service")]
    [Authorize]
    [ElmahErrorHandler]
    [HandleError]
    public partial class RemindersController : ControllerBase
    {
        /// <summary>
        /// One logger shared by every instance of the controller.
        /// </summary>
        static readonly ILog Log = LogManager.GetLogger(typeof(RemindersController));

        /// <summary>
        /// Used only by `SendReminderEmail` to fetch the reminder template and send the message.
        /// </summary>
        private readonly IEmailer m_emailer;

        public RemindersController(ISqlRepository sqlRepository, IEmailer emailer) : base(sqlRepository)
        {
            m_emailer = emailer;
        }

        [HttpGet]
        public virtual ActionResult Index()
        {
            // Until the database is configured the user is sent to setup, so no repository call is
            // attempted.
            if (AppConstants.DbConfigured == false)
            {
                Log.Debug("TORRADOR.ExpenseLogger.WebUI.Controllers.RemindersController.Index: Expenses repository database is not yet configured");
                return RedirectToAction(MVC.Setup.SetupDatabase());
            }

            // With no date or mode supplied, the home page opens on today in daily mode.
            return RedirectToAction(MVC.Reminders.Home(DateTime.Now.Ticks, (int)RemindersDisplayMode.Daily));
        }

        // The display mode last chosen in this user's session; day by default.
        int m_displayMode
        {
            // Session values are stored as objects, so `as int?` yields null when the key is
            // absent or holds another type, and daily mode is then used.
            get { return Session["RemindersDisplayMode"] as int? ?? (int)RemindersDisplayMode.Daily; }
            set { Session["RemindersDisplayMode"] = value; }
        }

        [Ticket(ID = 17, Summary = "Add ability to show weekly and monthly reminders via one click")]
        [HttpGet]
        public virtual ActionResult Home(long? ticks, int? mode)
        {
            DateTime remindersDate = ticks == null ? DateTime.Now : new DateTime((long)ticks);
            // Storing the mode here is what later `ConfirmDelete`, `SendReminderEmail` and the
            // POST `Home` read back.
            m_displayMode = mode == null ? (int)RemindersDisplayMode.Daily : (int)mode;
            ViewData["RemindersDisplayMode"] = m_displayMode;

            HomeViewModel viewModel = new HomeViewModel();
            viewModel.RemindersDate = remindersDate;
            viewModel.DisplayMode = m_displayMode;

            switch (m_displayMode)
            {
                case RemindersDisplayMode.Daily:
                    viewModel.Reminders = m_repo.GetReminders(remindersDate);
                    break;
                case RemindersDisplayMode.Weekly:
                    // `DayOfWeek` counts Sunday as 0, so weeks run Sunday to Saturday; for a
                    // Wednesday (3) diff is -3, giving the Sunday three days back through the
                    // Saturday three days ahead.
                    int diff = -(int)remindersDate.DayOfWeek;

                    viewModel.Reminders = m_repo.GetReminders(remindersDate.AddDays(diff), remindersDate.AddDays(6 + diff));
                    break;
                case RemindersDisplayMode.Monthly:
                    // Runs from day 1 to the month's last day from `DaysInMonth`, so a 30-day
                    // month gives days 1 to 30, including leap-year February.
                    viewModel.Reminders = m_repo.GetReminders(
                        new DateTime(remindersDate.Year, remindersDate.Month, 1),
                        new DateTime(remindersDate.Year, remindersDate.Month, DateTime.DaysInMonth(remindersDate.Year, remindersDate.Month)));

                    break;
                // An unrecognised mode leaves `Reminders` unset on the view model.
                default:
                    break;
            }


            return View(MVC.Reminders.Views.Home, viewModel);
        }

        [HttpPost]
        public virtual ActionResult Home(HomeViewModel model)
        {
            // Only the date comes from the posted form; the mode is taken from session, so
            // changing the date keeps the current view mode.
            return RedirectToAction(MVC.Reminders.Home(model.RemindersDate.Ticks, m_displayMode));
        }

        [HttpGet]
        public virtual ActionResult Add()
        {
            ReminderViewModel viewModel = new ReminderViewModel();
            // New reminders are owned by the repository's current user.
            viewModel.Reminder.UserId = m_repo.GetRepositoryUser().Id;

            return View(MVC.Reminders.Views.Add, viewModel);
        }

        [HttpPost]
        public virtual ActionResult Add(ReminderViewModel model)
        {
            // The "Reminder." prefix makes validation errors line up with the nested `Reminder`
            // fields bound by the form.
            ModelState.AddRuleViolations(model.Validate("Reminder."));
            if (!ModelState.IsValid)
                return View(MVC.Reminders.Views.Add, model);

            ProcessResult result = m_repo.SaveReminder(model.Reminder);
            if (result.Code == ProcessResult.ECode.Success)
                return this.RedirectToAction(MVC.Reminders.Home(), "Reminder added successfully");

            // The numeric code and its text from `ECodeLookup` are shown as a form-level error
            // while the entered values stay on the form.
            ModelState.AddModelError("", "Unable to save reminder. Error code: " + (int)result.Code + ", Description: " + ProcessResult.ECodeLookup[result.Code]);
            return View(MVC.Reminders.Views.Add, model);
        }

        [HttpGet]
        public virtual ContentResult ConfirmDelete(int id)
        {
            Reminder reminder = m_repo.GetReminder(id);

            ConfirmDeleteViewModel viewModel = new ConfirmDeleteViewModel();
            viewModel.Reminder = reminder;
            viewModel.DisplayMode = m_displayMode;

            // The partial is rendered to a string and returned as raw HTML content, not as a full
            // view.
            MvcHtmlString content = this.GetRenderedPartialView(MVC.Reminders.Views._ConfirmDelete, viewModel);

            return Content(content.ToHtmlString());
        }

        [HttpPost]
        public virtual JsonResult Delete(int id)
        {
            Reminder reminder = m_repo.GetReminder(id);

            // Starts as success, so an id with no matching reminder reports success without
            // deleting anything.
            ProcessResult result = new ProcessResult(ProcessResult.ECode.Success, "", "");

            try
            {
                if (reminder != null)
                    result = m_repo.DeleteReminder(reminder);
            }
            catch (Exception exception)
            {
                Log.Error("Unable to delete reminder", exception);
                // Any exception from the delete is logged and turned into a `SaveError` result
                // instead of escaping the JSON call.
                result = new ProcessResult(ProcessResult.ECode.SaveError, exception);
            }

            JsonProcessResult jsonResult = new JsonProcessResult(result);
            return Json(jsonResult, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public virtual ActionResult Edit(int id, string sModelId = "")
        {
            ReminderViewModel viewModel = new ReminderViewModel();
            viewModel.Reminder = m_repo.GetReminder(id);
            // The search id, empty when the edit did not come from search results, is carried
            // through the form so the POST can find the stored search criteria.
            viewModel.SearchModelId = sModelId;

            return View(MVC.Reminders.Views.Edit, viewModel);
        }

        [HttpPost]
        public virtual ActionResult Edit(ReminderViewModel viewModel)
        {
            // Reading TempData marks the entry for removal after this request, which is why each
            // path that returns to the edit form stores it again.
            var searchEntityViewModel = TempData[SEARCHMODELPREFIX + viewModel.SearchModelId] as SearchEntityViewModel;

            ProcessResult result = new ProcessResult(ProcessResult.ECode.Success, "", "");

            try
            {
                ModelState.AddRuleViolations(viewModel.Validate("Reminder."));
                if (ModelState.IsValid)
                {
                    // Only date, description and the email flag are copied onto the stored
                    // reminder; other stored fields such as the owner stay as they were.
                    Reminder reminder = m_repo.GetReminder(viewModel.Reminder.Id);

                    reminder.Date = viewModel.Reminder.Date;
                    reminder.Description = viewModel.Reminder.Description;
                    reminder.SendEmail = viewModel.Reminder.SendEmail;

                    result = m_repo.SaveReminder(reminder);
                }
                else
                {
                    // On validation failure the search criteria are put back so a corrected
                    // resubmit can still return to the search.
                    TempData[SEARCHMODELPREFIX + viewModel.SearchModelId] = searchEntityViewModel;
                    return View(MVC.Reminders.Views.Edit, viewModel);
                }
            }
            catch (Exception exception)
            {
                // Any exception while loading or saving is reported through the same error message
                // as a failed save.
                result = new ProcessResult(ProcessResult.ECode.SaveError, exception);
            }

            if (result.Code == ProcessResult.ECode.Success)
            {
                // Without a search id or stored criteria there is no search to return to, so the
                // user goes to the reminders home page.
                if (string.IsNullOrEmpty(viewModel.SearchModelId) || searchEntityViewModel == null)
                    return this.RedirectToAction(MVC.Reminders.Home(), "Reminder edited successfully");

                DatatableFilters filters = new DatatableFilters { iDisplayLength = SEARCHTABLEDISPLAYLENGTH };
                // Re-running the search also stores its criteria under a new GUID, so the
                // refreshed result links keep working for further edits.
                DatatableRecords records = GetSearchTable(filters, searchEntityViewModel.FromDate, searchEntityViewModel.ToDate, searchEntityViewModel.Description);

                searchEntityViewModel.TableRecords = GetEmptySearchDatatable("reminderSearchResults", records);

                return this.View(MVC.Reminders.Views.Search, searchEntityViewModel, "Reminder edited successfully");
            }

            ModelState.AddModelError("", "Unable to edit reminder. Error code: " + (int)result.Code + ", Description: " + ProcessResult.ECodeLookup[result.Code]);

            // Kept again so a retry after a failed save can still return to the search.
            TempData[SEARCHMODELPREFIX + viewModel.SearchModelId] = searchEntityViewModel;

            return this.View(MVC.Reminders.Views.Edit, viewModel, "Reminder editing failed", ActionMessageType.Error);
        }

        [HttpGet]
        public virtual ActionResult SendReminderEmail(int id)
        {
            Reminder reminder = m_repo.GetReminder(id);
            if (reminder != null)
            {
                User user = m_repo.GetUser((int)reminder.UserId);
                string template = m_emailer.GetTemplate(EmailTemplates.REMINDER);

                // The template is a composite format string: `{0}` receives the user's name and
                // `{1}` the reminder description.
                string body = string.Format(template, user.Name, reminder.Description);

                try
                {
                    m_emailer.SendMail(user.Email, "ExpenseLogger System: Reminder for " + reminder.Date.ToString("dd-TORRADOR-yyyy"), body);
                }
                catch (Exception exception)
                {
                    Log.Error("TORRADOR.ExpenseLogger.WebUI.Controllers.RemindersController.SendReminderEmail: Sending email failed", exception);

                    // On a send failure the user returns to the reminder's own date in the current
                    // mode, with an error message.
                    return this.RedirectToAction(MVC.Reminders.Home(reminder.Date.Ticks, m_displayMode), "Email sending failed", ActionMessageType.Error);
                }
            }

            // A missing reminder falls back to today's date for the redirect.
            long reminderTicks = reminder != null ? reminder.Date.Ticks : DateTime.Now.Ticks;
            if (reminder == null)
                return this.RedirectToAction(MVC.Reminders.Home(reminderTicks, m_displayMode), "No such reminder: no email was sent", ActionMessageType.Error);
            return this.RedirectToAction(MVC.Reminders.Home(reminderTicks, m_displayMode), "Email sent successfully");
        }

        [HttpGet]
        public virtual ActionResult Search()
        {
            SearchEntityViewModel viewModel = new SearchEntityViewModel();

            viewModel.TableRecords = GetEmptySearchDatatable("reminderSearchResults");

            return View(MVC.Reminders.Views.Search, viewModel);
        }


        [HttpGet]
        public virtual JsonResult GetSearchResults(DatatableFilters filters, string fromDate, string toDate, string description)
        {
            // `DateTime.Parse` uses the current culture and throws on a null or unparseable value,
            // so both dates must come in a parseable form.
            DateTime fromDateDT = DateTime.Parse(fromDate);
            DateTime toDateDT = DateTime.Parse(toDate);

            DatatableRecords records = GetSearchTable(filters, fromDateDT, toDateDT, description);

            return Json(records, JsonRequestBehavior.AllowGet);
        }

        [NonAction]
        public DatatableRecords GetSearchTable(DatatableFilters filters, DateTime fromDate, DateTime toDate, string description)
        {
            // A fresh GUID each call keys this search's criteria in TempData; the same GUID is
            // embedded in every row's edit link.
            Guid g = Guid.NewGuid();

            TempData[SEARCHMODELPREFIX + g.ToString()] = new SearchEntityViewModel { FromDate = fromDate, ToDate = toDate, Description = description };

            var reminders = m_repo.GetReminders(fromDate, toDate);

            string linksTemplate = "<a title='Send reminder email' href='{0}'><i class='icon-envelope'></i></a>" +
                                   "  <a title='Edit reminder' href='{1}'><i class='icon-edit'></i></a>" +
                                   "  <a title='Delete this expense' href='javascript:confirmDelete({2})'><i class='icon-remove-sign'></i></a>";

            // An empty description matches all; otherwise `Contains` does an ordinal,
            // case-sensitive substring match.
            var records = reminders.Where(r => string.IsNullOrEmpty(description) || r.Description.Contains(description))
                .Select(r => new[]
                            {
                                r.Date.ToString("dd TORRADOR yy"), Server.HtmlEncode(r.Description),
                                MvcHtmlString.Create(string.Format(linksTemplate, Url.Action(MVC.Reminders.SendReminderEmail(r.Id)), Url.Action(MVC.Reminders.Edit(r.Id, g.ToString())), r.Id)).ToHtmlString()
                            });

            // Both totals are the filtered count; sorting and paging then cut the page, e.g. start
            // 20 with length 10 gives sorted rows 21 to 30.
            var datatable = new DatatableRecords
            {
                sEcho = filters.sEcho,
                iTotalDisplayRecords = records.Count(),
                iTotalRecords = records.Count(),
                aaData = records.Sort(filters.iSortCol_0, filters.SortDirection)
                    .Skip(filters.iDisplayStart)
                    .Take(filters.iDisplayLength)
            };

            return datatable;
        }

        [NonAction]
        public Datatable GetEmptySearchDatatable(string tableID, DatatableRecords records = null)
        {
            // Build the columns...
            List<DatatableColumn> columns = new List<DatatableColumn>
            {
                new DatatableColumn("Reminder Date", "keep-center", 15, true, false),
                new DatatableColumn("Description", null, null, true, true),
                new DatatableColumn("Options", "keep-center", 12, true, false),
            };

            // Build the options...
            DatatableSettings settings = new DatatableSettings(SEARCHTABLEDISPLAYLENGTH, new AASort(0, SortType.Asc), MVC.Expenses.ActionNames.GetSearchResults, "", "275px");
            // DataTables layout: table first, then a row with the info text and pager side by
            // side.
            settings.sDom = "t<'row-fluid'<'span6'i><'span6'p>>";
            settings.sPaginationType = "bootstrap";

            // With no records passed, the table starts empty and is filled by later search
            // requests.
            records = records ?? new DatatableRecords();

            return new Datatable(tableID, settings, columns, records);
        }
    }
}
