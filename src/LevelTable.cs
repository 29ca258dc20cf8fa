/*
 * Caches the assignments of a list of codes for one month, fetched once in the constructor. It
 * turns the assignment at a given index into a duration for that month.
 */
using System;
using System.Windows.Forms;

internal sealed class LevelTable : LevelFormatter
{
	private readonly short year;
	private readonly byte month;
	private readonly string[] codes;
	private Assignment[] assignments;

	public LevelTable(string[] codes, short year, byte month)
	{
		this.year = year;
		this.month = month;
		this.codes = codes;
		Load();
	}

	public TimeSpan GetDuration(int index)
	{
		Assignment assignment = this.GetAssignment(index);
		return LevelFormatter.LevelToDuration(assignment, this.year, this.month);
	}

	private Assignment GetAssignment(int index)
	{
		// A null array or an out-of-range index yields NIEZNANY instead of throwing.
		if (this.assignments != null && index >= 0 && index < this.assignments.Length)
		{
			return this.assignments[index];
		}
		return Assignment.NIEZNANY;
	}

	private bool Load()
	{
		string msg;
		bool result = EmployeeDataAccess.GetAssignments(this.codes, this.year, this.month, out this.assignments, out msg);

		// On failure the message box is shown, and the array keeps whatever GetAssignments wrote
		// to it.
		if (!result)
		{
			MessageBoxHelper.Show(msg, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		return result;
	}
}
