/*
 * Holds one month's schedule for a group of employees as a Windows Forms control. It keeps a
 * working roster, a snapshot of that roster (originalRoster), per-day slot norms in calendarData,
 * and a storage sheet that mirrors every roster edit by employee name. Edits follow a fixed order:
 * validate the employee index and day, check the other schedules passed in, write to roster and
 * then to storage, set isModified and notify subscribers. Aggregate times are sums or averages
 * over the roster's employees. Saving writes storage and then replaces the snapshot with the
 * working roster.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Grafik;

internal partial class ScheduleControl : System.Windows.Forms.UserControl, ICloneable
{
	#region Zmienne
	/// <summary>
	/// Multicast delegate of change subscribers. AddChangeHandler and RemoveChangeHandler change it
	/// without locks, and RaiseChanged invokes it.
	/// </summary>
	private ChangeHandler2 changeHandler;
	/// <summary>
	/// Month parameters: date, day count, work kind, period index, and the work, night, Sunday,
	/// Saturday, holiday and extra time calculations the time getters delegate to.
	/// </summary>
	protected Calendar schedule;
	/// <summary>
	/// Per-day slot norms. Two constructors store the result of Clone() rather than the object
	/// passed in, and GetCalendarDataCopy hands out a further clone.
	/// </summary>
	protected CalendarData calendarData;
	/// <summary>
	/// Working roster of employees and their day entries. Every edit method changes it first and
	/// then mirrors the change into storage.
	/// </summary>
	protected Roster roster;
	protected string name;
	/// <summary>
	/// Index in roster of the selected employee, or -1 when none. SelectEmployee sets it.
	/// AddEmployee and RemoveEmployee re-find it by name after the list changes.
	/// </summary>
	protected int selectedDay = -1;
	/// <summary>
	/// Set by each successful edit and cleared through SetModified(false), which SaveChanges calls
	/// after a successful save. ToString appends " *" while it is set.
	/// </summary>
	protected bool isModified = false;
	private System.ComponentModel.IContainer components;
	protected StationDocument monthView;
	protected System.Windows.Forms.ToolTip ToolTip;
	/// <summary>
	/// Sheet that mirrors roster edits per employee name. SaveChanges and TrySave write its
	/// contents.
	/// </summary>
	protected ScheduleSheet storage;
	/// <summary>
	/// SaveChanges polls this flag and holds it while storage.Save runs. The copy constructor
	/// copies it as well.
	/// </summary>
	protected bool isBusy = false;
	/// <summary>
	/// Snapshot of the roster taken at load and replaced by CommitRoster after each successful
	/// save. GetRosterEntry and GetOriginalEmployeeIndex read from it.
	/// </summary>
	protected Roster originalRoster;
	#endregion

	#region Konstruktor

	/// <summary>
	/// Builds a new control from a name, calendar data, schedule parameters and station names.
	/// Storage is initialised with the station names before InitializeRoster runs, because
	/// LoadEmployees reads the employee names back from storage. BuildSheet runs last, once the
	/// roster exists.
	/// </summary>
	protected ScheduleControl(string nazwa, CalendarData dane, Calendar daneKryteria, string[] lStanowiska)
	{
		InitializeComponent();

		name = nazwa;
		schedule = daneKryteria;
		monthView = new StationDocument(nazwa, daneKryteria.GetDate().Year, daneKryteria.GetDate().Month, this.Parent);
		calendarData = dane.Clone() as CalendarData;
		storage = new ScheduleSheet(nazwa, (short)daneKryteria.GetWorkKindId(), (short)daneKryteria.GetPeriodIndex());
		storage.Initialize(lStanowiska);
		InitializeRoster();
		BuildSheet();
	}

	/// <summary>
	/// Builds a control from a builder's results. The roster is used as given, and the snapshot is
	/// built from it, so the state handed over counts as the saved baseline for
	/// GetOriginalRosterCopy.
	/// </summary>
	protected ScheduleControl(ScheduleBuilder2 dane)
	{
		InitializeComponent();

		name = dane.GetConfigName();
		schedule = dane.GetParameters();
		storage = dane.GetSource();
		calendarData = dane.GetResult();
		roster = dane.GetTable();
		originalRoster = new Roster(roster);
		monthView = new StationDocument(name, schedule.GetDate().Year, schedule.GetDate().Month, this.Parent);
		BuildSheet();
	}

	/// <summary>
	/// Copy constructor used by Clone and ReplaceEmployee. The rosters are rebuilt through
	/// SetRosters and storage through new ScheduleSheet(source), while schedule is the same object
	/// as the source's. changeHandler is not copied, so a copy notifies nobody until handlers are
	/// added.
	/// </summary>
	protected ScheduleControl(ScheduleControl wzor)
	{
		InitializeComponent();

		name = wzor.name;
		calendarData = wzor.calendarData.Clone() as CalendarData;
		// SetRosters is virtual, so a derived override runs here, before the derived class's own
		// constructor body.
		this.SetRosters(wzor.roster, wzor.originalRoster);
		selectedDay = wzor.selectedDay;
		isModified = wzor.isModified;
		monthView = new StationDocument(wzor.GetName(), wzor.GetCalendarYear(), wzor.GetCalendarMonth(), this.Parent);
		schedule = wzor.schedule;
		storage = new ScheduleSheet(wzor.GetStorage());
		isBusy = wzor.isBusy;
		BuildSheet();
	}

	#endregion

	#region Metody zarządzanie zdarzeniami
	/// <summary>
	/// Metoda służąca do przypisania nowej z metod do zdarzenia
	/// </summary>
	public virtual void AddChangeHandler(ChangeHandler2 metoda)
	{
		// Reads the current delegate, combines it with the new one, and publishes the result with
		// CompareExchange only if the field still holds what was read. If another thread changed
		// the field in between, the loop retries with the newer value.
		ChangeHandler2 prev;
		ChangeHandler2 c;
		do
		{
			prev = changeHandler;
			c = (ChangeHandler2)Delegate.Combine(prev, metoda);
		} while (prev != System.Threading.Interlocked.CompareExchange(ref changeHandler, c, prev));
	}

	/// <summary>
	/// Metoda służąca do odłączenia subskrybenta danego zdarzenia
	/// </summary>
	public virtual void RemoveChangeHandler(ChangeHandler2 metoda)
	{
		// Uses the same retry loop as AddChangeHandler, built on Delegate.Remove. Removing a
		// handler that is not subscribed leaves the list as it was. Removing the last handler
		// leaves null, which RaiseChanged checks for.
		ChangeHandler2 prev;
		ChangeHandler2 c;
		do
		{
			prev = changeHandler;
			c = (ChangeHandler2)Delegate.Remove(prev, metoda);
		} while (prev != System.Threading.Interlocked.CompareExchange(ref changeHandler, c, prev));
	}
	#endregion

	#region Metoda clone
	/// <summary>
	/// The copy is always a ScheduleControl, made through the copy constructor, whatever the
	/// runtime type of this, unless a derived class overrides Clone.
	/// </summary>
	public virtual object Clone()
	{
		return new ScheduleControl(this);
	}
	#endregion

	#region Metody
	/// <summary>
	/// Only raises a notification: NAJNOWSZA_WERSJA_WS when wszyscy is true, NAJNOWSZA_WERSJA
	/// otherwise. isBusy is not touched.
	/// </summary>
	public void SetBusyState(bool wszyscy)
	{
		if (wszyscy == true)
		{
			RaiseChanged(this, new ChangeArgs(ChangeKind.NAJNOWSZA_WERSJA_WS));
		}
		else
		{
			RaiseChanged(this, new ChangeArgs(ChangeKind.NAJNOWSZA_WERSJA));
		}
	}

	public virtual void ResetRoster()
	{
		roster.Reset();
	}

	public int GetEmployeeCount()
	{
		return roster.GetCount();
	}

	public ScheduleSheet GetStorage()
	{
		return storage;
	}

	public bool HasRoster()
	{
		return roster.HasEmployees();
	}

	public bool IsModified()
	{
		return isModified;
	}

	public void SetModified(bool stan)
	{
		isModified = stan;
	}

	public int GetSelectedDay()
	{
		return selectedDay;
	}

	public string[] GetRosterNames()
	{
		return roster.GetNames();
	}

	public int GetRosterCount()
	{
		return roster.GetCount();
	}

	public virtual Roster GetRosterCopy()
	{
		return new Roster(roster);
	}

	public virtual Roster GetOriginalRosterCopy()
	{
		return new Roster(originalRoster);
	}

	public virtual CalendarData GetCalendarDataCopy()
	{
		return calendarData.Clone() as CalendarData;
	}

	public virtual string GetName()
	{
		return name;
	}

	public virtual void SetName(string nazwa)
	{
		if (string.IsNullOrEmpty(nazwa) == false)
		{
			name = nazwa;
		}
	}

	public Calendar GetSchedule()
	{
		return schedule;
	}

	public string GetScheduleName()
	{
		return schedule.GetKindName();
	}

	public int GetYear()
	{
		return schedule.GetYear();
	}

	public UInt16 GetMonth()
	{
		return schedule.GetMonth();
	}

	public TimeSpan GetTotalTime()
	{
		return calendarData.GetTotalDuration();
	}

	/// <summary>
	/// Divides the calendar's total time evenly over the employees, in ticks, with integer
	/// division. Example: 160 h over 3 employees gives 53 h 20 min. With no employees it returns
	/// zero instead of dividing by zero.
	/// </summary>
	public TimeSpan GetAverageTime()
	{
		TimeSpan sredni = default(TimeSpan);
		if (roster.GetCount() > 0)
		{
			sredni = new TimeSpan(GetTotalTime().Ticks / roster.GetCount());
		}
		return sredni;
	}

	/// <summary>
	/// Adds up GetBalance, which is planned time minus assigned time, for each employee. The loop
	/// bound keeps every index inside GetBalance's check.
	/// </summary>
	public TimeSpan GetTotalBalance()
	{
		TimeSpan suma = default(TimeSpan);
		for (int i = 0; i < roster.GetCount(); i++)
		{
			suma += this.GetBalance(i);
		}
		return suma;
	}

	/// <summary>
	/// Uses the same zero guard and tick division as GetAverageTime. Example: balances summing to
	/// -12 h over 4 employees give -3 h.
	/// </summary>
	public TimeSpan GetAverageBalance()
	{
		TimeSpan sredni = default(TimeSpan);
		if (roster.GetCount() > 0)
		{
			sredni = new TimeSpan(GetTotalBalance().Ticks / roster.GetCount());
		}
		return sredni;
	}

	public int GetRulesCount()
	{
		return calendarData.GetSlotCount();
	}

	public int GetCalendarYear()
	{
		return schedule.GetDate().Year;
	}

	public int GetCalendarMonth()
	{
		return schedule.GetDate().Month;
	}

	public bool IsMonthViewValid()
	{
		return monthView.IsLoaded();
	}

	public StationDocument GetMonthView()
	{
		return monthView;
	}

	public string BuildSummary()
	{
		return "Grafik rodzaj pracy (" + schedule.GetKindName().ToUpper() + ", rok: " + schedule.GetDate().Year + "), nazwa: \"" + name + "\", indeks: " + schedule.GetServiceHours();
	}

	public bool IsBusyFlag()
	{
		return isBusy;
	}

	public void SetBusy(bool stan)
	{
		if (isBusy != stan)
		{
			isBusy = stan;
		}
	}

	#region ToString
	/// <summary>
	/// This text also serves as the caption of the error boxes the edit methods show, so the
	/// pending-changes star appears there too.
	/// </summary>
	public override string ToString()
	{
		string info = BuildDescription();
		if (isModified == true)
		{
			info += " *";
		}
		return info;
	}

	public string BuildDescription()
	{
		StringBuilder builder = new StringBuilder(256);
		builder.Append(name);
		builder.Append(" (");
		builder.Append(schedule.GetKindName().ToLower());
		builder.Append(" - ");
		builder.Append(schedule.GetDate().Year);
		builder.Append(")");
		return builder.ToString();
	}
	#endregion

	public int GetEmployeeIndex(string nazwaOs)
	{
		return roster.IndexOf(nazwaOs);
	}

	/// <summary>
	/// Searches the snapshot rather than the working roster. After adds or removals, the two lists
	/// can give different indexes for the same name.
	/// </summary>
	public int GetOriginalEmployeeIndex(string nazwaOs)
	{
		return originalRoster.IndexOf(nazwaOs);
	}

	public string GetEmployeeName(int indeks)
	{
		ValidateEmployeeIndex("indeks", indeks);
		return roster.GetName(indeks);
	}

	public bool HasRosterNamed(string nazwaOs)
	{
		return roster.Contains(nazwaOs);
	}

	public byte GetShiftCode(int indeks)
	{
		return roster.GetShiftCode(indeks);
	}

	public byte GetShiftCount(int indeks)
	{
		return roster.GetShiftCount(indeks);
	}

	public TimeSpan GetTotalShiftTime()
	{
		TimeSpan suma = default(TimeSpan);
		for (int i = 0; i < roster.GetCount(); i++)
		{
			suma += this.GetShiftTime(i);
		}
		return suma;
	}

	/// <summary>
	/// The sum is held in UInt16, and the compound assignment converts back to it. In an unchecked
	/// context, a total above 65535 wraps around.
	/// </summary>
	public UInt16 GetTotalShiftCount()
	{
		UInt16 suma = 0;
		for (int i = 0; i < roster.GetCount(); i++)
		{
			suma += GetShiftCount(i);
		}
		return suma;
	}

	public TimeSpan GetPlannedTime()
	{
		TimeSpan suma = default(TimeSpan);
		for (int i = 0; i < roster.GetCount(); i++)
		{
			suma += this.GetPlannedTime(i);
		}
		return suma;
	}

	public TimeSpan GetWorkedTime()
	{
		TimeSpan suma = default(TimeSpan);
		for (int i = 0; i < roster.GetCount(); i++)
		{
			suma += this.GetWorkedTime(i);
		}
		return suma;
	}

	/// <summary>
	/// The time the employees' assignments ask for in the month, summed.
	/// </summary>
	public TimeSpan GetRequiredTime()
	{
		TimeSpan suma = default(TimeSpan);
		for (int i = 0; i < roster.GetCount(); i++)
		{
			suma += this.GetAssignedTime(i);
		}
		return suma;
	}

	/// <summary>
	/// How many different shift norms (by code) the entries of the month use.
	/// </summary>
	public int GetAppliedRulesCount()
	{
		// Counts distinct nonzero Weight values across every employee and every day of the month.
		// Zero is skipped. Example: entries with weights 1, 1, 3 and 0 give 2.
		List<int> kody = new List<int>(24);
		for (int i = 0; i < roster.GetCount(); i++)
		{
			for (byte j = 1; j <= schedule.GetDayCount(); j++)
			{
				ScheduleEntry2 dzien = roster.GetEntry(i, j);
				if (dzien != null && dzien.Weight != 0 && !kody.Contains(dzien.Weight))
				{
					kody.Add(dzien.Weight);
				}
			}
		}
		return kody.Count;
	}

	public TimeSpan GetPlannedTime(int indeks)
	{
		return roster.GetPlannedTime(indeks);
	}

	public TimeSpan GetShiftTime(int indeks)
	{
		return roster.GetShiftTime(indeks);
	}

	public TimeSpan GetWorkedTime(int indeks)
	{
		return roster.GetWorkedTime(indeks);
	}

	/// <summary>
	/// Positive when more time is planned than the assignment asks for. Example: planned 150 h
	/// against assigned 160 h gives -10 h.
	/// </summary>
	public TimeSpan GetBalance(int indeks)
	{
		ValidateEmployeeIndex("indeks", indeks);
		return (this.GetPlannedTime(indeks) - this.GetAssignedTime(indeks));
	}

	public TimeSpan GetAdditionalTime(int indeks)
	{
		return roster.GetAdditionalTime(indeks);
	}

	public TimeSpan GetReducedTime(int indeks)
	{
		return roster.GetReducedTime(indeks);
	}

	/// <summary>
	/// Starts from the calendar's slots and adds one slot for each entry Weight not already
	/// present, so codes used only in entries still appear. The first slot seen for a code wins,
	/// and calendar slots come first. An added slot is built from the entry's Weight, Start,
	/// Duration in whole minutes (truncated) and 1. The result is sorted by code.
	/// </summary>
	public virtual TimeSlot[] GetAllSlots()
	{
		List<TimeSlot> lista = new List<TimeSlot>(24);
		TimeSlot[] normy = calendarData.GetUniqueSlotsByValue();
		lista.AddRange(normy);
		int iloscOs = roster.GetCount();
		int iloscDni = schedule.GetDayCount();
		for (int i = 0; i < iloscOs; i++)
		{
			for (byte j = 1; j <= iloscDni; j++)
			{
				ScheduleEntry2 dzien = roster.GetEntry(i, j);
				if (dzien != null)
				{
					if (dzien.Weight != 0)
					{
						TimeSlot wierszNormy = new TimeSlot(dzien.Weight, new TimeSpan(dzien.Start.Ticks), (int)(dzien.Duration.TotalMinutes), 1);
						bool haveThatOneAlready = false;
						foreach (TimeSlot itemo in lista)
						{
							if (itemo.Code == wierszNormy.Code)
							{
								haveThatOneAlready = true;
								break;
							}
						}
						if (haveThatOneAlready == false)
						{
							lista.Add(wierszNormy);
						}
					}
				}
			}
		}
		lista.Sort(TimeSlot.CompareByCode);
		return lista.ToArray();
	}

	/// <summary>
	/// Same merge as GetAllSlots, but it starts from GetUniqueSlots instead of
	/// GetUniqueSlotsByValue and passes Start to the slot directly.
	/// </summary>
	public virtual TimeSlot[] GetAllUniqueSlots()
	{
		List<TimeSlot> lista = new List<TimeSlot>(24);
		TimeSlot[] normy = calendarData.GetUniqueSlots();
		lista.AddRange(normy);
		int iloscOs = roster.GetCount();
		int iloscDni = schedule.GetDayCount();
		for (int i = 0; i < iloscOs; i++)
		{
			for (byte j = 1; j <= iloscDni; j++)
			{
				ScheduleEntry2 dzien = roster.GetEntry(i, j);
				if (dzien != null)
				{
					if (dzien.Weight != 0)
					{
						TimeSlot wierszNormy = new TimeSlot(dzien.Weight, dzien.Start, (int)(dzien.Duration.TotalMinutes), 1);
						bool haveThatOneAlready = false;
						foreach (TimeSlot itemo in lista)
						{
							if (itemo.Code == wierszNormy.Code)
							{
								haveThatOneAlready = true;
								break;
							}
						}
						if (haveThatOneAlready == false)
						{
							lista.Add(wierszNormy);
						}
					}
				}
			}
		}
		lista.Sort(TimeSlot.CompareByCode);
		return lista.ToArray();
	}

	/// <summary>
	/// True only when the number of working entries (no absence) with this code on the day equals
	/// the slot's Level. CountShiftsOnDay throws when the calendar has no slot with the code, and
	/// the code is cast to byte before the lookup.
	/// </summary>
	public bool IsSlotFilled(byte dzien, TimeSlot normaZOsoby)
	{
		int iloscNormWDniu = this.CountShiftsOnDay(dzien, (byte)normaZOsoby.Code);
		short iloscNormZOsoby = normaZOsoby.Level;
		if (iloscNormWDniu == iloscNormZOsoby)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same count as IsSlotFilled, but true only when it is strictly greater than Level.
	/// </summary>
	public bool IsSlotOverfilled(byte dzien, TimeSlot normaZOsoby)
	{
		int iloscNormWDniu = this.CountShiftsOnDay(dzien, (byte)normaZOsoby.Code);
		short iloscNormZOsoby = normaZOsoby.Level;
		if (iloscNormWDniu > iloscNormZOsoby)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Days are 1-based. Day 0, a day past the month's day count, or an index outside the roster
	/// throws before the roster is read.
	/// </summary>
	public ScheduleEntry2 GetEntry(int indeksOs, byte dzien)
	{
		if (indeksOs < 0 || indeksOs >= roster.GetCount())
		{
			throw new Exception("Niepoprawny parametr indeks.");
		}
		if (dzien == 0 || dzien > schedule.GetDayCount())
		{
			throw new Exception("Niepoprawny parametr dzien.");
		}
		return roster.GetEntry(indeksOs, dzien);
	}

	/// <summary>
	/// Takes the first slot with the code from GetAllSlots and passes its Duration and its Count as
	/// minutes to the new ShiftSlot, with no absence. Returns null when no slot has the code.
	/// </summary>
	public ShiftSlot FindSlot(int nrNormy)
	{
		TimeSlot[] wszystkieNormy = this.GetAllSlots();
		foreach (TimeSlot norma in wszystkieNormy)
		{
			if (norma.Code == nrNormy)
			{
				return new ShiftSlot(norma.Duration, new TimeSpan(0, norma.Count, 0), new Recurrence(AbsenceKind.None2));
			}
		}
		return null;
	}

	public TimeSpan GetWorkTime(DateTime poczatek, TimeSpan dlugosc)
	{
		return schedule.ComputeWorkTime(poczatek, dlugosc);
	}

	public TimeSpan GetNightTime(DateTime poczatek, TimeSpan dlugosc)
	{
		return schedule.ComputeNightTime(poczatek, dlugosc);
	}

	public TimeSpan GetSundayTime(DateTime poczatek, TimeSpan dlugosc)
	{
		return schedule.ComputeSundayTime(poczatek, dlugosc);
	}

	public TimeSpan GetRuleTotal()
	{
		return calendarData.GetAverageDuration();
	}

	public TimeSpan GetHolidayTime(DateTime poczatek, TimeSpan dlugosc)
	{
		return schedule.ComputeHolidayTime(poczatek, dlugosc);
	}

	public TimeSpan GetSaturdayTime(DateTime poczatek, TimeSpan dlugosc)
	{
		return schedule.ComputeSaturdayTime(poczatek, dlugosc);
	}

	/// <summary>
	/// Returns the first slot whose start and minute count both match, or -1. Because GetAllSlots
	/// is sorted, this is the lowest matching code.
	/// </summary>
	public int FindSlotCode(TimeSpan czasNormy, int czasNormyWMinutach)
	{
		TimeSlot[] normy = this.GetAllSlots();
		foreach (TimeSlot item in normy)
		{
			if (item.Duration == czasNormy && item.Count == czasNormyWMinutach)
			{
				return item.Code;
			}
		}
		return -1;
	}

	/// <summary>
	/// Metoda oblicza pierwszy brakujący numer normy
	/// </summary>
	public int GetFreeDay()
	{
		// Marks each code in use in a 24-element array and returns the lowest free code. Example:
		// codes 1, 2 and 4 give 3. Returns -1 when all 24 are taken. A code outside 1..24 indexes
		// past the array and throws IndexOutOfRangeException.
		int[] arr = new int[24];

		// wyzerowanie
		for (int i = 0; i < 24; i++)
		{
			arr[i] = -1;
		}

		TimeSlot[] normy = this.GetAllSlots();
		foreach (TimeSlot norma in normy)
		{
			arr[norma.Code - 1] = norma.Code;
		}

		for (int i = 0; i < 24; i++)
		{
			if (arr[i] == -1)
			{
				return i + 1;
			}
		}
		return -1;
	}

	public void SetRuleName(string nazwaOs)
	{
		calendarData.SetTitle(nazwaOs);
	}

	public void SetRuleText(string nazwaOs)
	{
		calendarData.SetNote(nazwaOs);
	}

	/// <summary>
	/// Counts employees whose working entry on the range's start day covers the whole range. The
	/// entry's span is intersected with the range, and the result must equal the range. Example:
	/// for 10:00-12:00, an entry from 08:00 lasting 8 h counts, while one from 11:00 lasting 4 h
	/// gives 11:00-12:00 and does not count.
	/// </summary>
	public int CountWorkingInRange(DateRange2 czas)
	{
		int wynik = 0;
		int iloscOsob = roster.GetCount();
		DateTime odKiedy = czas.GetStart();
		byte dzien = (byte)odKiedy.Day;

		int rok = schedule.GetDate().Year;
		int miesiac = schedule.GetDate().Month;
		for (int i = 0; i < iloscOsob; i++)
		{
			ScheduleEntry2 dadata = roster.GetEntry(i, dzien);
			if (dadata != null)
			{
				if (dadata.Detail.GetKind() == AbsenceKind.None2)
				{
					if (dadata.HasDuration() == true)
					{
						// The entry's Priority is used as the day of the month, the same key
						// StoreEntry uses. Start + Duration may run past midnight into the next
						// day.
						DateTime poczatek = new DateTime(rok, miesiac, dadata.Priority, dadata.Start.Hours, dadata.Start.Minutes, 0);
						DateTime koniec = poczatek.Add(dadata.Duration);
						if (poczatek < koniec)
						{
							DateRange2 tenDzien = new DateRange2(poczatek, koniec);
							DateRange2 czesWspolny = TimeFormatter.Intersect(czas, tenDzien);
							if (czesWspolny == czas)
							{
								wynik++;
							}
						}
					}
				}
			}
		}
		return wynik;
	}

	/// <summary>
	/// Applies the same covering test to the calendar slots of the range's start day. It adds each
	/// slot's Level rather than 1, giving the number of shifts those slots call for during the
	/// range.
	/// </summary>
	public int CountSlotsInRange(DateRange2 czas)
	{
		int wynik = 0;
		byte dzien = (byte)czas.GetStart().Day;
		int rok = schedule.GetDate().Year;
		int miesiac = schedule.GetDate().Month;

		TimeSlot[] arrNorm = calendarData.GetSlotsByDay(dzien);
		for (int i = 0; i < arrNorm.Length; i++)
		{
			DateTime poczatek = new DateTime(rok, miesiac, dzien, arrNorm[i].Duration.Hours, arrNorm[i].Duration.Minutes, 0);
			DateTime koniec = poczatek.AddMinutes(arrNorm[i].Count);
			DateRange2 tenDzien = new DateRange2(poczatek, koniec);
			DateRange2 czesWspolny = TimeFormatter.Intersect(czas, tenDzien);
			if (czesWspolny == czas)
			{
				wynik += arrNorm[i].Level;
			}
		}
		return wynik;
	}

	public void ClearRules()
	{
		calendarData.ClearSlots();
	}

	/// <summary>
	/// Places each slot of each day at midnight plus its start offset and asks
	/// schedule.ComputeWorkTime how much of its length counts as work time, then sums over the
	/// month. Example: a slot on day 3 starting at 07:00 with Count 720 becomes ComputeWorkTime(day
	/// 3 07:00, 12 h).
	/// </summary>
	public TimeSpan GetMonthlyTotal()
	{
		TimeSpan calkowita = default(TimeSpan);

		int maxDni = schedule.GetDayCount();
		for (int i = 1; i <= maxDni; i++)
		{
			TimeSlot[] TypyNorm = calendarData.GetDaySlots(i);
			for (int j = 0; j < TypyNorm.Length; j++)
			{
				/////////////// Ustalanie godziny startowej dla danej normy
				DateTime beginNormy = new DateTime(this.GetCalendarYear(), this.GetCalendarMonth(), i);
				beginNormy = beginNormy.AddTicks(TypyNorm[j].Duration.Ticks);
				TimeSpan costam = new TimeSpan(0, TypyNorm[j].Count, 0);
				TimeSpan wynik = schedule.ComputeWorkTime(beginNormy, costam);
				calkowita += wynik;
			}
		}
		return calkowita;
	}

	/// <summary>
	/// Divides the monthly total by the number of employees. With one employee it returns the
	/// total, which equals the division. With none it returns zero.
	/// </summary>
	public TimeSpan GetAverageDailyTotal()
	{
		TimeSpan wynik = default(TimeSpan);
		if (roster.GetCount() == 0)
		{
			return wynik;
		}
		else if (roster.GetCount() == 1)
		{
			return GetMonthlyTotal();
		}
		else
		{
			return new TimeSpan(GetMonthlyTotal().Ticks / roster.GetCount());
		}
	}

	/// <summary>
	/// Same walk over days and slots as GetMonthlyTotal, but each slot is measured with
	/// schedule.ComputeExtraTime.
	/// </summary>
	public TimeSpan GetMonthlyTotalAlt()
	{
		TimeSpan calkowita = default(TimeSpan);

		int maxDni = schedule.GetDayCount();
		for (int i = 1; i <= maxDni; i++)
		{
			TimeSlot[] TypyNorm = calendarData.GetDaySlots(i);
			for (int j = 0; j < TypyNorm.Length; j++)
			{
				/////////////// Ustalanie godziny startowej dla danej normy
				DateTime beginNormy = new DateTime(this.GetCalendarYear(), this.GetCalendarMonth(), i);
				beginNormy = beginNormy.AddTicks(TypyNorm[j].Duration.Ticks);
				TimeSpan costam = new TimeSpan(0, TypyNorm[j].Count, 0);
				TimeSpan wynik = schedule.ComputeExtraTime(beginNormy, costam);
				calkowita += wynik;
			}
		}
		return calkowita;
	}

	/// <summary>
	/// Same guards and division as GetAverageDailyTotal, applied to GetMonthlyTotalAlt.
	/// </summary>
	public TimeSpan GetAverageMonthlyTotal()
	{
		TimeSpan wynik = default(TimeSpan);
		if (roster.GetCount() == 0)
		{
			return wynik;
		}
		else if (roster.GetCount() == 1)
		{
			return GetMonthlyTotalAlt();
		}
		else
		{
			return new TimeSpan(GetMonthlyTotalAlt().Ticks / roster.GetCount());
		}
	}

	/// <summary>
	/// Converts the employee's assignment to time for the schedule's year and month through
	/// LevelFormatter. Nothing here checks the index.
	/// </summary>
	public TimeSpan GetAssignedTime(int indeks)
	{
		Assignment origin = roster.GetAssignment(indeks);
		return LevelFormatter.LevelToDuration(origin, (short)GetCalendarYear(), (byte)GetCalendarMonth());
	}

	/// <summary>
	/// Scales the per-employee average work time by the assignment's share of the service hours.
	/// Example: average 160 h, assigned 120 h and 160 service hours give a ratio of 0.75, so 120 h.
	/// </summary>
	public TimeSpan GetProportionalNorm(int indeksOs)
	{
		ValidateEmployeeIndex("indeksOs", indeksOs);
		TimeSpan norma = this.GetAverageDailyTotal();
		TimeSpan dlugoscPrzydziPisany = GetAssignedTime(indeksOs);
		TimeSpan dlugoscSluzby = new TimeSpan(schedule.GetServiceHours(), 0, 0);
		double procent = (double)dlugoscPrzydziPisany.Ticks / (double)dlugoscSluzby.Ticks;
		long wymiar = (long)((double)norma.Ticks * procent);
		return new TimeSpan(wymiar);
	}

	public Score GetScore(int indeksOs, int indeksDzien)
	{
		ValidateEmployeeIndex("indeksOstry", indeksOs);
		return roster.GetScore(indeksOs, indeksDzien);
	}

	public Score GetAlternateScore(int indeksOs, int indeksDzien)
	{
		ValidateEmployeeIndex("indeksOs", indeksOs);
		return roster.GetAlternateScore(indeksOs, indeksDzien);
	}

	public PageState GetWeekState(byte numerTygodnia)
	{
		return schedule.GetWeekInfo(numerTygodnia).State;
	}

	public Employee GetEmployee(int indeksOs)
	{
		return roster.GetEmployee(indeksOs);
	}

	/// <summary>
	/// The index is checked against the working roster and then used on the snapshot.
	/// </summary>
	public Employee GetRosterEntry(int indeksOs)
	{
		ValidateEmployeeIndex("indeks", indeksOs);
		return originalRoster.GetEmployee(indeksOs);
	}

	public ScheduleEntry2[] GetDayShifts(int indeksOs)
	{
		ValidateEmployeeIndex("indeksOs", indeksOs);
		return roster.GetShifts(indeksOs);
	}

	public Assignment GetAssignment(int indeksOs)
	{
		return roster.GetAssignment(indeksOs);
	}

	/// <summary>
	/// Metoda służąca do generowania dni w grafiku.
	/// </summary>
	public virtual bool GenerateSchedule(ScheduleControl[] reszta)
	{
		// Runs RosterScheduleGenerator over this control and the other schedules. Only a
		// successful run marks the schedule modified and notifies subscribers.
		ScheduleGenerator sasiedzi = new RosterScheduleGenerator(reszta, this);
		if (sasiedzi.Generate() == true)
		{
			isModified = true;
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Metoda służąca do ustawiania dnia w grafiku
	/// </summary>
	public virtual bool SetDay(int indeksOs, byte dzien, ScheduleEntry2 nowaWartosc)
	{
		// Marks modified and notifies only when ReplaceDay reports a change. Otherwise nothing is
		// announced.
		if (this.ReplaceDay(indeksOs, dzien, nowaWartosc) == true)
		{
			isModified = true;
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Metoda służąca do podmiany dnia w grafiku
	/// </summary>
	public virtual bool ReplaceDay(int indeksOs, byte dzien, ScheduleEntry2 nowaWartosc)
	{
		// A null entry is refused. Storage is updated under the employee's name only after the
		// roster accepts the replacement, which keeps the two in step.
		if (nowaWartosc != null)
		{
			if (roster.ReplaceEntry(indeksOs, dzien, nowaWartosc) == true)
			{
				string os = this.GetEmployeeName(indeksOs);
				storage.ReplaceShift(os, nowaWartosc);
				return true;
			}
		}
		return false;
	}

	public virtual bool ClearAll()
	{
		// Storage is reset only when the roster reports that it cleared something. A roster that
		// reports no change leaves the flag and subscribers untouched.
		if (roster.ClearAll() == true)
		{
			storage.ResetEmployees();
			isModified = true;
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
			return true;
		}
		else
		{
			return false;
		}
	}

	public virtual bool RemoveDay(int indeksOs, byte dzien)
	{
		if (this.ClearDay(indeksOs, dzien) == true)
		{
			isModified = true;
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
			return true;
		}

		return false;
	}

	/// <summary>
	/// Metoda służąca do usuwania dni w grafiku
	/// </summary>
	public virtual bool RemoveDays(int indeksOs, byte odDnia, byte doDnia)
	{
		// Empty days are passed over. Stops at the first day that cannot be cleared. Days before
		// it stay cleared, and are marked modified and announced. A range of empty days changes
		// nothing.
		ValidateEmployeeAndDay("odDnia", indeksOs, odDnia, doDnia);
		// Records whether any day was cleared, so that a later failure still marks and announces
		// the days already cleared.
		bool wyczyszczono = false;
		// doDnia has passed ValidateDay, so i stays within the month and the byte counter cannot
		// wrap. A range with odDnia after doDnia passes validation, skips the loop and returns
		// false.
		for (byte i = odDnia; i <= doDnia; i++)
		{
			if (this.ClearDay(indeksOs, i) == false)
			{
				if (this.GetEntry(indeksOs, i) == null)
					continue;
				if (wyczyszczono == true)
				{
					isModified = true;
					RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
				}
				return false;
			}
			wyczyszczono = true;
		}
		if (wyczyszczono == false)
			return false;
		isModified = true;
		RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
		return true;
	}

	/// <summary>
	/// Neither sets isModified nor notifies; the public callers do that. Storage is cleared only
	/// when the roster reports a change.
	/// </summary>
	public bool ClearDay(int indeksOs, byte dzien)
	{
		ValidateEmployeeAndDay("dzien", indeksOs, dzien);

		if (roster.ClearDay(indeksOs, dzien) == true)
		{
			string nazwaOsoby = this.GetEmployeeName(indeksOs);
			storage.ClearDay(nazwaOsoby, dzien);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Unlike RemoveDays, it neither marks the schedule modified nor raises a change. It returns
	/// true for a range whose days are all empty. On a failure part way through, the earlier days
	/// stay cleared.
	/// </summary>
	public virtual bool ClearDays(int indeksOs, byte odDnia, byte doDnia)
	{
		ValidateEmployeeAndDay("dzien", indeksOs, odDnia, doDnia);
		for (byte i = odDnia; i <= doDnia; i++)
		{
			if (this.ClearDay(indeksOs, i) == false && this.GetEntry(indeksOs, i) != null)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Metoda służąca do usuwania dni w grafiku.
	/// </summary>
	public virtual bool ClearEmployeeDays(int indeksOs)
	{
		// The name is read after the roster clears the days. The employee stays in the list, so
		// the index still resolves.
		ValidateEmployeeIndex("indeks", indeksOs);
		if (roster.ClearEmployee(indeksOs) == true)
		{
			// uaktualnienie informacji
			string os = this.GetEmployeeName(indeksOs);
			storage.ClearEmployee(os);
			isModified = true;
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Dry run of the slot path of AddShift. It substitutes the calendar slot's timing, then runs
	/// the consistency and neighbour checks, with no message box and no change. AddShift's absence,
	/// day-off and trip branches are not mirrored here.
	/// </summary>
	public virtual bool CanAddShift(int indeksOs, byte dzien, byte norma, TimeSpan poczatek, TimeSpan dlugosc, Recurrence zmiana, ScheduleControl[] reszta)
	{
		ValidateEmployeeAndDay("CanAddShift", indeksOs, dzien);
		if (calendarData.HasSlot(norma))
		{
			TimeSlot wzorzec = calendarData.GetSlot(dzien, norma);
			if (wzorzec != null)
			{
				// TimeSlot.Duration serves as the start time of day and Count as the length in
				// minutes; GetMonthlyTotal places slots the same way.
				poczatek = wzorzec.Duration;
				dlugosc = new TimeSpan(0, wzorzec.Count, 0);
			}
		}
		string niespojnosc = CheckSlotConsistency(norma, poczatek, dlugosc);
		if (!string.IsNullOrEmpty(niespojnosc))
		{
			return false;
		}
		LookupResult informacja = null;
		if (CheckNeighbours(indeksOs, dzien, norma, poczatek, dlugosc, zmiana, reszta, out informacja) == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Routes by absence kind. The eight kinds in the first test, with norma 0 and zero start and
	/// length, become a one-day AddAbsence; other input of those kinds falls through to the slot
	/// path. WOLNE_ZA_SOBOTE and WOLNE_ZA_NIEDZIELE go to AddDayOff, and WYLOT with norma 0 goes to
	/// AddTrip. On the slot path, poczatek and dlugosc are overwritten through ref, so the caller
	/// sees the timing actually stored.
	/// </summary>
	public bool AddShift(int indeksOs, byte dzien, byte norma, ref TimeSpan poczatek, ref TimeSpan dlugosc, Recurrence zmiana, ScheduleControl[] reszta)
	{
		ValidateEmployeeAndDay("AddShift", indeksOs, dzien);
		AbsenceKind rodzaj = zmiana.GetKind();
		if (rodzaj == AbsenceKind.URLOP || rodzaj == AbsenceKind.DOD_URLOP || rodzaj == AbsenceKind.BADANIA || rodzaj == AbsenceKind.URLOP_MACIERZYŃSKI || rodzaj == AbsenceKind.URLOP_WYCHOWAWCZY || rodzaj == AbsenceKind.CHOROBOWE || rodzaj == AbsenceKind.CareLeave || rodzaj == AbsenceKind.URLOP_BEZPŁATNY)
		{
			if (norma == 0 && poczatek.Hours == 0 && poczatek.Minutes == 0 && dlugosc.Ticks == 0)
			{
				return AddAbsence(indeksOs, dzien, dzien, zmiana, reszta);
			}
		}
		else
		{
			if (rodzaj == AbsenceKind.WOLNE_ZA_SOBOTE || rodzaj == AbsenceKind.WOLNE_ZA_NIEDZIELE)
			{
				return AddDayOff(indeksOs, dzien, norma, ref poczatek, ref dlugosc, zmiana, reszta);
			}
			if (rodzaj == AbsenceKind.WYLOT && norma == 0)
			{
				// Builds an absolute span. Example: day 5, start 22:00, length 10 h gives day 5
				// 22:00 to day 6 08:00, which AddTrip splits into two entries.
				DateTime odKiedy = new DateTime(GetCalendarYear(), GetCalendarMonth(), dzien);
				odKiedy = odKiedy.AddHours(poczatek.Hours);
				odKiedy = odKiedy.AddMinutes(poczatek.Minutes);
				DateTime doKiedy = odKiedy.AddTicks(dlugosc.Ticks);
				return AddTrip(indeksOs, odKiedy, doKiedy, reszta);
			}
		}
		if (calendarData.HasSlot(norma))
		{
			TimeSlot wzorzec = calendarData.GetSlot(dzien, norma);
			if (wzorzec != null)
			{
				poczatek = wzorzec.Duration;
				dlugosc = new TimeSpan(0, wzorzec.Count, 0);
			}
		}
		// Any existing slot with this code, including one built from an earlier entry, fixes the
		// start and length that later entries must use.
		string niespojnosc = CheckSlotConsistency(norma, poczatek, dlugosc);
		if (!string.IsNullOrEmpty(niespojnosc))
		{
			MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, niespojnosc, this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		LookupResult informacja = null;
		if (CheckNeighbours(indeksOs, dzien, norma, poczatek, dlugosc, zmiana, reszta, out informacja) == false)
		{
			if (informacja != null && !string.IsNullOrEmpty(informacja.GetAddress()))
			{
				MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja.GetAddress(), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}
		// AddEntry stores the entry, redraws it, marks the schedule modified and notifies.
		ScheduleEntry2 wpis = new ScheduleEntry2(dzien, norma, poczatek, dlugosc, zmiana);
		return AddEntry(indeksOs, wpis);
	}

	/// <summary>
	/// Skips slot substitution and the consistency check; only the neighbour check applies. The ref
	/// parameters are passed on unchanged.
	/// </summary>
	public bool AddDayOff(int indeksOs, byte dzien, byte norma, ref TimeSpan poczatek, ref TimeSpan dlugosc, Recurrence zmiana, ScheduleControl[] reszta)
	{
		ValidateEmployeeAndDay("AddDayOff", indeksOs, dzien);
		LookupResult informacja = null;
		if (CheckNeighbours(indeksOs, dzien, norma, poczatek, dlugosc, zmiana, reszta, out informacja) == false)
		{
			if (informacja != null && !string.IsNullOrEmpty(informacja.GetAddress()))
			{
				MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja.GetAddress(), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}
		ScheduleEntry2 wpis = new ScheduleEntry2(dzien, norma, poczatek, dlugosc, zmiana);
		return AddEntry(indeksOs, wpis);
	}

	/// <summary>
	/// The entry's Priority is the day key in the roster. Storage is written only after the roster
	/// accepts the entry. There is no modified flag or notification here, so bulk adders can
	/// announce once.
	/// </summary>
	public virtual bool StoreEntry(int indeksOs, ScheduleEntry2 wartosc)
	{
		if (roster.SetEntry(indeksOs, wartosc.Priority, wartosc) == true)
		{
			string os = this.GetEmployeeName(indeksOs);
			storage.AddShift(os, wartosc);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Redraws the cells only for an entry that was stored, and raises nothing, so loops such as
	/// AddAbsence notify once at the end.
	/// </summary>
	public virtual void PutEntry(int indeksOs, ScheduleEntry2 wartosc)
	{
		if (StoreEntry(indeksOs, wartosc) == true)
		{
			RefreshDayCells(indeksOs, wartosc);
		}
	}

	/// <summary>
	/// The roster's result is not checked: storage is written and the cells redrawn whatever it
	/// did. No modified flag and no notification.
	/// </summary>
	public virtual void ForceEntry(int indeksOs, ScheduleEntry2 wartosc)
	{
		roster.ForceEntry(indeksOs, wartosc.Priority, wartosc);
		string os = this.GetEmployeeName(indeksOs);
		storage.AddShift(os, wartosc);
		RefreshDayCells(indeksOs, wartosc);
	}

	/// <summary>
	/// Metoda służąca do dodawania dni w grafiku.
	/// </summary>
	public virtual bool AddAbsence(int indeksOs, byte odDnia, byte doDnia, Recurrence zmiana, ScheduleControl[] reszta)
	{
		LookupResult informacja = null;
		// sprawdzenie parametrów
		ValidateEmployeeAndDay("odDnia", indeksOs, odDnia, doDnia);
		// All days are checked first, so a refusal on any day adds nothing. Only then is every day
		// written as an entry with norma 0 and zero start and length, followed by a single
		// notification.
		DailyScheduleSource sasiedzi = new DailyScheduleSource(reszta, this);
		if (sasiedzi.IsValid() == false)
		{
			MessageBoxHelper.Show("Błąd Klasy.", "Niepoprawnie przekazana struktura kaczek", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		for (byte i = odDnia; i <= doDnia; i++)
		{
			if (sasiedzi.CanAdd(indeksOs, i, 0, default(System.TimeSpan), default(System.TimeSpan), zmiana, out informacja) == false)
			{
				if (informacja != null)
				{
					if (!string.IsNullOrEmpty(informacja.GetAddress()))
					{
						MessageBoxHelper.ShowMessage(this.Parent.Parent, FormStartPosition.CenterParent, informacja.GetAddress(), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				return false;
			}
		}
		for (byte i = odDnia; i <= doDnia; i++)
		{
			this.PutEntry(indeksOs, new ScheduleEntry2(i, 0, default(TimeSpan), default(TimeSpan), zmiana));
		}
		isModified = true;
		RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
		return true;
	}

	/// <summary>
	/// Checks the employee and both day numbers, and throws on a reversed range. Entries are
	/// written only when BuildTripEntries accepts every piece. The schedule is marked modified and
	/// notified even when the list is empty, as with a zero-length same-day trip.
	/// </summary>
	public virtual bool AddTrip(int indeksOs, DateTime odKiedy, DateTime doKiedy, ScheduleControl[] reszta)
	{
		ValidateEmployeeAndDay("odKiedy", indeksOs, odKiedy.Day, doKiedy.Day);
		if (odKiedy > doKiedy)
		{
			throw new Exception("Data początkowa dodawania urlopu jest większa niż data końcowa." + Environment.NewLine + "Naruszenie spójności logicznej.");
		}
		List<ScheduleEntry2> lista = null;
		if (this.BuildTripEntries(indeksOs, odKiedy, doKiedy, reszta, ref lista) == false)
		{
			return false;
		}
		if (lista != null && lista.Count > 0)
		{
			for (int i = 0; i < lista.Count; i++)
			{
				ScheduleEntry2 dzien = lista[i];
				this.PutEntry(indeksOs, dzien);
			}
		}
		isModified = true;
		RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
		return true;
	}

	/// <summary>
	/// Splits a trip into one WYLOT entry per day. A same-day trip gives one piece from start to
	/// end. Otherwise the first day runs from the start time to midnight, the last day from 00:00
	/// to the end, and the days between are 24 h. Pieces of zero minutes are skipped, such as a
	/// trip ending exactly at 00:00. The first refusal shows its message and returns false with
	/// lista partly filled.
	/// </summary>
	private bool BuildTripEntries(int indeksOs, DateTime odKiedy, DateTime doKiedy, ScheduleControl[] reszta, ref List<ScheduleEntry2> lista)
	{
		TimeSpan czasOdKiedy = new TimeSpan(odKiedy.Hour, odKiedy.Minute, odKiedy.Second);
		DateTime poczatekTP;
		TimeSpan czasTP;
		DateTime koniecTP;

		DailyScheduleSource sasiedzi = new DailyScheduleSource(reszta, this);
		if (lista == null)
		{
			// Sized for the days spanned; lists are grown as needed anyway.
			lista = new List<ScheduleEntry2>(doKiedy.Day - odKiedy.Day + 2);
		}
		for (int i = odKiedy.Day; i <= doKiedy.Day; i++)
		{
			// jeżeli ten sam dzień
			if (odKiedy.Day == doKiedy.Day)
			{
				// A same-day trip is added only when the end is later than the start.
				if (odKiedy < doKiedy)
				{
					czasTP = doKiedy - odKiedy;
					if (czasTP.TotalMinutes > 0)
					{
						LookupResult informacja = null;
						if (sasiedzi.CanAdd(indeksOs, (byte)i, 0, czasOdKiedy, czasTP, new Recurrence(AbsenceKind.WYLOT), out informacja) == false)
						{
							if (informacja != null)
							{
								if (!string.IsNullOrEmpty(informacja.GetAddress()))
								{
									MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja.GetAddress(), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
							return false;
						}
						// Dodajemy ten fragment
						lista.Add(new ScheduleEntry2((byte)i, 0, czasOdKiedy, czasTP, new Recurrence(AbsenceKind.WYLOT)));
					}
				}
			}
			// jak nie ten sam dzien
			else
			{
				// pierwszy dzien
				if (i == odKiedy.Day)
				{
					poczatekTP = odKiedy;
					// Midnight at the end of the first day. Example: start 22:00 gives a 2 h
					// piece.
					koniecTP = new DateTime(poczatekTP.Year, poczatekTP.Month, poczatekTP.Day, 0, 0, 0).AddDays(1);
					czasTP = koniecTP - poczatekTP;
				}
				// koncowy dzien
				else if (i == doKiedy.Day)
				{
					czasOdKiedy = new TimeSpan(0, 0, 0);
					poczatekTP = new DateTime(this.GetCalendarYear(), this.GetCalendarMonth(), i, 0, 0, 0);
					czasTP = doKiedy - poczatekTP;
				}
				// pozostałe dni
				else
				{
					czasOdKiedy = new TimeSpan(0, 0, 0);
					poczatekTP = new DateTime(this.GetCalendarYear(), this.GetCalendarMonth(), i, 0, 0, 0);
					czasTP = new TimeSpan(24, 0, 0);
				}
				if (czasTP.TotalMinutes > 0)
				{
					LookupResult informacja = null;
					// poczatekTP's time of day equals czasOdKiedy on every branch, so the check
					// and the stored entry use the same start.
					if (sasiedzi.CanAdd(indeksOs, (byte)i, 0, new TimeSpan(poczatekTP.Hour, poczatekTP.Minute, poczatekTP.Second), czasTP, new Recurrence(AbsenceKind.WYLOT), out informacja) == false)
					{
						if (informacja != null)
						{
							if (!string.IsNullOrEmpty(informacja.GetAddress()))
							{
								MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja.GetAddress(), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						return false;
					}
					// Dodajemy ten fragment
					lista.Add(new ScheduleEntry2((byte)i, 0, czasOdKiedy, czasTP, new Recurrence(AbsenceKind.WYLOT)));
				}
			}
		}
		return true;
	}

	public virtual void ClearPeriod()
	{
		// Clears the period and refreshes the roster so that employee figures are recomputed
		// without it.
		schedule.SetPeriod(null);
		roster.Refresh();
	}

	public virtual void SetWeek(byte numerWeek, PageState plateWeek, string nazwaPlaterWeek, bool przyColWeek)
	{
		// numerWeek is used as the day of the month of the period's date. A value that is not a
		// valid day of the month makes DateTime throw ArgumentOutOfRangeException.
		schedule.SetPeriod(new CommandItem(new DateTime(schedule.GetDate().Year, schedule.GetDate().Month, numerWeek), plateWeek, nazwaPlaterWeek, przyColWeek));
		roster.Refresh();
	}

	public virtual void RefreshRoster()
	{
		roster.Refresh();
	}

	public virtual void UpdateRoster()
	{
		roster.Update();
	}

	/// <summary>
	/// Selecting stores the index. Deselecting clears the selection whichever employee was selected
	/// before. A notification is raised only when the selection actually changed.
	/// </summary>
	public void SelectEmployee(int indeksOs, bool stan)
	{
		ValidateEmployeeIndex("indeks", indeksOs);
		// rejestracja stanu poprzedniego
		int poprzedni = selectedDay;
		if (stan == true)
		{
			selectedDay = indeksOs;
		}
		else
		{
			selectedDay = -1;
		}
		if (poprzedni != selectedDay)
		{
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZAZNACZONA_OSOBA));
		}
	}

	/// <summary>
	/// Returns true with nothing done when there are no changes. While another save holds isBusy it
	/// waits, then holds the flag across storage.Save and releases it in finally, even if Save
	/// throws. calendarData must really be a Roster2, and ParentForm a MainForm4, or the casts
	/// throw.
	/// </summary>
	public bool SaveChanges()
	{
		bool stan = true;
		if (IsModified() == true)
		{
			// trzeba poczekać, jeżeli jakieś zdarzenie podpadło

			while (isBusy == true)
			{
				// Polls once a second until the flag clears. The calling thread does nothing else
				// meanwhile.
				System.Threading.Thread.Sleep(1000);
			}

			isBusy = true;

			string informacja = null;
			Department wariant = this.GetScheduleKind();
			try
			{
				stan = storage.Save(wariant, (Roster2)calendarData, out informacja);
			}
			finally
			{
				isBusy = false;
			}

			if (stan == true)
			{
				// The snapshot is replaced only after a successful save, so GetOriginalRosterCopy
				// reflects what storage last wrote.
				this.CommitRoster();
				SetModified(false);
				RaiseChanged(this, new ChangeArgs(ChangeKind.WYSLANO));
				MainForm4 par = (MainForm4)ParentForm;
				par.ResetPlaylist();
			}
			else
			{
				SetModified(true);
				MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja, "Błąd aplikacji.", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		return stan;
	}

	/// <summary>
	/// Performs no busy wait and no isModified change and raises no notification. On success it
	/// commits the snapshot; on failure informacja holds Save's message.
	/// </summary>
	public bool TrySave(out string informacja)
	{
		Department wariant = this.GetScheduleKind();
		if (storage.Save(wariant, (Roster2)calendarData, out informacja) == true)
		{
			CommitRoster();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Metoda służąca do wyznaczenia wariantu klasy wg którego ma odbyć się eksport danych
	/// </summary>
	public Department GetScheduleKind()
	{
		// The types are tested in this order, so a type matching both tests gets ROZSZERZONY. Any
		// other type gets NIC.
		if (this is AugmentedDaySchedule)
		{
			return Department.ROZSZERZONY;
		}
		else if (this is ScheduleGrid || this is CalendarGrid)
		{
			return Department.ZWYKLY;
		}
		return Department.NIC;
	}

	public virtual void UpdateAssignment(string dajNazweOsoby, Assignment noweDane)
	{
		// Not validated: an unknown name gives whatever GetEmployeeIndex returns, which goes to
		// roster.SetAssignment as is.
		int indeks = this.GetEmployeeIndex(dajNazweOsoby);
		roster.SetAssignment(indeks, noweDane);
	}

	/// <summary>
	/// The selected employee is remembered by name before the add, so the selection follows the
	/// person rather than the position. When the assignment fails to load, only a message is shown
	/// and nothing changes. The snapshot is left alone until the next save.
	/// </summary>
	public virtual void AddEmployee(string dajNazweOsoby)
	{
		// zapamiętujemy aktualnie zasz1. oraz zaz2.
		string str = selectedDay > -1 ? this.GetEmployeeName(selectedDay) : null;
		Assignment noweDane;
		string informacja = null;
		if (EmployeeDataAccess.LoadAssignment(dajNazweOsoby, (short)schedule.GetWorkKindId(), schedule.GetPeriodIndex(), out noweDane, out informacja) == false)
		{
			MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja, "Błąd aplikacji.", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		else
		{
			roster.Add(this.CreateEmployee(dajNazweOsoby, noweDane));
			storage.AddEmployee(dajNazweOsoby);
			isModified = true;
			// Odświeżamy zaz1 i 2
			if (str != null)
			{
				selectedDay = this.GetEmployeeIndex(str);
			}
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
		}
	}

	/// <summary>
	/// Re-finds the selection by name, as AddEmployee does. It neither marks the schedule modified
	/// nor raises a change.
	/// </summary>
	public virtual void RemoveEmployee(int indeksOs)
	{
		ValidateEmployeeIndex("indeks", indeksOs);
		// zapamiętujemy aktualnie zasz1. oraz zaz2.
		string str = selectedDay > -1 ? this.GetEmployeeName(selectedDay) : null;
		string nazwaOs = this.GetEmployeeName(indeksOs);
		roster.RemoveAt(indeksOs);
		storage.RemoveEmployee(nazwaOs);
		// Odświeżamy zaz1 i 2
		if (str != null)
		{
			selectedDay = this.GetEmployeeIndex(str);
		}
	}

	public virtual bool ReplaceEmployee(string nazwaOs, string nowaNazwaOs, ScheduleControl[] reszta)
	{
		// Works on a copy. Only when SwapEmployee succeeds does this control take over the copy's
		// roster, snapshot and storage. On failure these fields keep pointing at their previous
		// objects.
		ScheduleControl cl = new ScheduleControl(this);
		bool stan = SwapEmployee(cl, nazwaOs, nowaNazwaOs, reszta);
		if (stan == true)
		{
			roster = cl.roster;
			originalRoster = cl.originalRoster;
			storage = cl.storage;
			isModified = true;
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Throws if the old name is not on the copy's roster, then removes that person. If the new
	/// name is already listed, the two exchange days: each is re-added under their own name and
	/// assignment, holding the other's day entries. Otherwise the new person's assignment is loaded
	/// and they receive the old person's days, and the old person stays removed.
	/// </summary>
	private bool SwapEmployee(ScheduleControl cl, string nazwaOs, string nowaNazwaOs, ScheduleControl[] reszta)
	{
		string informacja = null;
		// podmiana w źródle
		int indeksOs = cl.GetEmployeeIndex(nazwaOs);
		if (indeksOs < 0)
		{
			throw new Exception("Próba podmiany danych pracownika na takiego, który nie istnieje.");
		}
		Employee dataOrg = cl.GetEmployee(indeksOs);
		Assignment przydzialOrg = dataOrg.GetAssignment();
		cl.roster.RemoveAt(indeksOs);
		cl.GetStorage().RemoveEmployee(nazwaOs);

		// spawdzamy czy jest to osoba zarezerwowana
		if (cl.roster.Contains(nowaNazwaOs) == true)
		{
			// budujemy kopie została podana nazwa istniejącej i zarezerwowanej osoby
			int indeksOsRes = cl.GetEmployeeIndex(nowaNazwaOs);
			Employee dataRes = cl.GetEmployee(indeksOsRes);
			Assignment przydzialRes = dataRes.GetAssignment();
			cl.roster.RemoveAt(indeksOsRes);
			cl.GetStorage().RemoveEmployee(nowaNazwaOs);

			// Mamy dwa stany: 1. nazwaOs -> nowaNazwaOs 2. nowaNazwaOs -> nazwaOS

			// Normalnie kopiujemy
			Employee nowaOrg = CreateEmployee(nazwaOs, przydzialOrg);
			bool normalne = CopyEmployeeDays(cl, nowaOrg, dataRes, reszta);
			if (normalne == false)
			{
				return normalne;
			}
			// Kopiujemy "od tyłu"
			Employee z = CreateEmployee(nowaNazwaOs, przydzialRes);
			normalne = CopyEmployeeDays(cl, z, dataOrg, reszta);
			if (normalne == false)
			{
				return normalne;
			}
			return true;
		}
		else // czyli osoba "nieoczekiwana"
		{
			Assignment przydzial;
			if (EmployeeDataAccess.LoadAssignment(nowaNazwaOs, (short)schedule.GetWorkKindId(), schedule.GetPeriodIndex(), out przydzial, out informacja) == true)
			{
				Employee z = CreateEmployee(nowaNazwaOs, przydzial);
				bool c = CopyEmployeeDays(cl, z, dataOrg, reszta);
				if (c == false)
				{
					return c;
				}
			}
			else
			{
				MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja, "Błąd aplikacji.", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Adds dataOrg to the copy's roster and storage, finds its index by name, and copies each of
	/// dataComp's day entries. Every entry is first checked against the copy and the other
	/// schedules. The first refusal stops the copy, leaving the earlier days in place.
	/// </summary>
	private bool CopyEmployeeDays(ScheduleControl cl, Employee dataOrg, Employee dataComp, ScheduleControl[] reszta)
	{
		cl.roster.Add(dataOrg);
		cl.GetStorage().AddEmployee(dataOrg.GetName());

		ScheduleEntry2 dzien;
		int podmien = cl.GetEmployeeIndex(dataOrg.GetName());
		DailyScheduleSource sprawdz = new DailyScheduleSource(reszta, cl);
		if (sprawdz.IsValid() == false)
		{
			MessageBoxHelper.Show("Błąd Klasy.", "Niepoprawnie przekazana struktura kaczek", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		if (sprawdz.IsValid() == true)
		{
			for (byte i = 1; i <= schedule.GetDayCount(); i++)
			{
				dzien = dataComp.GetEntry(i);
				if (dzien != null)
				{
					LookupResult informacja = null;
					if (sprawdz.CanAdd(podmien, i, dzien.Weight, dzien.Start, dzien.Duration, dzien.Detail, out informacja) == false)
					{
						if (informacja != null)
						{
							if (!string.IsNullOrEmpty(informacja.GetAddress()))
							{
								MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja.GetAddress(), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						return false;
					}
					cl.PutEntry(podmien, dzien);
				}
			}
		}
		return true;
	}

	#endregion

	#region Metody wirtualne (głównie do zdarzeń)
	/// <summary>
	/// This and the following empty virtual handlers are wired to the control's events in
	/// InitializeComponent; derived controls override the ones they need.
	/// </summary>
	protected virtual void OnCellPaint(object sender, System.Windows.Forms.PaintEventArgs e)
	{

	}

	protected virtual void OnCellLoad(object sender, System.EventArgs e)
	{
		// do nadpisania
	}

	protected virtual void OnCellMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		// do nadpisania
	}

	protected virtual void OnCellMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		// do nadpisania
	}

	protected virtual void OnCellMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		// do nadpisania
	}

	protected virtual void OnCellMouseLeave(object sender, System.EventArgs e)
	{
		// do nadpisania
	}

	protected virtual void OnCellKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// do nadpisania
	}

	protected virtual void OnCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// do nadpisania
	}

	/// <summary>
	/// Called after each stored entry by PutEntry, ForceEntry and AddEntry.
	/// </summary>
	protected virtual void RefreshDayCells(int indeks, ScheduleEntry2 nowaWartosc)
	{
		// do nadpisania
	}

	protected virtual void OnDayCleared(int indeks, byte dzien)
	{
		// do nadpisania
	}

	protected virtual void BuildHeaderRows(byte wiersz, ref int kolumna)
	{
		// do nadpisania
	}

	protected virtual void FillEntryCells(int indeks, byte dzien)
	{
		// do nadpisania
	}

	/// <summary>
	/// Callers pass the slot code in the doDnia position, and TableSourceBase.CanAdd receives it as
	/// given. informacja carries the refusal text read by the callers.
	/// </summary>
	protected bool CheckNeighbours(int indeksOs, byte odDnia, byte doDnia, TimeSpan poczatek, TimeSpan dlugosc, Recurrence zmiana, ScheduleControl[] reszta, out LookupResult informacja)
	{
		TableSourceBase sasiedzi = new TableSourceBase(reszta, this);
		if (sasiedzi.CanAdd(indeksOs, odDnia, doDnia, poczatek, dlugosc, zmiana, out informacja) == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Invokes each subscriber synchronously on the calling thread. With no subscriber it does
	/// nothing.
	/// </summary>
	protected virtual void RaiseChanged(object sender, ChangeArgs e)
	{
		if (changeHandler != null)
		{
			changeHandler(sender, e);
		}
	}

	/// <summary>
	/// A derived override changes the employee objects made by LoadEmployees, AddEmployee and
	/// SwapEmployee.
	/// </summary>
	protected virtual Employee CreateEmployee(string nazwaOs, Assignment przydzial)
	{
		return new Employee(nazwaOs, schedule, przydzial);
	}

	/// <summary>
	/// Reads names from storage and loads all assignments in one batch, matched to the names by
	/// position. Each employee goes into the roster, and a copy into the snapshot. If the batch
	/// fails, both rosters stay empty and false is returned. A null or empty name list gives empty
	/// rosters and true.
	/// </summary>
	protected virtual bool LoadEmployees()
	{
		string[] lista = storage.GetEmployeeNames();

		roster = new Roster();
		originalRoster = new Roster();

		if (lista != null && lista.Length > 0)
		{
			string informacja;
			Assignment[] przydzialy;
			if (EmployeeDataAccess.LoadAssignments(lista, (short)schedule.GetWorkKindId(), schedule.GetPeriodIndex(), out przydzialy, out informacja) == false)
			{
				MessageBoxHelper.ShowMessage(this, FormStartPosition.CenterParent, informacja, "Błąd aplikacji.", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			int max = lista.Length;
			for (int i = 0; i < max; i++)
			{
				Employee tmp = CreateEmployee(lista[i], przydzialy[i]);
				roster.Add(tmp);
				originalRoster.Add(new Employee(tmp));
			}
		}
		return true;
	}

	protected virtual void SetRosters(Roster kopiaOrginal, Roster kopiaBackup)
	{
		// Both rosters are built from the given ones, so later edits here act on new Roster
		// objects.
		roster = new Roster(kopiaOrginal);
		originalRoster = new Roster(kopiaBackup);
	}

	protected virtual void CommitRoster()
	{
		// Called only after a successful save, making the saved roster the new baseline.
		originalRoster = new Roster(roster);
	}

	/// <summary>
	/// Metoda służąca do zliczania osób, które mają w danym dniu pracę wg podanej normy
	/// </summary>
	/// <param name="dzien"></param>
	/// <param name="norma"></param>
	protected virtual int CountShiftsOnDay(byte dzien, byte norma)
	{
		// Throws for an invalid day or an unknown code. Counts only entries with this Weight that
		// are not absences.
		ValidateDay("dzien", dzien);
		if (calendarData.HasSlot(norma) == false)
		{
			throw new Exception("Niepoprawnie przekazany parametr, norma nie istnieje o podanym nummerze.");
		}
		int zliczacz = 0;
		int iloscOsob = this.GetEmployeeCount();
		for (int i = 0; i < iloscOsob; i++)
		{
			ScheduleEntry2 dzienO = roster.GetEntry(i, dzien);
			if (dzienO != null)
			{
				if (dzienO.Weight == norma)
				{
					if (dzienO.Detail.GetKind() == AbsenceKind.None2)
					{
						zliczacz++;
					}
				}
			}
		}
		return zliczacz;
	}
	#endregion

	#region Walidacje
	private void ValidateDay(string miejsce, int dzien)
	{
		// Valid days are 1 through the month's day count. The message starts with the miejsce
		// label of the caller.
		if (dzien <= 0 || dzien > schedule.GetDayCount())
		{
			throw new Exception(miejsce + "\nDzień jest niewłaściwy. Przekroczony skraj lub < 0.");
		}
	}

	protected void ValidateEmployeeIndex(string miejsce, int indeksOs)
	{
		if (indeksOs < 0 || indeksOs >= roster.GetCount())
		{
			throw new Exception(miejsce + "\nIndeks jest niewłaściwy. Przekroczony skraj lub < 0.");
		}
	}

	protected void ValidateEmployeeAndDay(string miejsce, int indeksOs, int dzien)
	{
		ValidateEmployeeIndex(miejsce, indeksOs);
		ValidateDay(miejsce, dzien);
	}

	/// <summary>
	/// Both days are range-checked, but not their order; loops over odDnia..doDnia simply run zero
	/// times when reversed.
	/// </summary>
	protected void ValidateEmployeeAndDay(string miejsce, int indeksOs, int dzien, int przyc)
	{
		ValidateEmployeeIndex(miejsce, indeksOs);
		ValidateDay(miejsce, dzien);
		ValidateDay(miejsce, przyc);
	}

	/// <summary>
	/// zwraca informacje o niezgodności danych w grafiku z normami
	/// </summary>
	/// <param name="dzien"></param>
	/// <param name="startTime"></param>
	/// <param name="duration"></param>
	private string CheckSlotConsistency(byte dzien, TimeSpan startTime, TimeSpan duration)
	{
		// dzien is compared with slot codes; callers pass the norma. Returns a message when a
		// known slot with that code differs in start hours or minutes (seconds ignored) or in
		// length. Returns null when everything matches or the code is unknown.
		TimeSlot[] tabNorm = this.GetAllSlots();
		foreach (TimeSlot norma in tabNorm)
		{
			if (norma.Code == dzien)
			{
				if (norma.Duration.Hours != startTime.Hours || norma.Duration.Minutes != startTime.Minutes || new TimeSpan(0, norma.Count, 0) != duration)
				{
					string mess = "Informacja niespójna ze znajdującą się w tablicy Normy. Dla normy numer: " + dzien + ".";
					return mess;
				}
			}
		}
		return null;
	}
	#endregion

	#region Bazowe metody prywatne
	/// <summary>
	/// Służy tylko do ustalnia tego co przy konstruktorach, nic bardziej słodkiego.
	/// </summary>
	private bool InitializeRoster()
	{
		// The result of LoadEmployees is passed through unchanged.
		if (LoadEmployees() == false)
		{
			return false;
		}
		return true;
	}

	private bool AddEntry(int indeksOs, ScheduleEntry2 wartosc)
	{
		// Stores, redraws, marks modified and notifies, in that order, only when the roster
		// accepts the entry.
		if (StoreEntry(indeksOs, wartosc) == true)
		{
			isModified = true;
			RefreshDayCells(indeksOs, wartosc);
			RaiseChanged(this, new ChangeArgs(ChangeKind.ZMIANA));
			return true;
		}
		return false;
	}
	#endregion

	/// <summary>
	/// components owns the ToolTip, so disposing the container disposes it with the control.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates the ToolTip inside components, sets the control's font, size and double buffering,
	/// and wires the paint, load, key and mouse events to the virtual handlers above.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
		this.SuspendLayout();
		// 
		// ToolTip
		// 
		this.ToolTip.AutomaticDelay = 0;
		this.ToolTip.AutoPopDelay = 5000;
		this.ToolTip.InitialDelay = 1000;
		this.ToolTip.ReshowDelay = 500;
		this.ToolTip.ShowAlways = true;
		this.ToolTip.ToolTipTitle = "Bulding 'em...";
		// 
		// ScheduleControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.Silver;
		this.DoubleBuffered = true;
		this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		this.Margin = new System.Windows.Forms.Padding(0);
		this.Name = "Dzień";
		this.Size = new System.Drawing.Size(200, 200);
		this.Load += new System.EventHandler(this.OnCellLoad);
		this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnCellPaint);
		this.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.OnCellKeyDown);
		this.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.OnCellKeyUp);
		this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnCellMouseDown);
		this.MouseLeave += new System.EventHandler(this.OnCellMouseLeave);
		this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnCellMouseMove);
		this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnCellMouseUp);
		this.ResumeLayout(false);
	}
}
