using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Net.Http.Headers;
using MigraDoc.DocumentObjectModel.Shapes.Charts;

using MigraDoc.Rendering.ChartMapper;

//NICHT "Fuelinfo" hier einsetzen!
namespace CytaTix
{
    class SystInfo
    {
        /// <summary>
        /// Queries operating system and processor details through SystemInfo, then blocks until a
        /// line is read from standard input or that input ends.
        /// </summary>
        public static void SysInfo()
        {
            SystemInfo systemInfo = new SystemInfo();

            systemInfo.getOperatingSystemInfo();
            systemInfo.getProcessorInfo();

            Console.ReadLine();
        }
    }
}
