namespace TallaRen.Vesta.VestaSdk;

/// <summary>
/// One link to the panel (serial line or TCP). SendCommand expects the package acknowledgement;
/// SendAndReceive returns a reply of answerCount bytes, or a free-length one whose XOR is 0.
/// </summary>
internal interface ICommander : IDisposable
{
    void SendCommand(List<byte> send, byte address);

    List<byte> SendAndReceive(List<byte> send, byte? answerCount = null);
}
