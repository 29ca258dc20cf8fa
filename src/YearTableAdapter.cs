using System;
using FirebirdSql.Data.FirebirdClient;

namespace Grafik.DSGrafikTableAdapters
{
    /// <summary>
    /// Fills the STANOWISKA table with the positions that have a schedule in the given year.
    /// </summary>
    public class YearTableAdapter : DataAdapterHost
    {
        public virtual int Fill(DSGrafik.ScheduleDataSet dataTable, short? year)
        {
            if (ClearBeforeFill)
            {
                dataTable.Clear();
            }
            using (FbCommand command = new FbCommand("SELECT DISTINCT STANOWISKO AS NAZWA FROM GRAFIK WHERE ROK = @p0 ORDER BY 1", Connection))
            using (FbDataAdapter adapter = new FbDataAdapter(command))
            {
                command.Parameters.AddWithValue("@p0", year.HasValue ? (object)year.Value : DBNull.Value);
                return adapter.Fill(dataTable);
            }
        }
    }
}
