/*
 * Gives code in ChaseWord.BaseFunc its message texts by fixed id. Each property is
 * expression-bodied, so every read fetches the string from class _ again and nothing is cached
 * here.
 */
namespace ChaseWord.BaseFunc
{
    /// <summary>
    ///   Message texts by id: MessageIdNNNNN is the string ChaseWord_NNNNN of the class <c>_</c>.
    /// </summary>
    internal static class MessageInfo
    {
        /// <summary>
        /// The ids jump (00010 to 00014, 00018 to 00096, then 00194). Only these fourteen are
        /// defined, so a new message needs both a line here and a ChaseWord_ member of the same
        /// number in _.
        /// </summary>
        internal static string MessageId00006 => global::ChaseWord._.ChaseWord_00006;
        internal static string MessageId00007 => global::ChaseWord._.ChaseWord_00007;
        internal static string MessageId00008 => global::ChaseWord._.ChaseWord_00008;
        internal static string MessageId00009 => global::ChaseWord._.ChaseWord_00009;
        internal static string MessageId00010 => global::ChaseWord._.ChaseWord_00010;
        internal static string MessageId00014 => global::ChaseWord._.ChaseWord_00014;
        internal static string MessageId00015 => global::ChaseWord._.ChaseWord_00015;
        internal static string MessageId00017 => global::ChaseWord._.ChaseWord_00017;
        internal static string MessageId00018 => global::ChaseWord._.ChaseWord_00018;
        internal static string MessageId00096 => global::ChaseWord._.ChaseWord_00096;
        internal static string MessageId00097 => global::ChaseWord._.ChaseWord_00097;
        internal static string MessageId00194 => global::ChaseWord._.ChaseWord_00194;
        internal static string MessageId00196 => global::ChaseWord._.ChaseWord_00196;
        internal static string MessageId00197 => global::ChaseWord._.ChaseWord_00197;
    }
}
