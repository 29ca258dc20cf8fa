/*
 * Totals recorded work hours per work or absence kind over a year, a month or a span of months,
 * optionally for one account. EmployeeLeaveBase holds the running totals and a load flag taken
 * from a CalendarProvider. WorkHoursCalculator's constructors query only when that flag is set;
 * they fetch hour rows through EmployeeDataAccess and fold them into the totals with SumHours.
 * Every getter returns a zero TimeSpan while the flag is false, so IsLoaded and GetErrorMessage
 * are what tell zero hours apart from a failed load. Two small EventArgs classes carry integer
 * ranges.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Web.Security;
using Grafik;
using Grafik.DSGrafikTableAdapters;

internal abstract class EmployeeLeaveBase : DataSourceBase
	{
		/// <summary>
		/// Running totals, one per kind. Each starts at TimeSpan.Zero in a new instance and is only
		/// increased by SumHours in the derived class.
		/// </summary>
		protected TimeSpan vacation;
		protected TimeSpan additionalVacation;
		protected TimeSpan medicalExam;
		protected TimeSpan care;
		protected TimeSpan training;
		protected TimeSpan absence;
		protected TimeSpan justifiedAbsence;
		protected TimeSpan vacationOnRequest;
		protected TimeSpan parentalLeave;
		protected TimeSpan maternityLeave;
		protected TimeSpan unpaidLeave;
		protected TimeSpan occasionalLeave;
		protected TimeSpan onCall;
		protected TimeSpan paidOnCall;

		#region Pola zastosowane.

		/// <summary>
		/// False if the calendar configuration failed to load, or if a later hour query in a
		/// derived constructor failed. Every TimeSpan getter checks it.
		/// </summary>
		protected bool isLoaded;
		/// <summary>
		/// Holds the configuration's message first. It is overwritten by the data layer's message
		/// whenever a derived constructor runs a query.
		/// </summary>
		protected string errorMessage;
		protected CalendarProvider config;

		#endregion

		#region Konstruktory.

		/// <summary>
		/// Runs before any derived constructor body, so derived constructors see the
		/// configuration's load status and message.
		/// </summary>
		public EmployeeLeaveBase()
		{
			config = new CalendarProvider();
			isLoaded = config.IsLoaded();
			errorMessage = config.GetErrorMessage();
		}

		#endregion

		#region Właściwości

		public TimeSpan GetVacation()
		{
			// When nothing was loaded, returns a zero duration instead of the field. The same
			// pattern is repeated in every getter below.
			if (!isLoaded)
				return new TimeSpan();
			return vacation;
		}

		public TimeSpan GetAdditionalVacation()
		{
			if (!isLoaded)
				return new TimeSpan();
			return additionalVacation;
		}

		public TimeSpan GetMedicalExam()
		{
			if (!isLoaded)
				return new TimeSpan();
			return medicalExam;
		}

		public TimeSpan GetCare()
		{
			if (!isLoaded)
				return new TimeSpan();
			return care;
		}

		public TimeSpan GetTraining()
		{
			if (!isLoaded)
				return new TimeSpan();
			return training;
		}

		public TimeSpan GetAbsence()
		{
			if (!isLoaded)
				return new TimeSpan();
			return absence;
		}

		public TimeSpan GetJustifiedAbsence()
		{
			if (!isLoaded)
				return new TimeSpan();
			return justifiedAbsence;
		}

		public TimeSpan GetVacationOnRequest()
		{
			if (!isLoaded)
				return new TimeSpan();
			return vacationOnRequest;
		}

		public TimeSpan GetParentalLeave()
		{
			if (!isLoaded)
				return new TimeSpan();
			return parentalLeave;
		}

		public TimeSpan GetMaternityLeave()
		{
			if (!isLoaded)
				return new TimeSpan();
			return maternityLeave;
		}

		public TimeSpan GetUnpaidLeave()
		{
			if (!isLoaded)
				return new TimeSpan();
			return unpaidLeave;
		}

		public TimeSpan GetOccasionalLeave()
		{
			if (!isLoaded)
				return new TimeSpan();
			return occasionalLeave;
		}

		public TimeSpan GetOnCall()
		{
			if (!isLoaded)
				return new TimeSpan();
			return onCall;
		}

		public TimeSpan GetPaidOnCall()
		{
			if (!isLoaded)
				return new TimeSpan();
			return paidOnCall;
		}

		public bool IsLoaded()
		{
			return isLoaded;
		}

		public string GetErrorMessage()
		{
			return errorMessage;
		}

		#endregion
	}

/// <summary>
/// Carries two integers, Start and End, set in that order from the constructor arguments. Both are
/// public, writable fields.
/// </summary>
public class RangeEventArgs : EventArgs
	{
		public int Start;
		public int End;

		public RangeEventArgs(int currentDay, int currentDays)
		{
			Start = currentDay;
			End = currentDays;
		}
	}

internal class WorkHoursCalculator : EmployeeLeaveBase
	{
		protected TimeSpan noActivity;
		protected TimeSpan sickLeave;

		/// <summary>
		/// Every constructor queries only if the configuration loaded. The assignment inside the if
		/// replaces isLoaded with the query result, so a failed query makes every getter return
		/// zero and leaves the data layer's message in errorMessage.
		/// </summary>
		public WorkHoursCalculator(short year)
		{
			if (isLoaded)
			{
				DSGrafik.HoursTable dzienGodzinyNowyDataTable;
				if (isLoaded = EmployeeDataAccess.LoadHours(year, out dzienGodzinyNowyDataTable, out errorMessage))
					SumHours(dzienGodzinyNowyDataTable);
			}
		}

		public WorkHoursCalculator(short year, byte month)
		{
			if (isLoaded)
			{
				DSGrafik.HoursTable dzienGodzinyNowyDataTable;
				if (isLoaded = EmployeeDataAccess.LoadHours(year, month, out dzienGodzinyNowyDataTable, out errorMessage))
					SumHours(dzienGodzinyNowyDataTable);
			}
		}

		/// <summary>
		/// Narrows the month to byte with an unchecked cast, then runs the same query as the byte
		/// overload. Months 1 to 12 pass through unchanged.
		/// </summary>
		public WorkHoursCalculator(short year, ushort month)
		{
			if (isLoaded)
			{
				DSGrafik.HoursTable dzienGodzinyNowyDataTable;
				if (isLoaded = EmployeeDataAccess.LoadHours(year, (byte)month, out dzienGodzinyNowyDataTable, out errorMessage))
					SumHours(dzienGodzinyNowyDataTable);
			}
		}

		public WorkHoursCalculator(string nazwaKonta, short year)
		{
			if (isLoaded)
			{
				DSGrafik.HoursTable dzienGodzinyNowyDataTable;
				if (isLoaded = EmployeeDataAccess.LoadHours(nazwaKonta, year, out dzienGodzinyNowyDataTable, out errorMessage))
					SumHours(dzienGodzinyNowyDataTable);
			}
		}

		public WorkHoursCalculator(string nazwaKonta, short year, byte month)
		{
			if (isLoaded)
			{
				DSGrafik.HoursTable dzienGodzinyNowyDataTable;
				if (isLoaded = EmployeeDataAccess.LoadHours(nazwaKonta, year, month, out dzienGodzinyNowyDataTable, out errorMessage))
					SumHours(dzienGodzinyNowyDataTable);
			}
		}

		/// <summary>
		/// Same pattern over a range running from year/month to year2/month2. Its bounds are
		/// interpreted by EmployeeDataAccess.LoadHours.
		/// </summary>
		public WorkHoursCalculator(short year, byte month, short year2, byte month2)
		{
			if (isLoaded)
			{
				DSGrafik.HoursTable dzienGodzinyNowyDataTable;
				if (isLoaded = EmployeeDataAccess.LoadHours(year, month, year2, month2, out dzienGodzinyNowyDataTable, out errorMessage))
					SumHours(dzienGodzinyNowyDataTable);
			}
		}

		public WorkHoursCalculator(string nazwaKonta, short year, byte month, short year2, byte month2)
		{
			if (isLoaded)
			{
				DSGrafik.HoursTable dzienGodzinyNowyDataTable;
				if (isLoaded = EmployeeDataAccess.LoadHours(nazwaKonta, year, month, year2, month2, out dzienGodzinyNowyDataTable, out errorMessage))
					SumHours(dzienGodzinyNowyDataTable);
			}
		}

		public TimeSpan GetNoActivity()
		{
			if (!isLoaded)
				return new TimeSpan();
			return noActivity;
		}

		public TimeSpan GetSickLeave()
		{
			if (!isLoaded)
				return new TimeSpan();
			return sickLeave;
		}

		/// <summary>
		/// Adds each row's ILE_GODZ to the total for its RODZAJ_PRACY. The amount is passed as the
		/// minutes argument of TimeSpan(hours, minutes, seconds), so 90 gives 1 hour 30 minutes. A
		/// null amount adds zero, and a null kind is read as 0. Kinds with no case below are
		/// skipped.
		/// </summary>
		private void SumHours(DSGrafik.HoursTable dzienGodzinyNowyDataTable)
		{
			// A null table leaves every total unchanged.
			if (dzienGodzinyNowyDataTable == null)
				return;
			int rowCount = dzienGodzinyNowyDataTable.Rows.Count;
			for (int i = 0; i < rowCount; i++)
			{
				DSGrafik.HOURS_NEWRow wiersz = (DSGrafik.HOURS_NEWRow)dzienGodzinyNowyDataTable.Rows[i];
				TimeSpan czasWpisu = (wiersz.IsILE_GODZNull() ? new TimeSpan() : new TimeSpan(0, (int)wiersz.ILE_GODZ, 0));
				AbsenceKind rodzajPracy = (AbsenceKind)(wiersz.IsRODZAJ_PRACYNull() ? 0 : wiersz.RODZAJ_PRACY);
				switch (rodzajPracy)
				{
					case AbsenceKind.None2:
						noActivity = noActivity.Add(czasWpisu);
						break;
					case AbsenceKind.URLOP:
						vacation = vacation.Add(czasWpisu);
						break;
					case AbsenceKind.CHOROBOWE:
						sickLeave = sickLeave.Add(czasWpisu);
						break;
					case AbsenceKind.DOD_URLOP:
						additionalVacation = additionalVacation.Add(czasWpisu);
						break;
					case AbsenceKind.BADANIA:
						medicalExam = medicalExam.Add(czasWpisu);
						break;
					case AbsenceKind.CareLeave:
						care = care.Add(czasWpisu);
						break;
					case AbsenceKind.SZKOLENIE:
						training = training.Add(czasWpisu);
						break;
					case AbsenceKind.NIEOBECNOŚĆ:
						absence = absence.Add(czasWpisu);
						break;
					case AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA:
						justifiedAbsence = justifiedAbsence.Add(czasWpisu);
						break;
					case AbsenceKind.URLOP_NA_ŻĄDANIE:
						vacationOnRequest = vacationOnRequest.Add(czasWpisu);
						break;
					case AbsenceKind.URLOP_WYCHOWAWCZY:
						parentalLeave = parentalLeave.Add(czasWpisu);
						break;
					case AbsenceKind.URLOP_MACIERZYŃSKI:
						maternityLeave = maternityLeave.Add(czasWpisu);
						break;
					case AbsenceKind.URLOP_BEZPŁATNY:
						unpaidLeave = unpaidLeave.Add(czasWpisu);
						break;
					case AbsenceKind.URLOP_OKOLICZNOŚCIOWY:
						occasionalLeave = occasionalLeave.Add(czasWpisu);
						break;
					case AbsenceKind.OnCall:
						onCall = onCall.Add(czasWpisu);
						break;
					case AbsenceKind.DYZUR_PLATNY:
						paidOnCall = paidOnCall.Add(czasWpisu);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Adds ExtraStart and ExtraEnd, set from the third and fourth constructor arguments, to the
	/// base range.
	/// </summary>
	public sealed class ExtendedRangeEventArgs : RangeEventArgs
	{
		public int ExtraStart;
		public int ExtraEnd;

		public ExtendedRangeEventArgs(int currentDay, int currentDays, int currentHour, int currentHours)
			: base(currentDay, currentDays)
		{
			ExtraStart = currentHour;
			ExtraEnd = currentHours;
		}
	}
