/*
 * Event arguments with readonly public fields set once by the constructor. Status takes nr_zmiany,
 * Index takes wybrany_numer_pracownika and Total takes ktory_dzien_turnusu, so field and parameter
 * names do not line up.
 */
using System;

namespace Grafik {
    /// <summary>
    /// Argumenty zdarzenia informujacego o zmianie ustawien turnusu pracy
    /// </summary>
    internal sealed class ShiftNumberEventArgs : EventArgs {
        #region Pola publiczne

        public readonly byte Status;

        public readonly Int32 Index;

        public readonly Int32 Total;

        #endregion Pola publiczne

        #region Konstruktory

        public ShiftNumberEventArgs( byte nr_zmiany, Int32 wybrany_numer_pracownika, Int32 ktory_dzien_turnusu ) {
           Status = nr_zmiany;
           Index = wybrany_numer_pracownika;
           Total = ktory_dzien_turnusu;
        }

        #endregion Konstruktory
    }
}
