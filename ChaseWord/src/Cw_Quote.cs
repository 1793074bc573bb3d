/*
 * Holds a book's citation details: its name, its author in Book_Another and its publication info,
 * all empty strings by default.
 */
namespace ChaseWord
{
    public class Cw_Quote
    {
        public string Book_Name { get; set; }                   // 书名
        public string Book_Another { get; set; }                // 作者
        public string Book_ReleaseInfo { get; set; }            // 出版信息
        public Cw_Quote() { Book_Name = ""; Book_Another = ""; Book_ReleaseInfo = ""; }
        public Cw_Quote(string book_Name, string book_Another, string book_ReleaseInfo)
        {
            Book_Name = book_Name;
            Book_Another = book_Another;
            Book_ReleaseInfo = book_ReleaseInfo;
        }
    }
}
