/*
 * Wraps the Windows private-profile API so that one INI file, fixed by the path given at
 * construction, can be written and read by section and key. Every call goes straight to kernel32
 * with that path, and nothing is cached in this class.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace InfoWriter
{
    public class INI
    {
        public INI(string path)
        {
            sPath = path;
        }
        private string sPath = null;


        //声明读写INI文件的API函数
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def,
                                   StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// 写INI文件
        /// </summary>
        public void Write(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, this.sPath);
        }

        /// <summary>
        /// 读INI文件
        /// </summary>
        public string ReadValue(string section, string key)
        {
            // The 255-character buffer limits how much a read can return. The empty default means
            // a missing section or key yields "" rather than null.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, this.sPath);


            return temp.ToString();
        }
    }
}
