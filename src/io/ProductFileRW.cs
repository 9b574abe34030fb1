/*
 * Stores and reads a single integer in prd.txt under the path from PathUtil. writeFile overwrites
 * the file. readProductKey parses the first line and throws if the file is missing or empty or its
 * text is not an integer.
 */
using QBTools.util;
using System;
using System.IO;

namespace QBTools.io
{
    class ProductFileRW
    {
        public static bool exists()
        {
            string path = PathUtil.getPath() + "\\prd.txt";
            return File.Exists(path);
        }

        public static void writeFile(int randomNumber)
        {
            string path = PathUtil.getPath() + "\\prd.txt";
            StreamWriter sw = new StreamWriter(path);
            sw.WriteLine(randomNumber);
            sw.Close();
        }

        public static int readProductKey() 
        {
            string path = PathUtil.getPath() + "\\prd.txt";
            using (TextReader tr = new StreamReader(path))
            {
                string read = tr.ReadLine();
                return Int32.Parse(read);
            }
        }
    }
}
