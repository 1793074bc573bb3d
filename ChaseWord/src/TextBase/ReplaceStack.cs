/*
 * Position idx of one replaced occurrence, tied to edit record rIdx.
 */
namespace ChaseWord.TextBase;

public class ReplaceStack
{
    public readonly int rIdx;
    public int idx;

    public ReplaceStack(int rIdx, int idx)
    {
        this.rIdx = rIdx;
        this.idx = idx;
    }
}
