/*
 * Builds three arrays of monthly time summaries, one slot per report index, and answers schedule
 * and hour queries from them. The constructor fills the arrays through InitializeTables, which
 * runs one parallel iteration per report and records success or the first failure through
 * SetCompleted and SetErrorMessage. GetSchedule picks the array by how the date tests against
 * jeDen, jeZajtrajsi and jeVcerajsi, falling back to the base class otherwise. The total and hour
 * getters read PrimaryTables only, so they rely on initialization having filled that slot.
 */
using System; 

internal class DailyScheduleSource : TableSourceBase {
//  PRIVATE
    // rozdelenie algoritmu na 3 stavy
    protected MonthlyTimeSummary[] PrimaryTables;
    protected MonthlyTimeSummary[] SecondaryTables;
    protected MonthlyTimeSummary[] TertiaryTables;


    // KONSTRUKTOR
    public DailyScheduleSource(ScheduleControl[] controls, ScheduleControl owner) : base(controls, owner) {
        // This runs after the base constructor has taken the controls and owner; a failed build is
        // recorded through SetCompleted(false) rather than thrown.
        InitializeTables();
    }


	public override TimeSpan GetPrimaryStart(Int32 index)
	{
        // An index outside [0, report count) throws, and so does a null slot left by a failed
        // initialization.
        return PrimaryTables[index].GetLeaveTotal();
	}

	public override void SetPrimaryValue(Int32 index, Endpoint entry)
	{
        PrimaryTables[index].AddEntry(entry);
	}


	public override TimeSpan GetPrimaryEnd(Int32 index)
	{
		return PrimaryTables[index].GetWeightedTotal();
	}

	public override TimeSpan GetPrimaryOffset(Int32 index)
	{
		return PrimaryTables[index].GetOtherTotal();
	}

	public override TimeSpan GetPrimaryDuration(Int32 index)
	{
		return PrimaryTables[index].ComputeMonthTotal();
	}

	public override TimeSpan GetPrimaryHours(Int32 index)
	{
		// The whole-hour count becomes a TimeSpan, so 37 hours gives 1.13:00:00.
		int cas = PrimaryTables[index].GetScheduledHours();
		TimeSpan priloha = new TimeSpan(cas, 0, 0);
		return priloha;
	}

	public override TimeSpan GetLegacyHours(Int32 index)
	{
		int cas = PrimaryTables[index].GetLegacyHourCount();
		TimeSpan priloha = new TimeSpan(cas, 0, 0);
		return priloha;
	}


    // HARMONOGRAMY
    protected override void LoadWindow(ref DayRecord vcerajsiHarmonogram, ref DayRecord dnesnyHarmonogram, ref DayRecord zajtrajsiHarmonogram, Int32 reportType, DateTime dt) {
        // AddDays crosses month and year boundaries, so for day 1 of a month the previous date is
        // the last day of the prior month.
        DateTime vcerajsi = dt.AddDays(-1);
        DateTime zajtrajsi = dt.AddDays(1);

        vcerajsiHarmonogram = GetSchedule(reportType, vcerajsi);
        // Each missing record is replaced with an empty DayRecord, so none of the three ref
        // outputs is ever null.
        if (vcerajsiHarmonogram == null) {
            vcerajsiHarmonogram = new DayRecord();
        }
        dnesnyHarmonogram = GetSchedule(reportType, dt);
        if (dnesnyHarmonogram == null) {
            dnesnyHarmonogram = new DayRecord();
        }
        zajtrajsiHarmonogram = GetSchedule(reportType, zajtrajsi);
        if (zajtrajsiHarmonogram == null) {
            zajtrajsiHarmonogram = new DayRecord();
        }
    }


    protected override void ReloadWindow(ref DayRecord vcerajsi, ref DayRecord dnesny, ref DayRecord zajtrajsi, Int32 reportType, DateTime dt) {
        // A reload queries all three days again instead of shifting the existing window.
        LoadWindow(ref vcerajsi, ref dnesny, ref zajtrajsi, reportType, dt);
    }


    // aktualny harmonogram na urcite datum
    public override DayRecord GetSchedule(Int32 reportType, DateTime dt) {
        // The tests run in this order, so a date matching more than one check uses the first
        // match; dt.Day (1 to 31) fits in a byte.
        if (this.jeDen(dt)) {
            return PrimaryTables[reportType].harmonogramPreMesiac((byte)dt.Day);
			
        } else if (this.jeZajtrajsi(dt)) {
            return SecondaryTables[reportType].harmonogramPreMesiac((byte)dt.Day);
			
        } else if (this.jeVcerajsi(dt)) {
            return TertiaryTables[reportType].harmonogramPreMesiac((byte)dt.Day);
        }
        return base.GetSchedule(reportType, dt);
    }


    // generuje zoznam hotovych harmonogramov
    protected virtual void InitializeTables() { 
        Int32 i, pocetReportov;

        // This count sizes all three arrays and the partition range.
        pocetReportov = Catalog.GetCurrentKey().pocetReportov();
        string kluc = Catalog.GetCurrentKey();
        PrimaryTables = new MonthlyTimeSummary[pocetReportov];
        SecondaryTables = new MonthlyTimeSummary[pocetReportov];
        TertiaryTables = new MonthlyTimeSummary[pocetReportov];
        var navratHodnoty = new string[pocetReportov];
        for (i = 0; i < pocetReportov; i++) {
            navratHodnoty[i] = Catalog.zistiNazovEXE_SUBORU_Prikazového_Riadka(i);
        }
        string potom;

        // On failure the method returns before any builder runs, leaving every slot null.
        if (!EmployeeDataAccess.TestQuery(out potom)) {
            this.SetCompleted(false);
            return;
        }

        // Partitioner.Create(0, n, 1) yields one-index ranges [Item1, Item1 + 1); each builder
        // gets both bounds, and its result is stored at the range's index Item1.
        System.Threading.Tasks.ParallelLoopResult r = System.Threading.Tasks.Parallel.ForEach(
			System.Collections.Concurrent.Partitioner.Create(0, pocetReportov, 1),
			(EXPORT_BY_DATABASE_times_Tuple, stavCyklu) => {
				MonthlyTimeSummary generatorAS;

				// This builder's state is checked before anything is processed; only if it holds
				// are the other two built, and it is processed and stored last.
				generatorAS = new MonthlyTimeBuilder(EXPORT_BY_DATABASE_times_Tuple.Item1, EXPORT_BY_DATABASE_times_Tuple.Item2, false, true, true, kluc);

				if (generatorAS.zistiStavCyklu()) {
					MonthlyTimeSummary generatorSK, generatorUN;
					generatorSK = new MonthlyTimeBuilder(EXPORT_BY_DATABASE_times_Tuple.Item1, EXPORT_BY_DATABASE_times_Tuple.Item2, true, false, true, kluc);
					generatorSK.spracuj();
					if (generatorSK.zistiStavCyklu()) {
						SecondaryTables[EXPORT_BY_DATABASE_times_Tuple.Item1] = generatorSK;
					}
					else {
						// Stopping here ends the loop early, so it is not reported as
						// completed; the unfilled slots for this index stay null.
						stavCyklu.Stop();
						return;
					}
					// The tertiary builder runs only after the secondary one has been stored, so a
					// stop here leaves the secondary slot filled and the primary slot null.
					generatorUN = new MonthlyTimeBuilder(EXPORT_BY_DATABASE_times_Tuple.Item1, EXPORT_BY_DATABASE_times_Tuple.Item2, false, false, false, kluc);
					generatorUN.spracuj();
					if (generatorUN.zistiStavCyklu()) {
						TertiaryTables[EXPORT_BY_DATABASE_times_Tuple.Item1] = generatorUN;
					}
					else {
						stavCyklu.Stop();
						return;
					}
					generatorAS.spracuj();
					if (generatorAS.zistiStavCyklu()) {
						PrimaryTables[EXPORT_BY_DATABASE_times_Tuple.Item1] = generatorAS;
					}
					else {
						stavCyklu.Stop();
						return;
					}
				}
				else {
					stavCyklu.Stop();
					return;
				}
			}
		);
        // vypocet bol uspesny
        if (r.IsCompleted) {
            this.SetCompleted(true);
		    base.SetErrorMessage(null);
		    return;
        }

        this.SetCompleted(false);

        // Indexes are scanned in order, and within each index primary, then secondary, then
        // tertiary, so only the first non-null table that is not OK supplies the message; if none
        // is found, no message is set here.
        for (i = 0; i < pocetReportov; i++) {
            if (PrimaryTables[i] != null && !PrimaryTables[i].jeOK()) {
                this.SetErrorMessage(PrimaryTables[i].zachytenaKrajnaChyba());
                this.SetCompleted(false);
                return;
            }
            if (SecondaryTables[i] != null && !SecondaryTables[i].jeOK()) {
                this.SetErrorMessage(SecondaryTables[i].zachytenaKrajnaChyba());
                this.SetCompleted(false);
                return;
            }
            if (TertiaryTables[i] != null && !TertiaryTables[i].jeOK()) {
                this.SetErrorMessage(TertiaryTables[i].zachytenaKrajnaChyba());
                this.SetCompleted(false);
                return;
            }
        }
    }
 
 
	protected override bool CheckSource(LookupResult vysledok, string zdroj)
	{
		// Returns false for every result and source.
		return false;
	}
}
