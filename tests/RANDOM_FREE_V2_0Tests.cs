/*
 * Holds the start input of RANDOM_FREE_V2_0 and checks that random numbers keep arriving on its
 * analog output, spaced by the MS parameter and bounded by ITEM, until the input is released.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Crestron.Logos.SplusObjects;
using UserModule_RANDOM_FREE_V2_0;
using Xunit;

namespace UserModuleTests
{
    public class RANDOM_FREE_V2_0Tests
    {
        [Fact]
        public async Task StartHeldPutsRandomNumbersOnOutEveryMsUntilReleased()
        {
            UserModuleClass_RANDOM_FREE_V2_0 module = new UserModuleClass_RANDOM_FREE_V2_0( "RANDOM", "1", CrestronStringEncoding.eEncodingASCII );
            module.LogosSplusInitialize();
            module.m_ParameterList[10].Value = 10;  // MS
            module.m_ParameterList[11].Value = 4;   // ITEM
            // Parameters are set between the two initialize calls, since the host must set them
            // before LogosSimplSharpInitialize.
            module.LogosSimplSharpInitialize();
            ConcurrentQueue<ushort> numbers = new ConcurrentQueue<ushort>();
            module.OutputChanged += output => numbers.Enqueue( ( (AnalogOutput)output ).Value );

            Stopwatch held = Stopwatch.StartNew();
            module.m_DigitalInputList[0].Value = 1;
            Assert.True( SpinWait.SpinUntil( () => numbers.Count >= 16, 5000 ) );
            // Sixteen numbers span at least 15 pauses of MS = 10 ms, so at least 150 ms.
            Assert.True( held.ElapsedMilliseconds >= 15 * 10 );
            module.m_DigitalInputList[0].Value = 0;
            // The timeout makes an event loop that never ends fail the test instead of hanging it.
            await Task.Run( () => module.WaitForEvents( false ) ).WaitAsync( TimeSpan.FromSeconds( 2 ) );

            Assert.All( numbers, number => Assert.InRange( number, (ushort)0, (ushort)3 ) );
            Assert.True( numbers.Distinct().Count() > 1 );
        }
    }
}
