/*
 * Orders strings as the Windows shell does, comparing digit runs by value, so "page2" sorts before
 * "page10". If either string is null, the default comparer is used, which puts null first.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Collage
{
    public class StringLogicalComparer : IComparer<string>
    {
        public StringLogicalComparer()
        {
        }
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int StrCmpLogicalW(string stringA, string stringB);

        public int Compare(string stringA, string stringB)
        {
            if (stringA != null && stringB != null)
            return StrCmpLogicalW(stringA, stringB);
            else return Comparer<string>.Default.Compare(stringA, stringB);
        }  
    }
}
