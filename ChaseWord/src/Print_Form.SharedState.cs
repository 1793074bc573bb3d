/*
 * Static state for Print_Form that every instance shares: a settings object and a node list, each
 * created once.
 */
using System.Runtime.InteropServices;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using StringFormat = System.Drawing.StringFormat;

namespace ChaseWord;

public partial class Print_Form : Form
{
    public static string test = _.ChaseWord_00147;

    public static Cw_Globar_Var Cw = new();
    public static List<Cw_Node> prnNodeList = new();
}
