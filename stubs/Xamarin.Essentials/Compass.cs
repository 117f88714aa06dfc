// Stand-in for Xamarin.Essentials.Compass: the headless phone has a compass that gives no readings.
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

        // Never raised: no readings arrive headless.
#pragma warning disable 67
        public static event EventHandler<CompassChangedEventArgs> ReadingChanged;
#pragma warning restore 67

        public static void Start(SensorSpeed sensorSpeed) => Start(sensorSpeed, false);
        public static void Start(SensorSpeed sensorSpeed, bool applyLowPassFilter) => IsMonitoring = true;
        public static void Stop() => IsMonitoring = false;
    }
}
