namespace VelteTra.Model.Interface
{
    /// <summary>
    /// The device's own properties, registered for the shared pages.
    /// </summary>
    public interface IDeviceProperty
    {
    }

    /// <summary>
    /// Picking a file on the device, registered for the shared pages.
    /// </summary>
    public interface IFilePicker
    {
    }
}
