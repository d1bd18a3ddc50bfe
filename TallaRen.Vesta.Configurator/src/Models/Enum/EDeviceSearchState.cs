namespace TallaRen.Vesta.Configurator.Models.Enum
{
    /// <summary>
    /// Найдены новые устройства, устройства , которые встречаются 2 раза или надо удалить
    /// </summary>
    public enum EDeviceSearchState
    {
        AlreadyAddedDevices = 0,
        /// <summary>
        /// NewDevice and LostDevices take the implicit values 1 and 2 after AlreadyAddedDevices.
        /// </summary>
        NewDevice,
        LostDevices
    }
}
