/*
 * Returns the running executable's path with its last 12 characters removed.
 */
namespace QBTools.util
{
    class PathUtil
    {

        public static string getPath()
        {
            string path = System.Windows.Forms.Application.ExecutablePath;
            return path.Substring(0, path.Length - 12);
        }
    }
}
