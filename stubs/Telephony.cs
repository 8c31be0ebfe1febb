// Stand-in for the Windows Mobile device's phone (Microsoft.WindowsMobile.Telephony).
// There is no phone here: Talk writes "Talk <number>" as a line on standard output.
using System;

namespace Microsoft.WindowsMobile.Telephony
{
    public class Phone
    {
        public void Talk(string number)
        {
            Console.WriteLine("Talk " + number);
        }
    }
}
