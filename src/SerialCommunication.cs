using System;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace NorreRen
{
    /// <summary>
    /// Reports progress: bt is the count so far, and the sign of tb gives the mode (see
    /// Communicating.OnBytesTransferred).
    /// </summary>
    public delegate void BytesTransferredProgressHandler(object o, object bt, object tb);

    /// <summary>
    /// Talks to the radar over its serial port.
    /// </summary>
    public static class SerialCommunication
    {
        /// <summary>
        /// Raised after each line of the radar's answer.
        /// </summary>
        public static event BytesTransferredProgressHandler BytesTransferredProgress;

        /// <summary>
        /// Asks the radar on portName for its readings and settings and fills properties. A
        /// silent radar ends in a TimeoutException.
        /// </summary>
        public static void ReadProperties(string portName, DeviceProperties properties)
        {
            using (SerialPort port = new SerialPort(portName))
            {
                port.ReadTimeout = 3000;
                port.Open();
                port.WriteLine("READ");
                ReadProperties(port.BaseStream, properties);
            }
        }

        /// <summary>
        /// Reads the radar's answer, one Name=value line per item up to END, into properties.
        /// </summary>
        public static void ReadProperties(Stream stream, DeviceProperties properties)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            int received = 0;
            string line;
            while ((line = reader.ReadLine()) != null && line != "END")
            {
                string[] item = line.Split(new char[] { '=' }, 2);
                string value = item.Length > 1 ? item[1] : "";
                switch (item[0])
                {
                    case "FirmwareVersion": properties.SetFirmwareVersion(value); break;
                    case "PGAGain": properties.SetPGAGain(value); break;
                    case "Speed": properties.SetSpeed(value); break;
                    case "AverageSpeed": properties.SetAverageSpeed(value); break;
                    case "TiltAngle": properties.SetTilt(int.Parse(value)); break;
                    case "FilterLength": properties.SetFilterLen(int.Parse(value)); break;
                    case "WaterLevel": properties.SetWaterLevel(int.Parse(value)); break;
                    case "WaterDischarge": properties.SetWaterDischarge(int.Parse(value)); break;
                    case "DataProtocol": properties.SetDataProtocol(value); break;
                    case "DataProtocol485": properties.SetDataProtocol485(value); break;
                    case "FilterEnabled": properties.SetFilterEnabled(Parse<FilterEnabledE>(value)); break;
                    case "FilterType": properties.SetFilterType(Parse<FilterTypeE>(value)); break;
                    case "Orientation": properties.SetOrientation(Parse<OrientationE>(value)); break;
                    case "AngleCompensation": properties.SetAngleCompensation(bool.Parse(value)); break;
                    case "BaudRate": properties.BaudRate = Parse<BaudRateE>(value); break;
                    case "SpeedUnits": properties.SpeedUnits = Parse<SpeedUnitsE>(value); break;
                    case "VehicleDetection": properties.VehicleDetection = Parse<VehicleDetectionE>(value); break;
                    case "CANAddress": properties.CANAddress = int.Parse(value); break;
                    case "PGALevel": properties.PGALevel = int.Parse(value); break;
                    case "SensitivityLevel": properties.SensitivityLevel = int.Parse(value); break;
                }

                // The total is not known, so tb is 0 and the dialog shows only the count.
                received += line.Length + 1;
                if (BytesTransferredProgress != null)
                {
                    BytesTransferredProgress(null, received, 0);
                }
            }
        }

        private static T Parse<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }
    }
}
