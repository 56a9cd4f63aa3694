using System;
using System.Windows.Forms;

namespace Engine.Renderer.Example
{
    /// <summary>
    /// Shows a new particle system in a property grid.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Open a window whose property grid shows a new particle system.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = new ParticleSystem();
            Form form = new Form();
            form.Text = "Particle System";
            form.Controls.Add(grid);
            Application.Run(form);
        }
    }
}
