/*
 * Loads station positions from a text file into parallel arrays and draws each station as a small
 * black dot projected through the map. ReadFile checks that the file opens and reads its header,
 * then readTlnpFile parses the stations, and Draw uses the first tlnpStationSum entries. The
 * file-name helpers turn 12-character names into forecast times and pick the file in a folder that
 * lies nearest in time to a given moment. The z-order is static, so all instances share one layer
 * depth.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;

namespace renvofen.micaps3
{
    public class tlnpStationData
    {
        public int stationID;
        public float lon;
        public float lat;//度数
        public float height;
        public int dataLength;
        /// <summary>
        /// Each of the six series arrays is allocated with 100 slots when the object is built.
        /// </summary>
        public float[] pres = new float[100];
        public float[] hei = new float[100];
        public float[] temp = new float[100];
        public float[] dew = new float[100];
        public float[] dir = new float[100];
        public float[] velocity = new float[100];
        public tlnpStationData()
        {
        }
    }
    public class C_Tlnp : C_ChartBase
    {
        C_Tlnp_Property property;
        /// <summary>
        /// Being static, a value set through Z_Order on one instance applies to every instance, and
        /// AddLayer reads it at the moment it is called.
        /// </summary>
        protected static int z_order = 150;
        public C_Tlnp()
        {
            property = new C_Tlnp_Property();
            RegisteredName = "RENVOFEN_MICAPS3_TLNP";
        }
        public override int Z_Order { get { return z_order; } set { z_order = value; } }
        ~C_Tlnp()
        {

        }

        public override Object GetPropertyInstance()
        {
            return property;
        }

        public override string Description()
        {
            return "Tlnp ";
        }
        public int iyear, imonth, iday, ihour, total_stations;
        public string file_description;
        public int tlnpStationSum;
        /// <summary>
        /// These three arrays run in parallel and are valid only from index 0 to tlnpStationSum -
        /// 1. A file with more than 5000 stations throws IndexOutOfRangeException while it is being
        /// read.
        /// </summary>
        public string[] tlnpStation = new string[5000];
        public float[] tlnpLon = new float[5000];//度数
        public float[] tlnpLat = new float[5000];//度数

        /// <summary>
        /// MemTY writes the screen point into xx and yy, and the 4-by-4 box is shifted by 2 so the
        /// dot is centred there. A point at (100, 50) fills the box at (98, 48).
        /// </summary>
        public override void Draw(Graphics pDC)
        {
            float xx = 0, yy = 0;

            for (int jj = 0; jj < tlnpStationSum; jj++)
            {
                map.MemTY(tlnpLon[jj], tlnpLat[jj], ref xx, ref yy);
                pDC.FillEllipse(Brushes.Black, xx - 2, yy - 2, 4, 4);
            }
        }

        public override DateTime NextDateTime()
        { throw new Exception("The method or operation is not implemented."); }

        public override DateTime PreviousDateTime()
        { throw new Exception("The method or operation is not implemented."); }

        public override string ReadXmlFile(string filename)
        { throw new Exception("The method or operation is not implemented."); }
        public override string ReadFile(string filename)
        {

            StreamReader sr = null;
            try
            {
                // Any failure to open the file gives "File Not Exist" instead of an exception.
                sr = new StreamReader(File.OpenRead(filename), System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return "File Not Exist";
            }
            string line = sr.ReadLine();
            sr.Close();
            string[] strs = GlobalRes.ToStringArray(line);
            // Convert.ToInt32 runs first in this condition, so a header whose first field is not
            // an integer throws here. The file is then opened again by readTlnpFile.
            if (Convert.ToInt32(strs[0]) != 0 && strs[1] != "diamond" && strs[2] != "5")
            {
            }
            readTlnpFile(filename);

            return "Sucess";
        }
        /// <summary>
        /// Skips blank lines. Null comes back when the end of the stream comes first.
        /// </summary>
        public string getNextLine(StreamReader fileReader)
        {
            string line = fileReader.ReadLine();
            if (line == null)
                return null;
            while (line != null && line.Length < 1)
            {
                line = fileReader.ReadLine();
            }
            return line;
        }
        public void readTlnpFile(string filename)
        {
            string line;
            int iLine = 0;
            string[] strs;
            StreamReader sr = null;
            sr = new StreamReader(File.OpenRead(filename), System.Text.Encoding.Default);

            // Resetting the count makes a new read replace the earlier stations. Old array entries
            // past the new count remain but are never drawn.
            tlnpStationSum = 0;
            while (!sr.EndOfStream)
            {
                iLine++;
                line = sr.ReadLine();
                if (iLine == 1)
                {
                    strs = GlobalRes.ToStringArray(line);
                    // The header must have at least three fields, or indexing throws.
                    if (strs[1].Trim().ToUpper() == "DIAMOND" && strs[2].Trim() == "5")
                    {
                        // The first non-blank line after the header is read and dropped, and
                        // parsing starts at the line after it. A line "5 12345 110.5 30.2" stores
                        // id 12345, lon 110.5 and lat 30.2.
                        line = getNextLine(sr);
                        // This inner loop reads to the end of the stream, so the outer loop ends
                        // here.
                        while (!sr.EndOfStream)
                        {
                            line = getNextLine(sr);
                            if (line == null)
                                break;
                            strs = GlobalRes.ToStringArray(line);
                            if (strs[0] == "5")
                            {
                                tlnpStation[tlnpStationSum] = strs[1];
                                tlnpLat[tlnpStationSum] = Convert.ToSingle(strs[3]);
                                tlnpLon[tlnpStationSum] = Convert.ToSingle(strs[2]);
                                tlnpStationSum++;
                            }
                        }
                        // The stream is already at its end here, so this leaves the outer loop as
                        // well.
                        break;
                    }

                }
                // Every other line is also checked against the second layout, including a header
                // line that is not "diamond 5". In that layout, ids above 50000 sit in field 2, lat
                // in field 3 and lon in field 4.
                strs = GlobalRes.ToStringArray(line);
                if (strs[0] == "5")
                {
                    // A line "5 x 51000 40.1 80.2" stores id 51000, lat 40.1 and lon 80.2, while
                    // an id of exactly 50000 is skipped. A non-integer field 2 throws.
                    if (Convert.ToInt32(strs[2]) > 50000)
                    {
                        tlnpStation[tlnpStationSum] = strs[2];
                        tlnpLat[tlnpStationSum] = Convert.ToSingle(strs[3]);
                        tlnpLon[tlnpStationSum] = Convert.ToSingle(strs[4]);
                        tlnpStationSum++;
                    }
                }
            }
            sr.Dispose();
        }
        public override string ReadDB(Object obj)
        {
            return "not implemented";
        }
        public override void AddLayer(System.Collections.ArrayList list)
        {
            LayerZOrder zOrderData = new LayerZOrder();
            zOrderData.obj = this;
            // The current z_order is copied into the entry, so a later change does not alter
            // entries already added.
            zOrderData.zOrder = z_order;
            list.Add(zOrderData);
        }

        #region 文件名处理
        public override DateTime getDateTimeFromFilename(string filename, out DateTime basetime, out int fcstminutes)
        {
            // This sentinel equals DateTime.MinValue and is returned when the name is not 12
            // characters or fails to parse. getFilenameByTimeInterval compares against it. If the
            // date is invalid, fcstminutes has already been set, but basetime stays MinValue.
            DateTime dt = new DateTime(1, 1, 1, 0, 0, 0);
            // Only the text after the last '\\' or '/' is parsed. A name with neither is used whole.
            string shortfilename = filename.Substring(filename.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            basetime = DateTime.MinValue;
            fcstminutes = -1;
            if (shortfilename.Length == 12)
            {
                try
                {
                    //01100808.000
                    int year, month, day, hour;
                    int fcst;
                    // Characters 0-7 give YYMMDDHH, character 8 is skipped, and 9-11 give forecast
                    // hours. For example, HH=18 and FFF=012 give a basetime at 18:00 on that day,
                    // fcstminutes 720, and a return value 12 hours later.
                    year = Convert.ToInt32(shortfilename.Substring(0, 2)) + 2000;
                    month = Convert.ToInt32(shortfilename.Substring(2, 2));
                    day = Convert.ToInt32(shortfilename.Substring(4, 2));
                    hour = Convert.ToInt32(shortfilename.Substring(6, 2));
                    fcst = Convert.ToInt32(shortfilename.Substring(9, 3));
                    fcstminutes = fcst * 60;
                    dt = new DateTime(year, month, day);
                    dt = dt.AddHours(hour);
                    basetime = dt;
                    dt = dt.AddHours(fcst);
                }
                catch (Exception)
                {
                }
            }
            return dt;
        }
        public override string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, DateTime specialTime, out double realInterval)
        {
            // The input must contain a '\\' or '/', or Substring throws.
            string path = fullPathFile.Substring(0, fullPathFile.LastIndexOfAny(new char[] { '\\', '/' }));
            string[] sAllLinuxFiles = Directory.GetFiles(path, "*.*");
            // The strict comparison below keeps the earliest file in sorted order when two
            // intervals tie.
            Array.Sort(sAllLinuxFiles);
            DateTime tmpTime = new DateTime(1, 1, 1, 0, 0, 0);
            DateTime fileTime;
            string result = "--";
            int closeIndex = -1;
            TimeSpan ts;
            double interval, resultInterval = TimeSpan.MaxValue.TotalMinutes;
            DateTime basetime;
            int fcstminutes;
            for (int i = 0; i < sAllLinuxFiles.Length; i++)
            {
                fileTime = getDateTimeFromFilename(sAllLinuxFiles[i], out basetime, out fcstminutes);//得到图片的DateTime
                // Names that do not parse are passed over. If none parses, this returns "--" and
                // realInterval is TimeSpan.MaxValue in minutes.
                if (fileTime == tmpTime)
                {
                    continue;
                }
                ts = fileTime - specialTime;
                interval = ts.TotalMinutes;
                // The absolute value lets earlier and later files compete equally. With
                // specialTime at 12:00, files at 06:00 and 15:00 give 360 and 180 minutes, so the
                // 15:00 file wins with realInterval 180.
                if (interval < 0)
                    interval = -interval;
                if (resultInterval > interval)
                {
                    resultInterval = interval;
                    closeIndex = i;
                }
            }
            realInterval = resultInterval;
            if (closeIndex >= 0)
                result = sAllLinuxFiles[closeIndex];
            return result;
        }
        #endregion
    }
}
