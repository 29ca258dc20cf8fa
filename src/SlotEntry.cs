/// <summary>
/// One employee number, one of the 24 shift slots and the shift text chosen for that slot.
/// </summary>
internal sealed class SlotEntry
{
    public readonly short EmployeeNo;
    public readonly int Slot;
    public readonly string ShiftName;

    public SlotEntry(short employeeNo, int slot, string shiftName)
    {
        EmployeeNo = employeeNo;
        Slot = slot;
        ShiftName = shiftName;
    }
}
