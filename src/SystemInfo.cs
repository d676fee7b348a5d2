/*
 * Writes labelled lines about the operating system, its version, word size and .NET runtime, and
 * about the processor, to the console from RuntimeInformation and Environment.
 */
using System;
using System.Runtime.InteropServices;

namespace CytaTix
{
    /// <summary>
    /// Prints what .NET tells of the system and the processor to the console.
    /// </summary>
    class SystemInfo
    {
        public void getOperatingSystemInfo()
        {
            Console.WriteLine("Operating system: " + RuntimeInformation.OSDescription);
            Console.WriteLine("Version: " + Environment.OSVersion.VersionString);
            Console.WriteLine("64 bit: " + Environment.Is64BitOperatingSystem);
            Console.WriteLine("Runtime: " + RuntimeInformation.FrameworkDescription);
        }

        public void getProcessorInfo()
        {
            // This is the architecture of the running process, which can differ from the machine's
            // own, as with a 32-bit process on a 64-bit system.
            Console.WriteLine("Processor architecture: " + RuntimeInformation.ProcessArchitecture);
            Console.WriteLine("Processor count: " + Environment.ProcessorCount);
        }
    }
}
