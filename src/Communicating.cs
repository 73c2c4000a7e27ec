/*
 * Shows a progress dialog while a serial transfer runs on monitoringThread. The constructor
 * subscribes OnBytesTransferred to the static SerialCommunication.BytesTransferredProgress event.
 * That handler only writes label text and counts into fields, and the 150 ms timer copies them
 * into label1 and progressBar1, so the controls are touched only from the tick. The caller must
 * assign monitoringThread for the dialog to close itself, because each tick checks whether that
 * thread has finished. FormClosing cancels every close until m_closeOK is set, which only the tick
 * and the cancel button do.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using NorreRen.Properties;

namespace NorreRen
{
	/// <summary>
	/// Summary description for Communicating.
	/// </summary>
	public class Communicating : Form
	{
        /// <summary>
        /// The tick closes the dialog once this is set and no longer alive; while it stays null,
        /// only the button can close the dialog.
        /// </summary>
        public Thread monitoringThread;

		/// <summary>
		/// Latest status text from OnBytesTransferred; null until the first report, so the label
		/// stays empty until then.
		/// </summary>
		string m_labelText;
		/// <summary>
		/// Progress bar maximum; while it is zero the tick leaves the bar in its designer marquee
		/// style.
		/// </summary>
		int m_totalBytes;
		int m_transferredBytes;
		/// <summary>
		/// Checked by FormClosing; only the tick and button1_Click set it before calling Close.
		/// </summary>
		bool m_closeOK;

		public Communicating ( bool hideCancel = false )
        {
            // When Program.RecoverPort is set, the dialog opens centered on the screen.
            if (Program.RecoverPort != null)
            {
                StartPosition = FormStartPosition.CenterScreen;
            }

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            timer1.Start();
			label1.Text = "";
			
			label1.TextAlign = ContentAlignment.MiddleCenter;
			label1.Visible = true;

			// Static event subscription; Dispose removes it again.
			SerialCommunication.BytesTransferredProgress += new BytesTransferredProgressHandler ( OnBytesTransferred );

			if ( hideCancel )
			{
				this.button1.Visible = false;
			}
		}

		private void timer1_Tick ( object sender, EventArgs e )
		{
			if ( m_labelText != null )
			{
				label1.Text = m_labelText;
			}

			if ( m_totalBytes != 0 )
			{
				try
				{
					progressBar1.Style = ProgressBarStyle.Blocks;
					
					// Clamps so Value stays below Maximum, and also writes the clamped count back:
					// total 512 and transferred 512 give Value 511.
					if ( m_transferredBytes >= m_totalBytes )
					{
						m_transferredBytes = m_totalBytes - 1;
					}

					progressBar1.Maximum = m_totalBytes;
					progressBar1.Value = m_transferredBytes;
				}
				catch ( Exception )
				{
					// Setting Maximum or Value throws if the count falls outside the bar's range,
					// for example a negative count; the bar then falls back to marquee.
					progressBar1.Style = ProgressBarStyle.Marquee;
				}
			}

			if ( monitoringThread != null && monitoringThread.IsAlive == false )
			{
				// Close this dialog.
				this.timer1.Stop();
				m_closeOK = true;
				this.Close();
			}
        }

		/// <summary>
		/// The sign of tb selects the mode. Zero shows the byte count with no total. Positive is a
		/// byte total. Negative is a block total that is negated. For example, bt 3 and tb -10 show
		/// "3 / 10" blocks, with maximum 10 and value 3. Both arguments must be boxed ints, or the
		/// casts throw.
		/// </summary>
		private void OnBytesTransferred ( object o, object bt, object tb )
		{
			int totalBytes = (int)tb ;
			if ( totalBytes == 0 )
			{
				m_labelText = Resources.MlabelText + (int)bt + Resources.Bytes;
			}
			else if ( totalBytes > 0 )
			{
				m_labelText = Resources.MlabelText + (int)bt + " / " + totalBytes + Resources.Bytes;
				m_totalBytes = totalBytes;
				m_transferredBytes = (int)bt;
			}
			else if ( totalBytes < 0 )
			{
				m_labelText = Resources.MLabelText2 + (int)bt + " / " + -totalBytes + Resources.Blocks;
				m_totalBytes = -totalBytes;
				m_transferredBytes = (int)bt;
			}
        }

		private void Communicating_Load ( object sender, EventArgs e )
		{
		}

		private void Communicating_FormClosing ( object sender, FormClosingEventArgs e )
		{
			// Any close attempt made while m_closeOK is false is cancelled, so the dialog cannot
			// be dismissed by other means.
			if ( m_closeOK == false )
			{
				e.Cancel = true;
			}
		}

		private void button1_Click ( object sender, System.EventArgs e )
		{
			// This closes the dialog only; monitoringThread runs on.
			m_closeOK = true;
			this.Close();
		}

		#region Windows Forms Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
		/// <summary> Clean up any resources being used. </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The event is static, so the handler is removed here or the dialog stays alive.
				SerialCommunication.BytesTransferredProgress -= new BytesTransferredProgressHandler ( OnBytesTransferred );
                if(components != null)
				{
					components.Dispose ();
				}
			}

			base.Dispose( disposing );
		}


		#region Visual Studio generated dialog code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container ();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Communicating));
			this.button1 = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// timer1
			// 
			this.timer1.Interval = 150;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// Communicating
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button1;
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Communicating";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Communicating_FormClosing);
			this.Load += new System.EventHandler(this.Communicating_Load);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
