using Microsoft.Win32;

namespace ChaseWord
{
    //注册信息
    public class FileTypeRegInfo
    {
        public FileTypeRegInfo() { }
        /// <summary>
        /// Only ExtendName is set here. Description, IconPath and ExePath stay null until assigned.
        /// </summary>
        public FileTypeRegInfo(string extendName) { ExtendName = extendName; }
        /// <summary>
        /// 扩展名
        /// </summary>
        public string ExtendName { get; set; }
        /// <summary>
        /// 打开方式中的描述文本
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 图标文件
        /// </summary>
        public string IconPath { get; set; }
        /// <summary>
        /// 执行程序，一般为整个程序的全路径
        /// </summary>
        public string ExePath { get; set; }
    }
}
