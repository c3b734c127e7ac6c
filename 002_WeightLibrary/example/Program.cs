using System;
using WeightLibrary;

namespace ReadWeight
{
    /// <summary>
    /// Example for WeightLibrary: reads one weight from a scale and prints it.
    /// Usage: ReadWeight PORT METTLER|CAS|APM [BAUDRATE]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: ReadWeight PORT METTLER|CAS|APM [BAUDRATE]");
                return 2;
            }

            WeightScale.WeightRequest request = new WeightScale.WeightRequest
            {
                portName = args[0],
                model = (WeightScale.Model)Enum.Parse(typeof(WeightScale.Model), args[1], true)
            };
            if (args.Length > 2)
            {
                request.baudRate = int.Parse(args[2]);
            }

            Console.WriteLine(WeightScale.GetWeight(request));
            return 0;
        }
    }
}
