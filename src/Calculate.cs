/*
 * Holds five public integer counters, all starting at zero, in a serializable class with a
 * parameterless constructor so that binary and XML serializers can create it.
 */
using System;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Ink;
using System.Windows.Interop;
using System.Timers;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace Collage
{
        [Serializable]
        public class Calculate
        {
            public int InkStrokevalue = 0;
            public int Rectnumber = 0;
            public int Imagevalue = 0;
            public int mediavalue = 0;
            public int Textnumber = 0;
            public Calculate() { }
        }
    }
