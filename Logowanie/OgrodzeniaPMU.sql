-- Konta uzytkownikow programu, czytane przez Logowanie (CheckLogin, SprawdzZapiszKlucz, GetKodJezyka).
-- CheckLogin czyta 7. kolumne (indeks 6) z "select *": tekst zaczynajacy sie od "T" = konto aktywne.
CREATE TABLE public."OgrodzeniaPMU"
(
    "OgrPMU_Id" serial PRIMARY KEY,
    "OgrPMU_Uzy" varchar(50) NOT NULL UNIQUE,      -- login
    "OgrPMU_Has" varchar(32) NOT NULL,             -- MD5 hasla, hex malymi literami
    "OgrPMU_Klucz" varchar(50) NOT NULL DEFAULT '', -- klucz stanowiska, zapisywany przy pierwszym logowaniu
    "OgrPMU_Kraj" varchar(2) NOT NULL,             -- kod jezyka: PL, DE, CZ, inny = EN
    "OgrPMU_Nazwa" varchar(100),                   -- nazwa konta (firma)
    "OgrPMU_Aktywne" varchar(1) NOT NULL           -- T = aktywne, N = zablokowane
);
