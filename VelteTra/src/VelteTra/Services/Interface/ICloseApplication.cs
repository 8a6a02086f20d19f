/*
 * Declares one void, parameterless member that implementers use to close the application.
 */
namespace VelteTra.Services.Interface
{
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
