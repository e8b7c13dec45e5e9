/*
 * Reads the station file named by the first argument into a C_Tlnp layer and lets the layer add
 * itself to a layer list. It then shows a form with a white chart panel on the left and a
 * PropertyGrid on the right. The panel's Paint handler draws each listed layer, and the grid edits
 * the layer's property object.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    /// <summary>
    /// The chart window: the station file of the first argument drawn on the left, the layer's
    /// settings on the right.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            C_Tlnp tlnp = new C_Tlnp();
            string answer = tlnp.ReadFile(args[0]);
            ArrayList layers = new ArrayList();
            tlnp.AddLayer(layers);

            Form form = new Form();
            // The title joins the layer's description, the file path and the status string that
            // ReadFile returned.
            form.Text = tlnp.Description() + args[0] + " " + answer;
            form.Size = new Size(1000, 560);
            Panel chart = new Panel();
            chart.Dock = DockStyle.Fill;
            chart.BackColor = Color.White;
            chart.Paint += delegate(object sender, PaintEventArgs e)
            {
                foreach (LayerZOrder layer in layers)
                {
                    // Each layer's map is given the panel's current client size before Draw, so
                    // MemTY stretches the fixed longitude/latitude box over the whole panel.
                    layer.obj.map.width = chart.ClientSize.Width;
                    layer.obj.map.height = chart.ClientSize.Height;
                    layer.obj.Draw(e.Graphics);
                }
            };
            chart.Resize += delegate(object sender, EventArgs e)
            {
                // Resizing alone may not repaint the whole panel, so it is invalidated to redraw
                // every point at the new scale.
                chart.Invalidate();
            };
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Right;
            grid.Width = 280;
            grid.SelectedObject = tlnp.GetPropertyInstance();
            form.Controls.Add(chart);
            form.Controls.Add(grid);
            Application.Run(form);
        }
    }
}
