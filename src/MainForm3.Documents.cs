/*
 * Opens, refreshes and reports on the schedule documents that MainForm3 shows as MDI child
 * windows, and runs the start-up license, user-count, build-id, file and activation checks. A
 * document is identified throughout by an employee name plus the first day of its month, and open
 * children are found by walking MdiChildren and comparing those two values. Three bulk opens (year
 * report, calendar period, print selection) skip names already open, build the missing
 * ScheduleBuilder2 objects on worker threads with Parallel.ForEach over index ranges, and store
 * each result only in its own array slot. Once the loop ends, the calling thread wraps each
 * builder in a view chosen by department and SettingsStore.GetMode and opens it through
 * ActivateOrOpenChild and OpenChildWindow, which wire the view's handlers into this form. Counts
 * of opened and already-open documents then feed the summary message boxes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using Grafik;


    internal sealed partial class MainForm3 : Form
    {
        /// <summary>
        /// Opens one document per work-time row from employeeRegistry, using the row's name and the
        /// month of its DATA. If any build reports an error, no document from this call is opened
        /// and only the error box is shown.
        /// </summary>
        private void BuildYearReports()
        {
            int count;
            var rows = employeeRegistry.GetWorkTimeRows();
            count = rows.GetCount();
            string message = null;
            bool proceed = true;
            if (count > 0)
            {
                // One slot per row, so the opening loop below keeps row order no matter which
                // thread built which builder.
                ScheduleBuilder2[] builders = new ScheduleBuilder2[count];
                // Partitioner.Create(0, count) gives each worker a contiguous index range, Item1
                // inclusive and Item2 exclusive, instead of one delegate call per row.
                ParallelLoopResult result = Parallel.ForEach(Partitioner.Create(0, count), (range, loopState) =>
                {
                    for (int i = range.Item1; i < range.Item2; i++)
                    {
                        if (!proceed)
                            return;

                        var row = rows[i];

                        // The lookup date drops the day of DATA: a row dated day 17 of month 3
                        // matches a child whose schedule date is day 1 of month 3 of the same
                        // year.
                        ScheduleControl existing = FindDocumentInChildren(row.IMIE_NAZWISKO, new DateTime(row.DATA.Year, row.DATA.Month, 1));

                        if (existing == null)
                        {
                            // A row whose department is neither Vacation nor Regular returns null
                            // with no error, so it is skipped without stopping the loop.
                            string error;
                            // Year is cast to ushort and month to byte to fit OpenDocumentForLoad;
                            // each worker writes only slot i, so no two threads write the same
                            // element.
                            builders[i] = OpenDocumentForLoad(row.IMIE_NAZWISKO, (ushort)row.DATA.Year, (byte)row.DATA.Month, out error);

                            if (error != null)
                            {
                                // The error text is kept for the box shown after the loop; Break
                                // makes result.IsCompleted false, which sends control to that box
                                // instead of the opening loop.
                                message = error;
                                loopState.Break();
                                return;
                            }
                        }
                    }
                });

                // WrapDocument and ActivateOrOpenChild create controls and forms, so they run here
                // on the calling thread rather than inside the parallel loop.
                if (result.IsCompleted && proceed)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // A slot stays null for a row already open, for an unknown department or
                        // for a failed build, and is skipped.
                        if (builders[i] != null)
                        {
                            ScheduleControl item = WrapDocument(builders[i]);
                            ActivateOrOpenChild(item, false);
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Opens the pages for the period in args one after another on the calling thread.
        /// TryOpenDocument shows its own error box for a failed build and the loop carries on with
        /// the next page, unlike the parallel variant, which drops everything on the first error.
        /// opened counts new child windows; alreadyOpen comes from GetDaysForPeriod, and both feed
        /// the closing summary.
        /// </summary>
        private void ProcessPeriod(CalendarPrintForm.CalendarEventArgs args)
        {
            int alreadyOpen;

            int opened = 0;

            // The wait cursor covers the build loop and is reset before the summary box appears.
            Cursor = Cursors.WaitCursor;

            CalendarPage[] pages = GetDaysForPeriod(args, out alreadyOpen);

            if (pages != null && pages.Length > 0)
            {
                for (int i = 0; i < pages.Length; i++)
                {
                    // GetDaysForPeriod already filtered the pages, but each page's own name, year
                    // and month are checked against the open children again before opening.
                    var period = new DateTime((int)pages[i].GetYear(), (int)pages[i].GetMonth(), 1);
                    ScheduleControl existing = FindDocumentInChildren(pages[i].GetName(), period);

                    if (existing == null && TryOpenDocument(pages[i].GetName(), (ushort)pages[i].GetYear(), pages[i].GetMonth()))
                    {
                        opened++;
                    }
                }
            }
            Cursor = Cursors.Default;

            // The calendar view is refreshed only when at least one child was added.
            if (opened > 0)
            {
                NotifyActiveDocument();
            }
            ShowSummaryMessage(args.IsWholeYear(), args.GetName(), (int)args.GetYear(), (int)args.GetMonth(), alreadyOpen, opened);
        }

        /// <summary>
        /// Parallel counterpart of ProcessPeriod: builders are created on worker threads through
        /// OpenDocumentWithKey with each page's key, then opened on the calling thread. numOpen
        /// counts only children that ActivateOrOpenChild really created.
        /// </summary>
        private void ProcessPeriodParallel(CalendarPrintForm.CalendarEventArgs args)
        {
            var alreadyOpen = 0;
            var numOpen = 0;

            CalendarPage[] pages = GetDaysForPeriod(args, out alreadyOpen);
            // GetDaysForPeriod ends with list.ToArray(), so pages is an array here, empty when
            // nothing is left to open.
            int pageCount = pages.Length;
            string message = null;
            bool proceed = false;
            proceed = true;

            if (pageCount > 0)
            {

                ScheduleBuilder2[] workArray = new ScheduleBuilder2[pageCount];

                ParallelLoopResult result = Parallel.ForEach(Partitioner.Create(0, pageCount), (range, loopState) =>
                {
                    for (int i = range.Item1; i < range.Item2; i++)
                    {
                        if (!proceed)
                            return;

                        string error;
                        // No open-child check here: the pages were filtered by GetDaysForPeriod,
                        // and ActivateOrOpenChild later activates an existing child with the same
                        // name and date instead of adding another.
                        ScheduleBuilder2 builder = OpenDocumentWithKey(pages[i].GetName(), pages[i].GetKey(), pages[i].GetYear(), pages[i].GetMonth(), out error);
                        if (error != null)
                        {
                            // Break without return: the remaining rows of this range are still
                            // built and stored, but IsCompleted is false, so none of them is
                            // opened.
                            message = error;
                            loopState.Break();
                        }
                        else
                        {
                            workArray[i] = builder;
                        }
                    }
                });

                // After an error nothing is opened and numOpen stays 0, so the summary below also
                // runs and the user sees the error box followed by the nothing-opened box.
                if (result.IsCompleted && proceed)
                {
                    for (int i = 0; i < workArray.Length; i++)
                    {
                        if (workArray[i] != null)
                        {
                            var item = WrapDocument(workArray[i]);

                            // False means a child with the same name and date already existed and
                            // was only activated.
                            if (ActivateOrOpenChild(item, false))
                            {
                                numOpen++;
                            }
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            if (numOpen > 0)
            {
                NotifyActiveDocument();
            }
            ShowSummaryMessage(args.IsWholeYear(), args.GetName(), (int)args.GetYear(), (int)args.GetMonth(), alreadyOpen, numOpen);
        }

        /// <summary>
        /// Returns the pages args gives for one month whose name has no open child dated the first
        /// of that month. The period uses args.GetYear with the given month, not each page's own
        /// year. Returns an empty array when args has no pages for the month.
        /// </summary>
        private CalendarPage[] GetUnlockedDays(byte month, CalendarPrintForm.CalendarEventArgs args)
        {
            var list = new List<CalendarPage>(12);
            var period = new DateTime((int)args.GetYear(), (int)month, 1);
            CalendarPage[] pages = args.GetPagesForMonth(month);
            if (pages != null && pages.Length > 0)
            {
                for (int i = 0; i < pages.Length; i++)
                {
                    ScheduleControl existing = FindDocumentInChildren(pages[i].GetName(), period);
                    if (existing == null)
                    {
                        list.Add(pages[i]);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Collects the pages still to open for args and counts, through alreadyOpen, open children
        /// that already show the request. For a whole year, three children for months 2, 5 and 9 of
        /// that year, each holding the name, give alreadyOpen 3; for a single month only children
        /// dated exactly the first of that month are counted.
        /// </summary>
        private CalendarPage[] GetDaysForPeriod(CalendarPrintForm.CalendarEventArgs args, out int alreadyOpen)
        {
            var list = new List<CalendarPage>(12);
            alreadyOpen = 0;
            if (args.IsWholeYear())
            {
                // month is a byte, so the increment is cast back; the loop runs for months 1
                // through 12.
                for (byte month = 1; month < 13; month = (byte)(month + 1))
                {
                    CalendarPage[] pages = GetUnlockedDays(month, args);

                    if (pages.Length > 0)
                    {
                        list.AddRange(pages);
                    }
                }

                foreach (Form child in MdiChildren)
                {
                    // Every MDI child is cast to MainForm4, the type OpenChildWindow creates; a
                    // child of another type would make the cast throw.
                    ScheduleControl document = ((MainForm4)child).GetDocument();

                    if (document != null)
                    {
                        if (document.GetSchedule().GetDate().Year == args.GetYear() && document.HasRosterNamed(args.GetName()))
                        {
                            alreadyOpen++;
                        }
                    }
                }
            }
            else
            {
                CalendarPage[] monthPages = GetUnlockedDays(args.GetMonth(), args);

                if (monthPages.Length > 0)
                {
                    list.AddRange(monthPages);
                }

                var period = new DateTime((int)args.GetYear(), (int)args.GetMonth(), 1);

                foreach (Form child in MdiChildren)
                {
                    ScheduleControl document = ((MainForm4)child).GetDocument();

                    // For a single month the match is on the exact first-of-month date, not only
                    // on the year.
                    if (document != null && document.GetSchedule().GetDate() == period && document.HasRosterNamed(args.GetName()))
                    {
                        alreadyOpen++;
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Picks the builder class by the department GetDepartment reports for the name and month:
        /// ScheduleLoader for Vacation, ScheduleBuilder2 for Regular. Returns the builder only when
        /// TryBuild succeeds, otherwise null with error as TryBuild left it. Shows no message box,
        /// unlike CreateAndWrapDocument, and is the build step BuildYearReports runs on worker
        /// threads.
        /// </summary>
        private ScheduleBuilder2 OpenDocumentForLoad(string name, ushort year, byte month, out string error)
        {
            error = null;
            // The department lookup reads year and month back from the Calendar as shorts, not
            // from the arguments.
            Calendar calendar = Calendar.Create(year, month);

            Department department = GetDepartment(name, (short)calendar.GetYear(), (short)calendar.GetMonth());
            ScheduleBuilder2 builder = null;

            if (department == Department.Vacation)
            {
                builder = new ScheduleLoader(name, calendar);
            }
            else if (department == Department.Regular)
            {
                builder = new ScheduleBuilder2(name, calendar);
            }

            // A null builder short-circuits && so TryBuild is never called and error stays null
            // from the start of the method.
            if (builder != null && builder.TryBuild(out error))
            {
                return builder;
            }
            return null;
        }

        /// <summary>
        /// Same department choice as OpenDocumentForLoad, but the builder loads through
        /// TryBuildWithSource with the page key; used by the parallel loops in
        /// ProcessPeriodParallel and SelectAndLoadDocuments.
        /// </summary>
        private ScheduleBuilder2 OpenDocumentWithKey(string name, string key, ushort year, byte month, out string error)
        {
            error = null;
            Calendar calendar = Calendar.Create(year, month);
            Department department = GetDepartment(name, (short)calendar.GetYear(), (short)calendar.GetMonth());
            ScheduleBuilder2 builder = null;

            if (department == Department.Vacation)
            {
                builder = new ScheduleLoader(name, calendar);
            }
            else if (department == Department.Regular)
            {
                builder = new ScheduleBuilder2(name, calendar);
            }

            if (builder != null && builder.TryBuildWithSource(key, out error))
            {
                return builder;
            }
            return null;
        }

        /// <summary>
        /// Brings forward an existing child with the same name and schedule date and returns false;
        /// item itself is then left unattached to any window. Otherwise opens item in a new child,
        /// records it with AddLeaveEntry and returns true. A null item gives false.
        /// </summary>
        private bool ActivateOrOpenChild(ScheduleControl item, bool modified)
        {
            if (item != null)
            {
                Form child = FindOpenChild(item.GetName(), item.GetSchedule().GetDate());

                if (child != null)
                {
                    child.Activate();

                    return false;
                }
                OpenChildWindow(item, modified);
                AddLeaveEntry(item.GetName(), item.GetSchedule().GetDate());

                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds and wraps the document through FindDocumentForPeriod, which shows any build error
        /// itself, and returns true only when a new child window was opened.
        /// </summary>
        private bool TryOpenDocument(string name, ushort year, byte month)
        {
            Calendar calendar = Calendar.Create(year, month);

            ScheduleControl item = FindDocumentForPeriod(name, calendar);

            if (item != null && ActivateOrOpenChild(item, false))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies source and removes every roster entry whose employee name differs from name.
        /// Traced with entries A, B, C and name B: A is removed and i steps back to 0, B is kept, C
        /// is removed leaving one entry so i is not stepped back, and the loop ends with only B.
        /// </summary>
        private ScheduleControl CloneFilteredDocument(ScheduleControl source, string name)
        {
            ScheduleControl copy;

            // AugmentedDaySchedule copies go through its constructor; every other document type
            // goes through Clone.
            if (source is AugmentedDaySchedule)
            {
                copy = new AugmentedDaySchedule(source);
            }
            else
            {
                copy = (ScheduleControl)source.Clone();
            }

            for (int i = 0; i < copy.GetRosterCount(); i++)
            {
                if (copy.GetEmployeeName(i) != name)
                {
                    copy.RemoveEmployee(i);

                    if (copy.GetRosterCount() > 1)
                    {
                        i--;
                    }
                }
            }

            return copy;
        }

        /// <summary>
        /// Returns null with no message when GetDepartment reports Department.Unknow; otherwise the
        /// build and any error box are left to CreateAndWrapDocument.
        /// </summary>
        private ScheduleControl FindDocumentForPeriod(string name, Calendar calendar)
        {
            Department department = GetDepartment(name, (short)calendar.GetYear(), (short)calendar.GetMonth());

            if (department != Department.Unknow)
            {
                return CreateAndWrapDocument(name, calendar, department);
            }
            return null;
        }

        /// <summary>
        /// Passes its arguments straight through to CreateView.
        /// </summary>
        private ScheduleControl CreateDocumentView(string name, CalendarData data, Calendar calendar, string[] rosters, Department department)
        {
            return CreateView(name, data, calendar, rosters, department);
        }

        /// <summary>
        /// Builds a new view around an existing document for the current mode: an
        /// AugmentedDaySchedule stays that type in every mode, others become CalendarGrid for
        /// ViewType_1 or ScheduleGrid for ViewType_2, and any other mode gives null.
        /// </summary>
        private ScheduleControl WrapForView(ScheduleControl source)
        {
            if (source is AugmentedDaySchedule)
            {
                return new AugmentedDaySchedule(source);
            }
            if (SettingsStore.GetMode() == ActivityMode.ViewType_1)
            {
                return new CalendarGrid(source);
            }
            if (SettingsStore.GetMode() == ActivityMode.ViewType_2)
            {
                return new ScheduleGrid(source);
            }
            return null;
        }

        /// <summary>
        /// Same mode rule as WrapForView but starting from a builder: a ScheduleLoader always
        /// becomes an AugmentedDaySchedule, and a null builder gives null.
        /// </summary>
        private ScheduleControl WrapDocument(ScheduleBuilder2 builder)
        {
            if (builder is ScheduleLoader)
            {
                return new AugmentedDaySchedule(builder);
            }
            if (builder != null)
            {
                if (SettingsStore.GetMode() == ActivityMode.ViewType_1)
                {
                    return new CalendarGrid(builder);
                }
                if (SettingsStore.GetMode() == ActivityMode.ViewType_2)
                {
                    return new ScheduleGrid(builder);
                }
            }
            return null;
        }

        /// <summary>
        /// Calling-thread version of a build plus wrap: it shows TryBuild's error in a message box
        /// itself and returns null on failure, so callers only check for null.
        /// </summary>
        private ScheduleControl CreateAndWrapDocument(string name, Calendar calendar, Department department)
        {
            if (department == Department.Unknow)
            {
                return null;
            }

            string error;

            if (department == Department.Vacation)
            {
                ScheduleLoader loader = new ScheduleLoader(name, calendar);

                if (loader.TryBuild(out error))
                {
                    return new AugmentedDaySchedule(loader);
                }
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            if (department == Department.Regular)
            {
                ScheduleBuilder2 builder = new ScheduleBuilder2(name, calendar);

                if (!builder.TryBuild(out error))
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }

                // A Regular document built while the mode is neither view type is returned as
                // null, after a successful build.
                if (SettingsStore.GetMode() == ActivityMode.ViewType_1)
                {
                    return new CalendarGrid(builder);
                }
                if (SettingsStore.GetMode() == ActivityMode.ViewType_2)
                {
                    return new ScheduleGrid(builder);
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a view from data and roster names already in hand instead of a builder; Vacation
        /// maps to AugmentedDaySchedule whatever the mode, other known departments follow the mode.
        /// </summary>
        private ScheduleControl CreateView(string name, CalendarData data, Calendar calendar, string[] rosters, Department department)
        {
            if (department == Department.Unknow)
            {
                return null;
            }
            if (department == Department.Vacation)
            {
                return new AugmentedDaySchedule(name, data, calendar, rosters);
            }
            if (SettingsStore.GetMode() == ActivityMode.ViewType_1)
            {
                return new CalendarGrid(name, data, calendar, rosters);
            }
            if (SettingsStore.GetMode() == ActivityMode.ViewType_2)
            {
                return new ScheduleGrid(name, data, calendar, rosters);
            }
            return null;
        }

        /// <summary>
        /// Re-wraps every child's document in the view type of the current mode, hooks the same
        /// five handlers OpenChildWindow attaches, hands the new view to the child and disposes the
        /// old document. Each child, with or without a document, also gets AddEntry with the
        /// current mode, and the calendar view is refreshed for the active document last.
        /// </summary>
        private void RefreshChildren()
        {
            Cursor = Cursors.WaitCursor;

            foreach (Form form in MdiChildren)
            {
                var childForm = (MainForm4)form;
                var document = childForm.GetDocument();

                if (document != null)
                {
                    var view = WrapForView(document);

                    view.AddChangeHandler(OnCommandRequested);
                    view.AttachHandler(OnRefreshRequested);
                    view.AttachSecondaryHandler(OnChildSettingChanged);
                    view.AttachHandler(OnSettingsChangedEmpty);
                    view.AttachSecondaryHandler(ApplyChildSettings);

                    childForm.SetDocument(view);
                    // The old document is disposed only after SetDocument has put the new view in
                    // its place.
                    document.Dispose();
                }
                childForm.AddEntry(SettingsStore.GetMode());
            }

            // The refresh needs a calendarView, an active child and a document in that child.
            if (calendarView != null && ActiveMdiChild != null)
            {
                var active = GetActiveDocument();

                if (active != null)
                {
                    calendarView.ChangeScheduleList(active, GetOpenDocuments());
                }
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// When nothing was opened, builds an information box from resource texts, the name and the
        /// year, with the closing text chosen by whether a matching document was already open; when
        /// something was opened it only refreshes the calendar view. It has no month form, unlike
        /// ShowSummaryMessage.
        /// </summary>
        private void ShowReportMessage(string name, int year, int existing, int opened)
        {
            if (opened == 0)
            {
                var sb = new StringBuilder(128);
                sb = new StringBuilder(128);
                sb.Append(StringResources.GetString(563435365));
                sb.Append(name);
                sb.Append(StringResources.GetString(563436418));
                sb.Append(year.ToString());

                if (existing > 0)
                {
                    sb.Append(StringResources.GetString(563436403));
                }
                else
                {
                    sb.Append(StringResources.GetString(563436334));
                }

                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, sb.ToString(), StringResources.GetString(563422441), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                NotifyActiveDocument();
            }
        }

        /// <summary>
        /// Shows a box only when opened is 0; other counts return silently because the callers
        /// refresh the calendar view themselves.
        /// </summary>
        private void ShowSummaryMessage(bool wholeYear, string name, int year, int month, int alreadyOpen, int opened)
        {
            if (opened == 0)
            {
                var sb = new StringBuilder(128);
                sb.Append(StringResources.GetString(563435365));
                sb.Append(name);

                if (wholeYear)
                {
                    sb.Append(StringResources.GetString(563436418));
                    sb.Append(year.ToString());
                }
                else
                {
                    sb.Append(StringResources.GetString(563422409));
                    // month must be 1 to 12: month 3 reads MonthNames.Names[2].
                    sb.Append(MonthNames.Names[month - 1]);
                    sb.Append(' ');
                    sb.Append(year.ToString());
                }

                if (alreadyOpen > 0)
                {
                    sb.Append(StringResources.GetString(563436403));
                }
                else
                {
                    sb.Append(StringResources.GetString(563436334));
                }

                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, sb.ToString(), StringResources.GetString(563422378), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Calls ClearRules on every open document; a null or empty result from GetOpenDocuments
        /// skips the loop.
        /// </summary>
        private void SaveAllChildren()
        {
            ScheduleControl[] documents = GetOpenDocuments();

            if (documents != null && documents.Length > 0)
            {
                for (int i = 0; i < documents.Length; i++)
                {
                    documents[i].ClearRules();
                }
            }
        }

        /// <summary>
        /// PrintPreviewForm must return OK first, otherwise a warning is shown and false returned.
        /// LicenseEntryForm is then shown again as long as it returns Retry, with a warning after
        /// each try; OK shows a success box and any other result an error box, and both end the
        /// loop. Returns true only for OK.
        /// </summary>
        private bool RunRegistrationFlow()
        {
            using (var preview = new PrintPreviewForm(false))
            {
                if (preview.ShowDialog(this) != DialogResult.OK)
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422346), StringResources.GetString(563422231), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return false;
                }
            }

            using (var licenseForm = new LicenseEntryForm())
            {
                // result starts as Retry so the loop body runs at least once; the same dialog
                // instance is reshown and disposed once by the using block.
                var result = DialogResult.Retry;

                while (result == DialogResult.Retry)
                {
                    result = licenseForm.ShowDialog(this);

                    if (result == DialogResult.OK)
                    {
                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422209), StringResources.GetString(563422664), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (result == DialogResult.Retry)
                    {
                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422614), StringResources.GetString(563422664), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        // The error text differs by whether SettingsHub.DaysUntilExpiry is still 0
                        // or more.
                        string tx = SettingsHub.DaysUntilExpiry() >= 0 ? StringResources.GetString(563422804) : StringResources.GetString(563422959);

                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, tx, StringResources.GetString(563422664), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                return (result == DialogResult.OK);
            }
        }

        private bool CheckLicenseState()
        {
            return CheckLicenseCore();
        }

        /// <summary>
        /// Decides at start-up whether the program may run. With no settings loaded,
        /// PrintPreviewForm decides: OK resets to defaults and allows, anything else shows an error
        /// and refuses. A token equal to the resource string allows after the about dialog unless
        /// days are negative. Other tokens: more than 30 days pass silently, 0 to 30 warn and pass,
        /// negative goes to RunRegistrationFlow.
        /// </summary>
        private bool CheckLicenseCore()
        {
            var reader = new ConfigReader(true);

            // Settings are reloaded before any SettingsHub value is read below.
            reader.ReloadSettings();

            if (!SettingsHub.IsLoaded())
            {
                using (var preview = new PrintPreviewForm(SettingsHub.IsEnabledSetting()))
                {
                    if (preview.ShowDialog(this) == DialogResult.OK)
                    {
                        SettingsHub.ResetToDefaults();
                        return true;
                    }
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422723), StringResources.GetString(563519375), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            if (SettingsHub.GetToken() == StringResources.GetString(563438717))
            {
                int daysLeft = SettingsHub.DaysUntilExpiry();

                // A negative day count falls back to the registration flow, whose result becomes
                // the result of this check.
                if (daysLeft < 0)
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563423086), StringResources.GetString(563519375), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return RunRegistrationFlow();
                }
                using (var about = new AboutDialog())
                    about.ShowDialog(this);

                return true;
            }
            if (SettingsHub.DaysUntilExpiry() > 30)
            {
                return true;
            }
            if (SettingsHub.DaysUntilExpiry() >= 0 && SettingsHub.DaysUntilExpiry() <= 30)
            {
                // The suffix resource differs for exactly 1 day; with 12 days the text is prefix,
                // 12, suffix and trailing text, and start is allowed.
                string tx = SettingsHub.DaysUntilExpiry() == 1 ? StringResources.GetString(563438662) : StringResources.GetString(563438673);

                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                        StringResources.GetString(563421397) + SettingsHub.DaysUntilExpiry() + tx + StringResources.GetString(563421258),
                        StringResources.GetString(563519375), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return true;
            }
            // Reached only when DaysUntilExpiry is negative.
            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563423086), StringResources.GetString(563519375), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            return RunRegistrationFlow();
        }

        private bool CheckDatabaseVersion()
        {
            return CheckUserLimit();
        }

        /// <summary>
        /// Applies only when SettingsStore.GetNotify or GetCompact is set. With a limit of 3 from
        /// GetRetryCount, 2 or 3 users pass and 4 fails; a count of 1 passes whatever the limit.
        /// </summary>
        private bool CheckUserLimit()
        {
            if (SettingsStore.GetNotify() || SettingsStore.GetCompact())
            {
                var trial = new TrialInfo();
                int userCount = trial.GetUserCount();

                if (userCount > 1 && userCount > SettingsHub.GetRetryCount())
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563421695), StringResources.GetString(563519375), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            return true;
        }

        private bool CheckStartupConditions()
        {
            // && short-circuits, so the user-count check runs only after the license check has
            // passed.
            if (CheckLicenseState() && CheckDatabaseVersion())
            {
                return true;
            }
            return false;
        }

        private bool HasValidKeyFile()
        {
            string error;
            // The result is whether EmployeeDataAccess.TestQuery succeeds; its error text is
            // discarded.
            return EmployeeDataAccess.TestQuery(out error);
        }

        /// <summary>
        /// Checks that each of sixteen files, named by string resources and joined to the
        /// application base directory, exists; the first missing one returns false.
        /// </summary>
        private bool CheckRequiredFiles()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;

            var files = new string[]
            {
                StringResources.GetString(563421896), StringResources.GetString(563421863), StringResources.GetString(563490545), StringResources.GetString(563421846), StringResources.GetString(563421828),
                StringResources.GetString(563421810), StringResources.GetString(563421792), StringResources.GetString(563421790), StringResources.GetString(563421732), StringResources.GetString(563421714),
                StringResources.GetString(563421711), StringResources.GetString(563422193), StringResources.GetString(563422190), StringResources.GetString(563422172), StringResources.GetString(563422154),
                StringResources.GetString(563434344)
            };

            foreach (string file in files)
            {
                var info = new System.IO.FileInfo(baseDir + file);

                // FileInfo.Exists is false for a missing path and also when a directory has that
                // name.
                if (!info.Exists)
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsAppSignatureValid()
        {
            var verifier = new ExecutableVerifier();
            // Returns what ExecutableVerifier.Verify reports for the running executable's path.
            return verifier.Verify(Application.ExecutablePath);
        }

        private bool CheckSerialMatch()
        {
            return CheckBuildId();
        }

        /// <summary>
        /// Compares the id stored in the profile with ids from ProfileIds. Primary -1 and stored -1
        /// pass in every mode. In Notify or Compact mode the secondary id must equal the stored id,
        /// both non-negative; otherwise the primary id must: primary 7 with stored 7 passes,
        /// primary -1 with stored 4 fails.
        /// </summary>
        private bool CheckBuildId()
        {
            var profile = new ProfileSettings(true);
            profile.ReadProfile();
            int primaryId = ProfileIds.GetPrimaryId();
            int secondaryId = ProfileIds.GetSecondaryId();
            int storedId = profile.ReadStoredId();

            if (primaryId == -1 && storedId == -1)
            {
                return true;
            }

            if (SettingsStore.GetNotify() || SettingsStore.GetCompact())
            {
                if (secondaryId >= 0 && storedId >= 0 && secondaryId == storedId)
                {
                    return true;
                }
                return false;
            }

            if (primaryId >= 0 && storedId >= 0 && primaryId == storedId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Attaches the same five handlers RefreshChildren uses, sets the modified flag, then
        /// creates a MainForm4 with key, closing, closed and resize handlers and the document's
        /// ToString as caption.
        /// </summary>
        private void OpenChildWindow(ScheduleControl item, bool modified)
        {
            item.AddChangeHandler(OnCommandRequested);
            item.AttachHandler(OnRefreshRequested);
            item.AttachSecondaryHandler(OnChildSettingChanged);
            item.AttachHandler(OnSettingsChangedEmpty);
            item.AttachSecondaryHandler(ApplyChildSettings);
            item.SetModified(modified);
            var childForm = new MainForm4
            {
                Icon = UiResources.IconResource04()
            };
            childForm.AddChildKeyUp(HandleShortcutKey);
            childForm.FormClosing += OnMainFormClosing;
            childForm.FormClosed += OnMainFormClosed;
            childForm.Resize += HandleChildResize;
            childForm.Text = item.ToString();
            // MdiParent is set before SetDocument and Show, so the new window opens inside this
            // form; the window list is refreshed last.
            childForm.MdiParent = this;
            childForm.SetDocument(item);
            childForm.Show();
            childForm.AddCurrentDocument();
            RefreshWindowList();
        }

        /// <summary>
        /// A match needs an equal name and an exactly equal schedule date, so callers build the
        /// date as the first of the month with no time part.
        /// </summary>
        private Form FindOpenChild(string name, DateTime date)
        {
            foreach (Form child in MdiChildren)
            {
                ScheduleControl document = ((MainForm4)child).GetDocument();

                if (document != null && document.GetName() == name && document.GetSchedule().GetDate() == date)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Same match rule as FindOpenChild, but returns the document instead of its window.
        /// </summary>
        private ScheduleControl FindDocumentInChildren(string name, DateTime date)
        {
            foreach (Form child in MdiChildren)
            {
                ScheduleControl document = ((MainForm4)child).GetDocument();

                if (document != null && document.GetName() == name && document.GetSchedule().GetDate() == date)
                {
                    return document;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the index in MdiChildren of the first child matching name and date, or -1 when
        /// none does.
        /// </summary>
        private int IndexOfChild(string name, DateTime date)
        {
            int result = -1;

            for (int i = 0; i < MdiChildren.Length; i++)
            {
                if (((MainForm4)MdiChildren[i]).GetDocument() != null && ((MainForm4)MdiChildren[i]).GetDocument().GetName() == name && ((MainForm4)MdiChildren[i]).GetDocument().GetSchedule().GetDate() == date)
                {
                    return i;
                }
            }

            return result;
        }

        /// <summary>
        /// Compares by name and schedule date, not by reference, so a separate copy such as one
        /// from CloneFilteredDocument also counts as active; false when no child is active.
        /// </summary>
        private bool IsActiveDocument(ScheduleControl document)
        {
            ScheduleControl active = GetActiveDocument();

            if (active != null)
            {
                if (active.GetName() == document.GetName() && active.GetSchedule().GetDate() == document.GetSchedule().GetDate())
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Removes the roster entry for name from item when GetEmployeeIndex finds it; a negative
        /// index leaves item unchanged.
        /// </summary>
        private void ActivateNamedTab(ScheduleControl item, string name)
        {
            int index = item.GetEmployeeIndex(name);

            if (index >= 0)
            {
                item.RemoveEmployee(index);
            }
        }

        /// <summary>
        /// As used here, IsDatabaseEmpty's return value reports whether the query ran and isEmpty
        /// carries the answer. For an empty database, a primary id other than -1 refuses; otherwise
        /// the profile is saved if new, data for the current year is created and the build-id check
        /// decides. A non-empty database is decided by the build-id check alone.
        /// </summary>
        private bool CheckActivation()
        {
            bool isEmpty;
            string error;

            if (!EmployeeDataAccess.IsDatabaseEmpty(out isEmpty, out error))
            {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (isEmpty)
            {
                var profile = new ProfileSettings(true);
                profile.ReadProfile();

                int primaryId = ProfileIds.GetPrimaryId();

                if (primaryId != -1)
                {
                    return false;
                }
                if (profile.SaveIfNew())
                {
                    var year = (short)DateTime.Now.Year;

                    // A year-data error is shown but does not stop the build-id check below.
                    if (!EmployeeDataAccess.CreateYearData(year, out error))
                    {
                        MessageBoxHelper.Show(this, FormStartPosition.CenterParent, error, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // isConfigLoaded is set only on this path; the other return paths leave it as
                    // it was.
                    isConfigLoaded = CheckSerialMatch();
                    return isConfigLoaded;
                }
                return false;
            }
            return CheckSerialMatch();
        }

        /// <summary>
        /// Returns null when no child is active or the active child holds no document.
        /// </summary>
        private ScheduleControl GetActiveDocument()
        {
            MainForm4 child = (MainForm4)ActiveMdiChild;

            if (child != null && child.GetDocument() != null)
            {
                return child.GetDocument();
            }
            return null;
        }

        private bool RunStartupCheck()
        {
            var gate = new StartupGate();
            // Returns what StartupGate.CheckAndPrompt reports.
            return gate.CheckAndPrompt();
        }

        private void RefreshActiveChild()
        {
            // Does nothing when no MDI child is active.
            if (ActiveMdiChild != null)
            {
                ActivateMdiChild(null);
                ActivateMdiChild(ActiveMdiChild);
            }
        }

        /// <summary>
        /// Copies the file named by resource 563490545, one of the files CheckRequiredFiles
        /// requires, to the backup name in the base directory; an existing backup is overwritten,
        /// and any exception from the copy returns false.
        /// </summary>
        private bool BackupDatabaseFile()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string backupPath = baseDir + StringResources.GetString(563422120);
            var backup = new System.IO.FileInfo(backupPath);

            if (backup.Exists)
            {
                try
                {
                    System.IO.File.Copy(baseDir + StringResources.GetString(563490545), baseDir + StringResources.GetString(563422120), true);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    System.IO.File.Copy(baseDir + StringResources.GetString(563490545), baseDir + StringResources.GetString(563422120));
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shows CalendarPrintForm and returns documents for the chosen month: copies of open
        /// children of that month holding the chart title, cut down to that one name, followed by
        /// documents newly built for pages with no open child. New documents are wrapped but not
        /// opened in windows, and a cancelled dialog gives an empty array.
        /// </summary>
        private ScheduleControl[] SelectAndLoadDocuments()
        {
            List<ScheduleControl> result = new List<ScheduleControl>(16);

            CalendarPage[] pages;

            int count;

            List<CalendarPage> missing = new List<CalendarPage>(8);

            Cursor = Cursors.WaitCursor;


            using (var dialog = new CalendarPrintForm())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    // The cancel path resets the cursor itself because it returns before the reset
                    // at the end.
                    Cursor = Cursors.Default;

                    return result.ToArray();
                }

                pages = dialog.GetPagesForMonth(dialog.GetSelectedMonth());

                if (pages != null && pages.Length > 0)
                {
                    int i = 0;
                    int pageCount = pages.Length;

                    while (i < pageCount)
                    {
                        // Pages already shown in a child are not rebuilt; only missing ones go to
                        // the parallel loop.
                        ScheduleControl existing = FindDocumentInChildren(pages[i].GetName(), new DateTime((int)pages[i].GetYear(), (int)pages[i].GetMonth(), 1));

                        if (existing == null)
                        {
                            missing.Add(pages[i]);
                        }

                        i++;
                    }
                }
                var period = new DateTime((int)dialog.GetSelectedYear(), (int)dialog.GetSelectedMonth(), 1);

                foreach (Form child in MdiChildren)
                {
                    ScheduleControl document = ((MainForm4)child).GetDocument();

                    if (document != null && document.GetSchedule().GetDate() == period && document.HasRosterNamed(dialog.GetChartTitle()))
                    {
                        // Each matching open document goes through CloneFilteredDocument, which
                        // keeps only the chart title's roster entry.
                        result.Add(CloneFilteredDocument(document, dialog.GetChartTitle()));
                    }
                }
                if (missing != null)
                {
                    count = missing.Count;

                    if (count > 0)
                    {
                        string message = null;
                        bool proceed = true;

                        ScheduleBuilder2[] workArray = new ScheduleBuilder2[count];

                        // Same range-partitioned build as ProcessPeriodParallel, with each worker
                        // writing only its own workArray slot.
                        ParallelLoopResult loopResult = Parallel.ForEach(Partitioner.Create(0, count), (range, loopState) =>
                        {
                            for (int i = range.Item1; i < range.Item2; i++)
                            {
                                if (!proceed)
                                    return;

                                CalendarPage page = missing[i];
                                string error;
                                workArray[i] = OpenDocumentWithKey(page.GetName(), page.GetKey(), page.GetYear(), page.GetMonth(), out error);

                                if (error != null)
                                {
                                    message = error;
                                    loopState.Break();
                                    return;
                                }
                            }
                        });

                        // On an error, copies of open documents already in result are kept and
                        // only the new builders are dropped.
                        if (loopResult.IsCompleted && proceed)
                        {
                            for (int i = 0; i < workArray.Length; i++)
                            {
                                if (workArray[i] != null)
                                {
                                    var item = WrapDocument(workArray[i]);
                                    result.Add(item);
                                }
                            }
                        }
                        else
                        {
                            MessageBoxHelper.Show(this, FormStartPosition.CenterParent, message, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }

                // Reached with an empty result when nothing matched or every build was dropped;
                // the text names the selection through BuildSelectionText.
                if (result.Count == 0)
                {
                    var sb = new StringBuilder(128);
                    sb.Append(BuildSelectionText(dialog.GetChartTitle(), dialog.IsWholeYearSelected(), dialog.GetSelectedYear(), dialog.GetSelectedMonth()));
                    sb.Append(StringResources.GetString(563436334));

                    string str = sb.ToString();

                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, str, StringResources.GetString(563546007), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }


            Cursor = Cursors.Default;
            return result.ToArray();
        }

        /// <summary>
        /// Passes the active child's document and the open list to calendarView, skipping the
        /// update when that child has no document; with no active child it passes null and the open
        /// list. Does nothing while calendarView is null.
        /// </summary>
        private void NotifyActiveDocument()
        {
            if (calendarView != null)
            {
                if (ActiveMdiChild != null)
                {
                    ScheduleControl active = GetActiveDocument();

                    if (active != null)
                    {
                        calendarView.ChangeScheduleList(active, GetOpenDocuments());
                    }
                }
                else
                {
                    calendarView.ChangeScheduleList(null, GetOpenDocuments());
                }
            }
        }

        /// <summary>
        /// For each table row, sends the row's WYMIAR, cast to Assignment, under its IMIE_NAZWISKO
        /// to every open document whose year and month equal the row's DATA; the day is ignored.
        /// The cost is rows times open documents, so 40 rows and 5 documents make 200 comparisons.
        /// </summary>
        private void ApplyWorkTimeRows(DSGrafik.WorkTimeTable table)
        {
            ScheduleControl[] documents = GetOpenDocuments();
            foreach (DSGrafik.WYMIAR_CZASU_PRACYRow row in table)
            {
                string imeNazwisko = row.IMIE_NAZWISKO;
                Assignment wymiar = (Assignment)row.WYMIAR;
                DateTime data = row.DATA;
                foreach (ScheduleControl document in documents)
                {
                    if (document.GetYear() == data.Year && document.GetMonth() == data.Month)
                    {
                        document.UpdateAssignment(imeNazwisko, wymiar);
                    }
                }
            }
        }

        /// <summary>
        /// Sets each menu caption from a Culture text; some texts are shared, Text12 by three items
        /// and Text14 and Text19 by two each, and text numbers stop matching item numbers after
        /// menuItem11.
        /// </summary>
        private void UpdateCaptions()
        {
            menuItem01.Text = Culture.Text01();
            menuItem02.Text = Culture.Text02();
            menuItem03.Text = Culture.Text03();
            menuItem04.Text = Culture.Text04();
            menuItem05.Text = Culture.Text05();
            menuItem06.Text = Culture.Text06();
            menuItem07.Text = Culture.Text07();
            menuItem08.Text = Culture.Text08();
            menuItem09.Text = Culture.Text09();
            menuItem10.Text = Culture.Text10();
            menuItem11.Text = Culture.Text11();
            editMenuItem2.Text = Culture.Text15();
            menuItem13.Text = Culture.Text16();
            menuItem14.Text = Culture.Text17();
            menuItem15.Text = Culture.Text12();
            menuItem16.Text = Culture.Text13();
            menuItem17.Text = Culture.Text19();
            menuItem18.Text = Culture.Text18();
            menuItem19.Text = Culture.Text12();
            menuItem20.Text = Culture.Text19();
            menuItem21.Text = Culture.Text20();
            menuItem22.Text = Culture.Text14();
            menuItem23.Text = Culture.Text12();
            menuItem24.Text = Culture.Text21();
            menuItem25.Text = Culture.Text14();
            recentFilesMenu.Text = Culture.Text22();
            menuItem27.Text = Culture.Text23();
            menuItem28.Text = Culture.Text24();
            editMenuItem.Text = Culture.Text25();
            menuItem30.Text = Culture.Text26();
            saveMenuItem.Text = Culture.Text27();
            menuItem32.Text = Culture.Text28();
            menuItem33.Text = Culture.Text29();
            printMenuItem.Text = Culture.Text30();
            previewMenuItem.Text = Culture.Text31();
            menuItem36.Text = Culture.Text32();
            navigateFirstItem.Text = Culture.Text33();
            navigateNextItem.Text = Culture.Text34();
            navigateLastItem.Text = Culture.Text35();
            closeMenuItem.Text = Culture.Text36();
            menuItem41.Text = Culture.Text37();
            menuItem42.Text = Culture.Text38();
            menuItem43.Text = Culture.Text39();
            menuItem44.Text = Culture.Text40();
            menuItem45.Text = Culture.Text41();
            menuItem46.Text = Culture.Text42();
            menuItem47.Text = Culture.Text43();
            menuItem48.Text = Culture.Text44();
            menuItem49.Text = Culture.Text45();
            gridMenuItem.Text = Culture.Text46();
            menuItem51.Text = Culture.Text47();
            statusBarMenuItem.Text = Culture.Text48();
            menuItem53.Text = Culture.Text49();
            toolbarMenuItem.Text = Culture.Text50();
            reportMenuItem.Text = Culture.Text51();
            menuItem56.Text = Culture.Text52();
            menuItem57.Text = Culture.Text53();
            menuItem58.Text = Culture.Text54();
            previewMenuItem2.Text = Culture.Text55();
            menuItem60.Text = Culture.Text56();
            menuItem61.Text = Culture.Text57();
            menuItem62.Text = Culture.Text58();
            menuItem63.Text = Culture.Text59();
            menuItem64.Text = Culture.Text60();
            menuItem65.Text = Culture.Text61();
        }

        /// <summary>
        /// Shows SetupDialog and judges it by WasSuccessful, not by the dialog result: success
        /// shows an information box and returns true, anything else an error box and false.
        /// </summary>
        private bool RunSetupWizard()
        {
            using (var setup = new SetupDialog())
            {
                setup.ShowDialog(this);

                if (setup.WasSuccessful())
                {
                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422085), StringResources.GetString(563443709), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent, StringResources.GetString(563422018), StringResources.GetString(563443709), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
