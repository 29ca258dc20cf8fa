/*
 * For every position in the data set and each of its month definitions, makes sure that a chain of
 * database records exists. The chain holds one shift id per time slot, a day record built from
 * those ids, a month record built from the day record, and a schedule record. It ends with an
 * entry that links the schedule to the position and the period. Each level follows the same
 * pattern: look the record up, insert it if it is missing, then look it up again. A failed
 * data-access call shows a message box and stops with false. An id below 1 after insertion also
 * stops with false, but without a message.
 */
using System;
using System.Windows.Forms;

using static Grafik.DSGrafik;
using Grafik;

///////////////////////////////////////////////////////////////////////////////////////////////
/// Implementacja klasy ScheduleValidator.

internal sealed class ScheduleValidator
{
	//------------------------------------------------------------------------------------------
	/// Publiczny konstruktor bezparametryczny.

	public ScheduleValidator
	()
	{
	}

	//------------------------------------------------------------------------------------------
	/// Sk³adowe prywatne.

	private WorkShift etat;
	/// <summary>
	/// Filled by LoadPositions at the start of each validation run.
	/// </summary>
	private ScheduleDataSet stanowiska = new ScheduleDataSet();

	//------------------------------------------------------------------------------------------
	/// Metoda aktualizuje bazê danych o bie¿¹cy rozk³ad jazdy na podst. bie¿¹ce grafiki.

	public bool ValidateStations()
	{
		bool ret = true;
		string error = null;

		// 1. Pobiera stanowiska.
		EmployeeDataAccess.LoadPositions(this.stanowiska, out error);
		// A failure while loading positions is only reported; the loop still runs over whatever
		// rows the set holds.
		if (!String.IsNullOrEmpty(error))
		{
			MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		// 2. Dla ka¿dego z nich pobiera listê etatów.
		foreach (STANOWISKARow stanowisko in this.stanowiska)
		{
			// Each position replaces the field, and all the inner loops for that position read the
			// slot layout from it.
			this.etat = EmployeeDataAccess.LoadPositionShift(stanowisko);
			// Slot i is stored at index i, so a shift with more than 24 slots would throw, and
			// with fewer slots the remaining entries stay 0.
			long[] idEtaty = new long[24];

			// W ramach pary stanowisko-etat sumujê deltê czasow¹
			// i szukam odpowiadaj¹cego jej idDeltaCzas.
			String stanowiskoName = stanowisko.NAZWA;
			NameRecord[] etatDefinitions = null;
			error = null;
			if (!EmployeeDataAccess.LoadPositionMonths(stanowiskoName, out etatDefinitions, out error))
			{
				// Puste etatDefinitions jest mo¿liwe. Mo¿e istnieæ stanowisko bez etatów.
				MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// Null means the position has no month definitions, so nothing is written for it.
			if (etatDefinitions != null)
			{
				for (int iEtatDefinition = 0; iEtatDefinition < etatDefinitions.Length; ++iEtatDefinition)
				{
					error = null;
					short idGrupaKalendarz = (short)EmployeeDataAccess.GetMonthTemplateId(stanowiskoName,
						etatDefinitions[iEtatDefinition].Start, (byte)etatDefinitions[iEtatDefinition].Finish, out error);

					// This error is shown, and the run stops.
					if (!String.IsNullOrEmpty(error))
					{
						MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					// Suma delt dla etatu.
					for (short i = 0; i < this.etat.GetSlots().Length; ++i)
					{
						// Slot numbers sent to the database start at 1, so slot 0 becomes 1.
						short idTylDzien = (short)(i + 1);
						TimeSpan start = this.etat.GetSlots()[i].Start;
						// Fractions of a minute are dropped, so a length of 90.5 minutes is sent
						// as 90.
						int delta = (int)this.etat.GetSlots()[i].Duration.TotalMinutes;

						error = null;
						bool istniejeCzas;
						if (!EmployeeDataAccess.ShiftExists(idTylDzien, start, delta, idGrupaKalendarz, out istniejeCzas, out error))
						{
							MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

						if (!istniejeCzas)
						{
							error = null;
							if (!EmployeeDataAccess.ExecuteShiftCommand(idTylDzien, start, delta, idGrupaKalendarz, out error))
							{
								MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							}
						}

						error = null;
						long idCzas;
						if (!EmployeeDataAccess.GetShiftId(idTylDzien, start, delta, idGrupaKalendarz, out idCzas, out error))
						{
							MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

						// A non-positive id ends the whole run with false and shows no message.
						if (idCzas > 0)
						{
							idEtaty[i] = idCzas;
						}
						else
						{
							return false;
						}
					}

					// Bie¿¹ce idDeltaCzas.
					error = null;
					long idDeltaCzas;
					// An id below 1 means the day record is missing. It is then saved, and the id
					// is read again with the same call.
					if (!EmployeeDataAccess.InsertDayShifts((short)0, idEtaty, out idDeltaCzas, out error))
					{
						MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					if (idDeltaCzas < 1)
					{
						error = null;
						if (!EmployeeDataAccess.SaveDaySchedule((short)0, idEtaty, out error))
						{
							MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

						error = null;
						if (!EmployeeDataAccess.InsertDayShifts((short)0, idEtaty, out idDeltaCzas, out error))
						{
							MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}

					if (idDeltaCzas < 1)
					{
						return false;
					}

					// Only the first of the 31 day slots is filled. The others stay 0.
					long[] idMiesiac = new long[31];
					idMiesiac[0] = idDeltaCzas;
					long idMiesiacCzas;
					error = null;
					if (!EmployeeDataAccess.InsertMonthShifts(idMiesiac, out idMiesiacCzas, out error))
					{
						MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					// Uses the same look-up, save, look-up-again pattern as the day record, this
					// time for the month.
					if (idMiesiacCzas < 1)
					{
						error = null;
						if (!EmployeeDataAccess.ExecuteMonthShiftCommand(idMiesiac, out error))
						{
							MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

						error = null;
						if (!EmployeeDataAccess.InsertMonthShifts(idMiesiac, out idMiesiacCzas, out error))
						{
							MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}

					if (idMiesiacCzas < 1)
					{
						return false;
					}

					// Jest etat w tabeli etaty?
					ScheduleType grafikDefinitionID = (ScheduleType)(this.etat.IsEnabled() ? 1 : 0);
					long idEtat;
					error = null;
					if (!EmployeeDataAccess.GetScheduleId(this.etat.GetName(),
						grafikDefinitionID, idMiesiacCzas, out idEtat, out error))
					{
						MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					if (idEtat < 1)
					{
						error = null;
						// The schedule is inserted with an empty string as its last value.
						if (!EmployeeDataAccess.InsertSchedule(this.etat.GetName(),
							grafikDefinitionID, idMiesiacCzas, String.Empty, out error))
						{
							MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

						error = null;
						if (!EmployeeDataAccess.GetScheduleId(this.etat.GetName(),
							grafikDefinitionID, idMiesiacCzas, out idEtat, out error))
						{
							MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}

					if (idEtat < 1)
					{
						return false;
					}

					error = null;
					if (!EmployeeDataAccess.InsertEntry(idEtat, stanowiskoName,
						etatDefinitions[iEtatDefinition].Start, etatDefinitions[iEtatDefinition].Finish, out error))
					{
						MessageBoxHelper.Show(error, "sh", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
			}
		}

		// ret is never changed, so true is returned only when every position and definition has
		// been processed.
		return ret;
	}
}
