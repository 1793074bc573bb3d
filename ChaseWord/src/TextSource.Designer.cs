namespace ChaseWord
{
    /// <summary>
    ///   The strings of the class <c>_</c> under this name.
    /// </summary>
    internal class TextSource
    {

        internal static string ChaseWord_00018 => global::ChaseWord._.ChaseWord_00018;

        internal static string ChaseWord_00021 => global::ChaseWord._.ChaseWord_00021;

        internal static string ChaseWord_00048 => global::ChaseWord._.ChaseWord_00048;

        internal static string ChaseWord_00049 => global::ChaseWord._.ChaseWord_00049;

        internal static string ChaseWord_00050 => global::ChaseWord._.ChaseWord_00050;

        internal static string ChaseWord_00100 => global::ChaseWord._.ChaseWord_00100;
    }
}
