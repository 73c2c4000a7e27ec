/*
 * Holds one device's readings and settings for display in a property grid, grouped by the
 * Category, DisplayName and Description attributes. Readings are pushed in through the Set methods
 * and exposed by getter-only properties, so the grid shows them read-only. Settings are read/write
 * properties, and enum settings go through CustomEnumConverter so the grid lists each member by
 * its Description text. Some fields are written by both a Set method and a property setter, and
 * both paths hold the same single value.
 */
using System.ComponentModel;


namespace NorreRen
{
    public class DeviceProperties
    {
        private string firmwareVersion;
        private string pgaGain;
        private BaudRateE baudRate;
        private SpeedUnitsE speedUnits;
        private DataProtocolE dataProtocol;
        private DataProtocol485E dataProtocol485;
        private SendFrequencyE sendFrequency;
        private VehicleDetectionE vehicleDetection;
        private int pgaLevel;
        private int sensitivityLevel;
        private AlarmConfigE alarm1;
        private AlarmConfigE alarm2;
        private int speedLimit;
        private int canAddress;
        private CANSpeedE canSpeed;
        private int tiltAngle;
        /// <summary>
        /// Holds sign-prefixed text: the first character gives the direction and the rest is the
        /// value. Speed and WaterDirection both read it.
        /// </summary>
        private string speed;
        private string averageSpeed;
        private FilterEnabledE filterEnabled;
        private FilterTypeE filterType;
        private int filterLen;
        private OrientationE orientation;
        private bool angleCompensation;
        private int waterLevel;
        private int waterDischarge;

        public void SetWaterLevel(int wl)
        {
            waterLevel = wl;
        }

        public void SetWaterDischarge(int wd)
        {
            waterDischarge = wd;
        }

        /// <summary>
        /// Only the exact lowercase "nmea" changes the field; any other text keeps the previous
        /// value, which starts as the enum's default.
        /// </summary>
        public void SetDataProtocol(string dp)
        {
            if (dp == "nmea")
            {
                dataProtocol = DataProtocolE.nmea;
            }
        }

        /// <summary>
        /// Accepts exactly "hs" or "modbus_rtu"; any other text leaves dataProtocol485 unchanged.
        /// </summary>
        public void SetDataProtocol485(string dp)
        {
            if (dp == "hs")
            {
                dataProtocol485 = DataProtocol485E.hs;
            }
            if (dp == "modbus_rtu")
            {
                dataProtocol485 = DataProtocol485E.modbus_rtu;
            }
        }

        public void SetFirmwareVersion(string fv)
        {
            firmwareVersion = fv;
        }

        public void SetPGAGain(string pg)
        {
            pgaGain = pg;
        }

        public void SetTilt(int tilt)
        {
            tiltAngle = tilt;
        }

        public void SetSpeed(string s)
        {
            speed = s;
        }

        public void SetAverageSpeed(string s)
        {
            averageSpeed = s;
        }

        /// <summary>
        /// filterEnabled is written here but no property exposes it, so the grid never shows it.
        /// </summary>
        public void SetFilterEnabled(FilterEnabledE fe)
        {
            filterEnabled = fe;
        }

        public void SetFilterType(FilterTypeE ft)
        {
            filterType = ft;
        }

        public void SetFilterLen(int fl)
        {
            filterLen = fl;
        }

        public void SetOrientation(OrientationE o)
        {
            orientation = o;
        }

        public void SetAngleCompensation(bool a)
        {
            angleCompensation = a;
        }

        /// <summary>
        /// Getter-only, so the grid shows it read-only; SetFirmwareVersion is the only writer.
        /// Repaint asks the grid to redraw after this property changes.
        /// </summary>
        [Category("基本数据")]
        [DisplayName("固件版本")]
        [Description("显示雷达流速仪固件版本号")]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public string FirmwareVersion
        {
            get { return firmwareVersion; }
        }

        /// <summary>
        /// Read-only string reading filled by SetPGAGain; it is separate from the editable integer
        /// PGALevel.
        /// </summary>
        [Category("基本数据")]
        [DisplayName("PGA 增益")]
        [Description("显示当前信号放大器增益值")]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public string PGAGain
        {
            get { return pgaGain; }
        }

        [Category("基本数据")]
        [DisplayName("倾斜角度")]
        [Description("显示雷达流速仪相对与水平面的倾斜角度，雷达流速仪对测量速度进行角度修正")]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public int TiltAngle
        {
            get { return tiltAngle; }
        }

        [Category("基本数据")]
        [DisplayName("瞬时流速")]
        [Description("雷达流速仪测量到的瞬时流速")]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public string Speed
        {
            // Drops the leading sign, so "+1.25" becomes "1.25". Text of one character or less
            // gives "-". SetSpeed must be called before this is read, since the getter reads
            // speed.Length.
            get
            {
                if (speed.Length > 1)
                    return speed.Substring(1);
                else
                    return "-";
            }
        }

        [Category("基本数据")]
        [DisplayName("平均流速")]
        [Description("经过移动平均滤波后的平均流速")]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public string AverageSpeed
        {
            get { return averageSpeed; }
        }

        [Category("基本数据")]
        [DisplayName("水流方向")]
        [Description("显示侦测到的水流方向")]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public string WaterDirection
        {
            // Only the first character is checked. '+' gives the first label, and any other
            // character, such as '-', gives the second. Empty text gives "-". Like Speed, this
            // needs SetSpeed to have been called first.
            get
            {
                if (speed.Length > 0)
                {
                    if (speed[0] == '+')
                    {
                        return "来水";
                    }
                    else
                    {
                        return "去水";
                    }
                }
                else
                {
                    return "-";
                }
            }
        }

        /// <summary>
        /// Editable setting; CustomEnumConverter lets the grid show and accept each baud rate by
        /// its Description text rather than its member name.
        /// </summary>
        [Category("通讯")]
        [DisplayName("串口波特率")]
        [Description("所有雷达流速仪串口的波特率")]
        [RefreshPropertiesAttribute(RefreshProperties.None)]
        [TypeConverter(typeof(CustomEnumConverter))]
        public BaudRateE BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        /// <summary>
        /// Plain int with no range check, so the grid accepts any integer typed in.
        /// </summary>
        [Category("通讯")]
        [DisplayName("设备地址")]
        [Description("")]
        [RefreshPropertiesAttribute(RefreshProperties.None)]
        public int CANAddress
        {
            get { return canAddress; }
            set { canAddress = value; }
        }

        [Category("通讯")]
        [DisplayName("通讯协议 (RS-232)")]
        [Description("RS-232串口的通讯协议，出厂默认为NMEA协议")]
        [RefreshPropertiesAttribute(RefreshProperties.None)]
        [TypeConverter(typeof(CustomEnumConverter))]
        public DataProtocolE DataProtocol
        {
            get { return dataProtocol; }
            set { dataProtocol = value; }
        }

        [Category("通讯")]
        [DisplayName("通讯协议 (RS-485)")]
        [Description("RS-485串口的通讯协议，出厂默认为HS协议")]
        [RefreshPropertiesAttribute(RefreshProperties.None)]
        [TypeConverter(typeof(CustomEnumConverter))]
        public DataProtocol485E DataProtocol485
        {
            get { return dataProtocol485; }
            set { dataProtocol485 = value; }
        }

        [Category("其它")]
        [DisplayName("速度单位")]
        [Description("选择雷达流速仪速度输出单位为km/h或mph ")]
        [TypeConverter(typeof(CustomEnumConverter))]
        public SpeedUnitsE SpeedUnits
        {
            get { return speedUnits; }
            set { speedUnits = value; }
        }

        /// <summary>
        /// Shares the orientation field with SetOrientation, so the last writer through either path
        /// wins.
        /// </summary>
        [Category("其它")]
        [DisplayName("流速仪固定方向")]
        [Description("设置流速仪固定方向（是否90度翻转)")]
        [TypeConverter(typeof(CustomEnumConverter))]
        public OrientationE Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        [Category("侦测")]
        [DisplayName("水流方向过滤")]
        [Description("选择水流方向")]
        [TypeConverter(typeof(CustomEnumConverter))]
        public VehicleDetectionE VehicleDetection
        {
            get { return vehicleDetection; }
            set { vehicleDetection = value; }
        }

        /// <summary>
        /// A bool, so the grid offers a true/false choice; it shares its field with
        /// SetAngleCompensation.
        /// </summary>
        [Category("侦测")]
        [DisplayName("角度补偿")]
        [Description("打开/关闭自动角度补偿")]
        public bool AngleCompensation
        {
            get { return angleCompensation; }
            set { angleCompensation = value; }
        }

        /// <summary>
        /// Editable integer with no range check.
        /// </summary>
        [Category("侦测")]
        [DisplayName("PGA值")]
        [Description("选择PGA值(自动)")]
        public int PGALevel
        {
            get { return pgaLevel; }
            set { pgaLevel = value; }

        }

        [Category("侦测")]
        [DisplayName("灵敏度")]
        [Description("配置雷达流速仪灵敏度-高灵敏度可侦测到更远目标")]
        public int SensitivityLevel
        {
            get { return sensitivityLevel; }
            set { sensitivityLevel = value; }
        }

        /// <summary>
        /// Shares filterType with SetFilterType; the grid edits it through CustomEnumConverter.
        /// </summary>
        [Category("移动平均")]
        [DisplayName("滤波类型")]
        [Description("设置滤波算法")]
        [TypeConverter(typeof(CustomEnumConverter))]
        public FilterTypeE FilterType
        {
            get { return filterType; }
            set { filterType = value; }
        }

        /// <summary>
        /// Exposes filterLen, which SetFilterLen also writes; no range check is applied.
        /// </summary>
        [Category("移动平均")]
        [DisplayName("滤波长度")]
        [Description("设置滤波长度")]
        public int FilterLength
        {
            get { return filterLen; }
            set { filterLen = value; }
        }
    }
}
