/*
 * Holds regular-expression patterns as constants: bracketed spans, symbol classes, numbers, inline
 * markup and list markers, plus the application title. The bracket patterns share one .NET
 * balancing-group shape. Each opening mark pushes an Open capture and each closing mark pops one.
 * The final conditional fails while any Open remains, so 【a【b】c】 matches whole with its nested
 * pair inside.
 */
namespace ChaseWord
{
    public static class Cw_RegexString
    {
        public const string pattern_User_A = @"【(?>[^【】\r\n]+|【(?<Open>)|】(?<-Open>))*(?(Open)(?!))】";
        public const string pattern_User_B = @"\[(?>[^\[\]\r\n]+|\[(?<Open>)|\](?<-Open>))*(?(Open)(?!))\]";
        public const string pattern_User_C = @"［(?>[^［］\r\n]+|［(?<Open>)|］(?<-Open>))*(?(Open)(?!))］";
        public const string pattern_Book_A = @"《(?>[^《》\r\n]+|《(?<Open>)|》(?<-Open>))*(?(Open)(?!))》";
        public const string pattern_Book_B = @"\<(?>[^<>\r\n]+|\<(?<Open>)|\>(?<-Open>))*(?(Open)(?!))\>";
        public const string pattern_Book_C = @"»(?>[^»«\r\n]+|»(?<Open>)|«(?<-Open>))*(?(Open)(?!))«";
        public const string pattern_Book_D = @"‹(?>[^‹›\r\n]+|‹(?<Open>)|›(?<-Open>))*(?(Open)(?!))›";
        /// <summary>
        /// Unlike the bracket patterns above, this class does not exclude line breaks, so a memo
        /// span can cross lines.
        /// </summary>
        public const string pattern_Memo = "◤(?>[^◤◥]+|◤(?<Open>)|◥(?<-Open>))*(?(Open)(?!))◥";
        /// <summary>
        /// Matches a whole line ending in an underscore and one digit from 1 to 5, allowing
        /// trailing carriage returns, such as "Title_3".
        /// </summary>
        public const string pattern_Summary = @"^.*_[1-5]\r*$";

        public const string reg_Symbol_First = @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^&＆»＜<／/\\＼～〜､＿„〟]+";
        public const string reg_Symbol_Last = @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+";

        public const string reg_Double = @"";
        public const string reg_Char = @"";
        public const string reg_Replace = @"\|+";

        public const string reg_WestChar = @"[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+";
        /// <summary>
        /// The first branch takes currency symbols, a signed integer and a tail of dots, digits and
        /// unit marks, so "$-12.5%" matches whole; the second covers forms starting at the dot,
        /// such as ".75".
        /// </summary>
        public const string reg_Number = @"(\p{Sc})*(-?\d+)(\.*\d*℃*%*％*‰*°*)?|(\p{Sc})*(-?\.\d*)(℃*%*％*‰*°*)";


        /// <summary>
        /// Each markup pattern needs a first character that is not a space or the marker, then
        /// lazily stops at the nearest closing marker, so "**a** and **b**" yields two matches.
        /// </summary>
        public const string pattern_md_Bold_Italic = @"\*{2}[^ |^\*].*?\*{2}|\*{1}[^ |^\*].*?\*{1}";
        public const string pattern_md_BoldItalic = @"_{1}[^ |^_].*?_{1}";
        public const string pattern_md_Italic = @"\*{1}[^ |^\*].*?\*{1}";
        public const string pattern_md_Bold = @"\*{2}[^ |^\*].*?\*{2}";
        public const string pattern_Second_Text = @"/{2}[^ |^/].*?/{2}";

        public const string pattern_md_Strikeout = @"={2}[^ |^=].*?={2}";
        public const string pattern_md_Underline = @"\-{2}[^ |^\-].*?\-{2}";
        public const string pattern_md_Foucs = @"`{2}[^ |^`].*?`{2}";

        public const string pattern_md_WaveLine = @"~{2}[^ |^~].*?~{2}";

        public const string pattern_Rule_WestChar = @"([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+(\.{1}|'{1}))+[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+|\-*[1-9][0-9]*°[1-9][0-9]+'{1}[1-9][0-9]*\""\-[1-9][0-9]*[d][1-9][0-9]*[m][0-9]+[s]|\-[1-9][0-9]*°[1-9][0-9]*\.[0-9]+'\-[1-9][0-9]*[d][1-9][0-9]*\.[0-9]+[m]|\-[1-9][0-9]\.[1-9][0-9]*°\-[1-9][0-9]*\.[1-9][0-9]*[d]|[1-9][0-9]*°N,[1-9][0-9]*°'*[E]|(am|AM|pm|PM)*[0-9]{2}:[0-9]{2}:[0-9]{2}(am|AM|pm|PM)*";

        public const string pattern_Rule_Math = @"([0-9]\.{1}[0-9]*)|([0-9]\+{1}[0-9]*)|([0-9]/{1}[0-9]*)|([0-9]\*{1}[0-9]*)|([0-9]\-{1}[0-9]*)";
        public const string pattern_Rule_Currency = @"\p{Sc}";
        public const string reg_Vert_List_First = @"[·【（『「《]";
        public const string reg_Vert_List_Last = @"[】）』」》：、，；。？！…]";

        /// <summary>
        /// Matches a list marker followed by at least one space: Roman numerals, single letters,
        /// digits, Chinese numerals or stem-and-branch ordinals, some with section words, each with
        /// one optional closing mark. The single-letter class leaves out I, V and X, so those fall
        /// to the Roman branch.
        /// </summary>
        public const string reg_Menu_Print_Split = @"(\b[XxVvIi]+\b[\.·、:：\)）]{0,1} +)|((\b[A-HJ-UWYZa-hj-uwyz]\b){1}[\.·、:：\)）]{0,1} +)|([0-9]+[\.·、:：\)）]{0,1} +)|([一二三四五六七八九十百千万零壹贰叁肆伍拾陆柒捌玖拾佰仟萬]+[部分份篇编編章小节節回纲目幕折段单元课綱幕單課]*[\.·、:：\)）]{0,1} +)|([0-9]+[部分份篇编編章小节節回纲目幕折段单元课綱幕單課]*[\.·、:：\)）]{0,1} +)|([ⅠⅡⅢⅣⅤⅥⅦⅧⅨⅩⅪⅫⅰⅱⅲⅳⅴⅵⅶⅷⅸⅹ]+[部分份篇编編章小节節回纲目幕折段单元课綱幕單課]*[\.·、:：\)）]{0,1} +)|([A-Za-z]+[部分份篇编編章小节節回纲目幕折段单元课綱幕單課]+[\.·、:：\)）]{0,1} +)|([甲乙丙丁戊己庚辛壬癸子丑寅卯辰巳午未申酉戌亥]+[\.·、:：\)）]{0,1} +)";
        public const string appName = "逐墨 -  ChaseWord";
    }
}
