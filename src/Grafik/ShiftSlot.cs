using System;
using System.Text;
using System.Windows.Forms;

namespace Grafik
{
  /// <summary>
  /// Definicja atomu, w którym zawarta jest informacji na temat harmonogramu zmian
  /// pracowników w poszczególnym dniu.
  /// </summary>
  /// <remarks>
  /// Informacje na tej klasie sa podstawa do wypelniania prostokatow
  /// opisujacych jeden dzien pracy jednego pracownika. Zawiera czas z kiedy do kiedy
  /// trwa zmiana, rodzaj zmiany.
  /// </remarks>
  public class ShiftSlot : ICloneable
  {
    #region Pola publiczne

    /// <summary>
    /// Czas rozpoczecia zmiany
    /// </summary>
    public TimeSpan Start;

    /// <summary>
    /// Czas trwania zmiany
    /// </summary>
    public TimeSpan Duration;

    /// <summary>
    /// Rodzaj nieobowiazkowy zmiany
    /// </summary>
    public Recurrence Detail;

    #endregion Pola publiczne

    #region Operatory, konstruktory

    /// <summary>
    /// Konstruktor domyslny
    /// </summary>
    public ShiftSlot()
    {
        Start = new TimeSpan();
        Duration = new TimeSpan();
        Detail = new Recurrence( AbsenceKind.NULL );
    }

    public ShiftSlot( TimeSpan p_data_od, TimeSpan p_czas, Recurrence p_kod )
    {
      // Rejects a block that has both zero length and code None2. Only an exact zero length
      // triggers this, so one minute is enough to pass.
      if( p_czas.TotalHours == 0 && p_kod.GetKind() == AbsenceKind.None2 )
        throw new Exception( "Nie zdefiniowano kodu czynnosci i czasu pracy dla wybranej" );

      Start = p_data_od;
      Duration = p_czas;
      // Detail is copied, so the slot never shares the caller's Recurrence object.
      Detail = new Recurrence( p_kod );
    }

    /// <summary>
    /// Konstruktor do kopii obiektu
    /// </summary>
    public ShiftSlot( ShiftSlot val )
    {
      Start = val.Start;
      Duration = val.Duration;
      // The TimeSpan fields copy by assignment; Detail needs its own copy so that the two slots
      // stay independent.
      Detail = new Recurrence( val.Detail );
    }
    #endregion Operatory,konstruktory

    #region Metody publiczne

    /// <summary>
    /// Metoda zwraca czas zakończenia zmiany.
    /// </summary>
    public TimeSpan End()
    {
        // The end can pass 24:00; for example, Start 22:00 plus 8 hours gives 1.06:00:00.
        return Start.Add( Duration );
    }

    /// <summary>
    /// Metoda zwraca czas trwania bloku w godzinach i minutach. Zwraca jako napis.
    /// </summary>
    public String FormatDuration()
    {
        String napis_czas_trwania ;
        // Hours include whole days. For example, 1 day 2 hours 5 minutes gives "26 godzin, 05",
        // with minutes padded to two digits.
        Int32 co_godzina = ( Int32 )this.DurationHours();

        napis_czas_trwania = co_godzina.ToString() + " godzin, ";
        if( this.Duration.Minutes < 10 )
            napis_czas_trwania = napis_czas_trwania + "0" + Duration.Minutes;
        else
            napis_czas_trwania = napis_czas_trwania + Duration.Minutes;
        return napis_czas_trwania;
    }

    /// <summary>
    /// Metoda zwraca <B>prawdę</B> w przypadku,gdy zmiana ma przypisany czas trwania.
    /// </summary>
    public Boolean HasDuration() {
      // Any non-zero length, including a negative one, counts as having a duration.
      if( Duration.TotalHours == 0 )
        return false;

      return true;
    }

    /// <summary>
    /// Czas pracy zawarty w atomie w pelnych godzinach
    /// </summary>
    public int DurationHours() {
        // Whole hours only, with minutes dropped: 7:45 gives 7 and 1.03:00 gives 27.
        return Duration.Days * 24 + Duration.Hours;
    }

    /// <summary>
    /// Metoda zwraca kategorie zmiany zalezna od jej kodu.
    /// </summary>
    public PayCategory GetCategory() {
        // Only WYLOT, OnCall and DYZUR_PLATNY change the category; every other code counts as
        // NORMAL.
        switch( this.Detail.GetKind() ) {
            case AbsenceKind.WYLOT:
                return PayCategory.BORDER;
            case AbsenceKind.OnCall:
            case AbsenceKind.DYZUR_PLATNY:
                return PayCategory.WARTA;
            default:
                return PayCategory.NORMAL;
        }
    }

    /// <summary>
    /// Rodzaj czasu decyduje o sposobie rozliczania okresu pracy
    /// </summary>
    public Interval GetLevel() {
        switch( this.Detail.GetKind() ) {
            case AbsenceKind.BADANIA:
                return Interval.BADANIA;
            case AbsenceKind.SZKOLENIE:
                return Interval.SZKOLENIE;
            default:
                return Interval.NORMALNY;
        }
    }

   public void Normalize()
   {
     this.Detail.Normalize();
   }

   /// <summary>
   /// Metoda zwraca prawdę dla kodów NIC, BADANIA, SZKOLENIE i DYZUR_PLATNY.
   /// </summary>
   public Boolean IsExempt()
   {
      // DYZUR_PLATNY is exempt here and is also WARTA in GetCategory.
      if (this.Detail.GetKind() == AbsenceKind.None2 || 
          this.Detail.GetKind() == AbsenceKind.BADANIA || 
          this.Detail.GetKind() == AbsenceKind.SZKOLENIE || 
          this.Detail.GetKind() == AbsenceKind.DYZUR_PLATNY)
          return true;

      return false;
   }
    #endregion Metody publiczne

    #region ICloneable Members

    public virtual object Clone()
    {
        return new ShiftSlot( this );
    }

    #endregion

    #region Override для Atomu

    public override string ToString()
    {
        StringBuilder _PARAM	= new StringBuilder( 256 );
      _PARAM.Append( "Czas od " );
        // Start ticks are read as a time on the first day of the calendar, so a start of 24 hours
        // or more wraps, e.g. 1.02:00 shows as 02:00. The format follows the current culture.
        _PARAM.Append( new System.DateTime( Start.Ticks ).ToShortTimeString() );
        _PARAM.Append( ",ilość " );

        _PARAM.Append( FormatDuration() );
        _PARAM.Append( ",kod " );

        _PARAM.Append( Detail.ToString() );
    
      return _PARAM.ToString();
    }

    public override int GetHashCode()
    {
        // Hashes what == compares, so equal slots hash alike.
        return ( Start.Hours * 60 + Start.Minutes ) ^ Duration.GetHashCode() ^ ( Detail == null ? 0 : Detail.GetHashCode() );
    }

    public override bool Equals(object obj)
   {
      if( !( obj is ShiftSlot ) )
         return false;
      else
         return( this == (ShiftSlot) obj );
   }

   #endregion

   #region Perloaded Operators

   /// <summary>
   /// Operator equals
   /// </summary>
   public static Boolean operator==( ShiftSlot lewa, ShiftSlot prawa )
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

     // Only the hours and minutes of Start are compared, so seconds and whole days are ignored and
     // 1.08:00 equals 08:00. Duration is compared in full.
     if( lewa.Start.Hours != prawa.Start.Hours )
         return false;

     if( lewa.Start.Minutes != prawa.Start.Minutes )
         return false;

     if( lewa.Detail != prawa.Detail )
         return false;

     if( lewa.Duration != prawa.Duration )
         return false;

     return true;
   }

   /// <summary>
   /// Operator different
   /// </summary>
   public static Boolean operator!=( ShiftSlot lewa, ShiftSlot prawa )
   {
     return !( lewa == prawa );
   }

   #endregion Perloaded Operators
  }
}
