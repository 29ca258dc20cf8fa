/*
 * Event arguments holding a title, a description, a ScheduleType and a long duration. The
 * constructor stores all four, and each accessor method returns one field unchanged. The fields
 * are private with no setters, so values are fixed once the object is built.
 */
using System;

namespace Grafik {
    /// <summary>
    /// Argumenty zdarzenia przekazujacego nazwe, opis, rodzaj grafiku i czas
    /// </summary>
    internal sealed class RecordEventArgs : EventArgs {
        #region Pola prywatne

        private string m_nazwa;

        private string m_opis;

        private ScheduleType m_wartosc;

        /// <summary>
        /// Stored and returned as a raw long, with no conversion or range check.
        /// </summary>
        private long m_czas;

        #endregion Pola prywatne

        #region Operatry i konstruktory

        /// <summary>
        /// Konstruktor wszystkich parametrów
        /// </summary>
        public RecordEventArgs( string nazwa, string opis, ScheduleType wartosc, long czas ) {
            this.m_nazwa = nazwa;
            this.m_opis = opis;
            this.m_wartosc = wartosc;
            this.m_czas = czas;
        }

        #endregion Operatry i konstruktory

        #region Wlasciwosci

        public string Title() {
            return this.m_nazwa;
        }

        public string Description() {
            return this.m_opis;
        }

        public ScheduleType Source() {
            return this.m_wartosc;
        }

        public long DurationTicks() {
            return this.m_czas;
        }

        #endregion Wlasciwosci
    }
}
