using System;

namespace Grafik
{
  /// <summary>
  /// Informacja o jeden pracowniku w jednym dniu . Na podstawie tej klasy rysowan jest blok ze zmiana
  /// jednego pracownika w wybranym dniu wraz ze wszystkimi parametrami typu
  /// czas wyjazdu, rodzaj itd.
  /// </summary>
  public sealed class WorkShift
  {
    #region Pola prywatne

    private String m_nazwa;
    private Boolean m_status;
    private ShiftSlot[] m_wykaz;

    #endregion Pola prywatne

    #region Operatory, konstruktory

    /// <summary>
    /// The slot array is stored as given, not copied, so later changes the caller makes to it show
    /// through GetSlots.
    /// </summary>
    public WorkShift( String nazwa, Boolean status, ShiftSlot [] wykaz )
    {
      this.m_nazwa = nazwa;
      this.m_status = status;
      this.m_wykaz = wykaz;
    }

    /// <summary>
    /// Konstruktor do inicjalizacji kopii obiektu
    /// </summary>
    public WorkShift( WorkShift val )
    {
        m_nazwa = val.m_nazwa;
        m_status = val.m_status;
        // This is a deep copy: each slot is cloned, so editing the copy leaves the source
        // untouched. val and each of its slots must not be null.
        int w_ilosc = val.m_wykaz.Length;
        m_wykaz = new ShiftSlot[ w_ilosc ];
        for (int i = 0; i < w_ilosc; i++)
            m_wykaz[i] = new ShiftSlot( val.m_wykaz[i] );
    }

    #endregion Operatory, konstruktory

    #region Metody publiczne

    public String GetName()
    {
      return this.m_nazwa;
    }

    public Boolean IsEnabled()
    {
      return this.m_status;
    }

    /// <summary>
    /// Returns the internal array itself, so changes to it alter this shift.
    /// </summary>
    public ShiftSlot[] GetSlots()
    {
      return this.m_wykaz;
    }

    public override String ToString()
    {
      return "Nazwa : " + this.m_nazwa + " status " + this.m_status + " Ilosc atomow " + this.GetSlots().Length;
    }

    #endregion Metody publiczne

    #region Operatory

    public override Int32 GetHashCode()
    {
        return ( this.m_nazwa == null ? 0 : this.m_nazwa.GetHashCode() ) ^ this.m_status.GetHashCode();
    }

    public override Boolean Equals( Object obj )
    {
        if( !( obj is WorkShift ) )
            return false;
        else
            return( this == (WorkShift) obj );
    }

    public static Boolean operator==( WorkShift lewa, WorkShift prawa )
    {
        // If both are null, or both are same instance, return true.
        if (System.Object.ReferenceEquals( lewa, prawa ))
        {
            return true;
        }

        // If one is null, but not both, return false.
        if( ((object)lewa == null) || ((object)prawa == null))
        {
            return false;
        }

        // Shifts are equal only when name, status and every slot match pairwise in the same order,
        // so reordering the slots breaks equality.
        if( lewa.GetName() != prawa.GetName() )
            return false;
        if( lewa.m_status != prawa.m_status )
            return false;

        if( lewa.GetSlots().Length != prawa.GetSlots().Length )
            return false;

        // i holds the shared length, which was checked equal above.
        for( int i = lewa.GetSlots().Length, j = 0; j < i; j ++ )
        {
            ShiftSlot swoja = lewa.GetSlots()[j];
            ShiftSlot jej = prawa.GetSlots()[j];
            if( swoja != jej )
                return false;
        }

        return true;
    }

    public static Boolean operator!=( WorkShift lewa, WorkShift prawa )
    {
        return !( lewa == prawa );
    }

    #endregion Operatory
  }
}
