/*
 * Names the news categories by integer code, with Unknown set to -1.
 */
namespace MilariaNews
{
    public enum Category
    {
        Top = 0,
        Society = 1,
        Politics = 2,
        Economy = 3,
        World = 4,
        Other = 5,
        Unknown = -1
    }
}
