/*
 * Three values kept together, each open to change: UserMessage's message management keeps one per message on
 * show, as the number of callers waiting for it (First), the answer once given (Second) and the message (Third).
 */
namespace TorsaZo
{
    public class Triple<TFirst, TSecond, TThird>
    {
        public TFirst First { get; set; }
        public TSecond Second { get; set; }
        public TThird Third { get; set; }

        public Triple(TFirst first, TSecond second, TThird third)
        {
            First = first;
            Second = second;
            Third = third;
        }
    }
}
