using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The reads raise one static event, and the dialog listens to it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorreRen.Tests
{
    /// <summary>
    /// The radar's answer read into the grid's object, the settings' converter, the progress
    /// dialog, and the rules of DeviceProperties.
    /// </summary>
    public class NorreRenTests
    {
        const string Answer = "Speed=-0.80\nVehicleDetection=receding\nDataProtocol485=modbus_rtu\n"
            + "TiltAngle=12\nAngleCompensation=true\nEND\n";

        static MemoryStream AnswerStream()
        {
            return new MemoryStream(Encoding.ASCII.GetBytes(Answer));
        }

        /// <summary>
        /// Each kind of item lands where the grid reads it, and progress counts the lines.
        /// </summary>
        [Fact]
        public void ReadPropertiesFillsTheGridObject()
        {
            DeviceProperties properties = new DeviceProperties();
            List<string> progress = new List<string>();
            BytesTransferredProgressHandler handler = (o, bt, tb) => progress.Add(bt + "/" + tb);
            SerialCommunication.BytesTransferredProgress += handler;
            try
            {
                SerialCommunication.ReadProperties(AnswerStream(), properties);
            }
            finally
            {
                SerialCommunication.BytesTransferredProgress -= handler;
            }

            Assert.Equal("0.80", properties.Speed);
            Assert.Equal("去水", properties.WaterDirection);
            Assert.Equal(VehicleDetectionE.receding, properties.VehicleDetection);
            Assert.Equal(DataProtocol485E.modbus_rtu, properties.DataProtocol485);
            Assert.Equal(12, properties.TiltAngle);
            Assert.True(properties.AngleCompensation);
            Assert.Equal(new[] { "12/0", "38/0", "65/0", "78/0", "101/0" }, progress);
        }

        /// <summary>
        /// The grid's converter shows a setting by its description and maps text back.
        /// </summary>
        [Fact]
        public void SettingsConvertByDescription()
        {
            TypeConverter converter = TypeDescriptor.GetProperties(new DeviceProperties())["VehicleDetection"].Converter;

            Assert.Equal("双向", converter.ConvertTo(VehicleDetectionE.both, typeof(string)));
            Assert.Equal(VehicleDetectionE.receding, converter.ConvertFrom("去水"));
            Assert.Equal(VehicleDetectionE.approaching, converter.ConvertFrom("approaching"));
            Assert.Throws<ArgumentException>(() => converter.ConvertFrom("上游"));
        }

        /// <summary>
        /// The dialog closes itself when its read ends, showing the bytes received.
        /// </summary>
        [Fact]
        public void DialogClosesWhenTheReadEnds()
        {
            DeviceProperties properties = new DeviceProperties();
            using (Communicating dialog = new Communicating())
            {
                dialog.monitoringThread = new Thread(() => SerialCommunication.ReadProperties(AnswerStream(), properties));
                dialog.monitoringThread.IsBackground = true;
                dialog.monitoringThread.Start();
                dialog.ShowDialog();

                Assert.Equal("已接收 101 字节", dialog.Controls["label1"].Text);
            }
        }

        /// <summary>
        /// The speed's sign gives the direction; short speeds and unknown protocols are kept out.
        /// </summary>
        [Fact]
        public void DevicePropertiesRules()
        {
            DeviceProperties properties = new DeviceProperties();
            properties.SetSpeed("+");
            Assert.Equal("-", properties.Speed);
            Assert.Equal("来水", properties.WaterDirection);
            properties.SetSpeed("");
            Assert.Equal("-", properties.Speed);
            Assert.Equal("-", properties.WaterDirection);

            properties.SetDataProtocol485("modbus_rtu");
            properties.SetDataProtocol485("HS");
            Assert.Equal(DataProtocol485E.modbus_rtu, properties.DataProtocol485);
        }
    }
}
