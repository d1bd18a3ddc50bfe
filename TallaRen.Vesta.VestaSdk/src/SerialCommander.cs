/*
 * Exchanges request and reply frames with a panel over a serial port at 9600 baud. SendAndReceive
 * holds a lock for the whole exchange. It opens the port on demand, writes the frame, waits about
 * as long as the frame takes to transmit, then polls the receive buffer until the reply is
 * complete. A reply counts as complete when it has an expected length or, without one, when the
 * XOR of its bytes is zero. SendCommand builds on this by requiring the exact three-byte
 * acknowledgement for the panel address.
 */
namespace TallaRen.Vesta.VestaSdk
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;

    internal sealed class SerialCommander : ICommander
    {
        private const int BaudRate = 9600;

        private readonly SerialPort serial;

        private readonly ILogger logger;

        /// <summary>
        /// Serializes whole write-then-read exchanges and Close, so concurrent callers cannot
        /// interleave frames on the port.
        /// </summary>
        private readonly object ComPortLock = new object();

        public SerialCommander(string port, ILogger logger)
        {
            this.serial = new SerialPort(port, BaudRate);
            this.logger = logger;
        }

        public void Dispose()
        {
            try
            {
                lock (this.ComPortLock)
                {
                    this.serial.Close();
                }
            }
            catch (Exception e)
            {
                this.logger.Exception(e);
            }
        }

        public void SendCommand(List<byte> send, byte address)
        {
            // The acknowledgement must be exactly three bytes and equal PackageResponse(address).
            // A short read has already thrown inside SendAndReceive, and any other content throws
            // here.
            if (!this.SendAndReceive(send, answerCount: 3).SequenceEqual(CommandHelper.PackageResponse(address)))
            {
                throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
            }
        }

        /// <summary>
        /// With answerCount set, up to 10 attempts are made until exactly that many bytes arrive,
        /// otherwise WrongAnswer is thrown. Without it, the first non-empty reply whose XOR of all
        /// bytes is 0 is returned, with the same 10 attempts.
        /// </summary>
        public List<byte> SendAndReceive(List<byte> send, byte? answerCount = null)
        {
            List<byte> answer;
            var i = 0;

            lock (this.ComPortLock)
            {
                do
                {
                    this.logger.Debug("Write message: " + Convert.ToHexString(send.ToArray()) + " ");
                    // The port is opened lazily on the first exchange and reopened if it has
                    // closed; failure throws ConnectionFailed.
                    this.CheckConnect();
                    this.Send(send.ToArray());
                    var r = this.TryRead(answerCount);
                    answer = r != null ? new List<byte>(r) : new List<byte>();
                    this.logger.Debug("Read message: " + string.Join(", ", answer));

                    // Without an expected length, the first non-empty reply whose XOR is zero is
                    // returned at once.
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
                while (answer.Count != answerCount && i < 10);

                if (answer.Count != answerCount)
                {
                    throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
                }

                return answer;
            }
        }

        private void Send(byte[] send)
        {
            // Dropping stale bytes from earlier exchanges ensures the read that follows sees only
            // the reply to this request.
            this.serial.DiscardInBuffer();
            this.serial.DiscardOutBuffer();
            this.serial.Write(send, 0, send.Length);
            // The wait approximates transmit time at 12 bit-times per byte. For example, 8 bytes
            // take 8 * 12 * 1000 / 9600 = 10 ms.
            Thread.Sleep((send.Length * 12 * 1000) / BaudRate);
        }

        private void CheckConnect()
        {
            if (!this.serial.IsOpen && !this.Open())
            {
                throw new SdkException(SdkException.ErrorTypes.ConnectionFailed);
            }
        }

        private byte[] TryRead(byte? answerCount)
        {
            try
            {
                var i = 0;
                var buffer = new List<byte>();

                do
                {
                    // Reads only what is already buffered, which may be zero bytes.
                    var receive = new byte[this.serial.BytesToRead];
                    this.serial.Read(receive, 0, receive.Length);
                    buffer.AddRange(receive);

                    if (answerCount != null && answerCount == buffer.Count)
                    {
                        break;
                    }

                    if (answerCount == null && buffer.Any() && buffer.GetXor() == 0)
                    {
                        break;
                    }

                    // The pause scales with the bytes just received, so 3 bytes give 3 ms. An
                    // empty read falls back to 100 ms. There are at most 10 polls.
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
                while (i < 10);

                return buffer.ToArray();
            }
            catch
            {
                // Any read error yields an empty array, which the caller counts as a failed
                // attempt and retries.
                return new List<byte>().ToArray();
            }
        }

        /// <summary>
        /// Open errors are swallowed; the port's IsOpen state alone decides the result, and
        /// CheckConnect turns false into ConnectionFailed.
        /// </summary>
        private bool Open()
        {
            try
            {
                if (this.serial.IsOpen)
                {
                    return true;
                }

                this.serial.Open();
            }
            catch
            {
                // ignored
            }

            return this.serial.IsOpen;
        }
    }
}
