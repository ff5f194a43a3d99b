// Stand-in for the SIMPL+ library functions that the modules call: truth tests, conversions,
// random numbers and delays.
using System.Globalization;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        /// <summary>
        /// Any non-zero value is true.
        /// </summary>
        public static bool TestForTrue( int value ) { return value != 0; }
        public static int BoolToInt( bool value ) { return value ? 1 : 0; }
        public static string ItoA( int value ) { return value.ToString( CultureInfo.InvariantCulture ); }

        /// <summary>
        /// A random number spread evenly over low..high, both included.
        /// </summary>
        public static ushort Random( ushort low, ushort high ) { return (ushort)System.Random.Shared.Next( low, high + 1 ); }

        /// <summary>
        /// Pauses the calling event for ms milliseconds; other work of the module goes on meanwhile.
        /// </summary>
        public static void Delay( int ms ) { SplusObject.Pause( ms ); }

        /// <summary>
        /// The 1-based slot, within its array, of the input that raised the event.
        /// </summary>
        public static int GetLastModifiedArrayIndex( SignalEventArgs args ) { return (int)args.ArraySlot; }
    }
}
