/*
 * Draws and edits text in a custom-painted Windows Forms control. The text is kept in a
 * StringBuilder, and parallel lists hold per-character layout (position, size, font index, style,
 * line, hidden and selected flags) and per-line y and height. OnPaint reads positions from these
 * lists rather than measuring, so they must already match the text before a paint. It walks
 * characters Scr_Start to Scr_End, drawing selection bands, glyphs and emphasis dots, and it
 * tracks four kinds of underline runs that it draws when a style changes or a line ends. Mouse
 * down anchors a drag selection, mouse move extends it and scrolls past the margins, and WndProc
 * passes IME composition text to EditAction. A 300 ms timer repaints once after construction and
 * once after each RestTimer call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Timer = System.Windows.Forms.Timer;

namespace ChaseWord.TextRich
{
    public partial class TextRich : Control
    {

        /// <summary>
        /// Drives the delayed repaint. It is created in the constructor only after Initialize
        /// returns, so it is still null while Initialize runs. RestTimer restarts it on every
        /// mouse-down.
        /// </summary>
        private readonly Timer timer;
        /// <summary>
        /// Shared by RestTimer and the tick handler. False means a refresh is still owed. The tick
        /// always sets it to true, so there is at most one Refresh per RestTimer call.
        /// </summary>
        private bool isControlOperated = false;
        #region API声明


        /// <summary>
        /// Win32 system caret functions bound by entry point; each returns false when the call does
        /// not succeed.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "CreateCaret")]
        static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);
        [DllImport("user32.dll", EntryPoint = "ShowCaret")]
        static extern bool ShowCaret(IntPtr hWnd);
        [DllImport("User32.dll", EntryPoint = "HideCaret")]
        static extern bool HideCaret(IntPtr hWnd);
        [DllImport("User32.dll", EntryPoint = "SetCaretPos")]
        static extern bool SetCaretPos(int x, int y);
        [DllImport("user32.dll", EntryPoint = "DestroyCaret")]
        static extern bool DestroyCaret();
        /// <summary>
        /// A nonzero argument raises the system cursor display counter by one and zero lowers it,
        /// and the new count is returned. The cursor is visible while the count is zero or more,
        /// which the loop in OnMouseMove relies on.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowCursor", CharSet = CharSet.Auto)]
        public static extern int ShowCursor(int status);
        /// <summary>
        /// A context obtained with ImmGetContext must be given back with ImmReleaseContext, which
        /// CurrentCompStr does in a finally block.
        /// </summary>
        [DllImport("Imm32.dll", EntryPoint = "ImmGetContext")]
        public static extern IntPtr ImmGetContext(IntPtr hwnd);
        [DllImport("Imm32.dll", EntryPoint = "ImmReleaseContext")]
        public static extern bool ImmReleaseContext(IntPtr hwnd, IntPtr hIMC);
        /// <summary>
        /// With a null buffer and zero length the call returns only the size in bytes of the
        /// requested string. With a buffer it copies up to that many bytes of UTF-16 text.
        /// </summary>
        [DllImport("Imm32.dll", EntryPoint = "ImmGetCompositionStringW")]
        public static extern int ImmGetCompositionStringW(IntPtr hIMC, int dwIndex, byte[] lpBuf, int dwBuflen);    
        #endregion
        #region 自定义属性

        /// <summary>
        /// Ratios below 1 throw ArgumentException. An accepted value only stores the field and
        /// calls Invalidate; nothing is re-measured in this setter.
        /// </summary>
        [Category("自定义分组"), Description("字间距比例设置，该值为比例值。"), DefaultValue(1.2f)]
        public float CharSpace
        {
            get { return _CharSpace; }
            set { if (value < 1f) throw new ArgumentException("字间距比例不能小于1");
                  this._CharSpace = value;base.Invalidate(); }
        }

        /// <summary>
        /// Multiplier on each line's tallest glyph. OnPaint advances lineY by lastH * LineSpace per
        /// line and spreads the extra (LineSpace - 1) * lastH around the text, which is why values
        /// below 1 are rejected.
        /// </summary>
        [Category("自定义分组"), Description("行间距比例设置，该值为比例值。"), DefaultValue(1.5f)]
        public float LineSpace
        {
            get { return _LineSpace; }
            set { if (value < 1f) throw new ArgumentException("行间距比例不能小于1");
                  this._LineSpace = value; base.Invalidate(); }
        }

        /// <summary>
        /// Counts below 1 throw ArgumentException. Otherwise the count is stored and the control
        /// repaints.
        /// </summary>
        [Category("自定义分组"), Description("Tab键转空格数量设置。"), DefaultValue(4)]
        public int TabToSpace
        {
            get { return _TabToSpace; }
            set { if (value < 1) throw new ArgumentException("Tab键转空格数量不能小于0");
                  this._TabToSpace = value; base.Invalidate(); }
        }

        /// <summary>
        /// Returns the backing StringBuilder itself, so edits made through the returned object
        /// change the control's text in place. The setter swaps the builder without repainting and
        /// without touching Lst_CharInfo_Text or Lst_LineInfo, which OnPaint indexes by the same
        /// character positions.
        /// </summary>
        public StringBuilder Text
        {
            get { return _Text; }
            set { _Text = value;}
        }

        /// <summary>
        /// When true, WndProc passes IME composition messages to default handling instead of
        /// inserting their text through EditAction.
        /// </summary>
        [Category("自定义分组"), Description("设置文本是否只读"), DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; base.Invalidate(); }
        }

        /// <summary>
        /// Character index of the caret. Mouse_Find_CurrIdx's result is read from the backing
        /// field, and the mouse handlers copy it into selectStart and selectEnd.
        /// </summary>
        public int Scr_CurrIdx
        {
            set { scr_CurrIdx = value; }
            get { return scr_CurrIdx; }
        }


        #endregion

        /// <summary>
        /// Multiplier that OnPaint applies to the emphasis dot's horizontal offset and to its lift
        /// above the character's bottom edge.
        /// </summary>
        public float scale = 1f;
        public int lineMoveNum = 3;
        #region 类、结构实例

        /// <summary> 文本测量类
        /// </summary>
        private Cw_FontMeaSure FontMeaSure = new Cw_FontMeaSure();
        /// <summary> 东亚文字字符列表
        /// </summary>
        private List<EastChar> lst_EastChars = new List<EastChar>();
        #endregion
        #region 文本选择参数
        /// <summary> 选择开始字符
        /// </summary>
        public int selectStart = -1;
        /// <summary> 选择最后字符
        /// </summary>
        public int selectEnd = -1;
        /// <summary> 选择的字符串
        /// </summary>
        public string selectString = string.Empty;
        /// <summary> 选择区域的背景色
        /// </summary>
        private Color selctBackColor = Color.FromArgb(153, 190, 213);
        #endregion


        #region 绘图参数

        /// <summary> 文本左边距
        /// </summary>
        public short MarginLeft = 30;
        /// <summary> 文本上边距
        /// </summary>
        public short MarginTop = 30;
        /// <summary> 插入符X坐标
        /// </summary>
        private int Caret_X = 30;
        /// <summary> 插入符Y坐标
        /// </summary>
        private int Caret_Y = 30;
        /// <summary> 插入符宽度
        /// </summary>
        private int Caret_Width = 1;
        /// <summary> 插入符高度
        /// </summary>
        private int Caret_Height = 24;
        #endregion

        #region 文本测量参数
        /// <summary> 字距比例
        /// </summary>
        private float _CharSpace = 1.1f;
        /// <summary> 行距比例
        /// </summary>
        private float _LineSpace = 1.5f;
        /// <summary> Tab转空格数
        /// </summary>
        private int _TabToSpace = 4;
        #endregion

        #region 编辑器参数
        /// <summary> 文本主体
        /// </summary>
        private StringBuilder _Text = new StringBuilder();
        /// <summary> 标题编辑标志符
        /// </summary>
        private string TitleFlag = string.Empty;
        /// <summary> 摘要编辑标志位
        /// </summary>
        private string MemoFlag = string.Empty;
        /// <summary> 图片编辑标志位
        /// </summary>
        private string PicFlag = string.Empty;
        /// <summary> 标题替换模式
        /// </summary>
        private string parttern_Title = string.Empty;
        /// <summary> 其他替换模式
        /// </summary>
        private string pattern_Flag = string.Empty;
        /// <summary> 每个字符属性容器
        /// </summary>
        private List<CharInfo> Lst_CharInfo_Text = new List<CharInfo>();
        /// <summary> 容器
        /// </summary>
        private List<CharInfo_Src> Lst_CharInfo_Src = new List<CharInfo_Src>();
        /// <summary> 行信息容器
        /// </summary>
        private List<LineInfo> Lst_LineInfo = new List<LineInfo>();
        /// <summary> 容器
        /// </summary>
        private List<LineInfo> Lst_LineInfo_Back = new List<LineInfo>();
        /// <summary> 编辑栈
        /// </summary>
        private List<EditStack> Lst_EditStack = new List<EditStack>();
        /// <summary> 替换栈
        /// </summary>
        private List<ReplaceStack> Lst_ReplaceStack = new List<ReplaceStack>();
        #endregion

        #region 窗口方法


        /// <summary> 插入符参数
        /// </summary>
        private int scr_CurrIdx = 0;
        /// <summary>
        /// Inclusive range of character indexes that OnPaint visits. Both must be valid indexes
        /// into Text and Lst_CharInfo_Text. OnPaint also reads entry i + 1 whenever i is below
        /// Scr_End.
        /// </summary>
        public int Scr_Start = 0;
        public int Scr_End = 0;
        /// <summary>
        /// Read right after Mouse_Find_CurrIdx. During a forward drag, a true value moves selectEnd
        /// one step further, so the character at scr_CurrIdx is included.
        /// </summary>
        public bool caret_OurRange = false;
        /// <summary>
        /// Copy of caret_OurRange taken at mouse-down. A backward drag consumes it once by moving
        /// selectStart forward one character, then clears it so later move events do not shift the
        /// anchor again.
        /// </summary>
        private bool mouseMove_OutRange = false;
        private int sIdx = 0;
        private const int maxReplaceCount = 1000; 
        private const int thredTextLenght = 100000;
        /// <summary>
        /// Static, so one counter is shared by every TextRich instance in the process.
        /// </summary>
        private static int editCount = 0;
        public bool CanUndo = false;
        public bool CanRedo = false;
        /// <summary>
        /// Inside OnPaint this constant is hidden by a local variable of the same name.
        /// </summary>
        private const int max = 2000;
        /// <summary>
        /// Set to true once an IME composition result has been inserted through EditAction.
        /// </summary>
        public bool TextChange = false;
        /// <summary>
        /// Cleared on every mouse-down.
        /// </summary>
        public bool EditKeyWown = false;
        public bool Text_Updata_Tree = false;
        public bool hadSelect = false;
        /// <summary>
        /// OnMouseMove extends the selection only while this is true. A left mouse-down sets it to
        /// true only when no selection exists.
        /// </summary>
        private bool mouseKeepDown = false;
        private bool shiftKeepDown = false;
        public bool ctrlKeepDown = false;
        private int Caret_Line = 0;
        private bool Caret_IsEnd = false;
        private int Caret_Old_X = 0;
        private bool _ReadOnly = false;
        #endregion

        #region 字体（编辑器）
        /// <summary> 编辑区字体
        /// </summary>
        public System.Drawing.Font Fnt_Edit = new System.Drawing.Font("Microsoft YaHei UI", 12, FontStyle.Regular);
        /// <summary> 辅助文字字体
        /// </summary>
        public System.Drawing.Font Fnt_Edit_Sec = new System.Drawing.Font("Microsoft YaHei UI", 12, FontStyle.Regular);
        /// <summary> 书名号字体
        /// </summary>
        public System.Drawing.Font Fnt_Book = new System.Drawing.Font("楷体", 12, FontStyle.Bold);
        /// <summary> 书名号字体
        /// </summary>
        public System.Drawing.Font Fnt_Book_A = new System.Drawing.Font("楷体", 12, FontStyle.Bold);
        /// <summary> 引用字体
        /// </summary>
        public System.Drawing.Font Fnt_Ref = new System.Drawing.Font("Microsoft YaHei UI", 12, FontStyle.Italic);
        /// <summary> 摘要标志符字体
        /// </summary>
        public System.Drawing.Font Fnt_MemoFlag = new System.Drawing.Font("Microsoft YaHei UI", 8, FontStyle.Regular);
        /// <summary> 倾斜字体
        /// </summary>
        public System.Drawing.Font Fnt_Italic = new System.Drawing.Font("Microsoft YaHei UI", 12, FontStyle.Italic);
        /// <summary> 加粗字体
        /// </summary>
        public System.Drawing.Font Fnt_Bold = new System.Drawing.Font("Microsoft YaHei UI", 12, FontStyle.Bold);
        /// <summary> 倾斜加粗字体
        /// </summary>
        public System.Drawing.Font Fnt_ItalicBold = new System.Drawing.Font("Microsoft YaHei UI", 12, FontStyle.Italic | FontStyle.Bold);
        /// <summary> 标题0字体
        /// </summary>
        public System.Drawing.Font Fnt_Lever0 = new System.Drawing.Font("Microsoft YaHei UI", 22, FontStyle.Bold);
        /// <summary> 标题1字体
        /// </summary>
        public System.Drawing.Font Fnt_Lever1 = new System.Drawing.Font("Microsoft YaHei UI", 20, FontStyle.Bold);
        /// <summary> 标题2字体
        /// </summary>
        public System.Drawing.Font Fnt_Lever2 = new System.Drawing.Font("Microsoft YaHei UI", 18, FontStyle.Bold);
        /// <summary> 标题3字体
        /// </summary>
        public System.Drawing.Font Fnt_Lever3 = new System.Drawing.Font("Microsoft YaHei UI", 16, FontStyle.Bold);
        /// <summary> 标题4字体
        /// </summary>
        public System.Drawing.Font Fnt_Lever4 = new System.Drawing.Font("Microsoft YaHei UI", 14, FontStyle.Bold);
        /// <summary> 标题5字体
        /// </summary>
        public System.Drawing.Font Fnt_Lever5 = new System.Drawing.Font("Microsoft YaHei UI", 12, FontStyle.Bold);
        /// <summary> 标题6字体
        /// </summary>
        public System.Drawing.Font Fnt_Lever6 = new System.Drawing.Font("Microsoft YaHei UI", 11, FontStyle.Bold);
        /// <summary> 摘要1字体
        /// </summary>
        public System.Drawing.Font Fnt_Summary1 = new System.Drawing.Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        /// <summary> 摘要2字体
        /// </summary>
        public System.Drawing.Font Fnt_Summary2 = new System.Drawing.Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        /// <summary> 摘要3字体
        /// </summary>
        public System.Drawing.Font Fnt_Summary3 = new System.Drawing.Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        /// <summary> 摘要4字体
        /// </summary>
        public System.Drawing.Font Fnt_Summary4 = new System.Drawing.Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        /// <summary> 摘要5字体
        /// </summary>
        public System.Drawing.Font Fnt_Summary5 = new System.Drawing.Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        #endregion
        #region 颜色（编辑器）
        /// <summary> 编辑字符颜色
        /// </summary>
        public System.Drawing.Color Clr_Edit = System.Drawing.Color.Black;
        /// <summary> 辅助文字颜色
        /// </summary>
        public System.Drawing.Color Clr_Edit_Sec = System.Drawing.Color.Black;
        /// <summary> 书名号颜色
        /// </summary>
        public System.Drawing.Color Clr_Book = System.Drawing.Color.FromArgb(255, 0, 0, 255);
        /// <summary> 引用标志符颜色
        /// </summary>
        public System.Drawing.Color Clr_Ref = System.Drawing.Color.FromArgb(255, 181, 90, 0);
        /// <summary> 摘要标志符颜色
        /// </summary>
        public System.Drawing.Color Clr_MemoFlag = System.Drawing.Color.FromArgb(255, 0, 0, 219);
        /// <summary> 斜体颜色
        /// </summary>
        public System.Drawing.Color Clr_Italic = System.Drawing.Color.FromArgb(255, 255, 0, 0);
        /// <summary> 加粗颜色
        /// </summary>
        public System.Drawing.Color Clr_Bold = System.Drawing.Color.FromArgb(255, 0, 0, 255);
        /// <summary> 斜体加粗颜色
        /// </summary>
        public System.Drawing.Color Clr_ItalicBold = System.Drawing.Color.FromArgb(255, 0, 125, 0);
        /// <summary> 一级标题颜色
        /// </summary>
        public System.Drawing.Color Clr_Lever0 = System.Drawing.Color.FromArgb(255, 128, 0, 0);
        /// <summary> 一级标题颜色
        /// </summary>
        public System.Drawing.Color Clr_Lever1 = System.Drawing.Color.FromArgb(255, 0, 0, 210);
        /// <summary> 二级标题颜色
        /// </summary>
        public System.Drawing.Color Clr_Lever2 = System.Drawing.Color.FromArgb(255, 128, 0, 255);
        /// <summary> 三级标题颜色
        /// </summary>
        public System.Drawing.Color Clr_Lever3 = System.Drawing.Color.FromArgb(255, 128, 64, 64);
        /// <summary> 四级标题颜色
        /// </summary>
        public System.Drawing.Color Clr_Lever4 = System.Drawing.Color.FromArgb(255, 122, 0, 244);
        /// <summary> 五级标题颜色
        /// </summary>
        public System.Drawing.Color Clr_Lever5 = System.Drawing.Color.FromArgb(255, 0, 0, 160);
        /// <summary> 六级标题颜色
        /// </summary>
        public System.Drawing.Color Clr_Lever6 = System.Drawing.Color.FromArgb(255, 0, 0, 160);
        /// <summary> 摘要1颜色
        /// </summary>
        public System.Drawing.Color Clr_Summary1 = System.Drawing.Color.FromArgb(255, 255, 0, 0);
        /// <summary> 摘要2颜色
        /// </summary>
        public System.Drawing.Color Clr_Summary2 = System.Drawing.Color.FromArgb(255, 0, 0, 255);
        /// <summary> 摘要3颜色
        /// </summary>
        public System.Drawing.Color Clr_Summary3 = System.Drawing.Color.FromArgb(255, 0, 128, 0);
        /// <summary> 摘要4颜色
        /// </summary>
        public System.Drawing.Color Clr_Summary4 = System.Drawing.Color.FromArgb(255, 128, 0, 255);
        /// <summary> 摘要5颜色
        /// </summary>
        public System.Drawing.Color Clr_Summary5 = System.Drawing.Color.FromArgb(255, 0, 128, 0);
        #endregion

        #region 算法
        /// <summary> 主算法1/2
        /// </summary>
        public byte Alg_Main_Edit = 0;
        /// <summary> 行算法0/1
        /// </summary>
        public byte Alg_Line = 0;
        /// <summary> 算法2/3分隔符一
        /// </summary>
        public byte Alg_Lever0 = 1;
        /// <summary> 算法2/3分隔符二
        /// </summary>
        public byte Alg_Lever1 = 1;
        /// <summary> 算法2/3分隔符三
        /// </summary>
        public byte Alg_Lever2 = 1;
        /// <summary> 算法2/3分隔符四
        /// </summary>
        public byte Alg_Lever3 = 1;
        /// <summary> 算法2/3分隔符五
        /// </summary>
        public byte Alg_Lever4 = 1;
        /// <summary> 算法2/3分隔符六
        /// </summary>
        public byte Alg_Lever5 = 1;
        /// <summary> 算法2/3分隔符七
        /// </summary>
        public byte Alg_Lever6 = 1;
        /// <summary> 算法2/3分隔符一
        /// </summary>
        public byte Alg_summary1 = 1;
        /// <summary> 算法2/3分隔符二
        /// </summary>
        public byte Alg_summary2 = 2;
        /// <summary> 算法2/3分隔符三
        /// </summary>
        public byte Alg_summary3 = 2;
        /// <summary> 算法2/3分隔符四
        /// </summary>
        public byte Alg_summary4 = 2;
        /// <summary> 算法2/3分隔符五
        /// </summary>
        public byte Alg_summary5 = 2;
        #endregion

        #region IME选字
        /// <summary>
        /// Holds the composition text between reading it and inserting it; it is emptied again
        /// after insertion.
        /// </summary>
        private string immStr = string.Empty;

        /// <summary>
        /// Get IME pre-edit string.
        /// </summary>
        /// <param name="handle">the window handle</param>
        /// <returns>the pre-edit string</returns>
        private static string CurrentCompStr(IntPtr handle) {
            // Reads the composition text in two calls. The first gets its size in bytes, the
            // second fills a buffer of exactly that size. The bytes are then decoded as UTF-16, so
            // a count of 4 bytes gives two characters.
            var imeContext = ImmGetContext(handle);
            try
            {
                // The same flag value is passed to both calls, so the size matches the data read
                // in the second call.
                var charNums = ImmGetCompositionStringW(imeContext, 0x0800 /*GCS_COMPSTR*/, null, 0);
                // Zero means there is nothing to read. A negative return is an IME error code and
                // also falls through to the empty result.
                if (charNums > 0)
                {
                    var lpBuf = new byte[charNums];
                    ImmGetCompositionStringW(imeContext, 0x0800, lpBuf, charNums);
                    return System.Text.Encoding.Unicode.GetString(lpBuf);
                }

                return string.Empty;
            }
            finally
            {
                // Runs on every path, including the early return, so the context is always
                // released.
                ImmReleaseContext(handle, imeContext);
            }
        }

        #endregion

        #region Constructor

        /// <summary> 
        /// Constructor
        /// </summary>
        public TextRich()
        {
            //开启双缓解
            SetStyle(
                ControlStyles.OptimizedDoubleBuffer //双缓冲绘图以减少闪烁
                | ControlStyles.AllPaintingInWmPaint//忽略WM_ERASEBKGND窗口消息以减少闪烁
                | ControlStyles.UserPaint //控件将自行绘制，而不是通过操作系统来绘制
                | ControlStyles.Selectable
                | ControlStyles.ResizeRedraw
                , true);
            // Applies the style bits set just above before component setup runs.
            UpdateStyles();
            this.InitializeComponent();
            // Runs before the timer exists, so nothing called from here may use timer or
            // RestTimer.
            this.Initialize();

            // A 300 ms tick that repaints only when isControlOperated was cleared since the
            // previous tick.
            timer = new Timer();
            timer.Tick += TimerEventProcessor;
            timer.Interval = 300;
            timer.Enabled = true;
            timer.Start();
        }
        /// <summary>
        /// Calls Refresh only on the first tick after a reset, because every tick sets the flag.
        /// For a mouse-down at t = 0, this gives one repaint near t = 300 ms and none after it.
        /// </summary>
        private void TimerEventProcessor(Object sender, EventArgs e)
        {
            if (!isControlOperated)
            {
                // Refresh invalidates and paints at once instead of waiting for the next paint
                // message.
                this.Refresh();
            }
            isControlOperated = true;   
        }
        /// <summary>
        /// Stopping and restarting resets the 300 ms count. The owed repaint therefore comes one
        /// full interval after the latest call, not at the next already-scheduled tick.
        /// </summary>
        private void RestTimer()
        {
            isControlOperated = false;  
            timer.Stop();
            timer.Start();  
        }
        /// <summary>
        /// Intercepts IME composition messages; every other message goes straight to base.WndProc.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case 0x10F: // WM_IME_COMPOSITION
                    immStr = CurrentCompStr(this.Handle);
                    // Non-empty text is inserted through EditAction, and the method returns before
                    // base.WndProc, so default processing of this message is skipped. In ReadOnly
                    // mode, or when there is no text, the message reaches base as usual.
                    if (!this.ReadOnly && !string.IsNullOrEmpty(this.immStr)){
                        this.EditAction("Edit", this.immStr);
                        // Emptied right after insertion so the same text cannot be inserted twice.
                        this.immStr = string.Empty;
                        this.TextChange = true;
                        return;
                    }
                    break;
            }

            base.WndProc(ref m);
        }
        #endregion

        #region 绘图
        /// <summary> 绘图
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Paint event handlers run first, and the text is drawn over whatever they draw.
            base.OnPaint(pe);
            #region 变量声明
            (Font, Color) fac;
            bool needNexChar = false;
            // This local hides the class constant max. The loop stops once the next line's top
            // plus the next character's height would pass Height - MarginTop.
            int max = base.Height - MarginTop;
            #region 特殊格式的样式参数
            // lastY and lastH hold the y and tallest height of the line being drawn. lastH + lastY
            // is the bottom edge passed as the y to DrawuLine, DrawusLine and DrawWaveLine.
            short lastY;
            int lastH;

            // Four underline run trackers, each a flag for an open run plus the index where it
            // began (-1 when none): wave for style 7, u for 1 or 21, s for 2 or 22, us for 3 or
            // 23. Starting a run closes any open run ranked below it, in the order wave, u, s, us.
            bool bLineFilter = false;
            int wavePremator = -1;
            bool bSLineFilter = false;
            int sPremator = -1;
            bool bUlineFilter = false;
            int uPremator = -1;
            bool bUsLineFilter = false;
            int usPremator = -1;
            #endregion
            // NoPrefix keeps '&' from turning into a mnemonic underline. NoPadding drops
            // TextRenderer's side padding, so glyphs start at the stored idx_PosX.
            TextFormatFlags textFormatFlags = TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding;
            #endregion
            // When the text or the line list is empty, nothing is drawn and Line_SaveShowInfo is
            // not called.
            if (this.Text.Length > 0 && Lst_LineInfo.Count > 0)
            {
                lastH = Lst_LineInfo[0].maxheight;
                lastY = Lst_LineInfo[0].y;
                // lineY is the top of the selection band, with the extra leading split above and
                // below the text. For y 30, height 20 and LineSpace 1.5: 30 - 20 * 0.5 / 2 = 25,
                // and a band of ceil(20 * 1.5) = 30 pixels spans 25 to 55 around text at 30 to 50.
                int lineY = (int)(lastY - lastH * (LineSpace - 1) / 2);
                //遍历当前屏幕最大显示行
                for (int i = Scr_Start; i <= Scr_End; i++)
                {
                    #region 识别样式标志符
                    //没有wave1的时候--有wave1的时候
                    if (!bLineFilter && Lst_CharInfo_Text[i].idx_Style == 7)
                    {
                        //开始wave下划线
                        bLineFilter = true;
                        // A wave run begins here. Any u, s or us run still open ends at the
                        // previous character and is drawn now.
                        wavePremator = i;
                        if (bUlineFilter && uPremator != -1)
                        {
                            //wave下划线优先级大于其他下划线，用wave下划线覆盖其他下划线
                            bUlineFilter = false;
                            int post = i - 1;
                            DrawuLine(uPremator, post, lastH + lastY, pe.Graphics);
                            uPremator = -1;
                        }
                        if (bSLineFilter && sPremator != -1)
                        {
                            //wave下划线优先级大于其他下划线，用wave下划线覆盖其他下划线
                            bSLineFilter = false;
                            int post = i - 1;
                            DrawsLine(sPremator, post, pe.Graphics);
                            sPremator = -1;
                        }
                        if (bUsLineFilter && usPremator != -1)
                        {
                            //wave下划线优先级大于其他下划线，用wave下划线覆盖其他下划线
                            bUsLineFilter = false;
                            int post = i - 1;
                            DrawusLine(usPremator, post, lastH + lastY, pe.Graphics);
                            usPremator = -1;
                        }
                    }
                    //有wave1的时候--没有wave1的时候
                    else if (bLineFilter && Lst_CharInfo_Text[i].idx_Style != 7 && wavePremator != -1)
                    {
                        //结束wave下划线
                        bLineFilter = false;
                        // The wave run ends at i - 1 and is drawn. The same character may then
                        // start a u, s or us run, because starting the wave closed those and none
                        // can start while it stays open.
                        int post = i - 1;
                        DrawWaveLine(wavePremator, post, lastH + lastY, pe.Graphics);
                        wavePremator = -1;
                        if (!bUlineFilter)
                        {
                            //不允许的下划线开始，重新定位
                            if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21)
                            {
                                bUlineFilter = true;
                                uPremator = i;
                            }
                        }
                        if (!bSLineFilter)
                        {
                            //不允许的下划线开始，重新定位
                            if (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22)
                            {
                                bSLineFilter = true;
                                sPremator = i;
                            }
                        }
                        if (!bUsLineFilter && (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23))
                        {
                            bUsLineFilter = true;
                            usPremator = i;
                        }
                    }
                    //当前无下划线，或者不需要wave下划线的时候
                    else
                    {
                        //开头为underline
                        if (!bUlineFilter && (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21))
                        {
                            //正常，开始新的下划线
                            bUlineFilter = true;
                            // A u run starts, and any open s or us run is drawn up to i - 1.
                            uPremator = i;
                            if (bSLineFilter && sPremator != -1)
                            {
                                bSLineFilter = false;
                                int post = i - 1;
                                DrawsLine(sPremator, post, pe.Graphics);
                                sPremator = -1;
                            }
                            if (bUsLineFilter && usPremator != -1)
                            {
                                bUsLineFilter = false;
                                int post = i - 1;
                                DrawusLine(usPremator, post, lastH + lastY, pe.Graphics);
                                usPremator = -1;
                            }
                        }
                        //当前有且下划线idx_style无效，则绘画下划线
                        else if (bUlineFilter && uPremator != -1 && (Lst_CharInfo_Text[i].idx_Style != 1 && Lst_CharInfo_Text[i].idx_Style != 21))
                        {
                            //结束
                            bUlineFilter = false;
                            // Example with styles 1, 1, 2, 0 at indexes 5 to 8: index 5 opens u,
                            // index 7 arrives here, draws u over 5 to 6 and opens s at 7, and
                            // index 8 closes s through the DrawsLine call below, covering 7 to 7.
                            int post = i - 1;
                            DrawuLine(uPremator, post, lastH + lastY, pe.Graphics);
                            uPremator = -1;
                            //旧开头与新开头冲突，则新开头重新开始。
                            if (!bSLineFilter)
                            {
                                //不允许的下划线开始，重新定位
                                if (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22)
                                {
                                    bSLineFilter = true;
                                    sPremator = i;
                                }
                            }
                            if (!bUsLineFilter && (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23))
                            {
                                bUsLineFilter = true;
                                usPremator = i;
                            }
                        }
                        //无SLine，
                        else
                        {
                            //当前无且slint idx_style有效，则开始sline
                            if (!bSLineFilter && (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22))
                            {
                                //开头，清除其他下划线
                                bSLineFilter = true;
                                // This branch is reached only when no u run is open or the
                                // character still belongs to one, so an s run starts only with no
                                // u run open. Any open us run is closed at i - 1.
                                sPremator = i;

                                if (bUsLineFilter && usPremator != -1)
                                {
                                    bUsLineFilter = false;
                                    int post = i - 1;
                                    DrawusLine(usPremator, post, lastH + lastY, pe.Graphics);
                                    usPremator = -1;
                                }
                            }
                            //当前有且下划线idx_style无效，则绘画下划线
                            else if (bSLineFilter && sPremator != -1 && Lst_CharInfo_Text[i].idx_Style != 2 && Lst_CharInfo_Text[i].idx_Style != 22)
                            {
                                //结束
                                bSLineFilter = false;
                                int post = i - 1;
                                // The s run is drawn through i - 1. DrawsLine takes no y value,
                                // unlike the other three draw calls.
                                DrawsLine(sPremator, post, pe.Graphics);
                                sPremator = -1;
                                //旧开头与新开头冲突，则新开头重新开始。
                                if (!bUlineFilter)
                                {
                                    //不允许的下划线开始，重新定位
                                    if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21)
                                    {
                                        bUlineFilter = true;
                                        uPremator = i;
                                    }
                                }
                                if (!bUsLineFilter && (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23))
                                {
                                    bUsLineFilter = true;
                                    usPremator = i;
                                }
                            }
                            //sline无效
                            else
                            {
                                if (!bUsLineFilter && (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23))
                                {
                                    // A us run starts only when the character belongs to none of
                                    // the higher-ranked runs.
                                    bUsLineFilter = true;
                                    usPremator = i;
                                }
                                //当前有且下划线idx_style无效，则绘画下划线
                                else if (bUsLineFilter && usPremator != -1 && Lst_CharInfo_Text[i].idx_Style != 3 && Lst_CharInfo_Text[i].idx_Style != 23)
                                {
                                    //结束
                                    bUsLineFilter = false;
                                    int post = i - 1;
                                    // The us run is drawn through i - 1, and the same character
                                    // may open a u or s run.
                                    DrawusLine(usPremator, post, lastH + lastY, pe.Graphics);
                                    usPremator = -1;
                                    //旧开头与新开头冲突，则新开头重新开始。
                                    if (!bUlineFilter)
                                    {
                                        //不允许的下划线开始，重新定位
                                        if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21)
                                        {
                                            bUlineFilter = true;
                                            uPremator = i;
                                        }
                                    }
                                    if (!bSLineFilter)
                                    {
                                        if (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22)
                                        {
                                            bSLineFilter = true;
                                            sPremator = i;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    #endregion
                    //配置画笔和刷子
                    fac = this.IndexToFontAndColor(Lst_CharInfo_Text[i].idx_Fnt);
                    //去除换行符id
                    FontStyle fontStyle = ClearStyleLine(fac.Item1);
                    using System.Drawing.Font font = new System.Drawing.Font(fac.Item1.Name, fac.Item1.Size, fontStyle);
                    #region 判断是否放大绘画，然后进行绘画
                    //判断标签是否为折叠起来的标签，如果当前为折叠起来的标签，且下一绘制字符和当前字符不是换行符，
                    if (Lst_CharInfo_Text[i].hide)
                    {
                        // A hidden character is skipped unless i is below Scr_End and the next
                        // character lies on a later line. In that case the character still ends
                        // its line, so its runs are closed and the line state advances even though
                        // nothing is drawn for it.
                        if (i >= Scr_End || Lst_CharInfo_Text[i].line >= Lst_CharInfo_Text[i + 1].line)
                        {
                            continue;
                        }
                        else
                        {
                            // A run whose style matches this character is closed inclusive of i,
                            // so it does not continue onto the next line. Closing a wave also
                            // clears the other trackers, which were already drawn when the wave
                            // began.
                            if (bLineFilter && Lst_CharInfo_Text[i].idx_Style == 7 && wavePremator != -1)
                            {
                                bLineFilter = false;
                                int post = i;
                                DrawWaveLine(wavePremator, post, lastH + lastY, pe.Graphics);
                                wavePremator = -1;
                                bUlineFilter = false;
                                uPremator = -1;
                                bSLineFilter = false;
                                sPremator = -1;
                                bUsLineFilter = false;
                                usPremator = -1;
                            }
                            else if (bUlineFilter && (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21) && uPremator != -1)
                            {
                                bUlineFilter = false;
                                int post = i;
                                DrawuLine(uPremator, post, lastH + lastY, pe.Graphics);
                                uPremator = -1;
                            }
                            else if (bSLineFilter && (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22) && sPremator != -1)
                            {
                                bSLineFilter = false;
                                int post = i;
                                DrawsLine(sPremator, post, pe.Graphics);
                                sPremator = -1;
                            }
                            else if (bUsLineFilter && (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23) && usPremator != -1)
                            {
                                bUsLineFilter = false;
                                int post = i;
                                DrawusLine(usPremator, post, lastH + lastY, pe.Graphics);
                                usPremator = -1;
                            }
                            // Moves down one line. lineY grows by the current height times
                            // LineSpace, and lastY and lastH switch to the line that holds
                            // character i + 1.
                            lineY += (int)(lastH * LineSpace);
                            lastY = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].y;
                            lastH = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;
                            // Stops when the next character would reach past the bottom limit. The
                            // i + 1 < Text.Length test keeps that index in range.
                            if (i + 1 < this.Text.Length && lineY + (Lst_CharInfo_Text[i + 1].height) > max) break;
                        }
                    }
                    //当前为换行符
                    else if (this.Text[i] == '\n')
                    {
                        // A line feed is not drawn and only advances the line state; no
                        // bottom-limit check is made for it.
                        lineY += (int)(lastH * LineSpace);
                        // i + 1 is read only while i < Scr_End, so a line feed at Scr_End leaves
                        // lastY and lastH unchanged.
                        if (i < Scr_End)
                        {
                            lastY = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].y;
                            lastH = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;
                        }
                    }
                    else
                    {
                        //绘画选择区背景
                        if (Lst_CharInfo_Text[i].isSelect)
                        {
                            // The band covers the character's width plus its ins and attIns
                            // spacing plus one pixel, and the full line pitch ceil(lastH *
                            // LineSpace) down from lineY.
                            System.Drawing.Brush selectBrush = new SolidBrush(selctBackColor);
                            pe.Graphics.FillRectangle(selectBrush, new System.Drawing.Rectangle((int)(Lst_CharInfo_Text[i].idx_PosX), lineY,
                            +Lst_CharInfo_Text[i].width + Lst_CharInfo_Text[i].ins + Lst_CharInfo_Text[i].attIns + 1,
                            (int)(Math.Ceiling((double)(lastH * LineSpace)))));
                        }
                        //东亚文本组
                        if (Lst_CharInfo_Text[i].byteInfo == 1)
                        {
                            // byteInfo 1 marks a character drawn together with the one after it as
                            // a two-character string. needNexChar then makes the loop skip index i
                            // + 1.
                            string str = this.SubString(i, 2);
                            // A character whose needUpdata is false is not drawn in this pass. It
                            // is set to true so the next paint draws it.
                            if (Lst_CharInfo_Text[i].needUpdata)
                            {
                                TextRenderer.DrawText(pe.Graphics, str, font, new System.Drawing.Point((int)(Lst_CharInfo_Text[i].idx_PosX), (int)(Lst_CharInfo_Text[i].idx_PosY)), fac.Item2, textFormatFlags);
                            }
                            else
                            {
                                Lst_CharInfo_Text[i].needUpdata = true;
                            }
                            //绘画着重点
                            if (Lst_CharInfo_Text[i].idx_Style == 9)
                            {
                                // The dot diameter is height / 7.5 rounded up, so a 24-pixel
                                // character gives ceil(3.2) = 4. The dot sits near the character's
                                // horizontal middle, with its top ceil(scale) pixels above the
                                // character's bottom edge.
                                int eliDotWidth = (int)(Math.Ceiling((double)(Lst_CharInfo_Text[i].height / 7.5)));
                                pe.Graphics.FillEllipse(new SolidBrush(fac.Item2),
                                new Rectangle((int)(Lst_CharInfo_Text[i].idx_PosX + Lst_CharInfo_Text[i].width / 2 - eliDotWidth / 2 * scale) + 1,
                                System.Convert.ToInt32((Lst_CharInfo_Text[i].idx_PosY + Lst_CharInfo_Text[i].height - (int)(Math.Ceiling((double)(1.0f * scale))))),
                                eliDotWidth,
                                eliDotWidth
                                ));
                            }
                            needNexChar = true;
                        }
                        else
                        {
                            // Other characters are drawn one at a time at their stored idx_PosX
                            // and idx_PosY, with the same one-pass skip when needUpdata is false.
                            if (Lst_CharInfo_Text[i].needUpdata)
                            {
                                TextRenderer.DrawText(pe.Graphics, this.Text[i].ToString(), font, new System.Drawing.Point((int)(Lst_CharInfo_Text[i].idx_PosX), (int)(Lst_CharInfo_Text[i].idx_PosY)), fac.Item2, textFormatFlags);
                            }
                            else
                            {
                                Lst_CharInfo_Text[i].needUpdata = true;
                            }
                            //绘画着重点
                            if (Lst_CharInfo_Text[i].idx_Style == 9)
                            {
                                int eliDotWidth = (int)(Math.Ceiling((double)(Lst_CharInfo_Text[i].height / 7.5)));
                                pe.Graphics.FillEllipse(new SolidBrush(fac.Item2),
                                new Rectangle((int)(Lst_CharInfo_Text[i].idx_PosX + Lst_CharInfo_Text[i].width / 2 - eliDotWidth / 2 * scale) + 1,
                                System.Convert.ToInt32((Lst_CharInfo_Text[i].idx_PosY + Lst_CharInfo_Text[i].height - (int)(Math.Ceiling((double)(1.0f * scale))))),
                                eliDotWidth,
                                eliDotWidth
                                ));
                            }
                        }
                        // lastH grows to the tallest character seen on the line, so the line
                        // advance and the underline y use at least this height.
                        if (lastH < Lst_CharInfo_Text[i].height)
                        {
                            lastH = Lst_CharInfo_Text[i].height;
                        }
                        if (needNexChar)
                        {
                            // Skips the second character of a pair drawn above, so the line-end
                            // check below looks at the pair's second index.
                            i++;
                            needNexChar = false;
                        }
                        //当前行结尾时,下一字符在当前行的末后第一个
                        if (i < Scr_End && Lst_CharInfo_Text[i].line < Lst_CharInfo_Text[i + 1].line)
                        {
                            // At a line end, runs matching this character close inclusive of i,
                            // and the line state advances exactly as for a hidden last character.
                            if (bLineFilter && Lst_CharInfo_Text[i].idx_Style == 7 && wavePremator != -1)
                            {
                                bLineFilter = false;
                                int post = i;
                                DrawWaveLine(wavePremator, post, lastH + lastY, pe.Graphics);
                                wavePremator = -1;
                                bUlineFilter = false;
                                uPremator = -1;
                                bSLineFilter = false;
                                sPremator = -1;
                                bUsLineFilter = false;
                                usPremator = -1;
                            }
                            else if (bUlineFilter && (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21) && uPremator != -1)
                            {
                                bUlineFilter = false;
                                int post = i;
                                DrawuLine(uPremator, post, lastH + lastY, pe.Graphics);
                                uPremator = -1;
                            }
                            else if (bSLineFilter && (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22) && sPremator != -1)
                            {
                                bSLineFilter = false;
                                int post = i;
                                DrawsLine(sPremator, post, pe.Graphics);
                                sPremator = -1;
                            }
                            else if (bUsLineFilter && (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23) && usPremator != -1)
                            {
                                bUsLineFilter = false;
                                int post = i;
                                DrawusLine(usPremator, post, lastH + lastY, pe.Graphics);
                                usPremator = -1;
                            }
                            lineY += (int)(lastH * LineSpace);
                            lastY = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].y;
                            lastH = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;
                            if (i + 1 < this.Text.Length && lineY + (Lst_CharInfo_Text[i + 1].height) > max) break;
                        }
                        else if (i == Scr_End)
                        {
                            // At Scr_End there is no next character to compare lines with. Only
                            // runs matching this character are closed, and no line advance is
                            // made.
                            if (bLineFilter && Lst_CharInfo_Text[i].idx_Style == 7 && wavePremator != -1)
                            {
                                bLineFilter = false;
                                int post = i;
                                DrawWaveLine(wavePremator, post, lastH + lastY, pe.Graphics);
                                wavePremator = -1;
                                bUlineFilter = false;
                                uPremator = -1;
                                bSLineFilter = false;
                                sPremator = -1;
                                bUsLineFilter = false;
                                usPremator = -1;
                            }
                            else if (bUlineFilter && (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21) && uPremator != -1)
                            {
                                bUlineFilter = false;
                                int post = i;
                                DrawuLine(uPremator, post, lastH + lastY, pe.Graphics);
                                uPremator = -1;
                            }
                            else if (bSLineFilter && (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22) && sPremator != -1)
                            {
                                bSLineFilter = false;
                                int post = i;
                                DrawsLine(sPremator, post, pe.Graphics);
                                sPremator = -1;
                            }
                            else if (bUsLineFilter && (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23) && usPremator != -1)
                            {
                                bUsLineFilter = false;
                                int post = i;
                                DrawusLine(usPremator, post, lastH + lastY, pe.Graphics);
                                usPremator = -1;
                            }
                        }
                    }
                    #endregion
                }

                // Runs after every non-empty paint, whether the loop reached Scr_End or stopped at
                // the bottom limit.
                this.Line_SaveShowInfo();
            }
        }
        #endregion

        #region 鼠标左击双击拖动

        /// <summary>
        /// Restarts the repaint timer for any button. A left click with no selection starts a drag
        /// selection anchored at the character under the pointer. With a selection already present,
        /// it only turns drag selection off and leaves selectStart and selectEnd as they are.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.EditKeyWown = false;
            this.RestTimer();
            if (Lst_LineInfo.Count > 0)
            {
                //鼠标0表示左击
                if (e.Button == MouseButtons.Left)
                {
                    //如果有选择区域则不记录保持状态
                    if (this.selectStart >= 0 && this.selectEnd >= 0)
                    {
                        this.mouseKeepDown = false;
                    }
                    else
                    {
                        #region 鼠标移动选择
                        //鼠标左击开启移动选择
                        this.mouseKeepDown = true;
                        //清空之前选择的区域
                        this.selectStart = -1;
                        // Both ends are reset before the hit test so no earlier range carries into
                        // the new drag.
                        this.selectEnd = -1;
                        // The result of this call is taken from the two fields read right after
                        // it, caret_OurRange and scr_CurrIdx.
                        this.Mouse_Find_CurrIdx(new Point(e.X, e.Y));
                        this.mouseMove_OutRange = this.caret_OurRange;
                        //鼠标移动选择初始下标
                        this.selectStart = this.scr_CurrIdx;
                        #endregion
                    }
                }
            }
            base.OnMouseDown(e);
        }
        #endregion
        #region 鼠标移动拖
        /// <summary>
        /// Last pointer position, kept so the cursor is re-shown only when the pointer actually
        /// moves.
        /// </summary>
        int mouse_X, mouse_Y;
        /// <summary>
        /// While a drag selection is active, maps the pointer to a character and scrolls one line
        /// when the pointer is above MarginTop or below Height - MarginTop. It then marks the
        /// characters between the anchor and the pointer as selected.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if(e.X != mouse_X || e.Y != mouse_Y)
            {
                // The loop below calls ShowCursor(1) in both its test and its body, so each pass
                // adds 2. From a count of -3 the test gives -2, the body -1, the next test 0, and
                // the loop ends with the cursor visible.
                mouse_X = e.X;
                mouse_Y = e.Y;
                while (ShowCursor(1) < 0) ShowCursor(1);
            }
            //鼠标移动选择
            if (Lst_LineInfo.Count > 0)
            {
                // Each move event rebuilds the selection: Clear_SelectString(false) runs first,
                // then the range is marked again from the anchor.
                if (mouseKeepDown)
                {
                    #region 鼠标移动选择
                    //重置选择所保留的字体颜色。
                    this.Clear_SelectString(false);
                    //全局鼠标实时移动坐标更新
                    this.Mouse_Find_CurrIdx(new Point(e.X, e.Y));
                    //判断鼠标是否处于控件内
                    //鼠标指针超出区域上边界
                    if (e.Y < MarginTop)
                    {
                        // Sleeping 100 ms on the UI thread paces auto-scroll. Each move event
                        // above the top margin waits, then scrolls up one line.
                        System.Threading.Thread.Sleep(100);
                        //往上滚动
                        this.Line_Mouse_MoveUp(1);
                    }
                    //鼠标指针超出区域下边界
                    else if (e.Y > base.Height - MarginTop)
                    {
                        // Scrolling down is skipped when the caret is on the last character, for
                        // example index 9 in a 10-character text.
                        if (scr_CurrIdx + 1 < Text.Length)
                        {
                            System.Threading.Thread.Sleep(100);
                            //往下滚动
                            this.Line_Mouse_MoveDown(1);
                        }
                    }
                    
                    // The end follows the character under the pointer after any scroll.
                    selectEnd = scr_CurrIdx;
                    if (this.selectEnd != -1 && this.selectStart >= 0)
                    {
                        //判断方向
                        if (this.selectStart <= this.selectEnd)
                        {
                            // A forward drag marks the half-open range from selectStart up to but
                            // not including selectEnd. caret_OurRange moves the end past the
                            // pointer's character. For example, anchor 10 and pointer 14 mark 10
                            // to 13, or 10 to 14 with the flag set.
                            if (this.caret_OurRange)
                                this.selectEnd++;
                            for (int i = this.selectStart; i < this.selectEnd; i++)
                            {
                                this.Lst_CharInfo_Text[i].isSelect = true;
                            }
                        }
                        else if (this.selectStart > this.selectEnd)
                        {
                            // A backward drag marks from selectEnd up to but not including
                            // selectStart. The anchor moves right once when the mouse-down hit had
                            // caret_OurRange set, so the anchor character is included. The flag is
                            // then cleared because selectStart keeps that shift for later events.
                            if (mouseMove_OutRange)
                            {
                                this.selectStart++;
                                this.mouseMove_OutRange = false;
                            }
                            for (int i = this.selectEnd; i < this.selectStart; i++)
                            {
                                this.Lst_CharInfo_Text[i].isSelect = true;
                            }
                        }
                        //刷新
                        base.Invalidate();
                    }
                    #endregion
                }
            }
            base.OnMouseMove(e);
        }
        #endregion

    }
}
