/*
 * Pairs a picture's index and name with its content held as a string, and the default constructor
 * gives index -1 and empty strings.
 */
namespace ChaseWord
{
    public class Cw_Picture
    {
        public int Pic_Index { get; set; }
        public string Pic_Name { get; set; }
        public string Pic_Stream { get; set; }
        public Cw_Picture() { Pic_Index = -1; Pic_Name = ""; Pic_Stream = ""; }
        public Cw_Picture(int pic_Index, string pic_Name, string pic_Stream)
        {
            Pic_Index = pic_Index;
            Pic_Name = pic_Name;
            Pic_Stream = pic_Stream;
        }
    }
}
