/*
 * Holds one picture's index, name and stream text as settable properties, filled either with
 * defaults or with values given at construction.
 */
namespace FileConvert
{
    public class Cw_Picture
    {
        public int Pic_Index { get; set; }
        public string Pic_Name { get; set; }
        public string Pic_Stream { get; set; }
        public Cw_Picture()
        {
            // Defaults are -1 and empty strings, so a default instance never holds null text.
            Pic_Index = -1;
            Pic_Name = "";
            Pic_Stream = "";
        }  
        public Cw_Picture(
            int pic_Index,
            string pic_Name,
            string pic_Stream
        ) 
        {
            // Arguments are stored as given, so null or negative values pass through unchecked.
            this.Pic_Index = pic_Index;
            this.Pic_Name = pic_Name;
            this.Pic_Stream = pic_Stream;
        }
    }
}
