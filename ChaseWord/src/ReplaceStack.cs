/*
 * Pairs two integer indexes, rIdx and idx, stored as given.
 */
namespace ChaseWord
{
    public class ReplaceStack
    {
        public int rIdx;
        public int idx;
        public ReplaceStack(int rIdx, int idx)
        {
            this.idx = idx;
            this.rIdx = rIdx;
        }
    }
}
