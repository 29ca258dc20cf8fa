/*
 * Loads every shift definition once, during construction, through
 * EmployeeDataAccess.LoadShiftData. It sorts the definitions into 24 buckets for shift numbers 1
 * to 24. Each bucket keeps the ScheduleEntry objects and their RangeText strings in the same
 * order, so a position returned from GetNames matches the same position in GetEntry. If loading
 * fails, an error box is shown and every bucket stays empty.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Windows.Forms;
using Grafik.DSGrafikTableAdapters;

namespace Grafik {
    /// <summary>
    /// Kolejne zarcikola zmian - salonik zmian. Zawiera metody pomocnicze. Wszystkie dostepne parametry zmian
    /// </summary>
    internal sealed class ShiftCatalog {
        #region Pola prywatne

        /// <summary>
        /// Informacje o istniejacych zmianach sa zawarte w tabeli DANE_ZMIANY, pochodnej klasy
        /// DataSet.
        /// </summary>
        private DSGrafik.ScheduleDataSet2 m_dane;

        /// <summary>
        /// Wyciag informacji o zmianach do pracowikow.
        /// </summary>
        private System.Collections.Specialized.StringCollection[] m_nazwy =
        new System.Collections.Specialized.StringCollection[ 24 ];

        /// <summary>
        /// Lista definacji wszystkich zmian
        /// </summary>
        private List<ScheduleEntry> m_definicje = new List<ScheduleEntry>();

        /// <summary>
        /// Parallel to m_nazwy: for shift number n, slot n-1 holds entries whose range texts sit at
        /// the same positions in m_nazwy[n-1].
        /// </summary>
        private List<ScheduleEntry>[] m_zmiany = new List<ScheduleEntry>[24];

        #endregion Pola prywatne

        #region Konstruktory

        public ShiftCatalog() {
            for( int i = 0; i < 24; i++ ) {
                this.m_nazwy[ i ] = new System.Collections.Specialized.StringCollection();
                // The capacity of 128 only presizes each list; more entries can still be added.
                this.m_zmiany[ i ] = new List<ScheduleEntry>( 128 );
            }
            // The Boolean result is discarded; after a failed load every bucket is empty, and
            // GetEntry throws for any idp.
            WczytajZmiany();
        }

        #endregion Konstruktory

        #region Wlasciwosci

        /// <summary>
        /// Tabela ze wszystkimi zmianami
        /// </summary>
        public DSGrafik.ScheduleDataSet2 GetData() {
            return this.m_dane;
        }

        public StringCollection GetNames( short wybrana_zmina ) {
            // Shift numbers are 1-based: 1 to 24 are accepted and map to index 0 to 23, so 0 or 25
            // throws.
            if( wybrana_zmina < 1 || wybrana_zmina > this.m_nazwy.Length ) {
                throw new IndexOutOfRangeException( "Numer zmiany spoza kolekcji." );

            }

            return this.m_nazwy[ wybrana_zmina - 1 ];
        }

        /// <summary>
        /// Definicja aktualnie ustawionej zmiany
        /// </summary>
        public ScheduleEntry GetEntry( short wybrana_zmina, int idp ) {
            if( wybrana_zmina < 1 || wybrana_zmina > this.m_zmiany.Length ) {
                throw new IndexOutOfRangeException( "Numer zmiany spoza kolekcji." );
            }

            // Example: with 3 entries stored for shift 2, idp must be 0, 1 or 2; the value 3
            // throws.
            if( idp < 0 || idp > this.m_zmiany[ wybrana_zmina - 1 ].Count - 1 ) {
                throw new IndexOutOfRangeException( "Numer pracownika spoza kolekcji." );
            }

            return this.m_zmiany[ wybrana_zmina - 1 ][ idp ];
        }

        #endregion Wlasciwosci

        #region Metody prywatne

        private Boolean WczytajZmiany() {
            String komunikat;
            if( EmployeeDataAccess.LoadShiftData( out this.m_dane, out komunikat ) ) {
                ScheduleEntry susPARAM;
                foreach( DSGrafik.DANE_ZMIANRow diedy in this.m_dane ) {
                    // Rows whose NR_ZMIANY falls outside 1 to 24 are skipped silently and do not
                    // fail the load.
                    if( diedy.NR_ZMIANY >= 1 && diedy.NR_ZMIANY <= this.m_nazwy.Length ) {
                        susPARAM
                        = new ScheduleEntry( diedy.ID_ZMIANY, diedy.NR_ZMIANY, diedy.POCZ_PRACY, diedy.CZAS_PRACY, diedy.ILE_PRAC );

                        this.m_nazwy[ diedy.NR_ZMIANY - 1 ].Add( susPARAM.RangeText() );
                        this.m_zmiany[ diedy.NR_ZMIANY - 1 ].Add( susPARAM );
                    }
                }

                return true;
            }

            MessageBoxHelper.Show( komunikat, "Odczytu definicji dostepnych zmian", MessageBoxButtons.OK, MessageBoxIcon.Error );
            return false;
        }
        #endregion Metody prywatne
    }
}
