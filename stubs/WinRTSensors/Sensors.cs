/*
 * Stand-in for the WinRT orientation sensors (Windows.Devices.Sensors SimpleOrientationSensor and
 * Inclinometer with their readings and event args, Windows.Foundation.TypedEventHandler), which
 * Mono lacks. GetDefault returns the sensor installed on this machine, none unless one was
 * installed with Install; Report plays the part of the hardware and raises the change events.
 */
using System;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Devices.Sensors
{
    using Windows.Foundation;

    public enum SimpleOrientation
    {
        NotRotated = 0,
        Rotated90DegreesCounterclockwise = 1,
        Rotated180DegreesCounterclockwise = 2,
        Rotated270DegreesCounterclockwise = 3,
        Faceup = 4,
        Facedown = 5
    }

    public sealed class SimpleOrientationSensorOrientationChangedEventArgs
    {
        internal SimpleOrientationSensorOrientationChangedEventArgs(SimpleOrientation _orientation, DateTimeOffset _timestamp)
        {
            Orientation = _orientation;
            Timestamp = _timestamp;
        }
        public SimpleOrientation Orientation { get; private set; }
        public DateTimeOffset Timestamp { get; private set; }
    }

    public sealed class SimpleOrientationSensor
    {
        private static SimpleOrientationSensor s_default;
        private SimpleOrientation m_orientation;

        public static SimpleOrientationSensor GetDefault() { return s_default; }

        /// <summary>Installs (or with null removes) the machine's sensor.</summary>
        public static void Install(SimpleOrientationSensor _sensor) { s_default = _sensor; }

        /// <summary>
        /// WinRT gives no public constructor for this sensor and hands it out only through
        /// GetDefault; this stub lets one be built directly, starting at the given orientation.
        /// </summary>
        public SimpleOrientationSensor(SimpleOrientation _initial = SimpleOrientation.NotRotated) { m_orientation = _initial; }

        public SimpleOrientation GetCurrentOrientation() { return m_orientation; }

        public event TypedEventHandler<SimpleOrientationSensor, SimpleOrientationSensorOrientationChangedEventArgs> OrientationChanged;

        /// <summary>The device is turned; a change raises OrientationChanged.</summary>
        public void Report(SimpleOrientation _orientation)
        {
            if (_orientation == m_orientation)
                return;
            m_orientation = _orientation;
            var handler = OrientationChanged;
            if (handler != null)
                handler(this, new SimpleOrientationSensorOrientationChangedEventArgs(_orientation, DateTimeOffset.Now));
        }
    }

    public sealed class InclinometerReading
    {
        internal InclinometerReading(float _pitch, float _roll, float _yaw, DateTimeOffset _timestamp)
        {
            PitchDegrees = _pitch; RollDegrees = _roll; YawDegrees = _yaw; Timestamp = _timestamp;
        }
        public float PitchDegrees { get; private set; }
        public float RollDegrees { get; private set; }
        public float YawDegrees { get; private set; }
        public DateTimeOffset Timestamp { get; private set; }
    }

    public sealed class InclinometerReadingChangedEventArgs
    {
        internal InclinometerReadingChangedEventArgs(InclinometerReading _reading) { Reading = _reading; }
        public InclinometerReading Reading { get; private set; }
    }

    public sealed class Inclinometer
    {
        private static Inclinometer s_default;
        private InclinometerReading m_reading = new InclinometerReading(0, 0, 0, DateTimeOffset.Now);
        private uint m_reportInterval;
        private DateTimeOffset m_lastRaised = DateTimeOffset.MinValue;

        public static Inclinometer GetDefault() { return s_default; }

        public static void Install(Inclinometer _sensor) { s_default = _sensor; }

        /// <summary>
        /// WinRT takes MinimumReportInterval from the sensor hardware; in this stub it is whatever
        /// the constructor was given, 16 ms unless stated.
        /// </summary>
        public Inclinometer(uint _minimumReportInterval = 16) { MinimumReportInterval = _minimumReportInterval; }

        public uint MinimumReportInterval { get; private set; }

        /// <summary>Milliseconds between ReadingChanged events; values below the minimum are raised to it.</summary>
        public uint ReportInterval
        {
            get { return m_reportInterval; }
            set { m_reportInterval = Math.Max(value, MinimumReportInterval); }
        }

        public InclinometerReading GetCurrentReading() { return m_reading; }

        public event TypedEventHandler<Inclinometer, InclinometerReadingChangedEventArgs> ReadingChanged;

        /// <summary>A new reading; ReadingChanged is raised at most once per report interval.</summary>
        public void Report(float _pitch, float _roll, float _yaw)
        {
            var now = DateTimeOffset.Now;
            m_reading = new InclinometerReading(_pitch, _roll, _yaw, now);
            var handler = ReadingChanged;
            if (handler != null && (now - m_lastRaised).TotalMilliseconds >= m_reportInterval)
            {
                m_lastRaised = now;
                handler(this, new InclinometerReadingChangedEventArgs(m_reading));
            }
        }
    }
}
