using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;

namespace WeightLibrary
{
    public class WeightScale
    {
        /// <summary>
        /// How long GetWeight waits for a framed reply before it gives up.
        /// </summary>
        public const int TimeoutMilliseconds = 3000;

        public enum Model
        {
            METTLER,
            CAS,
            APM
        }

        public class WeightRequest
        {
            public Model model { get; set; }
            public string portName { get; set; }
            public int baudRate { get; set; } = 9600;
        }

        /// <summary>
        /// Sends the model's request on the serial port and returns the weight of its reply. The
        /// port is polled, since Mono raises no DataReceived event; a scale that does not answer in
        /// time leaves the parser's previous weight.
        /// </summary>
        public static double GetWeight(WeightRequest weightRequest)
        {
            using (SerialPort port = new SerialPort(weightRequest.portName, weightRequest.baudRate))
            using (WeightScaleMessage message = new WeightScaleMessage())
            {
                port.Open();
                port.Write(message.GenRequestMessage(weightRequest));

                string messageData = string.Empty;
                bool isProcess = false;
                double weight;
                Stopwatch watch = Stopwatch.StartNew();
                do
                {
                    Thread.Sleep(50);
                    // Mono's ReadExisting waits for data when none has arrived, so read only what is there.
                    if (port.BytesToRead > 0)
                    {
                        messageData += port.ReadExisting();
                    }
                    weight = message.ExtractMessage(weightRequest, messageData, ref isProcess);
                }
                while (!isProcess && watch.ElapsedMilliseconds < TimeoutMilliseconds);

                port.Close();
                return weight;
            }
        }
    }
}
