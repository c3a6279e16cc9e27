-- Cennik.s3db: prices for one steel run (pattern Jantar): panel E, wicket F, sliding gate P,
-- double gate D, post S, and one accessory. nazwa_aplikacyjna of CenyDoplatyRazem is parsed as
-- NazwaWlasciwosciEnum; rows are matched on nazwa_aplikacyjna|identyfikator_aplikacyjny.
BEGIN;
CREATE TABLE CenyDoplatyRazem (nazwa_aplikacyjna TEXT, identyfikator_aplikacyjny TEXT, jednostka TEXT, cena REAL);
INSERT INTO CenyDoplatyRazem VALUES
 ('Przekroj','_80x80x2','mb.',60),
 ('Przekroj','_100x100x3','mb.',90),
 ('Kolor','RAL7016MAT','%',15),
 ('SlupBramowyFurtkowy','Tak','szt.',40),
 ('Daszek','D2_80','szt.',12),
 ('Daszek','D2_100','szt.',15),
 ('Daszek','D0_80','szt.',8),
 ('Daszek','D0_100','szt.',10),
 ('Brak','UslugaPakowania','szt.',50),
 ('Brak','UslugaProjektowa','szt.',100);
CREATE TABLE ceny_zakresy (nazwa_zakresu TEXT, szer_min INTEGER, szer_max INTEGER, wys_min INTEGER, wys_max INTEGER, cena REAL);
INSERT INTO ceny_zakresy VALUES
 ('E_JANTAR',0,10000,0,3000,400),
 ('F_JANTAR',0,10000,0,3000,500),
 ('P_JANTAR',0,10000,0,3000,2500),
 ('D_JANTAR',0,10000,0,3000,2200);
CREATE TABLE Ceny_min_m2 (wzor TEXT, typelementu TEXT, cena_min REAL, cena_m2 REAL);
CREATE TABLE Ceny_panelowe_przeslo (Wypelnienie TEXT, Wysokosc INTEGER, Wersja TEXT, cena REAL);
CREATE TABLE Ceny_panelowe_min_m2 (kolor TEXT, Identyfikator TEXT, Identyfikator1 TEXT, Identyfikator2 TEXT, cena_min REAL, cena_m2 REAL);
CREATE TABLE Ceny_panelowe_furtki (kolor TEXT, wypelnienie TEXT, wysokosc INTEGER, szerokosc INTEGER, cena REAL);
CREATE TABLE CenyAkcesoriaDodatkowe (nazwa_excel TEXT, NazwaAplikacyjna TEXT, IdWarstwyJezykowej TEXT, Jednostka TEXT, Cena REAL);
INSERT INTO CenyAkcesoriaDodatkowe VALUES ('Uchwyt U1','UchwytU1','AkcesoriaUchwytU1','szt.',10);
COMMIT;
