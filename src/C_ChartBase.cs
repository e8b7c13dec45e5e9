using System;
using System.Drawing;

namespace renvofen.micaps3
{
    /// <summary>
    /// The base of a chart layer. The layer draws through map, which turns degrees into pixels.
    /// </summary>
    public abstract class C_ChartBase
    {
        public string RegisteredName;
        public C_Map map = new C_Map();

        public abstract int Z_Order { get; set; }
        public abstract Object GetPropertyInstance();
        public abstract string Description();
        public abstract void Draw(Graphics pDC);
        public abstract DateTime NextDateTime();
        public abstract DateTime PreviousDateTime();
        public abstract string ReadXmlFile(string filename);
        public abstract string ReadFile(string filename);
        public abstract string ReadDB(Object obj);
        public abstract void AddLayer(System.Collections.ArrayList list);
        public abstract DateTime getDateTimeFromFilename(string filename, out DateTime basetime, out int fcstminutes);
        public abstract string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, DateTime specialTime, out double realInterval);
    }

    /// <summary>
    /// The base of a layer's property object.
    /// </summary>
    public abstract class C_ChartBase_Property
    {
        public abstract string SetProperty(string key, string value);
    }

    /// <summary>
    /// The entry that a layer puts into a chart's layer list.
    /// </summary>
    public class LayerZOrder
    {
        public C_ChartBase obj;
        public int zOrder;
    }
}
