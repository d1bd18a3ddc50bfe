/*
 * Builds byte frames for bus devices: each starts with 0x80 plus a device address, or with 0x80
 * and the four-byte serial encoding from Helper.CreateSerial, whose last byte also gets a command
 * code added. Message frames end with the Helper.GetXor checksum, and each one uses and then
 * advances the caller's event counter.
 */
namespace TallaRen.Vesta.VestaSdk;

internal static class CommandHelper
{
    public static List<byte> ResetCommand => [0x80, 0x01, 0x00, 0x00, 0x00];

    public static List<byte> GetSerialCommand => [0x80, 0x00, 0x00, 0x00, 0x00];

    public static List<byte> SetAddressCommand(uint serial, byte address)
    {
        var result = new List<byte> { 0x80 };
        result.AddRange(Helper.CreateSerial(serial));
        // This byte uses only bits 0-2, so adding 0x08 amounts to setting bit 3; for example,
        // device type 7 becomes 0x0F.
        result[4] += 0x08;
        result.Add(0x00);
        result.Add(address);
        return result;
    }

    public static List<byte> GetTypeVersionCommand(uint serial)
    {
        var result = new List<byte> { 0x80 };
        result.AddRange(Helper.CreateSerial(serial));
        result[4] += 0x78;
        return result;
    }

    public static List<byte> GetAddressCommand(uint serial)
    {
        var result = new List<byte> { 0x80 };
        result.AddRange(Helper.CreateSerial(serial));
        result[4] += 0x18;
        return result;
    }

    public static List<byte> SendMessageCommand(Elements.ECommand command, List<byte> message, byte address, ref byte eventByte)
    {
        // The length byte counts the message plus two, and the byte cast wraps once the message is
        // longer than 253 bytes.
        var result = new List<byte>() { (byte)(0x80 + address), 0x01, 0x00, eventByte, 0x00, (byte)(message.Count + 2), (byte)command };
        result.AddRange(message);
        result.Add(Helper.GetXor(result));
        // The counter advances only after the frame is built, so the next call gets a new event
        // number; 255 wraps to 0.
        eventByte = (byte)(eventByte + 1);
        return result;
    }

    public static List<byte> SendMessageNoLenCommand(List<byte> message, byte address, ref byte eventByte)
    {
        var result = new List<byte>() { (byte)(0x80 + address), 0x01, 0x00, eventByte, 0x00 };
        result.AddRange(message);
        result.Add(Helper.GetXor(result));
        eventByte = (byte)(eventByte + 1);
        return result;
    }

    public static List<byte> GetEventCommand(byte address)
    {
        var result = new List<byte>() { (byte)(0x80 + address), 0x06 };
        result.Add(Helper.GetXor(result));

        return result;
    }

    public static bool IfChanges(ICommander serialCommander, byte address)
    {
        var request = new List<byte> { (byte)(0x80 + address), 0x02, 0x05 };
        request.Add(Helper.GetXor(request));

        var answer = serialCommander.SendAndReceive(request, 4);

        // A null answer, or any answer whose length is not 4, counts as no change.
        if (answer?.Count != 4)
            return false;

        return (answer[2] & 2) != 0;
    }

    public static List<byte> PackageResponse(byte address)
    {
        var result = new List<byte> {(byte)(0x80 + address), 0x08};
        result.Add(Helper.GetXor(result));

        return result;
    }
}
