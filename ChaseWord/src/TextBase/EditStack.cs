/*
 * One undo/redo record: actionModel 0 is an insertion of str at idx, 1 a deletion of str from idx,
 * and 2 a replace of str by new_Str whose positions sit in Lst_ReplaceStack.
 */
namespace ChaseWord.TextBase;

public class EditStack
{
    public readonly byte actionModel;
    public int idx;
    public string str;
    public string new_Str;

    public EditStack(byte actionModel, int idx, string str)
    {
        this.actionModel = actionModel;
        this.idx = idx;
        this.str = str;
    }

    public EditStack(byte actionModel, int idx, string str, string new_Str)
    {
        this.actionModel = actionModel;
        this.idx = idx;
        this.str = str;
        this.new_Str = new_Str;
    }
}
