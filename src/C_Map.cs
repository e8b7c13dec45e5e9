namespace renvofen.micaps3
{
    /// <summary>
    /// A linear projection of a longitude/latitude box onto a drawing area of width x height
    /// pixels, north at the top.
    /// </summary>
    public class C_Map
    {
        public float west = 70, east = 140, south = 10, north = 60;
        public float width = 700, height = 500;

        public void MemTY(float lon, float lat, ref float x, ref float y)
        {
            x = (lon - west) / (east - west) * width;
            y = (north - lat) / (north - south) * height;
        }
    }
}
