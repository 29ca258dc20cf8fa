/*
 * Carries six values set once by the constructor: m_nrZmiany, the employee number, m_nazwisko, a
 * DateTime, a TimeSpan and an AbsenceKind. Each accessor method returns one field unchanged, and
 * no member changes a field after construction.
 */
using System;

namespace Grafik
{
  /// <summary>
  /// Zdarzenie zachodzi,gdy pomiedzy modulami sa przesylane ustawienia odzmianach
  /// z dopuszczalnej tolerancji spoznien i wczesniejszych wyjsc z pracy
  /// </summary>
  internal sealed class ShiftStatusEventArgs : EventArgs
  {
    #region Pola prywatne

    private byte m_nrZmiany;
    private String m_nazwisko;
    private Int32 m_numerPracownika;
    private System.DateTime m_kiedy;
    private System.TimeSpan m_spoznienie;
    private AbsenceKind m_kod;

    #endregion Pola prywatne

    #region Operatory i konstruktory

    public ShiftStatusEventArgs( byte nr_zmiany, Int32 wybrany_numer_pracownika, String nazwisko, System.DateTime kiedy, System.TimeSpan spoznienie, AbsenceKind wybrany_kod )
    {
      this.m_nrZmiany = nr_zmiany;
      this.m_nazwisko = nazwisko;
      this.m_numerPracownika = wybrany_numer_pracownika;
      this.m_kiedy = kiedy;
      this.m_spoznienie = spoznienie;
      this.m_kod = wybrany_kod;
    }

    #endregion Operatry i konstruktory;

    #region Wlasciwosci

    /// <summary>
    /// The accessor names do not follow the fields. Count returns m_numerPracownika and Message
    /// returns m_nazwisko, so callers must not read these as a count or as message text.
    /// </summary>
    public byte Status()
    {
        return this.m_nrZmiany;
    }

    public Int32 Count()
    {
        return this.m_numerPracownika;
    }

    public String Message()
    {
        return this.m_nazwisko;
    }

    public System.DateTime Moment()
    {
        return this.m_kiedy;
    }

    public System.TimeSpan Duration()
    {
        return this.m_spoznienie;
    }

    public AbsenceKind Code()
    {
        return this.m_kod;
    }

    #endregion Wlasciwosci
  }
}
