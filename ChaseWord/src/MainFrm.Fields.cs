using System.Text.RegularExpressions;

namespace ChaseWord
{
    public partial class MainFrm
    {
        /// <summary>The heading lines of the main text, as the outline was last built from it.</summary>
        public static MatchCollection G_Matches;

        /// <summary>The key of documents and settings saved without a user password.</summary>
        public static string Default_Code = "Thinking is future!";
    }
}
