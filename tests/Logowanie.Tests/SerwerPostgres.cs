/*
 * Starts a throwaway PostgreSQL cluster with SSL for the login tests, and removes it in Dispose.
 * The constructor's steps must run in this order: password file, initdb, certificate, settings,
 * start and wait, then the database, the schema and three accounts. Every outside program goes
 * through Uruchom, which throws on a non-zero exit. xUnit shares one instance across a test class,
 * so its tests see the same rows.
 */
using Npgsql;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Logowanie.Tests
{
    /// <summary>
    /// Tymczasowy klaster PostgreSQL na porcie 52123 (port ustalony w Logowanie), z SSL i
    /// certyfikatem zrobionym na czas testu; schemat z OgrodzeniaPMU.sql i kilka kont.
    /// </summary>
    public class SerwerPostgres : IDisposable
    {
        public const string Uzytkownik = "velvo";
        public const string Haslo = "testowe";
        public const string Baza = "ekspert";
        private readonly string katalog;
        private readonly string dane;
        /// <summary>
        /// PostgreSQL's server programs refuse to run as root. This flag sends them through runuser
        /// as postgres, after the directory is handed to that user.
        /// </summary>
        private readonly bool jakoRoot = Environment.UserName == "root";

        public SerwerPostgres()
        {
            katalog = Directory.CreateTempSubdirectory("logowanie-pg-").FullName;
            dane = Path.Combine(katalog, "dane");
            File.WriteAllText(Path.Combine(katalog, "haslo"), Haslo);
            if (jakoRoot)
                Uruchom("chown", "-R postgres " + katalog);

            // -U names the superuser that the tests connect as, and -A scram-sha-256 makes every
            // connection give that password.
            Uruchom(Program("initdb"), $"-D {dane} -U {Uzytkownik} --pwfile={katalog}/haslo -A scram-sha-256", true);
            // With ssl on, PostgreSQL loads server.crt and server.key from the data directory by
            // default. -nodes leaves the key unencrypted, so the server starts without a prompt.
            Uruchom("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -keyout {dane}/server.key -out {dane}/server.crt", true);
            File.AppendAllText(Path.Combine(dane, "postgresql.conf"),
                $"\nport = 52123\nlisten_addresses = '127.0.0.1'\nunix_socket_directories = '{katalog}'\nssl = on\n");
            // -w waits until the server takes connections, so the Wykonaj calls below can connect
            // at once.
            Uruchom(Program("pg_ctl"), $"-D {dane} -l {katalog}/log -w start", true);

            Wykonaj("postgres", "CREATE DATABASE " + Baza);
            Wykonaj(Baza, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "OgrodzeniaPMU.sql")));
            Wykonaj(Baza, "INSERT INTO public.\"OgrodzeniaPMU\" (\"OgrPMU_Uzy\", \"OgrPMU_Has\", \"OgrPMU_Kraj\", \"OgrPMU_Nazwa\", \"OgrPMU_Aktywne\") VALUES " +
                "('jan', md5('tajne'), 'DE', 'Jan', 'T'), ('ewa', md5('tajne'), 'PL', 'Ewa', 'T'), ('zablokowany', md5('tajne'), 'PL', 'Stare konto', 'N')");
        }

        public Logowanie Logowanie() => new Logowanie(Uzytkownik, Haslo, "127.0.0.1", Baza);

        private void Wykonaj(string baza, string sql)
        {
            using (var con = new NpgsqlConnection($"Host=127.0.0.1;Port=52123;Username={Uzytkownik};Password={Haslo};Database={baza};SslMode=Require"))
            {
                con.Open();
                using (var cmd = new NpgsqlCommand(sql, con))
                    cmd.ExecuteNonQuery();
            }
        }

        private static string Program(string nazwa)
        {
            // Debian trzyma programy serwera w /usr/lib/postgresql/<wersja>/bin.
            var katalogi = Directory.Exists("/usr/lib/postgresql") ? Directory.GetDirectories("/usr/lib/postgresql") : new string[0];
            // Two GetDirectoryName steps turn .../16/bin/initdb into .../16, so 16 is the rank.
            // With 15 and 16 installed, 16 wins, and a name that is not a number ranks 0. When no
            // directory has the program, the bare name is left to PATH.
            var sciezka = katalogi.Select(k => Path.Combine(k, "bin", nazwa)).Where(File.Exists)
                .OrderByDescending(p => int.TryParse(Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(p))), out int w) ? w : 0)
                .FirstOrDefault();
            return sciezka ?? nazwa;
        }

        /// <summary>Serwer nie dziala jako root: wtedy programy ida przez runuser jako postgres.</summary>
        private void Uruchom(string program, string argumenty, bool jakoPostgres = false)
        {
            var psi = jakoPostgres && jakoRoot
                ? new ProcessStartInfo("runuser", $"-u postgres -- {program} {argumenty}")
                : new ProcessStartInfo(program, argumenty);
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (var p = Process.Start(psi))
            {
                // Standard output is read in the background while standard error is read to its
                // end, so neither full pipe can stall the child.
                var wyjscieTask = p.StandardOutput.ReadToEndAsync();
                var bledy = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException($"{program} {argumenty}: {bledy}{wyjscieTask.Result}");
            }
        }

        public void Dispose()
        {
            // The finally deletes the directory even when the stop fails.
            try { Uruchom(Program("pg_ctl"), $"-D {dane} -m immediate -w stop", true); }
            finally { Directory.Delete(katalog, true); }
        }
    }
}
