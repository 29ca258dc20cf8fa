using System.ComponentModel;
using FirebirdSql.Data.FirebirdClient;

namespace Grafik.DSGrafikTableAdapters
{
    /// <summary>
    /// The table adapter of the ROK table: fills DSGrafik.ROK with the years the database holds.
    /// </summary>
    public class DataAdapterHost : Component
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

        /// <summary>
        /// Opens and closes the connection itself when it is not open yet, as a generated adapter
        /// does. Returns the number of rows read.
        /// </summary>
        public virtual int Fill(DSGrafik.ROKDataTable dataTable)
        {
            if (clearBeforeFill)
            {
                dataTable.Clear();
            }
            using (FbCommand command = new FbCommand("SELECT ROK FROM ROK ORDER BY ROK", connection))
            using (FbDataAdapter adapter = new FbDataAdapter(command))
            {
                return adapter.Fill(dataTable);
            }
        }
    }
}
