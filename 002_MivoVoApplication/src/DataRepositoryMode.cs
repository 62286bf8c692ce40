/*
 * Lists repository modes: offline and online, each with a demo variant, plus Unknown.
 */
namespace MivoVo.Application
{
    public enum DataRepositoryMode
    {
        Offline,
        OfflineDemo,
        Online,
        OnlineDemo,
        Unknown
    }
}
