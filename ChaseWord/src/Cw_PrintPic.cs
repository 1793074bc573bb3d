/*
 * Holds a picture for printing: its index, name, content string, width and height.
 */
namespace ChaseWord
{
    public class Cw_PrintPic
    {
        public int Pic_Index { get; set; }
        public string Pic_Name { get; set; }
        public string Pic_Stream { get; set; }
        public int Pic_Width { get; set; }
        public int Pic_Height { get; set; }
        /// <summary>
        /// Unlike Cw_Picture, the default leaves Pic_Stream null rather than empty, with index -1
        /// and zero width and height.
        /// </summary>
        public Cw_PrintPic() { Pic_Index = -1; Pic_Name = ""; Pic_Stream = null; Pic_Width = 0; Pic_Height = 0; }
        public Cw_PrintPic(int pic_Index, string pic_Name, string pic_Stream, int pic_Width, int pic_Height)
        {
            Pic_Index = pic_Index;
            Pic_Name = pic_Name;
            Pic_Stream = pic_Stream;
            Pic_Width = pic_Width;
            Pic_Height = pic_Height;
        }
    }
}
