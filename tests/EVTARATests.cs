/*
 * Tests build EVTARA as the host does and check the strings it puts on its output for each input
 * they set. Each test gets a fresh module, so every digital input starts at 0. Push and Set wait
 * until every raised event has ended before returning, so the collected strings are complete and
 * in order when asserted.
 */
using System.Collections.Generic;
using Crestron.Logos.SplusObjects;
using UserModule_EVTARA;
using Xunit;

namespace UserModuleTests
{
    /// <summary>
    /// EVTARA built as the host builds it, with every string that TX$ sends collected.
    /// </summary>
    public class EVTARATests
    {
        readonly UserModuleClass_EVTARA m_module = new UserModuleClass_EVTARA( "EVTARA", "1", CrestronStringEncoding.eEncodingASCII );
        readonly List<string> m_sent = new List<string>();

        public EVTARATests()
        {
            m_module.LogosSplusInitialize();
            m_module.LogosSimplSharpInitialize();
            // Every output is taken to be a string output; this handler runs on the event's own
            // thread.
            m_module.OutputChanged += output => m_sent.Add( ( (StringOutput)output ).Value );
        }

        void Push( uint index )
        {
            m_module.m_DigitalInputList[index].Value = 1;
            // Only a change from 0 to 1 raises the push handlers, so a second push of the same
            // index in one test raises nothing.
            m_module.WaitForEvents( false );
        }

        void Set( uint index, ushort value )
        {
            m_module.m_AnalogInputList[index].UshortValue = value;
            m_module.WaitForEvents( false );
        }

        [Fact]
        public void AutoPushSendsAuto()
        {
            Push( 0 );
            Assert.Equal( new[] { "Auto\r\n" }, m_sent );
        }

        [Fact]
        public void CutPushSendsCut()
        {
            Push( 1 );
            Assert.Equal( new[] { "Cut\r\n" }, m_sent );
        }

        [Fact]
        public void PgmSendsProgram()
        {
            Set( 0, 5 );
            Assert.Equal( new[] { "Program 5\r\n" }, m_sent );
        }

        [Fact]
        public void PvwSendsPreview()
        {
            Set( 1, 12 );
            Assert.Equal( new[] { "Preview 12\r\n" }, m_sent );
        }

        [Fact]
        public void MacroSendsOnlyOneToHundredCountedFromZero()
        {
            Set( 2, 0 );
            Set( 2, 1 );
            Set( 2, 100 );
            Set( 2, 101 );
            // Of the four values set, 0 and 101 send nothing, while 1 and 100 are sent as 0 and
            // 99.
            Assert.Equal( new[] { "Macro 0\r\n", "Macro 99\r\n" }, m_sent );
        }

        [Fact]
        public void AuxSlotsSendTheirSlotNumber()
        {
            Set( 3, 7 );
            Set( 10, 9 );
            // Inputs 3 and 10 share an array whose first index is 3, so their slots are 3-3+1 = 1
            // and 10-3+1 = 8.
            Assert.Equal( new[] { "Aux1 7\r\n", "Aux8 9\r\n" }, m_sent );
        }
    }
}
