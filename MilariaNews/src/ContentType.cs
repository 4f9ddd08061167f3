/*
 * Names content kinds by integer code; Other is 255 and Unknown is -1.
 */
namespace MilariaNews
{
    public enum ContentType
    {
        News = 0,
        Weather = 1,
        Fortune = 2,
        Search = 3,
        Other = 255,
        Unknown = -1
    }
}
