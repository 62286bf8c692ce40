#!/usr/bin/env python3
# Writes the invented sample PDFs used by the tests (krs.pdf, krs-missing.pdf, nkw.pdf, msig.pdf,
# other.pdf) into this folder. Needs Debian's python3-reportlab and fonts-dejavu-core:
#   apt-get install python3-reportlab fonts-dejavu-core && python3 tests/Data/generate.py
# Each line is one baseline; "|" splits a line into chunks placed at the columns of the current
# layout ("@name" switches the layout; a full page goes on to the next), so the text comes back in content
# order with a gap between the chunks, and the converter stand-in sees the chunks as table cells.
import os
from reportlab.pdfgen import canvas
from reportlab.pdfbase import pdfmetrics
from reportlab.pdfbase.ttfonts import TTFont

FONT = 'DejaVuSans'
pdfmetrics.registerFont(TTFont(FONT, '/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf'))
HERE = os.path.dirname(os.path.abspath(__file__))


def write(name, text, layouts, size=(842, 595), font=7, leading=10):
    c = canvas.Canvas(os.path.join(HERE, name), pagesize=size, invariant=1)
    c.setFont(FONT, font)
    cols, y = layouts['p'], size[1] - 30
    for line in text.strip('\n').split('\n'):
        if line.startswith('@'):
            cols = layouts[line[1:].strip()]
            continue
        if y < 30:
            c.showPage()
            c.setFont(FONT, font)
            y = size[1] - 30
        parts = [p.strip() for p in line.split('|')]
        for i, part in enumerate(parts):
            if not part:
                continue
            nxt = next((cols[j] for j in range(i + 1, len(parts)) if parts[j]), None)
            assert nxt is None or cols[i] + pdfmetrics.stringWidth(part, FONT, font) + font + 1 < nxt, (name, line)
            c.drawString(cols[i], y, part)
        y -= leading
    c.save()


KRS = '''
KRAJOWY REJESTR SĄDOWY
Stan na dzień 12.03.2024 godz. 10:15:42
Numer KRS: 0000654321
Informacja odpowiadająca odpisowi pełnemu
Z REJESTRU PRZEDSIĘBIORCÓW
@lista
Nr wpisu|1|Data dokonania wpisu|15.05.2019
Sygnatura akt|WR.VI NS-REJ.KRS/012345/19/101
Oznaczenie sądu|SĄD REJONOWY DLA WROCŁAWIA-FABRYCZNEJ WE WROCŁAWIU, VI WYDZIAŁ GOSPODARCZY
Nr wpisu|2|Data dokonania wpisu|20.01.2022
Opis|zmiana firmy, adresu i składu zarządu
Sygnatura akt|WR.VI NS-REJ.KRS/001122/22/315
Oznaczenie sądu|SĄD REJONOWY DLA WROCŁAWIA-FABRYCZNEJ WE WROCŁAWIU, VI WYDZIAŁ GOSPODARCZY
@p
Dział 1
Rubryka 1 - Dane podmiotu
@d1
1.Oznaczenie formy prawnej|1|-|SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ
2.Numer REGON/NIP|1|-|REGON: 021234567, NIP: 8971234567
3.Firma, pod którą spółka działa|1|2|PRZYKŁADOWA SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ
|2|-|ZIELONY MOST SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ
4.Dane o wcześniejszej rejestracji|1|-|------
@p
Rubryka 2 - Siedziba i adres podmiotu
@d1
1.Siedziba|1|-|kraj POLSKA, woj. DOLNOŚLĄSKIE, powiat WROCŁAW, gmina WROCŁAW, miejsc. WROCŁAW
2.Adres|1|2|ul. KWIATOWA, nr 12, lok. 3, miejsc. WROCŁAW, kod 50-001, poczta WROCŁAW, kraj POLSKA
|2|-|ul. ŻÓŁTA, nr 7, miejsc. WROCŁAW, kod 50-002, poczta WROCŁAW, kraj POLSKA
3.Adres poczty elektronicznej|1|-|------
@p
Rubryka 7 - Dane wspólników
@d5
1|1.Nazwisko / Nazwa lub firma|1|-|KOWALSKA
|2.Imiona|-|-|ANNA MARIA
|3.Numer PESEL/REGON|1|-|85010112345
|4.Numer KRS|1|-|******
|5.Posiadane przez wspólnika udziały|1|-|60 UDZIAŁÓW O ŁĄCZNEJ WARTOŚCI 3 000,00 ZŁ
|6.Czy wspólnik posiada całość udziałów spółki?|1|-|NIE
2|1.Nazwisko / Nazwa lub firma|1|-|BETA INWESTYCJE SPÓŁKA AKCYJNA
|2.Imiona|1|-|******
|3.Numer PESEL/REGON|1|-|021987654
|4.Numer KRS|-|-|0000111222
|5.Posiadane przez wspólnika udziały|1|-|40 UDZIAŁÓW O ŁĄCZNEJ WARTOŚCI 2 000,00 ZŁ
|6.Czy wspólnik posiada całość udziałów spółki?|1|-|NIE
@p
Dział 2
Rubryka 1 - Organ uprawniony do reprezentacji podmiotu
@d6
1|1.Nazwa organu uprawnionego do reprezentowania podmiotu||1|-|ZARZĄD
|2.Sposób reprezentacji podmiotu||1|-|KAŻDY CZŁONEK ZARZĄDU REPREZENTUJE SPÓŁKĘ SAMODZIELNIE
|Podrubryka 1||Dane osób wchodzących w skład organu
|1|1.Nazwisko / Nazwa lub firma|1|-|WIŚNIEWSKI
||2.Imiona|1|-|PIOTR
||3.Numer PESEL/REGON|1|-|78020354321
||4.Funkcja w organie reprezentującym|1|-|PREZES ZARZĄDU
||5.Czy osoba wchodząca w skład zarządu została zawieszona w czynnościach?|1|-|NIE
||6.Data do jakiej osoba została zawieszona|1|-|------
|2|1.Nazwisko / Nazwa lub firma|2|-|ZIELIŃSKA
||2.Imiona|2|-|ŁUCJA
||3.Numer PESEL/REGON|2|-|81111198765
||4.Funkcja w organie reprezentującym|2|-|CZŁONEK ZARZĄDU
||5.Czy osoba wchodząca w skład zarządu została zawieszona w czynnościach?|2|-|NIE
||6.Data do jakiej osoba została zawieszona|2|-|------
@p
Rubryka 2 - Organ nadzoru
@d6
1|1.Nazwa organu||1|-|RADA NADZORCZA
|Podrubryka 1||Dane osób wchodzących w skład organu
|1|1.Nazwisko|1|-|DĄBROWSKI
||2.Imiona|1|-|TOMASZ
||3.Numer PESEL|1|-|70050567890
|2|1.Nazwisko|2|-|LEWANDOWSKA
||2.Imiona|2|-|EWA
||3.Numer PESEL|2|-|75070711223
@p
Rubryka 3 - Prokurenci
@d5
1|1.Nazwisko|1|-|MAZUR
|2.Imiona|1|-|KRZYSZTOF
|3.Numer PESEL|1|-|88080844556
|4.Rodzaj prokury|1|-|PROKURA SAMOISTNA
2|1.Nazwisko|2|-|GÓRSKA
|2.Imiona|2|-|MAGDALENA
|3.Numer PESEL|2|-|90090955667
|4.Rodzaj prokury|2|-|PROKURA ŁĄCZNA
@p
Dział 3
Rubryka 1 - Przedmiot działalności
Brak wpisów
Dział 4
Rubryka 1 - Zaległości
Brak wpisów
Dział 5
Rubryka 1 - Kurator
Brak wpisów
Dział 6
Rubryka 1 - Likwidacja
Brak wpisów
'''

KRS_LAYOUTS = {
    'p': [30],
    'lista': [30, 100, 115, 205],
    'd1': [30, 300, 320, 340],
    'd5': [30, 50, 300, 320, 340],
    'd6': [30, 50, 70, 380, 400, 420],
}

NKW = '''
WYDRUK ZUPEŁNY TREŚCI KSIĘGI WIECZYSTEJ
WR1K / 00123456 / 7
stan na dzień 2024-03-12 godz. 09:41:05
OZNACZENIE KSIĘGI WIECZYSTEJ
Rubryka 0.1 - Informacje podstawowe
@h01
Lp.||Indeks|Treść pola
1.Numer księgi||WR1K / 00123456 / 7
2. Wydział|1.|A: kod|WR1K
||B: siedziba sądu|WROCŁAW
||C: nazwa sądu|SĄD REJONOWY DLA WROCŁAWIA-KRZYKÓW, IV WYDZIAŁ KSIĄG WIECZYSTYCH
3.Typ księgi|1.|1|NIERUCHOMOŚĆ GRUNTOWA
@p
DZIAŁ I-O - OZNACZENIE NIERUCHOMOŚCI
Rubryka 1.3 - Położenie
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Numer porządkowy|1.|1||1
|2. Województwo|1.|1||DOLNOŚLĄSKIE
|3. Powiat|1.|1||WROCŁAW
|4. Gmina|1.|1||WROCŁAW
|5. Miejscowość|1.|1||WROCŁAW
|6. Dzielnica|1.|1||KRZYKI
@p
Rubryka 1.4 - Oznaczenie
Podrubryka 1.4.1 - Działka ewidencyjna
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Identyfikator działki|1.|1||026401_1.0012.45/2
|2. Numer działki|1.|1||45/2
|3. Numer obrębu ewidencyjnego|1.|1||0012, KRZYKI
|4. Położenie|1.|1||1
|5. Ulica|1.|1||ul. KWIATOWA
|6. Sposób korzystania|1.|1||B - TERENY MIESZKANIOWE
2.|1. Identyfikator działki|1.|1||026401_1.0012.45/3
|2. Numer działki|1.|1||45/3
|3. Numer obrębu ewidencyjnego|1.|1||0012, KRZYKI
|4. Położenie|1.|1||1
|5. Ulica|1.|1||ul. KWIATOWA
|6. Sposób korzystania|1.|1||dr - DROGI
@p
DZIAŁ I-SP - SPIS PRAW ZWIĄZANYCH Z WŁASNOŚCIĄ
Brak wpisów
DZIAŁ II - WŁASNOŚĆ
Rubryka 2.2 - Właściciel
Podrubryka 2.2.1 - Udział
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Numer udziału w prawie|1.|1||1
|2. Wielkość udziału|1.|1||1/2
|3. Rodzaj wspólności|1.|1||WSPÓLNOŚĆ UŁAMKOWA
2.|1. Numer udziału w prawie|1.|2||2
|2. Wielkość udziału|1.|2||1/2
|3. Rodzaj wspólności|1.|2||WSPÓLNOŚĆ UŁAMKOWA
3.|1. Numer udziału w prawie|1.|1|4|3
|2. Wielkość udziału|1.|1|4|1/2
|3. Rodzaj wspólności|1.|1|4|WSPÓLNOŚĆ UŁAMKOWA
@p
Podrubryka 2.2.4 - Inna osoba prawna lub jednostka organizacyjna niebędąca osobą prawną
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Lista wskazań udziałów w prawie|1.|2||2
|2. Nazwa|1.|2||ZIELONY MOST SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ
|3. Siedziba|1.|2||WROCŁAW
|4. REGON|1.|2||021234567
|5. Stan przejściowy|1.|2||---
|6. Numer KRS|1.|2||0000654321
@p
Podrubryka 2.2.5 - Osoba fizyczna
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Lista wskazań udziałów w prawie|1.|1||1
|2. Imię pierwsze|1.|1||JAN
|3. Imię drugie|1.|1||---
|4. Nazwisko|1.|1||KOWALSKI
|5. Drugi człon nazwiska|1.|1||---
|6. Imię ojca|1.|1||ADAM
|7. Imię matki|1.|1||EWA
|8. PESEL|1.|1||70010112345
2.|1. Lista wskazań udziałów w prawie|1.|1|4|3
|2. Imię pierwsze|1.|1|4|ROMAN
|3. Imię drugie|1.|1|4|---
|4. Nazwisko|1.|1|4|ADAMCZYK
|5. Drugi człon nazwiska|1.|1|4|---
|6. Imię ojca|1.|1|4|STEFAN
|7. Imię matki|1.|1|4|IRENA
|8. PESEL|1.|1|4|60060612345
@p
Rubryka 2.4 - Użytkownik wieczysty
Podrubryka 2.4.2 - Udział
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Numer udziału w prawie|1.|1||1
|2. Wielkość udziału|1.|1||1/1
|3. Rodzaj wspólności|1.|1||---
@p
Podrubryka 2.4.6 - Osoba fizyczna
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Lista wskazań udziałów w prawie|1.|1||1
|2. Imię pierwsze|1.|1||MARIA
|3. Imię drugie|1.|1||---
|4. Nazwisko|1.|1||NOWAK
|5. Drugi człon nazwiska|1.|1||---
|6. Imię ojca|1.|1||PIOTR
|7. Imię matki|1.|1||ZOFIA
|8. PESEL|1.|1||75020254321
@p
DZIAŁ III - PRAWA, ROSZCZENIA I OGRANICZENIA
Rubryka 3.2 - Numer wpisu
@dvv
Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1. Numer wpisu|1.|3||1
2. Księga współobciążona|1.|3||---
@p
Rubryka 3.3 - Napis
@dvv
Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1. Napis|1.|3||SŁUŻEBNOŚĆ OSOBISTA
2. Rodzaj prawa|1.|3||OGRANICZONE PRAWO RZECZOWE
@p
Podrubryka 3.4.1 - Treść wpisu
@dvv
Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1. Rodzaj wpisu|1.|3||SŁUŻEBNOŚĆ
2. Treść wpisu|1.|3||PRAWO PRZEJAZDU PRZEZ DZIAŁKĘ 45/3
@p
Podrubryka 3.4.5 - Osoba fizyczna
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Imię pierwsze|1.|3||KAROL
|2. Imię drugie|1.|3||---
|3. Nazwisko|1.|3||ZIELIŃSKI
|4. Drugi człon nazwiska|1.|3||---
|5. Imię ojca|1.|3||MAREK
|6. Imię matki|1.|3||ANNA
|7. PESEL|1.|3||80040412345
@p
DZIAŁ IV - HIPOTEKA
Rubryka 4.2 - Numer hipoteki
@dvv
Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1. Numer hipoteki|1.|2||1
2. Hipoteka łączna|1.|2||---
@p
Podrubryka 4.4.1 - Hipoteka
@dvv
Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1. Rodzaj hipoteki|1.|2||HIPOTEKA UMOWNA
2. Suma|1.|2||300 000,00 ZŁ
3. Waluta|1.|2||PLN
4. Wierzytelność|1.|2||KREDYT HIPOTECZNY
@p
Podrubryka 4.4.4 - Wierzyciel
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Nazwa|1.|2||BANK PRZYKŁADOWY SPÓŁKA AKCYJNA
|2. Siedziba|1.|2||WARSZAWA
|3. REGON|1.|2||012345678
|4. Stan przejściowy|1.|2||---
|5. Numer KRS|1.|2||0000012345
@p
Rubryka 4.2 - Numer hipoteki
@dvv
Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1. Numer hipoteki|1.|2||2
2. Hipoteka łączna|1.|2||---
@p
Podrubryka 4.4.1 - Hipoteka
@dvv
Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1. Rodzaj hipoteki|1.|2||HIPOTEKA UMOWNA
2. Suma|1.|2||50 000,00 ZŁ
3. Waluta|1.|2||PLN
4. Wierzytelność|1.|2||POŻYCZKA
@p
Podrubryka 4.4.5 - Wierzyciel
@obj
Lp.|Numer i nazwa pola||Wpisu|Wykr.|Treść pola
1.|1. Imię pierwsze|1.|2||TOMASZ
|2. Imię drugie|1.|2||---
|3. Nazwisko|1.|2||WIŚNIEWSKI
|4. Drugi człon nazwiska|1.|2||---
|5. Imię ojca|1.|2||JERZY
|6. Imię matki|1.|2||HALINA
|7. PESEL|1.|2||68030398765
@p
WNIOSKI I PODSTAWY WPISÓW W KSIĘDZE WIECZYSTEJ
Zestawienie rubryk - podstaw wpisów
@zrpw
Lp.|Wniosek|||Wykr.|Treść pola
1|Dane o wniosku
|Rubryka - Inna podstawa
|1.|1.|1||UMOWA SPRZEDAŻY
||2.|1||REP. A NR 1234/2019
||3.|1||2019-05-10
||4.|1||NOTARIUSZ ANNA NOWAK
|Położenie dokumentu
|1.|1.|1||AKTA KSIĘGI WIECZYSTEJ
2|Dane o wniosku
|Rubryka - Inna podstawa
|1.|1.|1||UMOWA KREDYTU
||2.|1||1/KH/2021
||3.|1||2021-09-01
||4.|1||BANK PRZYKŁADOWY S.A.
|Położenie dokumentu
|1.|1.|1||AKTA KSIĘGI WIECZYSTEJ
3|Dane o wniosku
|Rubryka - Inna podstawa
|1.|1.|1||UMOWA USTANOWIENIA SŁUŻEBNOŚCI
||2.|1||REP. A NR 2345/2019
||3.|1||2019-05-10
||4.|1||NOTARIUSZ ANNA NOWAK
|Położenie dokumentu
|1.|1.|1||AKTA KSIĘGI WIECZYSTEJ
4|Dane o wniosku
|Rubryka - Inna podstawa
|1.|1.|1||UMOWA ZNIESIENIA WSPÓŁWŁASNOŚCI; SPRZEDAŻ UDZIAŁU
||2.|1||REP. A NR 3456/2022
||3.|1||2022-06-15
||4.|1||NOTARIUSZ ANNA NOWAK
|Położenie dokumentu
|1.|1.|1||AKTA KSIĘGI WIECZYSTEJ
'''

NKW_LAYOUTS = {
    'p': [30],
    'h01': [30, 81, 97, 165],
    'obj': [30, 50, 195, 210, 242, 272],
    'dvv': [30, 195, 210, 242, 272],
    'zrpw': [30, 49, 64, 80, 96, 128],
}

MSIG = '''
MONITOR
SĄDOWY i GOSPODARCZY
Warszawa, dnia 15 marca 2024 r. Nr 52 (7012)
Poz. 1-3
III.
OGŁOSZENIA WYMAGANE
PRZEZ PRAWO
UPADŁOŚCIOWE
1. Postanowienie o ogłoszeniu upadłości
Poz. 1. ALFA SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ w Warszawie. KRS 0000123456. SĄD REJONOWY DLA
M.ST. WARSZAWY, XIII WYDZIAŁ GOSPODARCZY, wpis do rejestru: 12.05.2015 r. [BMSiG-10101/2024]
Sąd ogłasza upadłość dłużnika ALFA sp. z o.o. NIP 5251234567, REGON 141234567.
Poz. 2. BETA SPÓŁKA AKCYJNA w Łodzi. KRS 0000234567. SĄD REJONOWY DLA ŁODZI-ŚRÓDMIEŚCIA, XIV WYDZIAŁ
GOSPODARCZY, sygn. akt LD1M/GU/12/24. [BMSiG-10102/2024]
Sąd ogłasza upadłość dłużnika BETA S.A. z siedzibą w Łodzi NIP 7251234568, REGON 101234568.
IX.
OGŁOSZENIA
WYMAGANE PRZEZ PRAWO
RESTRUKTURYZACYJNE
Poz. 3. GAMMA SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ w Poznaniu. KRS 0000345678. SĄD REJONOWY
POZNAŃ-STARE MIASTO, XI WYDZIAŁ GOSPODARCZY, wpis do rejestru: 07.07.2010 r. [BMSiG-10103/2024]
Nadzorca układu zawiadamia o otwarciu postępowania o zatwierdzenie układu GAMMA sp. z o.o. NIP 7791234560, REGON 301234569.
'''

OTHER = '''
Protokół z zebrania wspólnoty mieszkaniowej
Zebranie odbyło się 4 kwietnia 2024 r. w świetlicy przy ul. Słonecznej 5.
Uchwalono wymianę oświetlenia klatek schodowych i nowy harmonogram sprzątania.
'''

if __name__ == '__main__':
    write('krs.pdf', KRS, KRS_LAYOUTS)
    missing = KRS[:KRS.index('Dział 2')] + KRS[KRS.index('Dział 3'):]
    write('krs-missing.pdf', missing, KRS_LAYOUTS)
    write('nkw.pdf', NKW, NKW_LAYOUTS)
    write('msig.pdf', MSIG, {'p': [40]}, size=(595, 842), font=8, leading=11)
    write('other.pdf', OTHER, {'p': [40]}, size=(595, 842), font=10, leading=14)
