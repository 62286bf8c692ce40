/*
 * Link colors, numbered 0 to 14 in declaration order. Czarny (1) is the color LinkMetadata uses
 * when none is passed.
 */
namespace MivoVo.iBase.Common.Attributes
{
    public enum LinkColor
    {
        Akwamaryna = 0,
	    Czarny,
	    Niebieski,
	    Fuksja,
	    Zielony,
	    Szary,
	    Limonowy,
	    Kasztanowy,
	    Granatowy,
        Oliwkowy,
	    Purpurowy,
	    Czerwony,
	    Srebrny,
	    Zielonomodry,
	    Żółty
    }
}
