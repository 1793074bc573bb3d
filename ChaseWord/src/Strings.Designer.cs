namespace ChaseWord
{
    /// <summary>
    ///   The strings of the class <c>_</c> under this name.
    /// </summary>
    internal class Strings
    {

        internal static string ChaseWord_00173 => global::ChaseWord._.ChaseWord_00173;
    }
}
