using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace TelmeRo.DBService
{
    public class SQLLiteService : IDisposable
    {
        protected SQLiteConnection sqlConnection;
        protected string path = "";
        protected string fileName = "";
        protected string password = "DB_PASSWORD_PLACEHOLDER";
        public string error;
        public string GetConnection()
        {
            try
            {
                if (!File.Exists(path))
                {
                    string folderPath = ApplicationSettings.AppDataPath;
                    if (File.Exists(Path.Combine(folderPath, fileName)))
                    {
                        path = Path.Combine(folderPath, fileName);
                    }
                }
                error = string.Empty;
                this.CloseConnection();
                sqlConnection = new SQLiteConnection("Data Source=" + path + ";Version=3;Password="+ password + ";");
                sqlConnection.Open();
            }
            catch (Exception ex) { error = ex.Message; }

            return error;
        }
        public bool HasConnection() { return sqlConnection != null && sqlConnection.State == ConnectionState.Open; }
        public void Dispose()
        {
            CloseConnection();
        }
        public void CloseConnection()
        {
            sqlConnection?.Close();
            sqlConnection = null;
        }
    }

    public class SQLLiteServiceCennik : SQLLiteService
    {
        public SQLLiteServiceCennik(bool inicjuj)
        {
            this.fileName = "Cennik.s3db";
            this.GetConnection();
        }
        public SQLLiteServiceCennik() { this.fileName = "Cennik.s3db"; }
        public double[] GetTwoDoubleValue(string query)
        {
            try
            {
                this.error = string.Empty;
                SQLiteCommand sqlQuery = sqlConnection.CreateCommand();
                sqlQuery.CommandText = query;
                SQLiteDataAdapter objAdpt = new SQLiteDataAdapter(sqlQuery);
                DataTable table = new DataTable();
                objAdpt.Fill(table);
                return new double[] { double.Parse(table.Rows[0][0].ToString()), double.Parse(table.Rows[0][1].ToString()) };
            }
            catch (Exception ex) { this.error = ex.Message; }
            return new double[] { -1, -1 };
        }

        public double GetDoubleValue(string query)
        {
            try
            {
                this.error = string.Empty;
                SQLiteCommand sqlQuery = sqlConnection.CreateCommand();
                sqlQuery.CommandText = query;
                SQLiteDataAdapter objAdpt = new SQLiteDataAdapter(sqlQuery);
                DataTable table = new DataTable();
                objAdpt.Fill(table);
                return double.Parse(table.Rows[0][0].ToString());
            }
            catch (Exception ex) { this.error = ex.Message; }
            return 0;
        }
        public DataTable GetDataTableQuery(string query)
        {
            DataTable table = new DataTable();
            try
            {
                SQLiteCommand sqlQuery = this.sqlConnection.CreateCommand();
                sqlQuery.CommandText = query;
                SQLiteDataAdapter objAdpt = new SQLiteDataAdapter(sqlQuery);
                objAdpt.Fill(table);

            }
            catch (Exception ex) { this.error = ex.Message; }
            return table;
        }
    }

    public class SQLLiteServiceDaneApp : SQLLiteService
    {
        public SQLLiteServiceDaneApp(bool inicjuj)
        {
            this.fileName = "DaneApp.s3db";
            this.GetConnection();
        }
        public SQLLiteServiceDaneApp() { this.fileName = "DaneApp.s3db"; }
        public DataTable GetDataTable(string name)
        {
            DataTable retType = new DataTable();
            try
            {
                error = string.Empty;
                error = this.GetConnection();
                if (!string.IsNullOrEmpty(this.error))
                    return retType;
                SQLiteCommand sqlQuery = sqlConnection.CreateCommand();
                sqlQuery.CommandText = "select * from \"" + name.Replace("\"", "\"\"") + "\"";
                SQLiteDataAdapter objAdpt = new SQLiteDataAdapter(sqlQuery);
                objAdpt.Fill(retType);
            }
            catch (Exception ex) { error = ex.Message; }
            return retType;
        }
        public Dictionary<string, DataTable> ZwrocKolekcjeTabel(ref string error)
        {
            Dictionary<string, DataTable> retType = new Dictionary<string, DataTable>();
            try
            {
                error = string.Empty;
                error = this.GetConnection();
                if (!string.IsNullOrEmpty(error))
                    return retType;

                DataTable wykaz_tabel = new DataTable();
                SQLiteDataAdapter objAdpt = new SQLiteDataAdapter("SELECT name FROM sqlite_master where type='table' and (name like '__W%' or name like '___W%' or name like '_____W%' or name like '__Panelowe_W%' or name = 'TypyWlasciwosci')  order by name", sqlConnection);
                objAdpt.Fill(wykaz_tabel);

                List<string> listaTabel = wykaz_tabel.Rows.Cast<DataRow>().AsEnumerable().Select(r => r["name"].ToString()).ToList();
                listaTabel.Add("SzerokosciDomyslne");
                listaTabel.Add("SkokWymiary"); // ważne żeby skoki wymiarów, czyli skok w wysokości i długości był dostępny jako tabela z danymi

                foreach (string name in listaTabel)
                {
                    DataTable tabela = new DataTable();
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * from \"" + name.Replace("\"", "\"\"") + "\"", sqlConnection);
                    adapter.Fill(tabela);
                    if (tabela.Columns.Contains("Aktualny"))
                    {
                        var q = tabela.Rows.Cast<DataRow>().AsEnumerable().Where(r => r["Aktualny"].ToString().ToLower().Equals("true"));
                        if (tabela.Columns.Contains("Wartosc") && !CzyWersjaTestowa())
                            q = tabela.Rows.Cast<DataRow>().AsEnumerable().Where(r => r["Aktualny"].ToString().ToLower().Equals("true")).Where(r => (r["Wartosc"].ToString() != "System Uniwersalny"));
                        if (q.Any())
                            tabela = q.CopyToDataTable();
                    }
                    tabela.TableName = name;
                    retType.Add(name, tabela);
                }

            }
            catch (Exception ex) { error = ex.Message; }
            return retType;
        }
        private bool CzyWersjaTestowa()
        {
#if DEBUG
            return true;

#else
            return true;
#endif

        }
        public string GetStringValue(string query)
        {
            try
            {
                this.error = string.Empty;
                SQLiteCommand sqlQuery = sqlConnection.CreateCommand();
                sqlQuery.CommandText = query;
                SQLiteDataAdapter objAdpt = new SQLiteDataAdapter(sqlQuery);
                DataTable table = new DataTable();
                objAdpt.Fill(table);
                if (table.Rows.Count > 0)
                    return table.Rows[0][0].ToString();
                return string.Empty;
            }
            catch (Exception ex) { this.error = ex.Message; }
            return string.Empty;
        }
        
    }
  
    public class DataTableSkokWymiary
    {
        public int HskokNorm { get; set; }
        public int HskokStd { get; set; }
        public int LskokNorm { get; set; }
        public int LskokStd { get; set; }
        public int Hmin { get; set; }
        public int Lmin { get; set; }
        
        // Metoda do pobrania wszystkich danych jako obiekt określonego typu
        public DataTableSkokWymiary PobierzWymiary(string prefix, string w)
        {
            using (SQLLiteServiceDaneApp sql = new SQLLiteServiceDaneApp())
            {
                // Pobierz tabelę skoków wymiarów
                var data_table = sql.GetDataTable("SkokWymiary");
                
                // Wyszukaj wiersz z przekazaną wartością
                var row = data_table.AsEnumerable().FirstOrDefault(myRow => myRow.Field<string>("SymbolElementu") == prefix && myRow.Field<string>("Wzor") == w);

                // Jeśli znaleziono pasujący wiersz
                if (row != null)
                {
                    try
                    {
                        // Pobierz wartości i zmapuj na obiekt typu DataTableSkokWymiary
                        return new DataTableSkokWymiary
                        {
                            HskokNorm = Convert.ToInt32(row.Field<long>("Hskok")),
                            HskokStd = Convert.ToInt32(row.Field<long>("Hskok_Standard")),
                            LskokNorm = Convert.ToInt32(row.Field<long>("Lskok")),
                            LskokStd = Convert.ToInt32(row.Field<long>("Lskok_Standard")),
                            Hmin = Convert.ToInt32(row.Field<long>("Hmin")),
                            Lmin = Convert.ToInt32(row.Field<long>("Lmin"))
                        };
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Błąd podczas konwersji danych: " + ex.Message);
                    }
                }
            }
            return null;
        }

    }
}
