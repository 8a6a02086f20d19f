using Prism;
using Prism.Ioc;
using VelteTra.Model.Interface;
using VelteTra.UWP.API;

namespace VelteTra.Model.ICommon
{
    /// <summary>
    /// The objects the head builds for the app before it starts.
    /// </summary>
    public class InMemoryContainerList
    {
    }

    /// <summary>
    /// The head's platform initializer: it gives the app's container the device's services.
    /// </summary>
    public class AppPropsBuilder : IPlatformInitializer
    {
        private readonly InMemoryContainerList _containerList;

        public AppPropsBuilder(InMemoryContainerList containerList)
        {
            _containerList = containerList;
        }

        public IDeviceProperty GetDeviceProperty()
        {
            return new DeviceProperty();
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IDeviceProperty, DeviceProperty>();
            containerRegistry.Register<IFilePicker, FilePickerDependency>();
        }
    }
}
