// Konfiguracja log4net jest czytana z pliku konfiguracyjnego aplikacji (sekcja log4net).
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
