/*
 * Edits the schedule for one position, year and month in a typed DataTable, current, whose row
 * states record every edit; saved keeps a copy from the last load, initialization or successful
 * save. TryLoad, TryLoadFor or Initialize must run first, because every editing method throws
 * until the sheet is initialized. Edits delete matching rows and add new ones. An employee with no
 * shifts keeps one placeholder row of kind NULL, and a "---" marker row is added when no live rows
 * remain. Save sends the Added and Unchanged rows to EmployeeDataAccess.ReplaceMonthRows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using EmployeeTable = Grafik.DSGrafik.EmployeeTable;
using GRAFIKRow = Grafik.DSGrafik.GRAFIKRow;

internal sealed class ScheduleSheet : ICloneable
{
	public readonly string Position;
	public readonly short Year;
	public readonly short Month;
	/// <summary>
	/// Deleted rows stay here, marked Deleted, until AcceptChanges; the counts and change tables
	/// therefore read row states through GetChanges.
	/// </summary>
	private EmployeeTable current;
	/// <summary>
	/// Null until the sheet is loaded or initialized, so the copy constructor and CountSaved need
	/// an initialized sheet.
	/// </summary>
	private EmployeeTable saved;
	private bool initialized;
	public ScheduleSheet(string position, short year, short month)
	{
		this.Position = position;
		this.Year = year;
		this.Month = month;
		this.current = new EmployeeTable();
	}
	/// <summary>
	/// Copies both tables, so edits to a clone never reach the source sheet.
	/// </summary>
	public ScheduleSheet(ScheduleSheet other)
	{
		this.Position = other.Position;
		this.Year = other.Year;
		this.Month = other.Month;
		this.initialized = other.initialized;
		this.current = (EmployeeTable)other.current.Copy();
		this.saved = (EmployeeTable)other.saved.Copy();
	}
	public EmployeeTable GetDataCopy()
	{
		return (EmployeeTable)this.current.Copy();
	}
	/// <summary>
	/// GetChanges returns null when no row is in the requested state, which is mapped to 0 here.
	/// </summary>
	public int CountDeleted()
	{
		DataTable changes = this.current.GetChanges(DataRowState.Deleted);
		if (changes == null)
		{
			return 0;
		}
		return changes.Rows.Count;
	}
	public int CountAdded()
	{
		DataTable changes = this.current.GetChanges(DataRowState.Added);
		if (changes == null)
		{
			return 0;
		}
		return changes.Rows.Count;
	}
	public int CountUnchanged()
	{
		DataTable changes = this.current.GetChanges(DataRowState.Unchanged);
		if (changes == null)
		{
			return 0;
		}
		return changes.Rows.Count;
	}
	public int CountSaved()
	{
		return this.saved.Rows.Count;
	}
	public DataTable GetAddedChanges()
	{
		return this.current.GetChanges(DataRowState.Added);
	}
	public DataTable GetDeletedChanges()
	{
		return this.current.GetChanges(DataRowState.Deleted);
	}
	public DataTable GetUnchangedChanges()
	{
		return this.current.GetChanges(DataRowState.Unchanged);
	}
	public object Clone()
	{
		return new ScheduleSheet(this);
	}
	/// <summary>
	/// Success is judged only by an empty error string, not by the row count; on success the loaded
	/// table becomes the saved copy and the sheet counts as initialized.
	/// </summary>
	public bool TryLoad(out string error)
	{
		error = null;
		this.LoadRows(out error);
		if (!string.IsNullOrEmpty(error))
		{
			return false;
		}
		this.saved = (EmployeeTable)this.current.Copy();
		this.initialized = true;
		return true;
	}
	public bool TryLoadFor(string filter, out string error)
	{
		error = null;
		this.LoadRowsFor(filter, out error);
		if (!string.IsNullOrEmpty(error))
		{
			return false;
		}
		this.saved = (EmployeeTable)this.current.Copy();
		this.initialized = true;
		return true;
	}
	/// <summary>
	/// Throws if the sheet was already initialized. Adds one placeholder per name; a null or empty
	/// array leaves the table empty but still initialized.
	/// </summary>
	public void Initialize(string[] employees)
	{
		if (this.initialized)
		{
			throw new Exception("Obiekt został wcześniej zainicjowany!");
		}
		if (employees != null && employees.Length > 0)
		{
			int num = employees.Length;
			for (int i = 0; i < num; i++)
			{
				this.AddPlaceholderRow(employees[i]);
			}
		}
		this.saved = (EmployeeTable)this.current.Copy();
		this.initialized = true;
	}
	public void AddEmployee(string employee)
	{
		if (!this.initialized)
		{
			throw new Exception("Obiekt nie został zainicjowany!");
		}
		// The "---" marker goes first, so it never coexists with a real employee; the name is not
		// checked for an existing row.
		this.RemoveEmptyMarker();
		this.AddPlaceholderRow(employee);
	}
	public void RemoveEmployee(string employee)
	{
		if (!this.initialized)
		{
			throw new Exception("Obiekt nie został zainicjowany!");
		}
		StringBuilder stringBuilder = new StringBuilder(128);
		stringBuilder.Append("IMIE_NAZWISKO = '");
		// Doubling quotes escapes the name for DataTable filter syntax; for example, O'Neil
		// becomes 'O''Neil'. Null matches the empty name.
		stringBuilder.Append((employee ?? string.Empty).Replace("'", "''"));
		stringBuilder.Append('\'');
		string filterExpression = stringBuilder.ToString();
		DataRow[] rows = this.current.Select(filterExpression);
		this.DeleteRows(rows);
		this.EnsureEmptyMarker();
	}
	public void AddShift(string employee, ScheduleEntry2 entry)
	{
		if (!this.initialized)
		{
			throw new Exception("Obiekt nie został zainicjowany!");
		}
		// The placeholder is dropped only when it is the employee's sole row. Day comes from
		// Priority and the shift number from Weight. Start keeps only hours and minutes, and the
		// duration is cast to whole minutes, so 7 h 30 m gives 450.
		this.RemovePlaceholderRow(employee);
		this.AddRow(employee, (short)entry.Priority, new TimeSpan(entry.Start.Hours, entry.Start.Minutes, 0), (short)entry.Duration.TotalMinutes, "/", (short)entry.Weight, entry.Detail.GetKind());
	}
	public void ReplaceShift(string employee, ScheduleEntry2 entry)
	{
		if (!this.initialized)
		{
			throw new Exception("Obiekt nie został zainicjowany!");
		}
		StringBuilder stringBuilder = new StringBuilder(256);
		stringBuilder.Append("IMIE_NAZWISKO = '");
		stringBuilder.Append((employee ?? string.Empty).Replace("'", "''"));
		stringBuilder.Append("' AND DZIEN = ");
		stringBuilder.Append(entry.Priority);
		stringBuilder.Append(" AND NR_ZMIANY = ");
		stringBuilder.Append(entry.Weight);
		// Both duty kinds have number 0: a duty replaces only the day's duty of its own kind.
		if (entry.Detail.GetKind() == AbsenceKind.OnCall || entry.Detail.GetKind() == AbsenceKind.DYZUR_PLATNY)
		{
			stringBuilder.Append(" AND RODZAJ_PRACY = ");
			stringBuilder.Append((short)entry.Detail.GetKind());
		}
		string filterExpression = stringBuilder.ToString();
		DataRow[] rows = this.current.Select(filterExpression);
		this.DeleteRows(rows);
		this.AddShift(employee, entry);
	}
	public void ClearDay(string employee, byte day)
	{
		if (!this.initialized)
		{
			throw new Exception("Obiekt nie został zainicjowany!");
		}
		StringBuilder stringBuilder = new StringBuilder(256);
		stringBuilder.Append("IMIE_NAZWISKO = '");
		stringBuilder.Append((employee ?? string.Empty).Replace("'", "''"));
		stringBuilder.Append("' AND DZIEN = ");
		stringBuilder.Append(day);
		string filterExpression = stringBuilder.ToString();
		DataRow[] rows = this.current.Select(filterExpression);
		this.DeleteRows(rows);
		// Restores a placeholder only if the employee has no live rows left.
		this.EnsurePlaceholderRow(employee);
	}
	public void ClearEmployee(string employee)
	{
		if (!this.initialized)
		{
			throw new Exception("Obiekt nie został zainicjowany!");
		}
		StringBuilder stringBuilder = new StringBuilder(256);
		stringBuilder.Append("IMIE_NAZWISKO = '");
		stringBuilder.Append((employee ?? string.Empty).Replace("'", "''"));
		stringBuilder.Append('\'');
		string filterExpression = stringBuilder.ToString();
		DataRow[] rows = this.current.Select(filterExpression);
		this.DeleteRows(rows);
		this.EnsurePlaceholderRow(employee);
	}
	public void ResetEmployees()
	{
		if (!this.initialized)
		{
			throw new Exception("Obiekt nie został zainicjowany!");
		}
		// Names are read before everything is deleted, so each distinct live name except "---"
		// gets one new placeholder; no marker is added.
		string[] array = this.GetEmployeeNames();
		this.DeleteAllRows();
		if (array != null && array.Length > 0)
		{
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				this.AddPlaceholderRow(array[i]);
			}
		}
	}
	public bool Save(Department department, Roster2 roster, out string error)
	{
		error = null;
		// Captured before AcceptChanges, which turns every remaining row Unchanged and drops the
		// deleted ones; the backup keeps the original row states.
		DataTable added = this.GetAddedChanges();
		DataTable unchanged = this.GetUnchangedChanges();
		EmployeeTable backup = (EmployeeTable)this.current.Copy();
		this.current.AcceptChanges();
		if (EmployeeDataAccess.ReplaceMonthRows(this.Position, this.Year, this.Month, added, unchanged, department, roster, out error))
		{
			this.saved = (EmployeeTable)this.current.Copy();
			return true;
		}
		// After AcceptChanges no row is Added or Deleted, so the check normally passes, and the
		// backup with its pending edits is restored so a later Save can send them again.
		if (this.GetDeletedChanges() == null && this.GetAddedChanges() == null)
		{
			this.current = (EmployeeTable)backup.Copy();
		}
		return false;
	}
	/// <summary>
	/// Distinct names in first-seen order, skipping deleted rows, empty names and the "---" marker.
	/// </summary>
	public string[] GetEmployeeNames()
	{
		List<string> list = new List<string>(32);
		foreach (GRAFIKRow row in this.current)
		{
			if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Unchanged)
			{
				string name = row.IMIE_NAZWISKO;
				if (!string.IsNullOrEmpty(name) && name != "---" && !list.Contains(name))
				{
					list.Add(name);
				}
			}
		}
		return list.ToArray();
	}
	private int LoadRows(out string error)
	{
		error = null;
		this.current.Rows.Clear();
		// The out argument replaces the table object, and on success all loaded rows are marked
		// Unchanged.
		if (EmployeeDataAccess.LoadMonthRows(this.Position, this.Year, this.Month, out this.current, out error))
		{
			this.current.AcceptChanges();
			return this.current.Rows.Count;
		}
		return 0;
	}
	private int LoadRowsFor(string filter, out string error)
	{
		error = null;
		this.current.Rows.Clear();
		if (EmployeeDataAccess.LoadMonthRows(this.Position, filter, this.Year, this.Month, out this.current, out error))
		{
			this.current.AcceptChanges();
			return this.current.Rows.Count;
		}
		return 0;
	}
	/// <summary>
	/// True means the employee has no real shifts: either no rows, or exactly one row of kind NULL.
	/// Two or more rows give false even if all of them are placeholders.
	/// </summary>
	private bool FindEmployeeRows(string employee, out DataRow[] rows)
	{
		StringBuilder stringBuilder = new StringBuilder(128);
		stringBuilder.Append("IMIE_NAZWISKO = '");
		stringBuilder.Append((employee ?? string.Empty).Replace("'", "''"));
		stringBuilder.Append('\'');
		string filterExpression = stringBuilder.ToString();
		rows = this.current.Select(filterExpression);
		if (rows.Length == 0)
		{
			return true;
		}
		if (rows.Length == 1)
		{
			AbsenceKind kind = (AbsenceKind)((short)rows[0]["RODZAJ_PRACY"]);
			if (kind == AbsenceKind.NULL)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// New rows enter current in the Added state and are sent by Save.
	/// </summary>
	private void AddRow(string employee, short day, TimeSpan start, short minutes, string symbol, short shiftNumber, AbsenceKind kind)
	{
		GRAFIKRow row = this.current.NewGRAFIKRow();
		row.STANOWISKO = this.Position;
		row.IMIE_NAZWISKO = employee;
		row.ROK = this.Year;
		row.MIESIAC = this.Month;
		row.DZIEN = day;
		row.POCZ_PRACY = start;
		row.ILE_GODZ = minutes;
		row.SYMBOL = symbol;
		row.NR_ZMIANY = shiftNumber;
		row.RODZAJ_PRACY = (short)kind;
		this.current.Rows.Add(row);
	}
	private void DeleteAllRows()
	{
		if (this.current != null && this.current.Rows.Count > 0)
		{
			int num = this.current.Rows.Count;
			// Iterates backwards because deleting an Added row removes it from the collection,
			// which shifts later indexes.
			for (int i = num - 1; i >= 0; i--)
			{
				this.current.Rows[i].Delete();
			}
		}
	}
	private void DeleteRows(DataRow[] rows)
	{
		if (rows != null && rows.Length > 0)
		{
			int num = rows.Length;
			for (int i = num - 1; i >= 0; i--)
			{
				// Added rows disappear at once, while Unchanged rows remain marked Deleted until
				// AcceptChanges.
				rows[i].Delete();
			}
		}
	}
	private void EnsurePlaceholderRow(string employee)
	{
		DataRow[] array;
		if (this.FindEmployeeRows(employee, out array) && array != null && array.Length == 0)
		{
			this.AddPlaceholderRow(employee);
		}
	}
	private void AddPlaceholderRow(string employee)
	{
		// Placeholder: day 1, start 00:00, zero minutes, shift 0, kind NULL.
		this.AddRow(employee, 1, new TimeSpan(0, 0, 0), 0, "/", 0, AbsenceKind.NULL);
	}
	private void RemovePlaceholderRow(string employee)
	{
		DataRow[] array;
		if (this.FindEmployeeRows(employee, out array) && array != null && array.Length > 0)
		{
			this.DeleteRows(array);
		}
	}
	/// <summary>
	/// Adds the "---" row, with shift number 1, only when no Added or Unchanged row remains.
	/// </summary>
	private void EnsureEmptyMarker()
	{
		bool flag = true;
		int count = this.current.Rows.Count;
		for (int i = 0; i < count; i++)
		{
			GRAFIKRow row = (GRAFIKRow)this.current.Rows[i];
			if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Unchanged)
			{
				flag = false;
				break;
			}
		}
		if (flag)
		{
			this.AddRow("---", 1, new TimeSpan(0, 0, 0), 0, "/", 1, AbsenceKind.NULL);
		}
	}
	/// <summary>
	/// Scans from the end and deletes only the first live "---" row it meets.
	/// </summary>
	private void RemoveEmptyMarker()
	{
		int num = this.current.Rows.Count;
		for (int i = num - 1; i >= 0; i--)
		{
			GRAFIKRow row = (GRAFIKRow)this.current.Rows[i];
			if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Unchanged)
			{
				if (row.IMIE_NAZWISKO == "---")
				{
					row.Delete();
					return;
				}
			}
		}
	}
}
