/*
 * Checks the login class against the PostgreSQL server that SerwerPostgres starts once for this
 * class, using the accounts it adds: the password check, the workstation key and the account's
 * language code.
 */
using Xunit;

namespace Logowanie.Tests
{
    public class LogowanieTests : IClassFixture<SerwerPostgres>
    {
        private readonly Logowanie logowanie;

        public LogowanieTests(SerwerPostgres serwer)
        {
            logowanie = serwer.Logowanie();
        }

        [Fact]
        public void CheckLogin_WpuszczaTylkoAktywneKontoZDobrymHaslem()
        {
            Assert.True(logowanie.CheckLogin("ewa", "tajne"));
            Assert.False(logowanie.CheckLogin("ewa", "zle"));
            // This account has the right password, but its seeded OgrPMU_Aktywne is 'N'.
            Assert.False(logowanie.CheckLogin("zablokowany", "tajne"));
        }

        [Fact]
        public void SprawdzZapiszKlucz_ZapisujePierwszyKluczIOdrzucaInny()
        {
            // The seeded row for jan sets no key, so this call stores the first key. The same key
            // is then accepted again, and a different one is refused.
            Assert.True(logowanie.SprawdzZapiszKlucz("jan", "KLUCZ-STANOWISKA-1"));
            Assert.True(logowanie.SprawdzZapiszKlucz("jan", "KLUCZ-STANOWISKA-1"));
            Assert.False(logowanie.SprawdzZapiszKlucz("jan", "KLUCZ-STANOWISKA-2"));
        }

        [Fact]
        public async System.Threading.Tasks.Task GetKodJezyka_CzytaKodKonta()
        {
            Assert.Equal("DE", await logowanie.GetKodJezyka("jan"));
        }
    }
}
