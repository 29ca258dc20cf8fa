/// <summary>
/// Compares the leave recorded for a year against the hours logged in that year's hours table,
/// either for one employee code or, with the year-only constructors, without one. HoursSummary
/// loads the year's hours rows and sums their minutes into one total per work kind. HoursComparison
/// first builds an EmployeeLeaveLoader and then an HoursSummary for the same year, and stops at the
/// first one that fails to load. When both load, it stores leave minus logged time for five
/// categories. Both classes share isLoaded and errorMessage from EmployeeLeaveBase, and each step
/// runs only while isLoaded is still true.
/// </summary>
internal sealed class HoursComparison : EmployeeLeaveBase {
    private EmployeeLeaveLoader leaveLoader;
    private HoursSummary hoursSummary;
    /// <summary>
    /// Starts from whatever isLoaded the base constructor left. Each loader's message overwrites
    /// errorMessage, so after a failure the message of the step that failed is the one kept.
    /// </summary>
    public HoursComparison(short year) {
        if (isLoaded) {
            leaveLoader = new EmployeeLeaveLoader(year);
            isLoaded = leaveLoader.IsLoaded();
            errorMessage = leaveLoader.GetErrorMessage();
            if (isLoaded) {
                hoursSummary = new HoursSummary(year);
                isLoaded = hoursSummary.IsLoaded();
                errorMessage = hoursSummary.GetErrorMessage();
                if (isLoaded) {
                    // Reached only when both sources loaded. Otherwise the five difference fields
                    // keep the values the base constructor gave them.
                    CalculateDifferences(leaveLoader, hoursSummary);
                }
            }
        }
    }
    /// <summary>
    /// Same sequence as the year-only constructor, with both the leave loader and the summary
    /// restricted to employeeCode.
    /// </summary>
    public HoursComparison(string employeeCode, short year) {
        if (isLoaded) {
            leaveLoader = new EmployeeLeaveLoader(employeeCode, year);
            isLoaded = leaveLoader.IsLoaded();
            errorMessage = leaveLoader.GetErrorMessage();
            if (isLoaded) {
                hoursSummary = new HoursSummary(employeeCode, year);
                isLoaded = hoursSummary.IsLoaded();
                errorMessage = hoursSummary.GetErrorMessage();
                if (isLoaded) {
                    CalculateDifferences(leaveLoader, hoursSummary);
                }
            }
        }
    }
    /// <summary>
    /// Returns the summary's worked total as it stands, or zero when the summary was never built
    /// because the leave load failed, or when it did not load.
    /// </summary>
    public System.TimeSpan GetWorkedDifference() {
        if (hoursSummary == null || !hoursSummary.IsLoaded()) {
            return default(System.TimeSpan);
        }
        return hoursSummary.GetWorkedTime();
    }
    /// <summary>
    /// Same guard as GetWorkedDifference, returning the summary's sick total.
    /// </summary>
    public System.TimeSpan GetSickDifference() {
        if (hoursSummary == null || !hoursSummary.IsLoaded()) {
            return default(System.TimeSpan);
        }
        return hoursSummary.GetSickTime();
    }
    /// <summary>
    /// Each category becomes leave minus logged time. For example, 200h of vacation leave and 56h
    /// of logged vacation store 144h. Other totals the summary fills, such as sick time or on-call
    /// time, are not touched here.
    /// </summary>
    private void CalculateDifferences(EmployeeLeaveLoader leave, HoursSummary summary) {
        vacation = leave.GetVacation() - summary.GetVacation();
        additionalVacation = leave.GetAdditionalVacation() - summary.GetAdditionalVacation();
        medicalExam = leave.GetMedicalExam() - summary.GetMedicalExam();
        care = leave.GetCare() - summary.GetCare();
        training = leave.GetTraining() - summary.GetTraining();
    }
}
/// <summary>
/// Sums one year of hours rows into workedTime, sickTime and the totals inherited from
/// EmployeeLeaveBase, choosing the total by each row's work kind.
/// </summary>
internal sealed class HoursSummary : EmployeeLeaveBase {
    protected System.TimeSpan workedTime;
    protected System.TimeSpan sickTime;
    public HoursSummary(short year) {
        if (isLoaded) {
            Grafik.DSGrafik.HoursTable hours;
            // The assignment inside the condition sets isLoaded to the load result, and
            // errorMessage comes back through out. Rows are summed only when the load succeeded.
            if (isLoaded = EmployeeDataAccess.LoadYearHours(year, out hours, out errorMessage)) {
                AccumulateHours(hours);
            }
        }
    }
    public HoursSummary(string employeeCode, short year) {
        if (isLoaded) {
            Grafik.DSGrafik.HoursTable hours;
            if (isLoaded = EmployeeDataAccess.LoadYearHours(employeeCode, year, out hours, out errorMessage)) {
                AccumulateHours(hours);
            }
        }
    }
    /// <summary>
    /// Gives zero rather than a partial sum when the load failed.
    /// </summary>
    public System.TimeSpan GetWorkedTime() {
        if (!isLoaded) {
            return default(System.TimeSpan);
        }
        return workedTime;
    }
    public System.TimeSpan GetSickTime() {
        if (!isLoaded) {
            return default(System.TimeSpan);
        }
        return sickTime;
    }
    /// <summary>
    /// A null table adds nothing. The totals only grow, so calling this twice would count the rows
    /// twice.
    /// </summary>
    private void AccumulateHours(Grafik.DSGrafik.HoursTable hours) {
        if (hours == null) {
            return;
        }
        {
            Grafik.DSGrafik.HOURS_NEWRow row;
            int rowCount = hours.Rows.Count;
            System.TimeSpan amount;
            AbsenceKind kind;
            int index = 0;
            for (; index < rowCount; index++) {
                row = (Grafik.DSGrafik.HOURS_NEWRow)hours.Rows[index];
                System.TimeSpan emptyAmount, rowAmount;
                if (!row.IsILE_GODZNull()) {
                    // ILE_GODZ fills the minutes argument of TimeSpan(hours, minutes, seconds), so
                    // a row holding 90 adds 1h30m. A null value adds zero.
                    rowAmount = new System.TimeSpan(0, (int)row.ILE_GODZ, 0);
                } else {
                    emptyAmount = default(System.TimeSpan);
                    rowAmount = emptyAmount;
                }
                amount = rowAmount;
                int kindValue;
                // A null kind becomes 0 and is then switched on like any other value.
                if (!row.IsRODZAJ_PRACYNull()) {
                    kindValue = row.RODZAJ_PRACY;
                } else {
                    kindValue = 0;
                }
                kind = (AbsenceKind)kindValue;
                AbsenceKind currentKind = kind;
                // Each listed case except DYZUR_PLATNY adds the amount and continues to the next
                // row. DYZUR_PLATNY breaks out of the switch to the paidOnCall line. Kinds that
                // are not listed reach default and are skipped.
                switch (currentKind) {
                case AbsenceKind.None2:
                    workedTime += amount;
                    continue;
                case AbsenceKind.CHOROBOWE:
                    sickTime += amount;
                    continue;
                case AbsenceKind.URLOP:
                    vacation += amount;
                    continue;
                case AbsenceKind.DOD_URLOP:
                    additionalVacation += amount;
                    continue;
                case AbsenceKind.CareLeave:
                    care += amount;
                    continue;
                case AbsenceKind.BADANIA:
                    medicalExam += amount;
                    continue;
                case AbsenceKind.SZKOLENIE:
                    training += amount;
                    continue;
                case AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA:
                    justifiedAbsence += amount;
                    continue;
                case AbsenceKind.URLOP_NA_ŻĄDANIE:
                    vacationOnRequest += amount;
                    continue;
                case AbsenceKind.URLOP_WYCHOWAWCZY:
                    parentalLeave += amount;
                    continue;
                case AbsenceKind.URLOP_MACIERZYŃSKI:
                    maternityLeave += amount;
                    continue;
                case AbsenceKind.URLOP_BEZPŁATNY:
                    unpaidLeave += amount;
                    continue;
                case AbsenceKind.URLOP_OKOLICZNOŚCIOWY:
                    occasionalLeave += amount;
                    continue;
                case AbsenceKind.OnCall:
                    onCall += amount;
                    continue;
                case AbsenceKind.DYZUR_PLATNY:
                    break;
                default:
                    continue;
                }
                // Reached only for DYZUR_PLATNY rows, because every other case continues the loop.
                paidOnCall += amount;
            }
        }
    }
}
