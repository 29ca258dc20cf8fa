/// <summary>
/// Options of a generated schedule. In LightbarFahrplan mode the shifts chosen for the 24 slots
/// may not overlap in time.
/// </summary>
internal enum ScheduleOptions
{
    None = 0,
    LightbarFahrplan = 1
}
