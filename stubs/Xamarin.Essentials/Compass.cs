// Stand-in for Xamarin.Essentials.Compass: the headless phone's compass reads the heading the phone
// stand-in is given (Compass.SetHeading, the text screen's "compass DEG" command).
using System;

namespace Xamarin.Essentials
{
    public enum SensorSpeed { Default, UI, Game, Fastest }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public readonly struct CompassData
    {
        public CompassData(double headingMagneticNorth) { HeadingMagneticNorth = headingMagneticNorth; }
        public double HeadingMagneticNorth { get; }
    }

    public class CompassChangedEventArgs : EventArgs
    {
        public CompassChangedEventArgs(CompassData reading) { Reading = reading; }
        public CompassData Reading { get; }
    }

    public static class Compass
    {
        public static bool IsMonitoring { get; private set; }

        // The heading the phone stand-in is given (its "compass DEG" command), as a device's sensor
        // measures it; null until one is given, and then no readings arrive.
        static double? heading;

        public static event EventHandler<CompassChangedEventArgs> ReadingChanged;

        public static void Start(SensorSpeed sensorSpeed) => Start(sensorSpeed, false);

        public static void Start(SensorSpeed sensorSpeed, bool applyLowPassFilter)
        {
            IsMonitoring = true;
            Report();
        }

        public static void Stop() => IsMonitoring = false;

        /// <summary>The device turns to this heading (degrees from magnetic north): a reading while monitoring.</summary>
        public static void SetHeading(double degrees)
        {
            heading = (degrees % 360 + 360) % 360;
            Report();
        }

        static void Report()
        {
            if (IsMonitoring && heading != null)
                ReadingChanged?.Invoke(null, new CompassChangedEventArgs(new CompassData(heading.Value)));
        }
    }
}
