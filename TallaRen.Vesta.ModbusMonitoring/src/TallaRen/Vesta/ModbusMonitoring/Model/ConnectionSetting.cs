/*
 * Holds serial connection options: port name, baud rate, parity and slave address. It raises
 * PropertyChanged whenever one of them really changes, so bound controls stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.ModbusMonitoring.Model;

internal sealed class ConnectionSetting : INotifyPropertyChanged
{
    private string comPort = string.Empty;

    public string ComPort
    {
        get => comPort;
        set => SetField(ref comPort, value);
    }

    private EBaudRate baudRate = EBaudRate.E9600;

    public EBaudRate BaudRate
    {
        get => baudRate;
        set
        {
            // BaudRateInt has no setter of its own, so its change is announced here, and only when
            // BaudRate actually changes.
            if (SetField(ref baudRate, value))
                OnPropertyChanged(nameof(BaudRateInt));
        }
    }

    /// <summary>
    /// Maps the enum to the numeric rate, for example E19200 gives 19200. A value without a case
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public int BaudRateInt => BaudRate switch
    {
        EBaudRate.E1200 => 1200,
        EBaudRate.E9600 => 9600,
        EBaudRate.E19200 => 19200,
        EBaudRate.E38400 => 38400,
        EBaudRate.E57600 => 57600,
        EBaudRate.E115200 => 115200,
        _ => throw new ArgumentOutOfRangeException()
    };

    private System.IO.Ports.Parity parity;

    public System.IO.Ports.Parity Parity
    {
        get => parity;
        set => SetField(ref parity, value);
    }

    /// <summary>
    /// Decimal keeps the type a numeric editor can bind to directly. It starts at 1.
    /// </summary>
    private decimal slaveAddress = 1;

    public decimal SlaveAddress
    {
        get => slaveAddress;
        set => SetField(ref slaveAddress, value);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new(propertyName));

    /// <summary>
    /// Equal values return false and raise no event. Setters use the result to decide whether to
    /// notify dependent properties.
    /// </summary>
    private bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;

        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }
}
