using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace NorreRen
{
    /// <summary>
    /// Reads the radar while the progress dialog shows, then shows what it read in a grid.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// A port being recovered; nothing in this program sets it.
        /// </summary>
        public static string RecoverPort;

        [STAThread]
        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "COM1";
            DeviceProperties properties = new DeviceProperties();
            Exception error = null;

            Communicating dialog = new Communicating();
            dialog.monitoringThread = new Thread(() =>
            {
                try
                {
                    SerialCommunication.ReadProperties(port, properties);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            dialog.monitoringThread.IsBackground = true;
            dialog.monitoringThread.Start();
            dialog.ShowDialog();
            dialog.Dispose();

            if (error != null)
            {
                // No such port, or a silent radar.
                MessageBox.Show(error.Message, "雷达流速仪", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (dialog.monitoringThread.IsAlive)
            {
                // Cancel was pressed; the background read ends with the program.
                return;
            }

            Form main = new Form();
            main.Text = "雷达流速仪 " + port;
            main.ClientSize = new Size(420, 480);
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = properties;
            main.Controls.Add(grid);
            Application.Run(main);
        }
    }
}
