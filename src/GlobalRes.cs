using System.Text.RegularExpressions;
using System.Xml;

namespace renvofen.micaps3
{
    public static class GlobalRes
    {
        /// <summary>
        /// Splits a line at runs of blanks or tabs. A blank line gives one empty field.
        /// </summary>
        public static string[] ToStringArray(string line)
        {
            return Regex.Split(line.Trim(), "[ \t]+");
        }

        public static string GetNodeValue(XmlDocument xd, string xpath)
        {
            return xd.SelectSingleNode(xpath).InnerText;
        }
    }
}
