// The host's part, as a SIMPL program does it on the processor: loads one module by name, sets its
// inputs and parameters from the lines typed on standard input and prints each change of its outputs.
using System;
using Crestron.Logos.SplusObjects;

namespace UserModuleExample
{
    public class Program
    {
        /// <summary>
        /// Lines are "digital INDEX VALUE", "analog INDEX VALUE" or "parameter INDEX VALUE". Before the
        /// next line, the events raised so far have ended or are pausing in a delay.
        /// </summary>
        public static int Main( string[] args )
        {
            SplusObject module;
            switch( args.Length == 1 ? args[0] : "" )
            {
                case "EVTARA":
                    module = new UserModule_EVTARA.UserModuleClass_EVTARA( "EVTARA", "1", CrestronStringEncoding.eEncodingASCII );
                    break;
                case "RANDOM_FREE_V2_0":
                    module = new UserModule_RANDOM_FREE_V2_0.UserModuleClass_RANDOM_FREE_V2_0( "RANDOM_FREE_V2_0", "1", CrestronStringEncoding.eEncodingASCII );
                    break;
                default:
                    Console.Error.WriteLine( "usage: example EVTARA|RANDOM_FREE_V2_0" );
                    return 2;
            }
            module.LogosSplusInitialize();
            module.LogosSimplSharpInitialize();
            module.OutputChanged += output => Console.WriteLine( output is StringOutput text
                ? "string " + text.Index + ": " + text.Value.Replace( "\r", "\\r" ).Replace( "\n", "\\n" )
                : "analog " + output.Index + ": " + ( (AnalogOutput)output ).Value );

            string line;
            while( ( line = Console.ReadLine() ) != null )
            {
                string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
                uint index = 0;
                ushort value = 0;
                bool parsed = words.Length == 3 && uint.TryParse( words[1], out index ) && ushort.TryParse( words[2], out value );
                if( parsed && words[0] == "digital" && module.m_DigitalInputList.TryGetValue( index, out DigitalInput digital ) )
                    digital.Value = value;
                else if( parsed && words[0] == "analog" && module.m_AnalogInputList.TryGetValue( index, out AnalogInput analog ) )
                    analog.UshortValue = value;
                else if( parsed && words[0] == "parameter" && module.m_ParameterList.TryGetValue( index, out UShortParameter parameter ) )
                    parameter.Value = value;
                else if( words.Length > 0 )
                    Console.Error.WriteLine( "cannot apply: " + line );
                module.WaitForEvents( true );
            }
            module.WaitForEvents( false );
            return 0;
        }
    }
}
