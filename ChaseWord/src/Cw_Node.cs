/*
 * Holds the state of one row in a tree shown as a list: its index, its level and its parent's
 * level, its text, and flags for checking, selection, expansion, children, root status, visibility
 * and being last at its level.
 */
namespace ChaseWord
{
    public class Cw_Node
    {
        /// <summary>
        /// A new node starts unplaced: index and level are -1, parent level is 0, text is empty and
        /// every flag is false.
        /// </summary>
        public Cw_Node()
        {
            NodeIndex = -1;
            NodeLever = -1;
            NodeFatherLever = 0;
            NodeText = "";
            NodeCheck = false;
            NodeSelect = false;
            NodeShowSome = false;
            NodeExpand = false;
            NodeHasChild = false;
            NodeIsRoot = false;
            NodeShow = false;
            LeverEndNode = false;
        }
        public int NodeIndex { get; set; }        // Tree view List box结点的索引值
        public int NodeLever { get; set; }        // 当前结点的层次
        public int NodeFatherLever { get; set; }  // 父结点的层次
        public string NodeText { get; set; }      // 结点的文字
        public bool NodeCheck { get; set; }       // 能否选择结点        
        public bool NodeSelect { get; set; }      // 选中结点
        public bool NodeShowSome { get; set; }    // 有子结点
        public bool NodeExpand { get; set; }      // 叶结点的子结点展开收缩的开关
        public bool NodeHasChild { get; set; }    // 含有子结点和可选择的结点
        public bool NodeIsRoot { get; set; }      // 是否是根结点
        public bool NodeShow { get; set; }        // 是否显示
        public bool LeverEndNode { get; set; }    // 同层的最后一个子结点
    }
}
