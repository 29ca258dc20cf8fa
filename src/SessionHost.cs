using System.ComponentModel;
using FirebirdSql.Data.FirebirdClient;

namespace Grafik.DSGrafikTableAdapters
{
    /// <summary>
    /// The table adapter of the STANOWISKA table: fills it with every position, by name.
    /// </summary>
    public class SessionHost : Component
    {
        private FbConnection connection;
        private bool clearBeforeFill = true;

        public void SetConnection(FbConnection value)
        {
            connection = value;
        }

        public void SetActive(bool value)
        {
            clearBeforeFill = value;
        }

        public virtual int LoadTable(DSGrafik.ScheduleDataSet dataTable)
        {
            // With the default true the table is emptied first, so a refill does not add the rows
            // again; SetActive(false) appends.
            if (clearBeforeFill)
            {
                dataTable.Clear();
            }
            using (FbCommand command = new FbCommand("SELECT NAZWA FROM STANOWISKA ORDER BY NAZWA", connection))
            using (FbDataAdapter adapter = new FbDataAdapter(command))
            {
                // Returns the number of rows added; Fill opens and closes the connection itself if
                // it is closed.
                return adapter.Fill(dataTable);
            }
        }
    }
}
