using System.ComponentModel;

namespace NorreRen
{
    /// <summary>
    /// Baud rates of the radar's serial ports.
    /// </summary>
    public enum BaudRateE
    {
        [Description("2400")]
        b2400,
        [Description("4800")]
        b4800,
        [Description("9600")]
        b9600,
        [Description("19200")]
        b19200,
        [Description("38400")]
        b38400,
        [Description("57600")]
        b57600,
        [Description("115200")]
        b115200
    }

    /// <summary>
    /// Units of the speed output.
    /// </summary>
    public enum SpeedUnitsE
    {
        [Description("km/h")]
        kmh,
        [Description("mph")]
        mph
    }

    /// <summary>
    /// Protocol of the RS-232 port.
    /// </summary>
    public enum DataProtocolE
    {
        [Description("NMEA")]
        nmea
    }

    /// <summary>
    /// Protocol of the RS-485 port.
    /// </summary>
    public enum DataProtocol485E
    {
        [Description("HS")]
        hs,
        [Description("Modbus RTU")]
        modbus_rtu
    }

    /// <summary>
    /// Water directions the radar reports.
    /// </summary>
    public enum VehicleDetectionE
    {
        [Description("来水")]
        approaching,
        [Description("去水")]
        receding,
        [Description("双向")]
        both
    }

    /// <summary>
    /// How the radar is mounted.
    /// </summary>
    public enum OrientationE
    {
        [Description("正常")]
        normal,
        [Description("90度翻转")]
        rotated
    }

    /// <summary>
    /// Moving average algorithms.
    /// </summary>
    public enum FilterTypeE
    {
        [Description("简单移动平均")]
        simple,
        [Description("加权移动平均")]
        weighted
    }

    /// <summary>
    /// Whether the moving average filter is on.
    /// </summary>
    public enum FilterEnabledE
    {
        [Description("关闭")]
        off,
        [Description("打开")]
        on
    }

    /// <summary>
    /// Send frequency setting; no member is read in this program.
    /// </summary>
    public enum SendFrequencyE
    {
    }

    /// <summary>
    /// Alarm setting; no member is read in this program.
    /// </summary>
    public enum AlarmConfigE
    {
    }

    /// <summary>
    /// CAN bus speed setting; no member is read in this program.
    /// </summary>
    public enum CANSpeedE
    {
    }
}
