namespace ChaseWord.TextRich
{
    partial class TextRich
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
