/*
 * Sends panel frames over a TCP socket, reconnecting on demand. It follows the same exchange
 * pattern as the serial commander, but allows only 3 attempts. Replies are read with blocking
 * Receive calls bounded by a 2-second socket timeout rather than by polling a buffer. A reply is
 * accepted when it reaches the expected length or, without one, when its bytes XOR to zero.
 * SendCommand requires the exact three-byte acknowledgement for the panel address.
 */
namespace TallaRen.Vesta.VestaSdk
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Sockets;
    using System.Threading;

    internal class TCPCommander : ICommander
    {
        /// <summary>
        /// No line speed is configured on a socket; this value only sizes the pauses after sending
        /// and receiving.
        /// </summary>
        private const int BaudRate = 9600;

        private readonly string ip;

        private readonly ILogger logger;

        private readonly int port;

        /// <summary>
        /// Created by Open and replaced whenever it is no longer connected.
        /// </summary>
        private TcpClient? client;

        private readonly object ComPortLock = new object();

        public TCPCommander(string ip, int port, ILogger logger)
        {
            this.ip = ip;
            this.port = port;
            this.logger = logger;
        }

        public void SendCommand(List<byte> send, byte address)
        {
            if (!this.SendAndReceive(send, answerCount: 3).SequenceEqual(CommandHelper.PackageResponse(address)))
            {
                throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
            }
        }

        public List<byte> SendAndReceive(List<byte> send, byte? answerCount = null)
        {
            List<byte> answer;
            var i = 0;

            lock (this.ComPortLock)
            {
                do
                {
                    this.logger.Debug("Write message: " + string.Join(", ", send) + " ");
                    // Runs on every attempt, so a dropped connection is re-established before each
                    // retry.
                    this.CheckConnect();
                    this.Send(send.ToArray());
                    var r = this.TryRead(answerCount);
                    answer = r != null ? new List<byte>(r) : new List<byte>();
                    this.logger.Debug("Read message: " + string.Join(", ", answer));

                    if (!answerCount.HasValue)
                    {
                        if (answer.Any() && answer.GetXor() == 0)
                        {
                            return answer;
                        }
                    }

                    if (i > 0)
                    {
                        this.logger.Warn($"Try get answer {i + 1}: {string.Join(", ", send)}");
                    }
                    i++;
                }
                while (answer.Count != answerCount && i < 3);

                if (answer.Count != answerCount)
                {
                    throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
                }

                return answer;
            }
        }

        public void Dispose()
        {
            client?.Dispose();
        }

        private void Send(byte[] send)
        {
            this.client.Client.Send(send);
            Thread.Sleep((send.Length * 12 * 1000) / BaudRate);
        }

        private byte[]? TryRead(byte? answerCount)
        {
            try
            {
                var i = 0;
                var buffer = new List<byte>();

                do
                {
                    var receive = Array.Empty<byte>();
                    // An expected length of 0 skips reading, and the empty buffer then matches the
                    // count and ends the loop.
                    if (answerCount != 0)
                    {
                        // Without a count each call accepts up to 131 bytes; with a count, up to
                        // that many. Receive returns how many bytes actually arrived, and only
                        // those are kept.
                        receive = answerCount == default ? new byte[131] : new byte[answerCount.Value];
                        var length = this.client.Client.Receive(receive);
                        buffer.AddRange(receive.ToList().GetRange(0, length));
                        
                        if (buffer.Count == 131)
                        {
                            Console.WriteLine();
                        }
                    }

                    if (answerCount != null && answerCount == buffer.Count)
                    {
                        break;
                    }

                    if (answerCount == null && buffer.Any() && buffer.GetXor() == 0)
                    {
                        break;
                    }

                    // The pause uses the size of the receive array, not the bytes read: 131 bytes
                    // give 131 * 12 * 1000 / 9600 = 163 ms.
                    var waitTime = (receive.Length * 12 * 1000) / BaudRate;
                    Thread.Sleep(waitTime > 0 ? waitTime : 100);
                    i++;

                    if (answerCount != null && answerCount != buffer.Count)
                    {
                        continue;
                    }

                    if (answerCount == null && (!buffer.Any() || buffer.GetXor() != 0))
                    {
                        continue;
                    }

                    break;
                }
                while (i < 3);

                return buffer.ToArray();
            }
            catch
            {
                // Any error, including a Receive that hits the 2-second timeout, yields an empty
                // array, which the caller counts as a failed attempt.
                return new List<byte>().ToArray();
            }
        }

        private void CheckConnect()
        {
            if (!this.Open())
            {
                throw new SdkException(SdkException.ErrorTypes.ConnectionFailed);
            }
        }

        private bool Open()
        {
            try
            {
                // A client still reporting Connected is reused as is.
                if (client?.Connected ?? false)
                {
                    return true;
                }

                client?.Dispose();
                // The constructor connects synchronously and sets 2-second timeouts for later
                // sends and receives. If it throws, the exception is swallowed and the Connected
                // check below decides the result.
                client = new TcpClient(this.ip, port) { ReceiveTimeout = 2000, SendTimeout = 2000 };
            }
            catch
            {
                // ignored
            }

            return client?.Connected ?? false;
        }
    }
}
