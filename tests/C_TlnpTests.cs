/*
 * xUnit tests of C_Tlnp that write small station files to temporary paths and check parsing of two
 * file layouts, property keys, time decoding from file names, nearest-file lookup, layer
 * registration and drawing. They use only the public fields and methods that C_Tlnp exposes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Xunit;

namespace renvofen.micaps3
{
    public class C_TlnpTests
    {
        static string WriteFile(string text)
        {
            string filename = Path.GetTempFileName();
            File.WriteAllText(filename, text);
            return filename;
        }

        [Fact]
        public void ReadFileTakesRecordsOfTheSecondLayout()
        {
            C_Tlnp tlnp = new C_Tlnp();
            // After the header, records read "5 1 id lat lon". Only 54511 and the second 58362
            // line are expected: the record starting with 6 and the 40000 record are not counted.
            // A missing file is expected to give "File Not Exist".
            string filename = WriteFile("0 stations 3\n5 1 54511 39.80 116.47\n5 1 40000 30.00 100.00\n6 1 58362 31.40 121.45\n5 1 58362 31.40 121.45\n");
            Assert.Equal("Sucess", tlnp.ReadFile(filename));
            Assert.Equal(2, tlnp.tlnpStationSum);
            Assert.Equal(new string[] { "54511", "58362" }, new string[] { tlnp.tlnpStation[0], tlnp.tlnpStation[1] });
            Assert.Equal(116.47f, tlnp.tlnpLon[0]);
            Assert.Equal(31.40f, tlnp.tlnpLat[1]);
            Assert.Equal("File Not Exist", tlnp.ReadFile(filename + ".none"));
        }

        [Fact]
        public void ReadFileTakesADiamond5File()
        {
            C_Tlnp tlnp = new C_Tlnp();
            // In the diamond 5 layout, a time line follows the header and records read "5 id lon
            // lat", with longitude before latitude. The trailing blank lines must not add
            // stations.
            string filename = WriteFile("0 diamond 5 stations\n13 12 13 08 2\n5 54511 116.47 39.80\n5 58362 121.45 31.40\n\n\n");
            Assert.Equal("Sucess", tlnp.ReadFile(filename));
            Assert.Equal(2, tlnp.tlnpStationSum);
            Assert.Equal(new string[] { "54511", "58362" }, new string[] { tlnp.tlnpStation[0], tlnp.tlnpStation[1] });
            Assert.Equal(116.47f, tlnp.tlnpLon[0]);
            Assert.Equal(39.80f, tlnp.tlnpLat[0]);
            Assert.Equal(121.45f, tlnp.tlnpLon[1]);
            Assert.Equal(31.40f, tlnp.tlnpLat[1]);
        }

        [Fact]
        public void SetPropertyTakesColorAndFont()
        {
            C_ChartBase_Property property = (C_ChartBase_Property)new C_Tlnp().GetPropertyInstance();
            Assert.Equal("implemented", property.SetProperty("color", "black"));
            Assert.Equal(Color.Black, ((C_Tlnp_Property)property).气压值颜色);
            // "red" is accepted as a key value, yet the colour is expected to stay black.
            Assert.Equal("implemented", property.SetProperty("color", "red"));
            Assert.Equal(Color.Black, ((C_Tlnp_Property)property).气压值颜色);
            Assert.Equal("implemented", property.SetProperty("font", "宋体"));
            // An unknown key gives "not implemented" instead of throwing.
            Assert.Equal("not implemented", property.SetProperty("level", "2"));
        }

        [Fact]
        public void GetDateTimeFromFilenameReadsTwelveCharacterNames()
        {
            C_Tlnp tlnp = new C_Tlnp();
            DateTime basetime;
            int fcstminutes;
            // The directory part is ignored. "01100808.024" means base 2001-10-08 08:00 plus 24
            // hours, so fcstminutes is 1440 and the valid time is 2001-10-09 08:00.
            Assert.Equal(new DateTime(2001, 10, 9, 8, 0, 0), tlnp.getDateTimeFromFilename("data\\01100808.024", out basetime, out fcstminutes));
            Assert.Equal(new DateTime(2001, 10, 8, 8, 0, 0), basetime);
            Assert.Equal(1440, fcstminutes);
            // An 11-character name gives default values: 0001-01-01, DateTime.MinValue and -1.
            Assert.Equal(new DateTime(1, 1, 1), tlnp.getDateTimeFromFilename("01100808.24", out basetime, out fcstminutes));
            Assert.Equal(DateTime.MinValue, basetime);
            Assert.Equal(-1, fcstminutes);
        }

        [Fact]
        public void GetFilenameByTimeIntervalFindsTheNearestFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (string name in new string[] { "01100808.000", "01100808.006", "01100808.012" })
                File.WriteAllText(folder + "/" + name, "");
            C_Tlnp tlnp = new C_Tlnp();
            double realInterval;
            // Files valid at 08:00, 14:00 and 20:00 lie 300, 60 and 420 minutes from 13:00, so the
            // 006 file wins with an interval of 60.
            Assert.Equal(folder + "/01100808.006", tlnp.getFilenameByTimeInterval(folder + "/01100808.000", 0, new DateTime(2001, 10, 8, 13, 0, 0), out realInterval));
            Assert.Equal(60, realInterval);
            // A file whose name does not match the pattern must not change the result.
            File.WriteAllText(folder + "/00.txt", "");
            Assert.Equal(folder + "/01100808.006", tlnp.getFilenameByTimeInterval(folder + "/01100808.000", 0, new DateTime(2001, 10, 8, 13, 0, 0), out realInterval));
            Directory.CreateDirectory(folder + "/other");
            File.WriteAllText(folder + "/other/00.txt", "");
            // A folder holding only unmatched names gives "--".
            Assert.Equal("--", tlnp.getFilenameByTimeInterval(folder + "/other/00.txt", 0, new DateTime(2001, 10, 8, 13, 0, 0), out realInterval));
        }

        [Fact]
        public void AddLayerHandsOnZOrder()
        {
            C_Tlnp tlnp = new C_Tlnp();
            ArrayList list = new ArrayList();
            tlnp.Z_Order = 300;
            tlnp.AddLayer(list);
            // AddLayer records Z_Order at call time, so the later change leaves the entry at 300.
            tlnp.Z_Order = 150;
            Assert.Same(tlnp, ((LayerZOrder)list[0]).obj);
            Assert.Equal(300, ((LayerZOrder)list[0]).zOrder);
        }

        [Fact]
        public void DrawPutsABlackDotOnEachStation()
        {
            C_Tlnp tlnp = new C_Tlnp();
            tlnp.ReadFile(WriteFile("0 stations 2\n5 1 54511 39.80 116.47\n5 1 56294 30.67 104.02\n"));
            ArrayList list = new ArrayList();
            tlnp.AddLayer(list);
            Bitmap bitmap = new Bitmap(350, 250);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.White);
            C_ChartBase layer = ((LayerZOrder)list[0]).obj;
            // With a 350×250 map, 116.47E 39.80N projects to (232.35, 101) and 104.02E 30.67N to
            // (170.1, 146.65). The black pixel is checked at the truncated coordinates, while the
            // corner at (10, 10) must stay white.
            layer.map.width = bitmap.Width;
            layer.map.height = bitmap.Height;
            layer.Draw(graphics);
            float x = 0, y = 0;
            for (int i = 0; i < tlnp.tlnpStationSum; i++)
            {
                layer.map.MemTY(tlnp.tlnpLon[i], tlnp.tlnpLat[i], ref x, ref y);
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel((int)x, (int)y).ToArgb());
            }
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(10, 10).ToArgb());
        }
    }
}
