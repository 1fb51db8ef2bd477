/*
 * Counts a text file's lines by reading them one at a time with StreamReader.ReadLine, so an empty
 * file gives 0.
 */
using System;

namespace GalviDex.Base
{
    public static class IOExtensions
    {
        public static Int32 LinesInTextFile(string filePath)
        {
            Int32 counter = 0;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(filePath))
            {
                while (reader.ReadLine() != null)
                {
                    counter++;
                }
                return counter;
            }
        }
    }
}
