using System.Data;

namespace TalmeLio
{
    /// <summary>
    /// The command library: one table per device family, each with Cod, Descripcion and Comando.
    /// </summary>
    public class dsMain : DataSet
    {
        public dsMain()
        {
            DataSetName = "dsMain";
            // All four tables get identical columns, so adding a family needs only another call
            // here.
            dtTT8750 = AddCommandTable("dtTT8750");
            dtTTPlus = AddCommandTable("dtTTPlus");
            dtQueclink = AddCommandTable("dtQueclink");
            dtOIGO = AddCommandTable("dtOIGO");
        }

        public DataTable dtTT8750 { get; private set; }
        public DataTable dtTTPlus { get; private set; }
        public DataTable dtQueclink { get; private set; }
        public DataTable dtOIGO { get; private set; }

        private DataTable AddCommandTable(string name)
        {
            DataTable table = Tables.Add(name);
            // Cod numbers rows 1, 2, 3 in insertion order within each table, using the default
            // step of 1.
            DataColumn cod = table.Columns.Add("Cod", typeof(int));
            cod.AutoIncrement = true;
            cod.AutoIncrementSeed = 1;
            table.Columns.Add("Descripcion", typeof(string));
            table.Columns.Add("Comando", typeof(string));
            return table;
        }
    }
}
