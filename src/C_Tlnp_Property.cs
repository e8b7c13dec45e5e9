/*
 * Holds the settings for the station layer, which a property grid edits through the category
 * attributes, and gives string-keyed access through SetProperty. The font is static and is shared
 * by every instance, while the color, level and version belong to each instance. The constructor
 * sets the version and then runs a one-time static setup that creates the font and loads
 * modual.xml from each subfolder of the application's modual folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.IO;

namespace renvofen.micaps3
{
    public class C_Tlnp_Property : C_ChartBase_Property
    {
        /// <summary>
        /// This is shared by all instances and is set true only after every modual.xml has loaded,
        /// so if a load throws, the next instance retries the whole setup.
        /// </summary>
        public static bool IsInitialized = false;
        static Font font;
        Color color;
        string appVersion;
        int level;
        C_Tlnp tlnp;

        public C_Tlnp_Property()
        {
            this.appVersion = "1.0";
            Initialize();
        }

        void Initialize()
        {
            if (IsInitialized)
                return;

            // The shared font is made once, so a later instance keeps the font the user chose.
            font = new Font("宋体", 9, FontStyle.Regular);
            string strModualPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "modual";
            DirectoryInfo[] modualDirectorys;
            DirectoryInfo pdoDirectory = new DirectoryInfo(strModualPath);
            // GetDirectories throws if the modual folder is absent, and the exception leaves the
            // constructor.
            modualDirectorys = pdoDirectory.GetDirectories();
            foreach (DirectoryInfo modualDirectory in modualDirectorys)
            {
                string modualFullPathdirectory = strModualPath + "\\" + modualDirectory.Name;
                string modualFilename = modualFullPathdirectory + "\\modual.xml";
                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                xd.Load(modualFilename);
                string dllName = GlobalRes.GetNodeValue(xd, "//Modual/TestFormatDllFile");
                dllName.ToUpper();
            }
            IsInitialized = true;
        }

        /// <summary>
        /// Only "color" with value "black" changes state. Other color values still return
        /// "implemented" and leave the color as it was, "font" returns "implemented" and changes
        /// nothing, and any other key returns "not implemented".
        /// </summary>
        public override string SetProperty(string key, string value)
        {
            string ret = "implemented";
            if (key == "color")
            {
                if (value == "black")
                {
                    color = Color.Black;
                }
            }
            else if (key != "font")
                ret = "not implemented";
            return ret;
        }

        #region property
        /// <summary>
        /// DefaultValue only affects how the grid marks and resets the value, because the field
        /// itself starts at 0.
        /// </summary>
        [CategoryAttribute("设置"), DefaultValueAttribute(1)]
        public int Level
        {
            get { return level; }
            set { level = value; }
        }
        [CategoryAttribute("设置")]
        public Font Font
        {
            get { return font; }
            // Writes the static field, so the change shows in every instance.
            set { font = value; }
        }

        [CategoryAttribute("设置")]
        public Color 气压值颜色
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// ReadOnly blocks editing in the grid only, and code can still assign through the setter.
        /// </summary>
        [CategoryAttribute("地面填图 版本1.0"), ReadOnly(true), DefaultValueAttribute("1.0")]
        public string AppVersion
        {
            get { return appVersion; }
            set { appVersion = value; }
        }
        #endregion

    }
}
