/*
 * Two values kept together, each open to change: UserMessage keeps its error texts as an error code paired with a
 * list of (text name, text) pairs and finds them by First.
 */
namespace TorsaZo
{
    public class Pair<TFirst, TSecond>
    {
        public TFirst First { get; set; }
        public TSecond Second { get; set; }
    }
}
