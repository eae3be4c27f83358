/*
 * Declares one parameterless MainLoop operation that returns nothing.
 */
namespace IUpdateLib
{
    public interface IMain
    {
        void MainLoop();
    }
}
