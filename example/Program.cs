using System;

namespace Example
{
    /// <summary>
    /// Does the terminal's part: loads the plug-in, waits for Enter or the end of input, unloads it.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            using (new Plugin.EntryPoint())
            {
                Console.ReadLine();
            }
        }
    }
}
