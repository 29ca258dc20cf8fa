using System;
using System.ComponentModel;
using FirebirdSql.Data.FirebirdClient;

namespace Grafik.DSGrafikTableAdapters
{
    /// <summary>
    /// Fills the STANOWISKA table with the positions that have a schedule in the given year.
    /// </summary>
    public class YearTableAdapter : Component
    {
        private FbConnection connection;
        private bool clearBeforeFill = true;

        public FbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        public bool ClearBeforeFill
        {
            get { return clearBeforeFill; }
            set { clearBeforeFill = value; }
        }

        public virtual int Fill(DSGrafik.ScheduleDataSet dataTable, short? year)
        {
            if (clearBeforeFill)
            {
                dataTable.Clear();
            }
            using (FbCommand command = new FbCommand("SELECT DISTINCT STANOWISKO AS NAZWA FROM GRAFIK WHERE ROK = @p0 ORDER BY 1", connection))
            using (FbDataAdapter adapter = new FbDataAdapter(command))
            {
                command.Parameters.AddWithValue("@p0", year.HasValue ? (object)year.Value : DBNull.Value);
                return adapter.Fill(dataTable);
            }
        }
    }
}
