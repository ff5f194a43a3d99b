// Stand-in for the control processor's SIMPL+ runtime: the module base class, its signals and the
// threads that its events run on. It holds what the two modules call, and the host's side of the
// signals: setting inputs and parameters, hearing of outputs and waiting for events to end.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding
    {
        eEncodingASCII
    }

    /// <summary>
    /// The base of every module: its signals, kept by signal index, and the events that they raise.
    /// </summary>
    public abstract class SplusObject
    {
        public Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        public Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        public Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        public Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        public Dictionary<uint, UShortParameter> m_ParameterList = new Dictionary<uint, UShortParameter>();
        protected SplusStructureBase NVRAM;

        /// <summary>
        /// Raised on the event's thread each time the module sets one of its outputs.
        /// </summary>
        public event Action<Signal> OutputChanged;

        [ThreadStatic] static SplusObject t_owner;
        [ThreadStatic] static SplusExecutionContext t_context;
        readonly string m_instanceName;
        readonly object m_eventLock = new object();
        int m_runningEvents;
        int m_pausedEvents;

        protected SplusObject( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType )
        {
            m_instanceName = InstanceName;
        }

        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();

        /// <summary>
        /// Blocks until no event of this module runs or, with untilPaused, until each one that runs
        /// is pausing in Functions.Delay.
        /// </summary>
        public void WaitForEvents( bool untilPaused )
        {
            lock( m_eventLock )
            {
                while( m_runningEvents > ( untilPaused ? m_pausedEvents : 0 ) )
                    Monitor.Wait( m_eventLock );
            }
        }

        protected SplusExecutionContext SplusThreadStartCode( SignalEventArgs args )
        {
            return t_context = new SplusExecutionContext();
        }

        /// <summary>
        /// Writes the error to standard error, the processor's error log, with the line it stopped at.
        /// </summary>
        protected void ObjectCatchHandler( Exception e )
        {
            Console.Error.WriteLine( "{0} line {1}: {2}", m_instanceName, t_context?.SourceCodeLine, e );
        }

        /// <summary>
        /// Nothing is left to release: the event's thread ends when its handler returns.
        /// </summary>
        protected void ObjectFinallyHandler( SignalEventArgs args )
        {
        }

        protected void MakeString( StringOutput output, string format, params object[] args )
        {
            output.Value = string.Format( format, args );
        }

        /// <summary>
        /// Runs each handler on a thread of its own, as the processor does.
        /// </summary>
        internal void RaiseEvent( List<InputChangeHandlerWrapper> handlers, SignalEventArgs args )
        {
            foreach( InputChangeHandlerWrapper handler in handlers )
            {
                Count( ref m_runningEvents, 1 );
                new Thread( () =>
                {
                    t_owner = this;
                    try { handler.Handler( args ); }
                    finally { Count( ref m_runningEvents, -1 ); }
                } ) { IsBackground = true }.Start();
            }
        }

        internal void OnOutputChanged( Signal output )
        {
            OutputChanged?.Invoke( output );
        }

        /// <summary>
        /// Sleeps for ms milliseconds, counted meanwhile as paused for WaitForEvents.
        /// </summary>
        internal static void Pause( int ms )
        {
            SplusObject owner = t_owner;
            if( owner == null )
            {
                Thread.Sleep( ms );
                return;
            }
            owner.Count( ref owner.m_pausedEvents, 1 );
            try { Thread.Sleep( ms ); }
            finally { owner.Count( ref owner.m_pausedEvents, -1 ); }
        }

        void Count( ref int counter, int step )
        {
            lock( m_eventLock )
            {
                counter += step;
                Monitor.PulseAll( m_eventLock );
            }
        }
    }

    /// <summary>
    /// A signal of a module, known to the host by its index in the module's list.
    /// </summary>
    public abstract class Signal
    {
        public readonly uint Index;
        protected readonly SplusObject Owner;

        protected Signal( uint index, SplusObject owner )
        {
            Index = index;
            Owner = owner;
        }
    }

    public class DigitalInput : Signal
    {
        public readonly List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();
        volatile ushort m_value;

        public DigitalInput( uint index, SplusObject owner ) : base( index, owner ) {}

        /// <summary>
        /// Set by the host: any non-zero value is 1, and a change from 0 to 1 runs the push handlers.
        /// </summary>
        public ushort Value
        {
            get { return m_value; }
            set
            {
                ushort old = m_value;
                m_value = (ushort)( value != 0 ? 1 : 0 );
                if( old == 0 && m_value == 1 )
                    Owner.RaiseEvent( OnDigitalPush, new SignalEventArgs( 0 ) );
            }
        }
    }

    public class AnalogInput : Signal
    {
        public readonly List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();
        readonly uint m_slot;
        volatile ushort m_value;

        public AnalogInput( uint index, SplusObject owner ) : base( index, owner ) {}

        /// <summary>
        /// An input of the array whose first input has index firstIndexOfArray; its slot there is 1-based.
        /// </summary>
        public AnalogInput( uint index, uint firstIndexOfArray, SplusObject owner ) : base( index, owner )
        {
            m_slot = index - firstIndexOfArray + 1;
        }

        /// <summary>
        /// Set by the host: every value set runs the change handlers.
        /// </summary>
        public ushort UshortValue
        {
            get { return m_value; }
            set
            {
                m_value = value;
                Owner.RaiseEvent( OnAnalogChange, new SignalEventArgs( m_slot ) );
            }
        }
    }

    public class StringOutput : Signal
    {
        string m_value = "";

        public StringOutput( uint index, SplusObject owner ) : base( index, owner ) {}

        public string Value
        {
            get { return m_value; }
            internal set
            {
                m_value = value;
                Owner.OnOutputChanged( this );
            }
        }
    }

    public class AnalogOutput : Signal
    {
        ushort m_value;

        public AnalogOutput( uint index, SplusObject owner ) : base( index, owner ) {}

        public ushort Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                Owner.OnOutputChanged( this );
            }
        }
    }

    /// <summary>
    /// A parameter that the host sets before LogosSimplSharpInitialize.
    /// </summary>
    public class UShortParameter : Signal
    {
        public UShortParameter( uint index, SplusObject owner ) : base( index, owner ) {}

        public ushort Value { get; set; }
    }

    /// <summary>
    /// Signals of one kind, indexed 1..size.
    /// </summary>
    public class InOutArray<T>
    {
        readonly T[] m_items;

        public InOutArray( int size, SplusObject owner )
        {
            m_items = new T[size];
        }

        public T this[uint slot]
        {
            get { return m_items[slot - 1]; }
            set { m_items[slot - 1] = value; }
        }
    }

    public class SignalEventArgs : EventArgs
    {
        internal readonly uint ArraySlot;

        internal SignalEventArgs( uint arraySlot )
        {
            ArraySlot = arraySlot;
        }
    }

    /// <summary>
    /// A handler of an input's event. This stand-in runs every handler on a thread of its own and
    /// does not read the flag.
    /// </summary>
    public class InputChangeHandlerWrapper
    {
        internal readonly Func<object, object> Handler;

        public InputChangeHandlerWrapper( Func<object, object> handler, bool flag )
        {
            Handler = handler;
        }
    }

    /// <summary>
    /// A string of at most maxLength characters; its text is what a {0} placeholder prints.
    /// </summary>
    public class CrestronString
    {
        readonly int m_maxLength;
        string m_value = "";

        public CrestronString( CrestronStringEncoding encoding, int maxLength, SplusObject owner )
        {
            m_maxLength = maxLength;
        }

        public void UpdateValue( string value )
        {
            m_value = value.Length > m_maxLength ? value.Substring( 0, m_maxLength ) : value;
        }

        public override string ToString() { return m_value; }
    }

    /// <summary>
    /// Where an event is in the module's source, for the error log.
    /// </summary>
    public class SplusExecutionContext
    {
        public int SourceCodeLine;
    }

    /// <summary>
    /// The base of a module's NVRAM structure. The modules' structures declare no fields, so there
    /// is no attribute to collect.
    /// </summary>
    public class SplusStructureBase
    {
        public SplusStructureBase( SplusObject caller ) {}

        public void PopulateCustomAttributeList( bool flag ) {}
    }

    [AttributeUsage( AttributeTargets.Class )]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute( int first, bool second, bool third ) {}
    }

    public class SocketInfo
    {
        public SocketInfo( int count, SplusObject owner ) {}

        /// <summary>
        /// The first address that hostName resolves to, as text.
        /// </summary>
        public string ResolveHostName( string hostName )
        {
            return Dns.GetHostAddresses( hostName )[0].ToString();
        }
    }

    public static class InitialParametersClass
    {
        /// <summary>
        /// How a module's sockets turn a host name into an address; each module sets it.
        /// </summary>
        public static Func<string, string> ResolveHostName;
    }
}
