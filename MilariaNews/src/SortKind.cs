/*
 * Names the two sort orders, Topics and Ranking, with Unknown set to -1.
 */
namespace MilariaNews
{
    public enum SortKind
    {
        Topics = 0,
        Ranking = 1,
        Unknown = -1
    }
}
