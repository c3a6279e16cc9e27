-- DaneApp.s3db: property catalogue, default widths, size steps, post sections and lengths,
-- supplementary order codes. Rows cover one steel run (pattern Jantar): panel E, wicket F,
-- sliding gate P, double gate D, post S. The other prefixes have empty tables.
-- Names in Nazwaaplikacyjna are parsed with Enum.Parse (NazwaWlasciwosciEnum, WartosciWlasciwosciEnum).
BEGIN;
CREATE TABLE TypyWlasciwosci (id INTEGER PRIMARY KEY, nazwa TEXT);
INSERT INTO TypyWlasciwosci VALUES (1,'Lancuch'),(2,'Zakres'),(3,'WartoscTekstowa');
CREATE TABLE "E_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "E_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
INSERT INTO "E_Wlasciwosci" VALUES
 (1,1,'RodzajOgrodzenia','RodzajOgrodzenia','SzczegolyRodzajOgrodzenia',1,1,1,'NOFpionowe'),
 (2,2,'Wzor','Wzor','SzczegolyWzor',1,1,1,'Jantar'),
 (3,3,'Wersja','Wersja','SzczegolyWersja',1,1,1,'Prosta'),
 (4,4,'Wysokosc','Wysokosc','SzczegolyWysokosc',2,1,1,'1500'),
 (5,5,'Szerokosc','Szerokosc','SzczegolySzerokosc',2,1,1,'2000'),
 (6,6,'Kolor','Kolor','SzczegolyKolor',1,1,1,'Ocynk'),
 (7,7,'KolorCeownikow','KolorCeownikow','SzczegolyKolorCeownikow',1,1,1,'Brak'),
 (8,8,'IloscCeownikow','IloscCeownikow','SzczegolyIloscCeownikow',2,1,1,'0'),
 (9,9,'Groty','Groty','SzczegolyGroty',1,1,1,'Brak'),
 (10,10,'GrotyDolne','GrotyDolne','SzczegolyGrotyDolne',1,1,1,'Brak'),
 (11,11,'WysokoscOgrodzeniaPosesja','WysokoscOgrodzeniaPosesja','SzczegolyWysokoscOgrodzeniaPosesja',2,1,1,'1500'),
 (12,12,'LuzMontazowy','LuzMontazowy','SzczegolyLuzMontazowy',2,1,1,'20'),
 (13,13,'WariantWypelnienia','WariantWypelnienia','SzczegolyWariantWypelnienia',1,1,1,'Brak'),
 (14,14,'KonstrukcjaZamknieta','KonstrukcjaZamknieta','SzczegolyKonstrukcjaZamknieta',1,1,1,'Nie'),
 (15,15,'RodzajPodmurowki','RodzajPodmurowki','SzczegolyRodzajPodmurowki',1,1,1,'BezPodmurowki'),
 (16,16,'WymiarPodmurowki','WymiarPodmurowki','SzczegolyWymiarPodmurowki',1,1,1,'Brak');
INSERT INTO "E_WartosciWlasciwosci" VALUES
 (1,1,1,'NOF pionowe','NOFpionowe','SzczegolyWartoscNOFpionowe',NULL,NULL,NULL,NULL),
 (2,2,1,'Jantar','Jantar','SzczegolyWartoscJantar',NULL,NULL,NULL,NULL),
 (3,3,1,'Prosta','Prosta','SzczegolyWartoscProsta',NULL,NULL,NULL,NULL),
 (4,4,1,NULL,NULL,NULL,1000,2000,10,NULL),
 (5,5,1,NULL,NULL,NULL,1000,3000,10,NULL),
 (6,6,1,'Ocynk','Ocynk','SzczegolyWartoscOcynk',NULL,NULL,NULL,NULL),
 (7,6,2,'RAL 7016 MAT','RAL7016MAT','SzczegolyWartoscRAL7016MAT',NULL,NULL,NULL,NULL),
 (8,7,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (9,8,1,NULL,NULL,NULL,0,4,1,NULL),
 (10,9,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (11,10,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (12,11,1,NULL,NULL,NULL,1000,2000,10,NULL),
 (13,12,1,NULL,NULL,NULL,0,50,1,NULL),
 (14,13,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (15,14,1,'Nie','Nie','SzczegolyWartoscNie',NULL,NULL,NULL,NULL),
 (16,15,1,'Bez podmurówki','BezPodmurowki','SzczegolyWartoscBezPodmurowki',NULL,NULL,NULL,NULL),
 (17,16,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL);
CREATE TABLE "F_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "F_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
INSERT INTO "F_Wlasciwosci" VALUES
 (1,1,'RodzajOgrodzenia','RodzajOgrodzenia','SzczegolyRodzajOgrodzenia',1,1,1,'NOFpionowe'),
 (2,2,'Wzor','Wzor','SzczegolyWzor',1,1,1,'Jantar'),
 (3,3,'Wersja','Wersja','SzczegolyWersja',1,1,1,'Prosta'),
 (4,4,'Wysokosc','Wysokosc','SzczegolyWysokosc',2,1,1,'1500'),
 (5,5,'Szerokosc','Szerokosc','SzczegolySzerokosc',2,1,1,'1000'),
 (6,6,'Kolor','Kolor','SzczegolyKolor',1,1,1,'Ocynk'),
 (7,7,'KolorCeownikow','KolorCeownikow','SzczegolyKolorCeownikow',1,1,1,'Brak'),
 (8,8,'IloscCeownikow','IloscCeownikow','SzczegolyIloscCeownikow',2,1,1,'0'),
 (9,9,'Groty','Groty','SzczegolyGroty',1,1,1,'Brak'),
 (10,10,'GrotyDolne','GrotyDolne','SzczegolyGrotyDolne',1,1,1,'Brak'),
 (11,11,'KierunekOtwierania','KierunekOtwierania','SzczegolyKierunekOtwierania',1,1,1,'LPO'),
 (12,12,'SposobOtwierania','SposobOtwierania','SzczegolySposobOtwierania',1,1,1,'Reczna'),
 (13,13,'Zawiasy','Zawiasy','SzczegolyZawiasy',1,1,1,'Zawiasy90'),
 (14,14,'TypMontazu','TypMontazu','SzczegolyTypMontazu',1,1,1,'Zawiasy90'),
 (15,15,'Zamek','Zamek','SzczegolyZamek',1,1,1,'Ornamentowy'),
 (16,16,'Klamka','Klamka','SzczegolyKlamka',1,1,1,'KlamkaKlamka'),
 (17,17,'Samozamykacz','Samozamykacz','SzczegolySamozamykacz',1,1,1,'Brak');
INSERT INTO "F_WartosciWlasciwosci" VALUES
 (1,1,1,'NOF pionowe','NOFpionowe','SzczegolyWartoscNOFpionowe',NULL,NULL,NULL,NULL),
 (2,2,1,'Jantar','Jantar','SzczegolyWartoscJantar',NULL,NULL,NULL,NULL),
 (3,3,1,'Prosta','Prosta','SzczegolyWartoscProsta',NULL,NULL,NULL,NULL),
 (4,4,1,NULL,NULL,NULL,1000,2000,10,NULL),
 (5,5,1,NULL,NULL,NULL,900,1200,10,NULL),
 (6,6,1,'Ocynk','Ocynk','SzczegolyWartoscOcynk',NULL,NULL,NULL,NULL),
 (7,6,2,'RAL 7016 MAT','RAL7016MAT','SzczegolyWartoscRAL7016MAT',NULL,NULL,NULL,NULL),
 (8,7,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (9,8,1,NULL,NULL,NULL,0,4,1,NULL),
 (10,9,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (11,10,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (12,11,1,'Lewa na posesję','LPO','SzczegolyWartoscLPO',NULL,NULL,NULL,NULL),
 (13,11,2,'Prawa na posesję','PPO','SzczegolyWartoscPPO',NULL,NULL,NULL,NULL),
 (14,12,1,'Ręczna','Reczna','SzczegolyWartoscReczna',NULL,NULL,NULL,NULL),
 (15,13,1,'Zawiasy 90°','Zawiasy90','SzczegolyWartoscZawiasy90',NULL,NULL,NULL,NULL),
 (16,14,1,'Zawiasy 90°','Zawiasy90','SzczegolyWartoscZawiasy90',NULL,NULL,NULL,NULL),
 (17,15,1,'Zamek ornamentowy','Ornamentowy','SzczegolyWartoscOrnamentowy',NULL,NULL,NULL,NULL),
 (18,16,1,'Klamka / klamka','KlamkaKlamka','SzczegolyWartoscKlamkaKlamka',NULL,NULL,NULL,NULL),
 (19,17,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL);
CREATE TABLE "P_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "P_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
INSERT INTO "P_Wlasciwosci" VALUES
 (1,1,'RodzajOgrodzenia','RodzajOgrodzenia','SzczegolyRodzajOgrodzenia',1,1,1,'NOFpionowe'),
 (2,2,'Wzor','Wzor','SzczegolyWzor',1,1,1,'Jantar'),
 (3,3,'Wersja','Wersja','SzczegolyWersja',1,1,1,'Prosta'),
 (4,4,'Wysokosc','Wysokosc','SzczegolyWysokosc',2,1,1,'1500'),
 (5,5,'Szerokosc','Szerokosc','SzczegolySzerokosc',2,1,1,'4000'),
 (6,6,'Kolor','Kolor','SzczegolyKolor',1,1,1,'Ocynk'),
 (7,7,'KolorCeownikow','KolorCeownikow','SzczegolyKolorCeownikow',1,1,1,'Brak'),
 (8,8,'IloscCeownikow','IloscCeownikow','SzczegolyIloscCeownikow',2,1,1,'0'),
 (9,9,'Groty','Groty','SzczegolyGroty',1,1,1,'Brak'),
 (10,10,'GrotyDolne','GrotyDolne','SzczegolyGrotyDolne',1,1,1,'Brak'),
 (11,11,'KierunekOtwierania','KierunekOtwierania','SzczegolyKierunekOtwierania',1,1,1,'L'),
 (12,12,'SposobOtwierania','SposobOtwierania','SzczegolySposobOtwierania',1,1,1,'Reczna'),
 (13,13,'Najazd','Najazd','SzczegolyNajazd',1,1,1,'OdCzolaSlupa'),
 (14,14,'Zamek','Zamek','SzczegolyZamek',1,1,1,'Ornamentowy'),
 (15,15,'Naped','Naped','SzczegolyNaped',1,1,1,'Brak'),
 (16,16,'SlupProwadzacyPrzekroj','SlupProwadzacyPrzekroj','SzczegolySlupProwadzacyPrzekroj',1,1,1,'_80x80'),
 (17,17,'SlupProwadzacyZakonczenie','SlupProwadzacyZakonczenie','SzczegolySlupProwadzacyZakonczenie',1,1,1,'D2Koperta'),
 (18,18,'SlupProwadzacyKolorLed','SlupProwadzacyKolorLed','SzczegolySlupProwadzacyKolorLed',1,1,1,'Brak'),
 (19,19,'SlupNajazdowy','SlupNajazdowy','SzczegolySlupNajazdowy',1,1,1,'Brak');
INSERT INTO "P_WartosciWlasciwosci" VALUES
 (1,1,1,'NOF pionowe','NOFpionowe','SzczegolyWartoscNOFpionowe',NULL,NULL,NULL,NULL),
 (2,2,1,'Jantar','Jantar','SzczegolyWartoscJantar',NULL,NULL,NULL,NULL),
 (3,3,1,'Prosta','Prosta','SzczegolyWartoscProsta',NULL,NULL,NULL,NULL),
 (4,4,1,NULL,NULL,NULL,1000,2000,10,NULL),
 (5,5,1,NULL,NULL,NULL,3000,6000,10,NULL),
 (6,6,1,'Ocynk','Ocynk','SzczegolyWartoscOcynk',NULL,NULL,NULL,NULL),
 (7,6,2,'RAL 7016 MAT','RAL7016MAT','SzczegolyWartoscRAL7016MAT',NULL,NULL,NULL,NULL),
 (8,7,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (9,8,1,NULL,NULL,NULL,0,4,1,NULL),
 (10,9,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (11,10,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (12,11,1,'Lewo','L','SzczegolyWartoscL',NULL,NULL,NULL,NULL),
 (13,11,2,'Prawo','P','SzczegolyWartoscP',NULL,NULL,NULL,NULL),
 (14,12,1,'Ręczna','Reczna','SzczegolyWartoscReczna',NULL,NULL,NULL,NULL),
 (15,13,1,'Od czoła','OdCzolaSlupa','SzczegolyWartoscOdCzola',NULL,NULL,NULL,NULL),
 (16,14,1,'Zamek ornamentowy','Ornamentowy','SzczegolyWartoscOrnamentowy',NULL,NULL,NULL,NULL),
 (17,15,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (18,16,1,'80x80','_80x80','SzczegolyWartosc_80x80',NULL,NULL,NULL,NULL),
 (19,16,2,'100x100','_100x100','SzczegolyWartosc_100x100',NULL,NULL,NULL,NULL),
 (20,17,1,'Daszek D2 koperta','D2Koperta','SzczegolyWartoscD2Koperta',NULL,NULL,NULL,NULL),
 (21,18,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (22,19,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL);
CREATE TABLE "D_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "D_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
INSERT INTO "D_Wlasciwosci" VALUES
 (1,1,'RodzajOgrodzenia','RodzajOgrodzenia','SzczegolyRodzajOgrodzenia',1,1,1,'NOFpionowe'),
 (2,2,'Wzor','Wzor','SzczegolyWzor',1,1,1,'Jantar'),
 (3,3,'Wersja','Wersja','SzczegolyWersja',1,1,1,'Prosta'),
 (4,4,'Wysokosc','Wysokosc','SzczegolyWysokosc',2,1,1,'1500'),
 (5,5,'Szerokosc','Szerokosc','SzczegolySzerokosc',2,1,1,'3500'),
 (6,6,'Kolor','Kolor','SzczegolyKolor',1,1,1,'Ocynk'),
 (7,7,'KolorCeownikow','KolorCeownikow','SzczegolyKolorCeownikow',1,1,1,'Brak'),
 (8,8,'IloscCeownikow','IloscCeownikow','SzczegolyIloscCeownikow',2,1,1,'0'),
 (9,9,'Groty','Groty','SzczegolyGroty',1,1,1,'Brak'),
 (10,10,'GrotyDolne','GrotyDolne','SzczegolyGrotyDolne',1,1,1,'Brak'),
 (11,11,'KierunekOtwierania','KierunekOtwierania','SzczegolyKierunekOtwierania',1,1,1,'PO'),
 (12,12,'SposobOtwierania','SposobOtwierania','SzczegolySposobOtwierania',1,1,1,'Reczna'),
 (13,13,'RodzajBramy','RodzajBramy','SzczegolyRodzajBramy',1,1,1,'Symetryczna'),
 (14,14,'SkrzydloCzynne','SkrzydloCzynne','SzczegolySkrzydloCzynne',1,1,1,'L'),
 (15,15,'Zawiasy','Zawiasy','SzczegolyZawiasy',1,1,1,'Zawiasy90'),
 (16,16,'TypMontazu','TypMontazu','SzczegolyTypMontazu',1,1,1,'Zawiasy90'),
 (17,17,'Zamek','Zamek','SzczegolyZamek',1,1,1,'Ornamentowy'),
 (18,18,'Klamka','Klamka','SzczegolyKlamka',1,1,1,'KlamkaKlamka'),
 (19,19,'Naped','Naped','SzczegolyNaped',1,1,1,'Brak'),
 (20,20,'ZawiasWspawany','ZawiasWspawany','SzczegolyZawiasWspawany',1,1,1,'Nie');
INSERT INTO "D_WartosciWlasciwosci" VALUES
 (1,1,1,'NOF pionowe','NOFpionowe','SzczegolyWartoscNOFpionowe',NULL,NULL,NULL,NULL),
 (2,2,1,'Jantar','Jantar','SzczegolyWartoscJantar',NULL,NULL,NULL,NULL),
 (3,3,1,'Prosta','Prosta','SzczegolyWartoscProsta',NULL,NULL,NULL,NULL),
 (4,4,1,NULL,NULL,NULL,1000,2000,10,NULL),
 (5,5,1,NULL,NULL,NULL,3000,5000,10,NULL),
 (6,6,1,'Ocynk','Ocynk','SzczegolyWartoscOcynk',NULL,NULL,NULL,NULL),
 (7,6,2,'RAL 7016 MAT','RAL7016MAT','SzczegolyWartoscRAL7016MAT',NULL,NULL,NULL,NULL),
 (8,7,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (9,8,1,NULL,NULL,NULL,0,4,1,NULL),
 (10,9,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (11,10,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (12,11,1,'Na posesję','PO','SzczegolyWartoscPO',NULL,NULL,NULL,NULL),
 (13,11,2,'Na ulicę','UL','SzczegolyWartoscUL',NULL,NULL,NULL,NULL),
 (14,12,1,'Ręczna','Reczna','SzczegolyWartoscReczna',NULL,NULL,NULL,NULL),
 (15,13,1,'Symetryczna','Symetryczna','SzczegolyWartoscSymetryczna',NULL,NULL,NULL,NULL),
 (16,14,1,'Lewo','L','SzczegolyWartoscL',NULL,NULL,NULL,NULL),
 (17,14,2,'Prawo','P','SzczegolyWartoscP',NULL,NULL,NULL,NULL),
 (18,15,1,'Zawiasy 90°','Zawiasy90','SzczegolyWartoscZawiasy90',NULL,NULL,NULL,NULL),
 (19,16,1,'Zawiasy 90°','Zawiasy90','SzczegolyWartoscZawiasy90',NULL,NULL,NULL,NULL),
 (20,17,1,'Zamek ornamentowy','Ornamentowy','SzczegolyWartoscOrnamentowy',NULL,NULL,NULL,NULL),
 (21,18,1,'Klamka / klamka','KlamkaKlamka','SzczegolyWartoscKlamkaKlamka',NULL,NULL,NULL,NULL),
 (22,19,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL),
 (23,20,1,'Nie','Nie','SzczegolyWartoscNie',NULL,NULL,NULL,NULL);
CREATE TABLE "S_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "S_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
INSERT INTO "S_Wlasciwosci" VALUES
 (1,1,'RodzajOgrodzenia','RodzajOgrodzenia','SzczegolyRodzajOgrodzenia',1,1,1,'NOFpionowe'),
 (2,2,'Przekroj','Przekroj','SzczegolyPrzekroj',1,1,1,'_80x80x2'),
 (3,3,'Wysokosc','Wysokosc','SzczegolyWysokosc',2,1,1,'1700'),
 (4,4,'Kolor','Kolor','SzczegolyKolor',1,1,1,'Ocynk'),
 (5,5,'Montaz','Montaz','SzczegolyMontaz',1,1,1,'DoZabetonowania'),
 (6,6,'TypStopy','TypStopy','SzczegolyTypSlupa',1,1,1,'Posrednia'),
 (7,7,'RodzajStopy','RodzajStopy','SzczegolyRodzajStopy',1,1,1,'_100x100'),
 (8,8,'Daszek','Daszek','SzczegolyDaszek',1,1,1,'D2Koperta'),
 (9,9,'RodzajSlupka','RodzajSlupka','SzczegolyRodzajSlupka',1,1,1,'SlupZwykly'),
 (10,10,'IstnienieDodatkowychOtworow','IstnienieDodatkowychOtworow','SzczegolyIstnienieDodatkowychOtworow',1,1,1,'Nie'),
 (11,11,'SlupBramowyFurtkowy','SlupBramowyFurtkowy','SzczegolySlupBramowyFurtkowy',1,1,1,'Nie'),
 (12,12,'WrocDoLinii','WrocDoLinii','SzczegolyWrocDoLinii',1,1,1,'Brak');
INSERT INTO "S_WartosciWlasciwosci" VALUES
 (1,1,1,'NOF pionowe','NOFpionowe','SzczegolyWartoscNOFpionowe',NULL,NULL,NULL,NULL),
 (2,2,1,'80x80x2','_80x80x2','SzczegolyWartosc_80x80x2',NULL,NULL,NULL,NULL),
 (3,2,2,'100x100x3','_100x100x3','SzczegolyWartosc_100x100x3',NULL,NULL,NULL,NULL),
 (4,3,1,NULL,NULL,NULL,1000,3000,10,NULL),
 (5,4,1,'Ocynk','Ocynk','SzczegolyWartoscOcynk',NULL,NULL,NULL,NULL),
 (6,4,2,'RAL 7016 MAT','RAL7016MAT','SzczegolyWartoscRAL7016MAT',NULL,NULL,NULL,NULL),
 (7,5,1,'Do zabetonowania','DoZabetonowania','SzczegolyWartoscDoZabetonowania',NULL,NULL,NULL,NULL),
 (8,5,2,'Na stopie','Stopa','SzczegolyWartoscStopa',NULL,NULL,NULL,NULL),
 (9,6,1,'Pośrednia','Posrednia','SzczegolyWartoscPosrednia',NULL,NULL,NULL,NULL),
 (10,6,2,'Startowa lewa','StartowaLewa','SzczegolyWartoscStartowaLewa',NULL,NULL,NULL,NULL),
 (11,6,3,'Startowa prawa','StartowaPrawa','SzczegolyWartoscStartowaPrawa',NULL,NULL,NULL,NULL),
 (12,7,1,'100x100','_100x100','SzczegolyWartosc_100x100',NULL,NULL,NULL,NULL),
 (13,8,1,'Daszek D2 koperta','D2Koperta','SzczegolyWartoscD2Koperta',NULL,NULL,NULL,NULL),
 (14,8,2,'Zaślepka D0','D0Zaslepka','SzczegolyWartoscD0Zaslepka',NULL,NULL,NULL,NULL),
 (15,9,1,'Słupek zwykły','SlupZwykly','SzczegolyWartoscSlupZwykly',NULL,NULL,NULL,NULL),
 (16,10,1,'Nie','Nie','SzczegolyWartoscNie',NULL,NULL,NULL,NULL),
 (17,10,2,'Tak','Tak','SzczegolyWartoscTak',NULL,NULL,NULL,NULL),
 (18,11,1,'Nie','Nie','SzczegolyWartoscNie',NULL,NULL,NULL,NULL),
 (19,11,2,'Tak','Tak','SzczegolyWartoscTak',NULL,NULL,NULL,NULL),
 (20,12,1,'Brak','Brak','SzczegolyWartoscBrak',NULL,NULL,NULL,NULL);
CREATE TABLE "C_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "C_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "O_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "O_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "M_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "M_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "AL_E_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "AL_E_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "AL_F_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "AL_F_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "AL_P_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "AL_P_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "AL_D_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "AL_D_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "AL_S_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "AL_S_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "E_Panelowe_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "E_Panelowe_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "F_Panelowe_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "F_Panelowe_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "P_Panelowe_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "P_Panelowe_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "D_Panelowe_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "D_Panelowe_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE "S_Panelowe_Wlasciwosci" (id INTEGER PRIMARY KEY, LP INTEGER, nazwa TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, idtyp INTEGER, widoczna INTEGER, widocznaWstaw INTEGER, WartoscDomyslna TEXT);
CREATE TABLE "S_Panelowe_WartosciWlasciwosci" (id INTEGER PRIMARY KEY, IdWlasciwosc INTEGER, LP INTEGER, Wartosc TEXT, Nazwaaplikacyjna TEXT, IdWarstwyJezykowej TEXT, ZakresOd INTEGER, ZakresDo INTEGER, skok INTEGER, Warunek TEXT);
CREATE TABLE SzerokosciDomyslne (symbol_elementu TEXT, wzor TEXT, wartosc INTEGER);
INSERT INTO SzerokosciDomyslne VALUES ('E','Jantar',2000),('F','Jantar',1000),('P','Jantar',4000),('D','Jantar',3500);
CREATE TABLE SkokWymiary (SymbolElementu TEXT, Wzor TEXT, Hskok INTEGER, Hskok_Standard INTEGER, Lskok INTEGER, Lskok_Standard INTEGER, Hmin INTEGER, Lmin INTEGER);
INSERT INTO SkokWymiary VALUES ('E','Jantar',10,100,10,100,1000,1000),('F','Jantar',10,100,10,100,1000,900),('P','Jantar',10,100,10,100,1000,3000),('D','Jantar',10,100,10,100,1000,3000);
CREATE TABLE Slupy_przekroje (symbol_elementu TEXT, Rodzaj_ogrodzenia TEXT, wypelnienie TEXT, wariant_wypelnienia TEXT, Rodzaj_bramy TEXT, wysokosc_od INTEGER, wysokosc_do INTEGER, szerokosc_od INTEGER, szerokosc_do INTEGER, przekroj TEXT);
INSERT INTO Slupy_przekroje VALUES ('E','NOFpionowe','Jantar',NULL,NULL,0,3000,0,10000,'80x80x2'),('F','NOFpionowe','Jantar',NULL,NULL,0,3000,0,10000,'80x80x2'),('P','NOFpionowe','Jantar',NULL,'PS',0,3000,0,10000,'100x100x3'),('D','NOFpionowe','Jantar',NULL,'DS',0,3000,0,10000,'100x100x3');
CREATE TABLE Slupy_dlugosci (symbol_elementu TEXT, Rodzaj_ogrodzenia TEXT, wypelnienie TEXT, wariant_wypelnienia TEXT, Rodzaj_bramy TEXT, wysokosc_od INTEGER, wysokosc_do INTEGER, szerokosc_od INTEGER, szerokosc_do INTEGER, WYDLUZENIE_SLUPA INTEGER);
INSERT INTO Slupy_dlugosci VALUES ('E','NOFpionowe','Jantar',NULL,NULL,0,3000,0,10000,600),('F','NOFpionowe','Jantar',NULL,NULL,0,3000,0,10000,600),('P','NOFpionowe','Jantar',NULL,'PS',0,3000,0,10000,800),('D','NOFpionowe','Jantar',NULL,'DS',0,3000,0,10000,800);
CREATE TABLE F_KodyUzupelniajace (CzyWyciecie TEXT, CzySamozamykacz TEXT, TypMontazu TEXT, Zamek TEXT, Klamka TEXT, KodCSV TEXT);
INSERT INTO F_KodyUzupelniajace VALUES ('0','0','Zawiasy90','Ornamentowy','KlamkaKlamka','001');
CREATE TABLE P_KodyUzupelniajace (CzyWyciecie TEXT, SlupProwadzacyPrzekroj TEXT, SlupProwadzacyZakonczenie TEXT, SlupProwadzacyKolorLed TEXT, Naped TEXT, Najazd TEXT, Zamek TEXT, KodCSV TEXT);
INSERT INTO P_KodyUzupelniajace VALUES ('0','_80x80','D2Koperta','Brak','Brak','OdCzolaSlupa','Ornamentowy','001'),('0','_100x100','D2Koperta','Brak','Brak','OdCzolaSlupa','Ornamentowy','002');
CREATE TABLE D_KodyUzupelniajace (CzyWyciecie TEXT, TypMontazu TEXT, Naped TEXT, Zamek TEXT, Klamka TEXT, KodCSV TEXT);
INSERT INTO D_KodyUzupelniajace VALUES ('0','Zawiasy90','Brak','Ornamentowy','KlamkaKlamka','001');
CREATE TABLE S_KodyUzupelniajace (CzyOtwory TEXT, Stopa TEXT, CzyDoZabetonowania TEXT, KodCSV TEXT);
INSERT INTO S_KodyUzupelniajace VALUES ('0','_100x100','1','001'),('0','_100x100','0','002');
COMMIT;
