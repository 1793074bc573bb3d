/*
 * Implements a self-drawn WinForms text control that keeps its text in a StringBuilder, with a
 * parallel per-character layout list (Lst_CharInfo_Text) and per-line list (Lst_LineInfo). OnPaint
 * paints only the characters from Scr_Start to Scr_End, one TextRenderer call per character. It
 * also groups consecutive characters whose style codes match into runs and passes each run to a
 * Draw* helper. Mouse handlers turn pointer positions into character indices through
 * Mouse_Find_CurrIdx and set isSelect flags over a half-open index range. Key presses and finished
 * IME composition strings are all routed to EditAction. Every input restarts a 300 ms timer, so
 * one extra Refresh happens after input stops, and the mouse pointer is hidden on key release and
 * shown again on mouse activity.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace ChaseWord.TextBase
{
    public partial class TextBase : Control
    {
        #region
        /// <summary>
        /// Drives the deferred repaint in TimerEventProcessor; RestTimer restarts it on input so
        /// its tick lands 300 ms after the latest input.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer;

        /// <summary>
        /// False means input arrived since the last tick; the tick repaints once and sets it true,
        /// so later idle ticks do nothing until RestTimer clears it again.
        /// </summary>
        bool isControlOperated = false;

        /// <summary>
        /// Win32 ShowCursor changes a display counter and returns its new value; the pointer is
        /// visible while the counter is zero or more, which is why callers loop on the return
        /// value.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowCursor(int status);
        #endregion

        private IContainer components;

        /// <summary>
        /// Multiplies the dot offsets for style 9 in OnPaint, e.g. the dot sits Math.Ceiling(1 *
        /// scale) pixels above the glyph bottom.
        /// </summary>
        public float scale = 1;//长度等的缩放比

        /// <summary>
        /// Number of lines OnMouseWheel scrolls per wheel notch, in either direction.
        /// </summary>
        public int lineMoveNum = 3; //鼠标滚轮一个单位的移动行数

        private int Caret_X = 30;
        private int Caret_Y = 30;
        private int Caret_Width = 1;
        private int Caret_Height = 24;
        /// <summary>
        /// Read right after Mouse_Find_CurrIdx; when true, a forward drag in OnMouseMove adds one
        /// to selectEnd so the character under the pointer is included.
        /// </summary>
        public bool caret_OurRange = false;
        /// <summary>
        /// Snapshot of caret_OurRange taken at mouse down; a backward drag uses it once to push
        /// selectStart forward by one, then clears it.
        /// </summary>
        private bool mouseMove_OutRange = false;
        private int sIdx = 0;

        private Cw_FontMeaSure FontMeaSure = new Cw_FontMeaSure();

        private List<EastChar> lst_EastChars = new List<EastChar>();

        /// <summary>
        /// Selection anchors as character indices, -1 meaning none; they can come in either order,
        /// and the selected range is the half-open span from the smaller to the larger.
        /// </summary>
        public int selectStart = -1;
        public int selectEnd = -1;
        public string selectString = string.Empty;
        /// <summary>
        /// Fill colour for the background rectangle behind each character whose isSelect flag is
        /// set.
        /// </summary>
        private Color selctBackColor = Color.FromArgb(153, 190, 213);
        /// <summary>
        /// Top and left text margins in pixels; MarginTop also sets the bottom limit (Height -
        /// MarginTop) for painting and for drag auto-scroll.
        /// </summary>
        public short MarginLeft = 30;
        public short MarginTop = 30;

        private float _CharSpace = 1.1f;
        [Category("自定义分组")]
        [Description("字间距比例设置，该值为比例值。")]
        [DefaultValue(1.2f)]
        public float CharSpace
        {
            get
            {
                return _CharSpace;
            }
            set
            {
                // Values below 1 throw and leave the old value unchanged; a valid value is stored
                // and Invalidate queues a repaint.
                if (value < 1)
                {
                    throw new ArgumentException("字间距比例不能小于1");
                }
                else
                {
                    _CharSpace = value;
                    Invalidate();
                }
            }
        }

        private float _LineSpace = 1.5f;

        [Category("自定义分组")]
        [Description("行间距比例设置，该值为比例值。")]
        [DefaultValue(1.5f)]
        public float LineSpace
        {
            get
            {
                return _LineSpace;
            }
            set
            {
                // Same rule as CharSpace: values below 1 throw, and a valid value triggers a
                // repaint. OnPaint multiplies each line height by this value to get the line band
                // height.
                if (value < 1)
                {
                    throw new ArgumentException("行间距比例不能小于1");
                }
                else
                {
                    _LineSpace = value;
                    Invalidate();
                }
            }
        }

        private int _TabToSpace = 4;
        [Category("自定义分组")]
        [Description("Tab键转空格数量设置。")]
        [DefaultValue(4)]
        public int TabToSpace
        {
            get
            {
                return _TabToSpace;
            }
            set
            {
                // Rejects values below 1, so the smallest value accepted is 1, then repaints.
                if (value < 1)
                {
                    throw new ArgumentException("Tab键转空格数量不能小于0");
                }
                else
                {
                    _TabToSpace = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Backing store for the edited text; OnPaint indexes it with the same i as
        /// Lst_CharInfo_Text, so the two must stay the same length.
        /// </summary>
        private StringBuilder _Text = new StringBuilder();
        /// <summary>
        /// Declares a StringBuilder Text that hides Control.Text. The setter swaps the builder
        /// reference only, with no relayout or repaint.
        /// </summary>
        public StringBuilder Text { get => _Text; set => _Text = value; }

        /// <summary>
        /// Font set chosen per character through IndexToFontAndColor and idx_Fnt; each font is
        /// paired with the Clr_ colour of the same suffix.
        /// </summary>
        public Font Fnt_Edit = new Font("Microsoft YaHei UI", 11, FontStyle.Regular);
        public Font Fnt_Edit_Sec = new Font("Microsoft YaHei UI", 12, FontStyle.Regular);
        public Font Fnt_Book = new Font("楷体", 11, FontStyle.Bold);
        public Font Fnt_Ref = new Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        public Font Fnt_MemoFlag = new Font("Microsoft YaHei UI", 11);
        public Font Fnt_Italic = new Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        public Font Fnt_Bold = new Font("Microsoft YaHei UI", 11, FontStyle.Bold);
        public Font Fnt_ItalicBold = new Font("Microsoft YaHei UI", 11, FontStyle.Italic | FontStyle.Bold);

        public Color Clr_Edit = Color.Black;
        public Color Clr_Edit_Sec = Color.Black;
        public Color Clr_Book = Color.FromArgb(255, 0, 0, 255);
        public Color Clr_Ref = Color.FromArgb(255, 181, 90, 0);
        public Color Clr_MemoFlag = Color.FromArgb(255, 0, 0, 219);
        public Color Clr_Italic = Color.FromArgb(255, 255, 0, 0);
        public Color Clr_Bold = Color.FromArgb(255, 0, 0, 255);
        public Color Clr_ItalicBold = Color.FromArgb(255, 0, 125, 0);

        /// <summary>
        /// Holds the finished IME string between reading it in WndProc and passing it to
        /// EditAction; it is emptied after use.
        /// </summary>
        string immStr = string.Empty;

        string MemoFlag = string.Empty;

        string pattern_Flag = string.Empty;

        /// <summary>
        /// One CharInfo per character of Text, holding position, size, line number, style code,
        /// font index, hide/select flags and byteInfo.
        /// </summary>
        List<CharInfo> Lst_CharInfo_Text = new List<CharInfo>();
        List<CharInfo_Src> Lst_CharInfo_Src = new List<CharInfo_Src>();
        /// <summary>
        /// One LineInfo per visual line, giving its y and maxheight; it is indexed by
        /// CharInfo.line.
        /// </summary>
        List<LineInfo> Lst_LineInfo = new List<LineInfo>();
        private List<LineInfo> Lst_LineInfo_Back = new List<LineInfo>();

        #region 编辑撤销重做

        private static int editCount = 0;

        /// <summary>
        /// Public flags for callers to test before offering undo and redo.
        /// </summary>
        public bool CanUndo = false;

        public bool CanRedo = false;

        private List<EditStack> Lst_EditStack = new List<EditStack>();
        #endregion

        #region 编辑替换
        /// <summary>
        /// Set true by every editing path through the keyboard or IME except Escape; nothing shown
        /// here resets it.
        /// </summary>
        public bool TextChange = false;

        List<ReplaceStack> Lst_ReplaceStack = new List<ReplaceStack>();

        private const int maxReplaceCount = 1000;
        private const int max = 2000;

        private const int thredTextLenght = 90000;

        #endregion

        public TextBase()
        {
            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer make the control draw
            // everything itself, into an off-screen buffer during WM_PAINT, which avoids flicker.
            // Selectable lets it take focus so key events arrive, and ResizeRedraw repaints the
            // whole control on resize.
            SetStyle(
            ControlStyles.UserPaint |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.Selectable |
            ControlStyles.OptimizedDoubleBuffer |
            //通过自定义绘制而不是操作系统来绘制背景，通过双缓冲绘制控件表面，进行双缓冲绘制

            ControlStyles.ResizeRedraw,
            //重置大小时是否重绘

            true);   //使设置生效
            UpdateStyles();   //更新控件的风格

            InitializeComponent();
            Initialize();

            // The timer is created after both initialisers run, so the first tick finds the
            // control already set up.
            timer = new System.Windows.Forms.Timer();
            timer.Tick += new EventHandler(TimerEventProcessor);
            //Tick 每经过用户定义的时间段 (根据 Interval) ,就发生一次 Tick
            timer.Interval = 300;
            // Setting Enabled to true already starts the timer; the Start call that follows has no
            // further effect.
            timer.Enabled = true;
            timer.Start();
        }

        /// <summary>
        /// Timer callback: refreshes synchronously only when input has happened since the last
        /// tick, then marks the state as idle.
        /// </summary>
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            if (isControlOperated == false)
            {
                this.Refresh();
            }
            isControlOperated = true;
        }

        /// <summary>
        /// Marks the control as active and restarts the 300 ms countdown. With continuous input,
        /// the countdown keeps being pushed back and the refresh waits until input pauses.
        /// </summary>
        private void RestTimer()
        {
            isControlOperated = false;
            timer.Stop();
            timer.Start();
        }

        #region 重写

        /// <summary>
        /// Intercepts WM_IME_COMPOSITION (0x10F) to read the committed composition text directly.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_IME_COMPOSITION = 0x10F;
            if (m.Msg == WM_IME_COMPOSITION)
            {
                immStr = CurrentCompStr(this.Handle);
                // For an editable control with a non-empty result, the text is inserted and the
                // method returns without calling base. This stops default handling from also
                // delivering the result as characters and inserting it twice. Read-only controls
                // and empty reads fall through to base.
                if (ReadOnly == false && string.IsNullOrEmpty(immStr) == false)
                {
                    this.EditAction("Edit", immStr);
                    immStr = string.Empty;
                    TextChange = true;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Paints the visible characters Scr_Start..Scr_End in order. Four trackers follow style
        /// runs: w for style 7, u for 1/21, s for 2/22 and us for 3/23, each holding a flag and a
        /// start index. A run closes at i-1 when its style stops, and at i when the visual line or
        /// the range ends, so no run crosses a line. drawY follows the top of the current line
        /// band, and painting stops once the next line would pass the bottom margin.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            (Font, Color) fnt_Clr;

            #region 样式绘制

            bool enter = false;

            // Bottom limit: a new line is only started if its band top plus the next character's
            // height stays at or above this value.
            int maxPos = this.Height - MarginTop;

            bool wLine = false;
            int wLine_Start = -1;

            bool uLine = false;
            int uLine_Start = -1;

            bool sLine = false;
            int sLine_Start = -1;

            bool usLine = false;
            int usLine_Start = -1;
            #endregion

            // With no text or no line layout there is nothing to paint, and Line_SaveShowInfo is
            // not called.
            if (this.Text.Length > 0 && Lst_LineInfo.Count > 0)
            {
                int lineHeight = Lst_LineInfo[0].maxheight;
                short y = Lst_LineInfo[0].y;
                // Centres the text inside its band, e.g. y 30, height 20, LineSpace 1.5 gives 30 -
                // 20*0.5/2 = 25, so the 30-pixel band spans 25..55 around text at 30..50.
                int drawY = (int)(y - lineHeight * (LineSpace - 1) / 2);


                for (int i = Scr_Start; i <= Scr_End; i++)
                {
                    #region 绘制下划线
                    // A character with style 7 opens a w run and closes any open u, s or us run at
                    // the previous character, so other runs never overlap a w run.
                    if (wLine == false && Lst_CharInfo_Text[i].idx_Style == 7)
                    {
                        wLine = true;
                        wLine_Start = i;

                        if (uLine && uLine_Start != -1)
                        {
                            uLine = false;
                            int wLine_End = i - 1;
                            DrawuLine(uLine_Start, wLine_End, lineHeight + y, pe.Graphics);
                            uLine_Start = -1;
                        }

                        if (sLine && sLine_Start != -1)
                        {
                            sLine = false;
                            int wLine_End = i - 1;
                            DrawsLine(sLine_Start, wLine_End, pe.Graphics);
                            sLine_Start = -1;
                        }

                        if (usLine && usLine_Start != -1)
                        {
                            usLine = false;
                            int wLine_End = i - 1;
                            DrawusLine(usLine_Start, wLine_End, lineHeight + y, pe.Graphics);
                            usLine_Start = -1;
                        }
                    }
                    else if (wLine && Lst_CharInfo_Text[i].idx_Style != 7 && wLine_Start != -1)
                    {
                        wLine = false;
                        int wLine_End = i - 1;
                        DrawWaveLine(wLine_Start, wLine_End, lineHeight + y, pe.Graphics);
                        wLine_Start = -1;
                        if (uLine == false)
                        {
                            if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21)
                            {
                                uLine = true;
                                uLine_Start = i;
                            }
                        }
                        if (sLine == false)
                        {
                            if (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22)
                            {
                                sLine = true;
                                sLine_Start = i;
                            }
                        }
                        if (usLine == false)
                        {
                            if (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23)
                            {
                                usLine = true;
                                usLine_Start = i;
                            }
                        }
                    }
                    else
                    {
                        // Only one branch of this chain runs per character. The order is: open u,
                        // close u, open s, close s, open us, close us. Opening a u or s run closes
                        // the lower-priority runs that are open.
                        if (uLine == false &&
                            (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21))
                        {
                            uLine = true;
                            uLine_Start = i;

                            if (sLine && sLine_Start != -1)
                            {
                                sLine = false;
                                int uLine_End = i - 1;
                                DrawsLine(sLine_Start, uLine_End, pe.Graphics);
                                sLine_Start = -1;
                            }

                            if (usLine && usLine_Start != -1)
                            {
                                usLine = false;
                                int ulLine_End = i - 1;
                                DrawusLine(usLine_Start, ulLine_End, lineHeight + y, pe.Graphics);
                                usLine_Start = -1;
                            }
                        }
                        else if (uLine && uLine_Start != -1 &&
                            (Lst_CharInfo_Text[i].idx_Style != 1 && Lst_CharInfo_Text[i].idx_Style != 21))
                        {
                            uLine = false;
                            int uLine_End = i - 1;
                            DrawuLine(uLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                            uLine_Start = -1;

                            if (sLine == false)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22)
                                {
                                    sLine = true;
                                    sLine_Start = i;
                                }
                            }
                            if (usLine == false)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23)
                                {
                                    usLine = true;
                                    usLine_Start = i;
                                }
                            }
                        }
                        else if (sLine == false &&
                            (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22))
                        {
                            sLine = true;
                            sLine_Start = i;

                            if (usLine && usLine_Start != -1)
                            {
                                usLine = false;
                                int uLine_End = i - 1;
                                DrawusLine(usLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                                usLine_Start = -1;
                            }
                        }
                        else if (sLine && sLine_Start != -1 &&
                            (Lst_CharInfo_Text[i].idx_Style != 2 && Lst_CharInfo_Text[i].idx_Style != 22))
                        {
                            sLine = false;
                            int sLine_End = i - 1;
                            DrawsLine(sLine_Start, sLine_End, pe.Graphics);
                            sLine_Start = -1;

                            if (uLine == false)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21)
                                {
                                    uLine = true;
                                    uLine_Start = i;
                                }
                            }
                            if (usLine == false)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23)
                                {
                                    usLine = true;
                                    usLine_Start = i;
                                }
                            }
                        }
                        else if (usLine == false &&
                            (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23))
                        {
                            usLine = true;
                            usLine_Start = i;
                        }
                        else if (usLine && usLine_Start != -1 &&
                            (Lst_CharInfo_Text[i].idx_Style != 3 && Lst_CharInfo_Text[i].idx_Style != 23))
                        {
                            usLine = false;
                            int uLine_End = i - 1;
                            DrawusLine(usLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                            usLine_Start = -1;

                            if (uLine == false)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21)
                                {
                                    uLine = true;
                                    uLine_Start = i;
                                }
                            }
                            if (sLine == false)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22)
                                {
                                    sLine = true;
                                    sLine_Start = i;
                                }
                            }

                        }

                    }
                    #endregion

                    // Resolves the font and colour for idx_Fnt. A fresh Font is built from that
                    // font's name and size with the style from ClearStyleLine, and is disposed at
                    // the end of each iteration by the using declaration.
                    fnt_Clr = IndexToFontAndColor(Lst_CharInfo_Text[i].idx_Fnt);
                    FontStyle fStyle = ClearStyleLine(fnt_Clr.Item1);
                    #region
                    using Font f = new Font(fnt_Clr.Item1.Name, fnt_Clr.Item1.Size, fStyle);

                    #endregion

                    // Hidden characters are never drawn. If one ends a visual line, it still
                    // closes that line's run and advances to the next line, like the
                    // visible-character path below.
                    if (Lst_CharInfo_Text[i].hide)
                    {
                        // The Scr_End check protects the i + 1 lookup; a line change is detected
                        // by the next character having a larger line number.
                        if ((Scr_End != i && Lst_CharInfo_Text[i].line < Lst_CharInfo_Text[i + 1].line))
                        {
                            if (wLine == true && Lst_CharInfo_Text[i].idx_Style == 7 && wLine_Start != -1)
                            {
                                wLine = false;
                                int wLine_End = i;
                                DrawWaveLine(wLine_Start, wLine_End, lineHeight + y, pe.Graphics);
                                wLine_Start = -1;
                                uLine = false;
                                uLine_Start = -1;
                                sLine = false;
                                sLine_Start = -1;
                                usLine = false;
                                usLine_Start = -1;
                            }
                            else if (uLine == true &&
                                (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21) &&
                                uLine_Start != -1)
                            {
                                uLine = false;
                                int uLine_End = i;
                                DrawuLine(uLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                                uLine_Start = -1;
                            }
                            else if (sLine == true &&
                                (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22) &&
                                sLine_Start != -1)
                            {
                                sLine = false;
                                int sLine_End = i;
                                DrawsLine(sLine_Start, sLine_End, pe.Graphics);
                                sLine_Start = -1;
                            }
                            else if (usLine == true &&
                                (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23) &&
                                usLine_Start != -1)
                            {
                                usLine = false;
                                int uLine_End = i;
                                DrawusLine(usLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                                usLine_Start = -1;
                            }

                            // Moves drawY down one band and loads the y and height of the next
                            // character's line.
                            drawY += (int)(lineHeight * LineSpace);
                            y = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].y;
                            lineHeight = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;

                            // Stops painting when the first character of the next line would end
                            // below maxPos; later characters in the range are skipped.
                            if (i + 1 < Text.Length)
                            {
                                if (drawY + Lst_CharInfo_Text[i + 1].height > maxPos)
                                {
                                    break;
                                }
                            }
                            continue;
                        }
                        continue;
                    }

                    // A newline is not drawn. It only advances drawY by one band, and loads the
                    // next line's metrics when another character in range follows.
                    if (Text[i] == '\n')
                    {
                        drawY += (int)(lineHeight * LineSpace);
                        if (i < Scr_End)
                        {
                            y = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].y;
                            lineHeight = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;
                        }
                    }
                    else
                    {
                        if (Lst_CharInfo_Text[i].isSelect)
                        {
                            // Highlight width is width + ins + attIns + 1 and height is
                            // Math.Ceiling(lineHeight * LineSpace), e.g. 20 * 1.5 = 30 pixels from
                            // the band top drawY.
                            pe.Graphics.FillRectangle(new SolidBrush(selctBackColor),
                                new Rectangle((int)Lst_CharInfo_Text[i].idx_PosX, drawY,
                                Lst_CharInfo_Text[i].width + Lst_CharInfo_Text[i].ins + Lst_CharInfo_Text[i].attIns + 1,
                                (int)Math.Ceiling(lineHeight * LineSpace)));
                        }

                        // byteInfo 1 marks the first half of a two-character unit. Both characters
                        // are drawn together through SubString(i, 2), and enter makes the loop
                        // step past the second half.
                        if (Lst_CharInfo_Text[i].byteInfo == 1)
                        {
                            string str = SubString(i, 2);

                            // A character with needUpdata false is skipped for this paint only,
                            // and the flag is set so the next paint draws it.
                            if (Lst_CharInfo_Text[i].needUpdata)
                            {
                                TextRenderer.DrawText(pe.Graphics, str, f,
                          new Point((int)Lst_CharInfo_Text[i].idx_PosX, (int)Lst_CharInfo_Text[i].idx_PosY),
                                fnt_Clr.Item2, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                            }
                            else
                            {
                                Lst_CharInfo_Text[i].needUpdata = true;
                            }

                            if (Lst_CharInfo_Text[i].idx_Style == 9)
                            {
                                // Dot radius is ceil(height / 7.5), e.g. height 22 gives 3. With
                                // PosX 100, width 14 and scale 1, x = 100 + 7 - (3/2)*1 + 1 = 107,
                                // since 3/2 is integer division.
                                int dRadius = (int)(Math.Ceiling(Lst_CharInfo_Text[i].height / 7.5d));

                                pe.Graphics.FillEllipse(new SolidBrush(fnt_Clr.Item2),
                                  new Rectangle((int)(Lst_CharInfo_Text[i].idx_PosX + Lst_CharInfo_Text[i].width / 2 - dRadius / 2 * scale) + 1,
                                  Lst_CharInfo_Text[i].idx_PosY + Lst_CharInfo_Text[i].height - (int)Math.Ceiling(1 * scale), dRadius, dRadius));

                            }

                            enter = true;
                        }
                        else
                        {
                            if (Lst_CharInfo_Text[i].needUpdata)
                            {
                                TextRenderer.DrawText(pe.Graphics, Text[i].ToString(), f,
                                  new Point((int)Lst_CharInfo_Text[i].idx_PosX, (int)Lst_CharInfo_Text[i].idx_PosY),
                                  fnt_Clr.Item2, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                            }
                            else
                            {
                                Lst_CharInfo_Text[i].needUpdata = true;
                            }

                            if (Lst_CharInfo_Text[i].idx_Style == 9)
                            {
                                int dRadius = (int)(Math.Ceiling(Lst_CharInfo_Text[i].height / 7.5d));

                                pe.Graphics.FillEllipse(new SolidBrush(fnt_Clr.Item2),
                                  new Rectangle((int)(Lst_CharInfo_Text[i].idx_PosX + Lst_CharInfo_Text[i].width / 2 - dRadius / 2 * scale) + 1,
                                  Lst_CharInfo_Text[i].idx_PosY + Lst_CharInfo_Text[i].height - (int)Math.Ceiling(1 * scale), dRadius, dRadius));

                            }
                        }

                        // Raises lineHeight to the tallest character drawn so far on this line, so
                        // the next band advance covers it.
                        if (lineHeight < Lst_CharInfo_Text[i].height)
                        {
                            lineHeight = Lst_CharInfo_Text[i].height;
                        }

                        // Steps over the second half of a two-character unit, so the line-end
                        // checks below apply to that second half.
                        if (enter)
                        {
                            i++;
                            enter = false;
                        }

                        // End of a visual line inside the range. Only the first matching open run
                        // is closed here, through i, and closing a w run also resets every other
                        // tracker.
                        if ((i < Scr_End && Lst_CharInfo_Text[i].line < Lst_CharInfo_Text[i + 1].line))
                        {
                            if (wLine == true && Lst_CharInfo_Text[i].idx_Style == 7 && wLine_Start != -1)
                            {
                                wLine = false;
                                int wLine_End = i;
                                DrawWaveLine(wLine_Start, wLine_End, lineHeight + y, pe.Graphics);
                                wLine_Start = -1;
                                uLine = false;
                                uLine_Start = -1;
                                sLine = false;
                                sLine_Start = -1;
                                usLine = false;
                                usLine_Start = -1;
                            }
                            else if (uLine == true &&
                                (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21) &&
                                uLine_Start != -1)
                            {
                                uLine = false;
                                int uLine_End = i;
                                DrawuLine(uLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                                uLine_Start = -1;
                            }
                            else if (sLine == true &&
                                (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22) &&
                                sLine_Start != -1)
                            {
                                sLine = false;
                                int sLine_End = i;
                                DrawsLine(sLine_Start, sLine_End, pe.Graphics);
                                sLine_Start = -1;
                            }
                            else if (usLine == true &&
                                (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23) &&
                                usLine_Start != -1)
                            {
                                usLine = false;
                                int uLine_End = i;
                                DrawusLine(usLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                                usLine_Start = -1;
                            }

                            // Same advance and bottom-limit test as in the hidden-character path.
                            drawY += (int)(lineHeight * LineSpace);
                            y = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].y;
                            lineHeight = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;

                            if (i + 1 < Text.Length)
                            {
                                if (drawY + Lst_CharInfo_Text[i + 1].height > maxPos)
                                {
                                    break;
                                }
                            }
                            continue;
                        }

                        // At the last painted character, any run still open is closed through i.
                        // The continue statements only end this final iteration early.
                        if (i == Scr_End)
                        {
                            if (wLine == true && Lst_CharInfo_Text[i].idx_Style == 7 && wLine_Start != -1)
                            {
                                wLine = false;
                                int wLine_End = i;
                                DrawWaveLine(wLine_Start, wLine_End, lineHeight + y, pe.Graphics);
                                wLine_Start = -1;
                                uLine = false;
                                uLine_Start = -1;
                                sLine = false;
                                sLine_Start = -1;
                                usLine = false;
                                usLine_Start = -1;
                            }

                            if (uLine == true)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 21)
                                {
                                    if (uLine_Start != -1)
                                    {
                                        uLine = false;
                                        int uLine_End = i;
                                        DrawuLine(uLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                                        uLine_Start = -1;
                                        continue;

                                    }
                                }
                            }
                            if (sLine == true)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 2 || Lst_CharInfo_Text[i].idx_Style == 22)
                                {
                                    if (sLine_Start != -1)
                                    {
                                        sLine = false;
                                        int sLine_End = i;
                                        DrawsLine(sLine_Start, sLine_End, pe.Graphics);
                                        sLine_Start = -1;
                                        continue;
                                    }
                                }
                            }
                            if (usLine == true)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 3 || Lst_CharInfo_Text[i].idx_Style == 23)
                                {
                                    if (usLine_Start != -1)
                                    {
                                        usLine = false;
                                        int uLine_End = i;
                                        DrawusLine(usLine_Start, uLine_End, lineHeight + y, pe.Graphics);
                                        usLine_Start = -1;
                                    }
                                }
                            }
                        }
                    }




                }
                // Runs after each non-empty paint, once the loop has finished or broken off.
                Line_SaveShowInfo();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any click counts as activity, so a refresh follows 300 ms after the last input.
            RestTimer();

            if (Lst_LineInfo.Count > 0)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // If a selection already exists, the press does not start a drag; OnMouseUp
                    // then clears that selection and moves the caret.
                    if (selectStart >= 0 && selectEnd >= 0)
                    {
                        mouseKeepDown = false;
                    }
                    else
                    {
                        mouseKeepDown = true;
                        selectStart = -1;
                        selectEnd = -1;

                        // Sets the drag anchor to the character index under the pointer and
                        // records whether the pointer was past that character.
                        Mouse_Find_CurrIdx(new Point(e.X, e.Y));
                        mouseMove_OutRange = caret_OurRange;
                        selectStart = scr_CurrIdx;

                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Last seen pointer position; it is used to show the cursor only when the pointer has
        /// really moved.
        /// </summary>
        int mouse_X = 0;
        int mouse_Y = 0;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.X != mouse_X || e.Y != mouse_Y)
            {
                mouse_X = e.X;
                mouse_Y = e.Y;

                // Raises the ShowCursor display counter until it is non-negative, so the pointer
                // becomes visible however many times it was hidden.
                while ((ShowCursor(1) < 0))
                    ShowCursor(1);
            }
            if (Lst_LineInfo.Count > 0)
            {
                if (mouseKeepDown)
                {
                    // While dragging, old selection flags are cleared before the range between
                    // selectStart and the new pointer index is marked again.
                    Clear_SelectString(false);
                    Mouse_Find_CurrIdx(new Point(e.X, e.Y));

                    // Dragging above the top margin or below the bottom margin scrolls one line,
                    // with a 100 ms pause on the UI thread to limit the scroll speed. Downward
                    // scrolling stops once the index reaches the last character.
                    if (e.Y < MarginTop)
                    {
                        Thread.Sleep(100);
                        Line_Mouse_MoveUp(1);

                    }
                    else if (e.Y > this.Height - MarginTop && scr_CurrIdx + 1 < this.Text.Length)
                    {
                        Thread.Sleep(100);
                        Line_Mouse_MoveDown(1);
                    }

                    selectEnd = scr_CurrIdx;

                    if (selectEnd != -1 && selectStart >= 0)
                    {
                        if (selectStart <= selectEnd)
                        {
                            if (caret_OurRange)
                            {
                                // Includes the character under the pointer. For example, anchor 5
                                // and pointer index 8 past its character mark 5..8.
                                selectEnd = selectEnd + 1;
                            }
                            // Marks the half-open range selectStart..selectEnd-1; for a backward
                            // drag the range is selectEnd..selectStart-1.
                            for (int i = selectStart; i < selectEnd; i++)
                            {
                                this.Lst_CharInfo_Text[i].isSelect = true;
                            }
                        }
                        else if (selectStart > selectEnd)
                        {
                            if (mouseMove_OutRange)
                            {
                                selectStart = selectStart + 1;
                                mouseMove_OutRange = false;
                            }
                            for (int i = selectEnd; i < selectStart; i++)
                            {
                                this.Lst_CharInfo_Text[i].isSelect = true;
                            }
                        }
                        Invalidate();
                    }
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Release handling: a click on an existing selection clears it, a Shift release
                // extends it to the pointer, and otherwise the dragged range is turned into
                // selectString.
                if (this.Text.Length > 0 && Lst_LineInfo.Count > 0)
                {
                    if (selectStart >= 0 && selectEnd >= 0)
                    {
                        // Without a drag or Shift, a release clears the existing selection and
                        // places the caret at the pointer.
                        if (mouseKeepDown == false && shiftKeepDown == false)
                        {
                            Clear_SelectString(true);
                            Mouse_Find_CurrIdx(new Point(e.X, e.Y));
                        }
                        else
                        {
                            if (shiftKeepDown)
                            {
                                // With Shift held, the end anchor moves to the character under the
                                // pointer while the start anchor stays where it was.
                                Clear_SelectString(false);
                                Mouse_Find_CurrIdx(new Point(e.X, e.Y));
                                selectEnd = scr_CurrIdx;
                            }

                            if (selectStart >= 0 && selectEnd >= 0)
                            {
                                if (selectStart < selectEnd)
                                {
                                    for (int i = selectStart; i < selectEnd; i++)
                                    {
                                        this.Lst_CharInfo_Text[i].isSelect = true;
                                    }
                                    // Copies the half-open range, e.g. start 5 and end 9 give the
                                    // 4 characters at indices 5..8.
                                    this.selectString = SubString(selectStart, selectEnd - selectStart);
                                }
                                else if (selectStart > selectEnd)
                                {
                                    // When a backward selection would begin on the second half of
                                    // a two-character unit, it steps back one so the unit stays
                                    // whole.
                                    if (Lst_CharInfo_Text[selectEnd].byteInfo == 2)
                                    {
                                        selectEnd--;
                                    }

                                    for (int i = selectEnd; i < selectStart; i++)
                                    {
                                        this.Lst_CharInfo_Text[i].isSelect = true;
                                    }
                                    this.selectString = SubString(selectEnd, selectStart - selectEnd);
                                }
                                else//非拖拽
                                {
                                    // Equal anchors mean a click without movement, so the
                                    // selection is cancelled.
                                    selectStart = -1;
                                    selectEnd = -1;
                                }
                            }
                        }
                        Invalidate();
                    }
                    else
                    {
                        selectStart = -1;
                        selectEnd = -1;
                        selectString = string.Empty;
                    }

                    // Ends any drag and moves the caret, whatever branch ran above.
                    mouseKeepDown = false;
                    MyCaret_Updata();
                }
                // Records the caret x after every left-button release, even when the control has
                // no text.
                Caret_Old_X = Caret_X;
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            RestTimer();
            while (ShowCursor(1) < 0)
                ShowCursor(1);

            // A negative Delta means the wheel turned toward the user, so the view moves down
            // lineMoveNum lines; otherwise it moves up.
            if (e.Delta < 0)
            {
                Line_Mouse_MoveDown(lineMoveNum);
            }

            else
            {
                Line_Mouse_MoveUp(lineMoveNum);
            }

            base.OnMouseWheel(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            // On gaining focus, the caret is reset to the top-left margin corner before it is
            // shown.
            Caret_X = MarginLeft;
            Caret_Y = MarginTop;
            MyCaret_Updata();
            base.OnEnter(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            RestTimer();
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            while (ShowCursor(0) >= 0) ShowCursor(0);

            // Any key release clears both modifier flags.
            shiftKeepDown = false;
            ctrlKeepDown = false;


        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // Typing is ignored while ReadOnly or while Ctrl is held. Escape (27), Enter ('\r')
            // and Backspace (8) map to named actions, and every other character is inserted as
            // text. Escape does not set TextChange.
            if (ReadOnly == false && !ctrlKeepDown)
            {
                if (e.KeyChar == (char)27)
                {
                    this.EditAction("Eacape", string.Empty);
                }
                else if (e.KeyChar == '\r')
                {
                    EditAction("Enter", string.Empty);
                    TextChange = true;
                }
                else if (e.KeyChar == (char)8)
                {
                    EditAction("BackSpace", string.Empty);
                    TextChange = true;
                }
                else
                {
                    EditAction("Edit", e.KeyChar.ToString());
                    TextChange = true;
                }
            }

            // Marks every key press as handled, even an ignored one, so default processing does
            // not act on it.
            e.Handled = true;
        }
        #endregion

        #region 切换底层WinApi隐藏/显示光标
        /// <summary>
        /// Win32 caret functions; the caret belongs to the window's thread, and CreateCaret must
        /// run before ShowCaret or SetCaretPos have any effect.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);//创建一个新的插入符形状

        [DllImport("user32.dll")]
        private static extern bool ShowCaret(IntPtr hWnd);//显示光标

        [DllImport("User32.dll")]
        private static extern bool HideCaret(IntPtr hWnd);//隐藏光标

        [DllImport("User32.dll")]
        private static extern bool SetCaretPos(int x, int y);//设置光标位置

        [DllImport("user32.dll")]
        private static extern bool DestroyCaret();//销毁一个插入符形状
        #endregion

        /// <summary>
        /// Character index the caret or pointer last resolved to; Mouse_Find_CurrIdx leaves its
        /// result here.
        /// </summary>
        public int Scr_CurrIdx { get => scr_CurrIdx; set => scr_CurrIdx = value; }

        private int Caret_Line;
        private bool Caret_IsEnd;
        private int Caret_Old_X;

        private bool _ReadOnly = false;
        [Category("自定义分组")]
        [Description("设置文本是否只读")]
        [DefaultValue(false)]
        public bool ReadOnly { get => _ReadOnly; set { _ReadOnly = value; this.Invalidate(); } }

        private int scr_CurrIdx;

        /// <summary>
        /// Inclusive indices of the first and last characters OnPaint walks. OnPaint reads
        /// Lst_CharInfo_Text at Scr_End, so Scr_End must stay below its count.
        /// </summary>
        public int Scr_Start = 0;
        public int Scr_End = 0;

        public byte Alg_Line = 0;

        /// <summary>
        /// mouseKeepDown is true while a drag selection is under way; the Shift and Ctrl flags are
        /// cleared on every key release.
        /// </summary>
        private bool mouseKeepDown = false;
        private bool shiftKeepDown = false;
        private bool ctrlKeepDown = false;

        #region 输入法字符获取
        [DllImport("Imm32.dll")]
        public static extern IntPtr ImmGetContext(IntPtr hwnd);

        [DllImport("Imm32.dll")]
        public static extern bool ImmReleaseContext(IntPtr hwnd, IntPtr hIMC);

        [DllImport("Imm32.dll")]
        public static extern int ImmGetCompositionStringW(
                IntPtr hIMC,
                int dwIndex,
                byte[] lpBuf,
                int dwBuflen);
        /// <summary>
        /// Returns the finished IME result string for the window, or an empty string when there is
        /// none. The input context is always released in finally, even if reading throws.
        /// </summary>
        static string CurrentCompStr(IntPtr handle)
        {
            IntPtr imeContext = ImmGetContext(handle);
            try
            {
                const int GCS_RESULTSTR = 0x0800;
                // The first call passes a null buffer and length 0 and returns the result size in
                // bytes, not characters, e.g. 4 bytes for 2 characters.
                int strLen = ImmGetCompositionStringW(imeContext, GCS_RESULTSTR, null, 0);
                if (strLen > 0)
                {
                    byte[] buffer = new byte[strLen];
                    ImmGetCompositionStringW(imeContext, GCS_RESULTSTR, buffer, strLen);
                    // The buffer holds UTF-16 code units with no terminator, so Encoding.Unicode
                    // decodes exactly strLen / 2 characters.
                    return Encoding.Unicode.GetString(buffer);
                }

                return string.Empty;
            }
            finally
            {
                ImmReleaseContext(handle, imeContext);
            }
        }
        #endregion
    }
}
