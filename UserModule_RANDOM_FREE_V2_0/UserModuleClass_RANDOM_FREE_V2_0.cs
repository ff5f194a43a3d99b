/*
 * While the START input stays high, this module keeps writing a random value into OUT, then pauses
 * for the MS parameter before picking again. LogosSplusInitialize must run first: it builds START,
 * OUT, MS and ITEM, files each in its list under the key constants, and binds the push handler.
 * Releasing START ends the loop once the current pause finishes.
 */
using System;
using Crestron.SimplSharp;                          	// For Basic SIMPL# Classes
using Crestron.SimplSharpPro;                       	// For Basic SIMPL#Pro classes
using Crestron.SimplSharpPro.CrestronThread;        	// For Threading
using Crestron.SimplSharpPro.Diagnostics;		    	// For System Monitor Access
using Crestron.SimplSharpPro.DeviceSupport;         	// For Generic Device Support
using Crestron.SimplSharpPro.UI;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;

namespace UserModule_RANDOM_FREE_V2_0
{
    public class UserModuleClass_RANDOM_FREE_V2_0 : SplusObject
    {
        
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        Crestron.Logos.SplusObjects.DigitalInput START;
        Crestron.Logos.SplusObjects.AnalogOutput OUT;
        
        /// <summary>
        /// Runs on each rising edge of START and re-reads START.Value before every pick, so it
        /// loops until the input drops.
        /// </summary>
        private object START_OnPush_0 (Object __EventInfo__)
        
            { 
            SignalEventArgs __SignalEventArg__ = __EventInfo__ as SignalEventArgs;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 162;
                while ( Functions.TestForTrue  ( Functions.BoolToInt (START  .Value == 1))  ) 
                    { 
                    __context__.SourceCodeLine = 164;
                    // Random(1, ITEM) minus one maps the choice to a zero-based index; with ITEM =
                    // 5 the results run 0 through 4, and with ITEM = 1 it is always 0.
                    OUT  .Value = (ushort) (Functions.Random( 1, ITEM  .Value ) - 1); 
                    __context__.SourceCodeLine = 165;
                    // The pause also sets the pace at which the loop notices START falling.
                    Functions.Delay ( MS  .Value ) ; 
                    __context__.SourceCodeLine = 162;
                    } 
                
                __context__.SourceCodeLine = 166;
                
            }
            catch(Exception __e__)
            { ObjectCatchHandler(__e__); }
            finally
            { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            }
            
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM(this);
            InitialParametersClass.ResolveHostName = new SocketInfo( 1, this ).ResolveHostName;
            
            START = new Crestron.Logos.SplusObjects.DigitalInput( START__DigitalInput__, this );
            m_DigitalInputList.Add( START__DigitalInput__, START );
            
            OUT = new Crestron.Logos.SplusObjects.AnalogOutput( OUT__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( OUT__AnalogSerialOutput__, OUT );
            
            MS = new Crestron.Logos.SplusObjects.UShortParameter( MS__Parameter__, this );
            m_ParameterList.Add( MS__Parameter__, MS );
            
            ITEM = new Crestron.Logos.SplusObjects.UShortParameter( ITEM__Parameter__, this );
            m_ParameterList.Add( ITEM__Parameter__, ITEM );
            
            
            // Only the push edge is wired, so nothing here reacts directly when START is released.
            START.OnDigitalPush.Add( new InputChangeHandlerWrapper( START_OnPush_0, false ) );
            
            // The NVRAM struct declares no fields, so this fills the attribute list of an empty
            // structure before exposing it as NVRAM.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            NVRAM = _SplusNVRAM;
            
        }
        public override void LogosSimplSharpInitialize()
        {
        }
        
        
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
        /// <summary>
        /// These keys are passed both to each signal's constructor and to its list, so a signal and
        /// its list entry must share the same value.
        /// </summary>
        const uint START__DigitalInput__ = 0;
        const uint OUT__AnalogSerialOutput__ = 0;
        const uint MS__Parameter__ = 10;
        const uint ITEM__Parameter__ = 11;
        
        UShortParameter MS;
        UShortParameter ITEM;
        
        public UserModuleClass_RANDOM_FREE_V2_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
            SplusNVRAM _SplusNVRAM = null;
            
        /// <summary>
        /// These wrappers turn the bool results of the base calls into 1 or 0 so callers can test
        /// them as integers.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() {}
            public new void Close() { base.Close(); }
            public new int Reset() { return base.Reset() ? 1 : 0; }
            public new int Set() { return base.Set() ? 1 : 0; }
            public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
        public class __CMutex__ : CMutex
        {
            public __CMutex__() {}
            public new void Close() { base.Close(); }
            public new void ReleaseMutex() { base.ReleaseMutex(); }
            public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
         /// <summary>
         /// Returns 1 for a null reference and 0 otherwise, which matches the integer truth tests
         /// used elsewhere in the class.
         /// </summary>
         public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
    }
}
