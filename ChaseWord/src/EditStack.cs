/*
 * Records one edit: an action code, an index, the text, and a second string that the
 * three-argument constructor sets to empty.
 */
namespace ChaseWord
{
    public class EditStack
    {
        public byte actionModel;
        public int idx;
        public string str;
        public string new_Str;
        public EditStack(byte actionModel, int idx, string str)
        {
            this.idx = idx;
            this.actionModel = actionModel;
            this.str = str;
            new_Str = string.Empty;
        }
        public EditStack(byte actionModel, int idx, string str, string new_Str)
        {
            this.idx = idx;
            this.actionModel = actionModel;
            this.str = str;
            this.new_Str = new_Str;
        }
    }
}
