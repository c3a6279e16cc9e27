/*
 * Checks a login and password against the PostgreSQL table OgrodzeniaPMU, ties each login to one
 * stored workstation key, and reads the OgrPMU_Kraj value for a login. Every public method opens
 * its own connection, built from four fields that the constructor sets or that keep their
 * defaults. CheckLogin compares a lowercase MD5 hex digest of the password with the stored value.
 * SprawdzZapiszKlucz reads the stored key through GetZapisanyKlucz and, when none exists yet,
 * writes the supplied one through ZapiszKlucz.
 */
using Npgsql;
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;

namespace Logowanie
{
    public class Logowanie
    {
        /// <summary>
        /// Static, so it is shared by all instances and holds the value from whichever CheckLogin
        /// call ran last.
        /// </summary>
        public static string aktualnyLoginUzytkownika;
        private readonly string _Dbuser = "YOUR_DB_USER";
        private readonly string _dbpass = "YOUR_DB_PASSWORD";
        private readonly string _dbSerwer = "db.example";
        private readonly string _DBname = "ekspert";
        public Logowanie(string User, string pass, string serwer, string dbname)
        {
            _Dbuser = User;
            _dbpass = pass;
            _DBname = dbname;
            _dbSerwer = serwer;
        }
        public Logowanie()
        {
        }
        public bool CheckLogin(string user, string pass)
        {
            // Set before the connection opens, so it keeps the attempted login even when the check
            // fails or Open throws.
            aktualnyLoginUzytkownika = user;
            bool rtnValue = false;
            using (NpgsqlConnection con =
            new NpgsqlConnection(GetConnectionString()))
            {
                con.Open();
               
                    // The password column is compared with this digest, so the plain password
                    // itself never reaches the query.
                    string haslo = ZakodujHasloPolaczenia(pass);
                using (NpgsqlCommand cmd = new NpgsqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandText =
                        "select * from public.\"OgrodzeniaPMU\" where \"OgrPMU_Uzy\"=@user" +
                        "  and \"OgrPMU_Has\" = @haslo  ";
                    cmd.Parameters.AddWithValue("user", user ?? string.Empty);
                    cmd.Parameters.AddWithValue("haslo", haslo);

                    using (NpgsqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Column 6 of the select * row must start with T or t after trimming;
                            // the loop stops at the first such row. A DBNull value makes GetString
                            // throw, and a value that is empty after trimming makes Substring
                            // throw.
                            if (dr.GetString(6).Trim().Substring(0, 1).ToUpper() == "T")
                            {
                                rtnValue = true;
                                break;
                            }
                        }
                    }
                }
            }
            return rtnValue;

        }
        private string GetConnectionString()
        {
            // The port and SslMode=Require are fixed here, so they cannot be changed through the
            // constructor.
            return string.Format("Host={0};Username={1};Password={2};Database={3};Port={4};SslMode=Require",
          _dbSerwer,
         _Dbuser,
           _dbpass,
           _DBname,
            52123);
        }
        private string ZakodujHasloPolaczenia(string pass)
        {
            // ASCII encoding turns each non-ASCII character into '?', so passwords that differ
            // only in such characters get the same digest; a null password throws.
            byte[] messageBytes = Encoding.ASCII.GetBytes(pass);
            byte[] hashValue = MD5.Create().ComputeHash(messageBytes);

            StringBuilder sb = new StringBuilder();
            // Each of the 16 digest bytes becomes two hex digits; for example, 0x0A gives "0a",
            // for 32 characters in total.
            for (var i = 0; i < hashValue.Length; i++)
            {
                sb.Append(hashValue[i].ToString("x2"));
            }
            return sb.ToString().ToLower();
        }
        private string GetZapisanyKlucz(string login)
        {
            string kluczOdczyt = string.Empty;
            using (NpgsqlConnection con =
            new NpgsqlConnection(GetConnectionString()))
            {
                con.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandText = "select \"OgrPMU_Klucz\" from public.\"OgrodzeniaPMU\" WHERE  \"OgrPMU_Uzy\" = @login";
                    cmd.Parameters.AddWithValue("login", login ?? string.Empty);
                    using (NpgsqlDataReader dr = cmd.ExecuteReader())
                    {
                        // If several rows match, the last non-null key wins; with no row or only
                        // nulls, the result is the empty string.
                        while (dr.Read())
                        {
                            if (!dr.IsDBNull(0))
                            {
                                kluczOdczyt = dr.GetString(0).Trim();
                            }
                        }
                    }
                }
            }
            return kluczOdczyt;
        }
        /// <summary>
        /// Returns true on first use (after storing the key) or on an exact, case-sensitive match
        /// with the trimmed stored key; for example, stored "ABC " matches "ABC" but not "abc".
        /// </summary>
        public bool SprawdzZapiszKlucz(string login,string kluczStanowiska)
        {
            bool rtnValue = false;
            string klucOdczyt = GetZapisanyKlucz(login);
            if (string.IsNullOrEmpty(klucOdczyt))
            {
                // The number of affected rows is not checked, so an unknown login still returns
                // true even though the update changes nothing.
                ZapiszKlucz(login, kluczStanowiska);
                rtnValue = true;
            }
            else if (kluczStanowiska==klucOdczyt)
            {
                rtnValue = true;
            }
                
            return rtnValue;
        }
        private void ZapiszKlucz(string login, string kluczStanowiska)
        {
            using (NpgsqlConnection con =
          new NpgsqlConnection(GetConnectionString()))
            {
                con.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandText = "update public.\"OgrodzeniaPMU\" set  \"OgrPMU_Klucz\" = @klucz WHERE  \"OgrPMU_Uzy\" = @login";
                    cmd.Parameters.AddWithValue("klucz", kluczStanowiska ?? string.Empty);
                    cmd.Parameters.AddWithValue("login", login ?? string.Empty);
                    cmd.ExecuteNonQuery();
                }
            }
        }
        public async System.Threading.Tasks.Task<string> GetKodJezyka(string login)
        {
           
            using (NpgsqlConnection connection =
          new NpgsqlConnection(GetConnectionString()))
            {
                await connection.OpenAsync();
                using (NpgsqlCommand cmd = new NpgsqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.CommandText = "select \"OgrPMU_Kraj\" from public.\"OgrodzeniaPMU\" WHERE  \"OgrPMU_Uzy\" = @login";
                    cmd.Parameters.AddWithValue("login", login ?? string.Empty);
                    // With no matching row ExecuteScalarAsync returns null and ToString throws
                    // NullReferenceException; a DBNull value gives an empty string.
                    return (await cmd.ExecuteScalarAsync()).ToString().Trim();
                }

            }
        }
    }
}
