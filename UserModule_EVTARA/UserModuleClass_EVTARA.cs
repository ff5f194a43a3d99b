/*
 * Turns control-system input events into text lines sent on one serial output, TX__DOLLAR__, each
 * line ending in a carriage return and line feed. Pushes on the AUTO and CUT digital inputs send
 * fixed words. Changes on the PGM, PVW, MACRO and eight AUX analog inputs first build a command in
 * the shared CMD buffer and then send that buffer. LogosSplusInitialize creates every signal and
 * attaches every handler, so it must run before any event can reach the handlers.
 */
using System;
using Crestron.SimplSharp;                          	// For Basic SIMPL# Classes
using Crestron.SimplSharpPro;                       	// For Basic SIMPL#Pro classes
using Crestron.SimplSharpPro.CrestronThread;        	// For Threading
using Crestron.SimplSharpPro.Diagnostics;		    	// For System Monitor Access
using Crestron.SimplSharpPro.DeviceSupport;         	// For Generic Device Support
using Crestron.SimplSharpPro.UI;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_EVTARA
{
    /// <summary>
    /// S+ module object; every handler writes to the same CMD buffer and TX__DOLLAR__ output that
    /// LogosSplusInitialize creates.
    /// </summary>
    public class UserModuleClass_EVTARA : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        /// <summary>
        /// SplusNVRAM Class
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
    /// <summary>
    /// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of a bool.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() : base() {}
        public new void Close() { base.Close(); }
        public new int Reset() { return base.Reset() ? 1 : 0; }
        public new int Set() { return base.Set() ? 1 : 0; }
        public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    /// <summary>
    /// Wraps CMutex so that WaitForMutex returns 1 for true and 0 for false.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() : base() {}
        public new void Close() { base.Close(); }
        public new void ReleaseMutex() { base.ReleaseMutex(); }
        public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
     }
     /// <summary>
     /// Returns 1 for a null reference and 0 for anything else.
     /// </summary>
     public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }

        const uint AUTO__DigitalInput__ = 0;
        const uint CUT__DigitalInput__ = 1;
        /// <summary>
        /// Analog input numbers: PGM, PVW and MACRO take 0 to 2, and the AUX array starts at 3, so
        /// its eight inputs use 3 to 10.
        /// </summary>
        const uint PGM__AnalogSerialInput__ = 0;
        const uint PVW__AnalogSerialInput__ = 1;
        const uint MACRO__AnalogSerialInput__ = 2;
        const uint AUX__AnalogSerialInput__ = 3;
        const uint TX__DOLLAR____AnalogSerialOutput__ = 0;

        Crestron.Logos.SplusObjects.DigitalInput AUTO;
        Crestron.Logos.SplusObjects.DigitalInput CUT;
        Crestron.Logos.SplusObjects.AnalogInput PGM;
        Crestron.Logos.SplusObjects.AnalogInput PVW;
        Crestron.Logos.SplusObjects.AnalogInput MACRO;
        InOutArray<AnalogInput> AUX;
        Crestron.Logos.SplusObjects.StringOutput TX__DOLLAR__;
        /// <summary>
        /// Scratch buffer shared by the analog handlers; each handler overwrites it before sending,
        /// and it holds up to 128 ASCII characters.
        /// </summary>
        CrestronString CMD;
        SplusNVRAM _SplusNVRAM;

        /// <summary>
        /// Sends "Auto" followed by CR LF on TX__DOLLAR__ when AUTO is pushed; releases do nothing.
        /// </summary>
        private object AUTO_OnPush_0(object __EventInfo__)
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            // Any exception goes to ObjectCatchHandler, and ObjectFinallyHandler runs on every
            // path with the same event argument.
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 120;
                MakeString ( TX__DOLLAR__ , "Auto\r\n") ; 
                
                
            }
            catch(Exception __e__)
                { ObjectCatchHandler(__e__); }
            finally
                { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    /// <summary>
    /// Same pattern as the AUTO handler, but sends "Cut".
    /// </summary>
    private object CUT_OnPush_1(object __EventInfo__)
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 124;
            MakeString ( TX__DOLLAR__ , "Cut\r\n") ; 
            
            
        }
        catch(Exception __e__)
            { ObjectCatchHandler(__e__); }
        finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
        return this;
        
    }
    
/// <summary>
/// On a PGM change, sends "Program " and the new value, for example 3 gives "Program 3" plus CR LF.
/// </summary>
private object PGM_OnChange_2(object __EventInfo__)

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 128;
        // A ushort is never negative, so this test always passes and every change is sent,
        // including 0.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PGM  .UshortValue >= 0 ) ))  ) 
            { 
            __context__.SourceCodeLine = 129;
            CMD  .UpdateValue ( "Program " + Functions.ItoA ( PGM  .UshortValue )  ) ; 
            __context__.SourceCodeLine = 130;
            MakeString ( TX__DOLLAR__ , "{0}\r\n", CMD ) ; 
            } 
        
        __context__.SourceCodeLine = 131;
        
        
    }
    catch(Exception __e__)
        { ObjectCatchHandler(__e__); }
    finally
        { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// On a PVW change, sends "Preview " and the new value, for example 7 gives "Preview 7"; the test
/// here also always passes.
/// </summary>
private object PVW_OnChange_3(object __EventInfo__)

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 136;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PVW  .UshortValue >= 0 ) ))  ) 
            { 
            __context__.SourceCodeLine = 137;
            CMD  .UpdateValue ( "Preview " + Functions.ItoA ( PVW  .UshortValue )  ) ; 
            __context__.SourceCodeLine = 138;
            MakeString ( TX__DOLLAR__ , "{0}\r\n", CMD ) ; 
            } 
        
        __context__.SourceCodeLine = 139;
        
        
    }
    catch(Exception __e__)
        { ObjectCatchHandler(__e__); }
    finally
        { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends a macro number only for input values 1 to 100.
/// </summary>
private object MACRO_OnChange_4(object __EventInfo__)

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 143;
        // Values 0 and 101 and above fail this test and send nothing.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt(MACRO  .UshortValue > 0) ) && Functions.TestForTrue ( Functions.BoolToInt(MACRO  .UshortValue <= 100) ) ) ))  ) 
            { 
            __context__.SourceCodeLine = 144;
            // Sends one less than the input value, so input 5 gives "Macro 4", and input 1 gives
            // "Macro 0".
            CMD  .UpdateValue ( "Macro " + Functions.ItoA ( MACRO  .UshortValue - 1 )  ) ; 
            __context__.SourceCodeLine = 145;
            MakeString ( TX__DOLLAR__ , "{0}\r\n", CMD ) ; 
            } 
        
        __context__.SourceCodeLine = 146;
        
        
    }
    catch(Exception __e__)
        { ObjectCatchHandler(__e__); }
    finally
        { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// One handler serves all eight AUX inputs and reads which element changed from the event argument.
/// </summary>
private object AUX_OnChange_5(object __EventInfo__)

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort AUX_INDEX = 0;
        
        
        __context__.SourceCodeLine = 152;
        // The array is filled at positions 1 to 8, and this index selects the element and also
        // becomes the number in the text.
        AUX_INDEX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 154;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( AUX[ AUX_INDEX ]  .UshortValue >= 0 ) ))  ) 
            { 
            __context__.SourceCodeLine = 155;
            // For example, if the third AUX input changes to 12, the text is "Aux3 12", with no
            // space between "Aux" and the index.
            CMD  .UpdateValue ( "Aux" + Functions.ItoA ( AUX_INDEX ) + " " + Functions.ItoA ( AUX[ AUX_INDEX ]  .UshortValue )  ) ; 
            __context__.SourceCodeLine = 156;
            MakeString ( TX__DOLLAR__ , "{0}\r\n", CMD ) ; 
            } 
        
        __context__.SourceCodeLine = 157;
        
        
    }
    catch(Exception __e__)
        { ObjectCatchHandler(__e__); }
    finally
        { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

    /// <summary>
    /// Builds every signal and registers it under its input or output number, then attaches the
    /// handlers; the signals must exist before their handler lists are used.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        InitialParametersClass.ResolveHostName = new SocketInfo( 1, this ).ResolveHostName;
        _SplusNVRAM = new SplusNVRAM( this );
        
        CMD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 128, this );
        AUTO = new Crestron.Logos.SplusObjects.DigitalInput( AUTO__DigitalInput__, this );
        m_DigitalInputList.Add( AUTO__DigitalInput__, AUTO );
        
        CUT = new Crestron.Logos.SplusObjects.DigitalInput( CUT__DigitalInput__, this );
        m_DigitalInputList.Add( CUT__DigitalInput__, CUT );
        
        PGM = new Crestron.Logos.SplusObjects.AnalogInput( PGM__AnalogSerialInput__, this );
        m_AnalogInputList.Add( PGM__AnalogSerialInput__, PGM );
        
        PVW = new Crestron.Logos.SplusObjects.AnalogInput( PVW__AnalogSerialInput__, this );
        m_AnalogInputList.Add( PVW__AnalogSerialInput__, PVW );
        
        MACRO = new Crestron.Logos.SplusObjects.AnalogInput( MACRO__AnalogSerialInput__, this );
        m_AnalogInputList.Add( MACRO__AnalogSerialInput__, MACRO );
        
        AUX = new InOutArray<AnalogInput>( 8, this );
        for( uint i = 0; i < 8; i++ )
        {
            // The array is indexed from 1, while signal numbers run from AUX__AnalogSerialInput__
            // upward, so element i+1 gets number 3+i.
            AUX[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( AUX__AnalogSerialInput__ + i, AUX__AnalogSerialInput__, this );
            m_AnalogInputList.Add( AUX__AnalogSerialInput__ + i, AUX[i+1] );
        }
        
        TX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( TX__DOLLAR____AnalogSerialOutput__, TX__DOLLAR__ );
        
        
        // Registered with OnDigitalPush, so AUTO and CUT react only to rising edges.
        AUTO.OnDigitalPush.Add( new InputChangeHandlerWrapper( AUTO_OnPush_0, false ) );
        CUT.OnDigitalPush.Add( new InputChangeHandlerWrapper( CUT_OnPush_1, false ) );
        PGM.OnAnalogChange.Add( new InputChangeHandlerWrapper( PGM_OnChange_2, false ) );
        PVW.OnAnalogChange.Add( new InputChangeHandlerWrapper( PVW_OnChange_3, false ) );
        MACRO.OnAnalogChange.Add( new InputChangeHandlerWrapper( MACRO_OnChange_4, false ) );
        // All eight elements share AUX_OnChange_5, which tells them apart by the changed index.
        for( uint i = 0; i < 8; i++ )
            AUX[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( AUX_OnChange_5, false ) );
        
        // Fills the empty NVRAM structure's attribute list and then hands it to the base class.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding to SplusObject; all signal setup
    /// waits for LogosSplusInitialize.
    /// </summary>
    public UserModuleClass_EVTARA ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) 
    {
    }
    
}
}
