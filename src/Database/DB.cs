using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;

namespace Database
{
    /// <summary>
    /// Datenzugriff von OnDoc auf PostgreSQL. Eine Stored Procedure ist eine Funktion, die mit benannten
    /// Argumenten aufgerufen wird (Name ohne "@"), so dass ein nicht gegebenes Argument seinen Default nimmt.
    /// </summary>
    public class DB
    {
        public DataSet dsdaten = new DataSet();
        private string connectionstring;
        private List<NpgsqlParameter> parameter = new List<NpgsqlParameter>();

        public DB(string connectionstring)
        {
            this.connectionstring = connectionstring;
        }

        public void clear_parameter()
        {
            parameter.Clear();
        }

        public void add_parameter(string name, object value)
        {
            parameter.Add(new NpgsqlParameter(name.TrimStart('@'), value));
        }

        /// <summary>Führt die Funktion name (storedprocedure) oder den SQL-Text name aus; das Ergebnis steht in dsdaten.</summary>
        public void Get_Tabledata(string name, bool storedprocedure)
        {
            string sql = name;
            if (storedprocedure)
                sql = "select * from " + name + "(" + string.Join(", ", parameter.Select(p => p.ParameterName + " => @" + p.ParameterName)) + ")";
            dsdaten = new DataSet();
            using (NpgsqlConnection conn = new NpgsqlConnection(connectionstring))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                foreach (NpgsqlParameter p in parameter) cmd.Parameters.Add(p.Clone());
                new NpgsqlDataAdapter(cmd).Fill(dsdaten);
            }
        }
    }
}
