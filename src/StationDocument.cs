/*
 * Represents a month note identified by a name, a year and a month, and runs its creation, editing
 * and deletion through dialogs and the data-access layer. The constructor asks whether the note
 * exists and caches the answer in exists. CreateRecord and EditRecord pass control to each other
 * according to that flag, so either one opens the right kind of dialog. The flag changes only
 * after a successful add or delete.
 */
using System;
using System.Windows.Forms;

///////////////////////////////////////////////////////////////////////////////////////////////
/// Implementacja klasy StationDocument.

public sealed class StationDocument
{
	//------------------------------------------------------------------------------------------

	public StationDocument
		(string name, int year, int month, Control parent)
	{
		Initialize(name, year, month, parent);
	}

	//------------------------------------------------------------------------------------------
	/// Sk³adowe publiczne.

	//----------------------------------------------------------------

	private void Initialize
		(string name, int year, int month, Control parent)
	{
		this.name = name;
		this.year = year;
		// The year is later cast to short and the month to byte. In an unchecked context a month of 300
		// becomes 44, so both values must fit those types.
		this.month = month;
		this.parent = parent;

		string error = null;
		// If the check fails, the error is shown and the note is treated as missing, so a later
		// CreateRecord will try to add it.
		if (!EmployeeDataAccess.MonthNoteExists(name, (short)year, (byte)month, out this.exists, out error))
		{
			MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
			this.exists = false;
		}
	}

	//----------------------------------------------------------------

	public bool IsLoaded()
	{
		return this.exists;
	}

	//----------------------------------------------------------------

	public string GetFilePath()
	{
		return this.name;
	}

	public void SetFilePath(string value)
	{
		// A null or empty value is ignored and the previous name is kept. The name serves as the
		// key for every later data call.
		if (!String.IsNullOrEmpty(value))
		{
			this.name = value;
		}
	}

	//------------------------------------------------------------------------------------------
	/// Sk³adowe prywatne.

	private bool exists;
	private string name;
	private int year;
	private int month;
	private System.Windows.Forms.Control parent;

	//----------------------------------------------------------------

	public bool CreateRecord()
	{
		bool ret = false;

		// This cannot loop: EditRecord sees exists as true and goes on to edit instead of coming
		// back here.
		if (this.exists)
		{
			return this.EditRecord();
		}

		using (MonthNoteDialog dialog = new MonthNoteDialog())
		{
			// Cancelling the dialog returns false without touching the database.
			if (dialog.ShowDialog(this.parent) == DialogResult.OK)
			{
				string error = null;
				if (EmployeeDataAccess.AddMonthNote(this.name, (short)this.year, (byte)this.month, dialog.GetText(), out error))
				{
					// Once the note is added, later calls go through EditRecord.
					this.exists = true;
					ret = true;
				}
				else
				{
					MessageBoxHelper.Show(error, StringResources.esp(563549708), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		return ret;
	}

	//----------------------------------------------------------------

	public bool EditRecord()
	{
		bool ret = false;

		if (!this.exists)
		{
			return this.CreateRecord();
		}

		using (MonthNoteDialog dialog = new MonthNoteDialog())
		{
			string value;
			string error = null;
			// If the stored text cannot be loaded, the error is shown and no dialog opens.
			if (EmployeeDataAccess.LoadMonthNote(this.name, (short)this.year, (byte)this.month, out value, out error))
			{
				dialog.SetText(value);
				if (dialog.ShowDialog(this.parent) == DialogResult.OK)
				{
					error = null;
					// A successful update leaves exists as it was, because the note already
					// existed.
					if (EmployeeDataAccess.UpdateMonthNote(this.name, (short)this.year, (byte)this.month, dialog.GetText(), out error))
					{
						ret = true;
					}
					else
					{
						MessageBoxHelper.Show(error, StringResources.esp(563549708), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				MessageBoxHelper.Show(error, StringResources.esp(563549708), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		return ret;
	}

	//----------------------------------------------------------------

	public bool DeleteRecord()
	{
		bool ret = false;

		// A missing note needs nothing deleted, so the method returns true without asking.
		if (!this.exists)
		{
			return true;
		}

		DialogResult mb = MessageBoxHelper.Show("Czy na pewno usun¹æ wszystkie wyst¹pienia w grafiku?" + System.Environment.NewLine
			+ "Usuniêcie jest bezpowrotne.", StringResources.esp(563549708), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
		// Choosing Cancel leaves the note in place and returns false.
		if (mb == DialogResult.OK)
		{
			string error = null;
			if (EmployeeDataAccess.DeleteMonth(this.name, (short)this.year, (byte)this.month, out error))
			{
				this.exists = false;
				ret = true;
			}
			else
			{
				MessageBoxHelper.Show(error, StringResources.esp(563549708), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		return ret;
	}
}
