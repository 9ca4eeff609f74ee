/*
 * Names the control actions that RegistryHelper stores as their integer values.
 */
namespace Branetec.Metropolis.Win32Helpers
{
    public enum ProcessAction
    {
        None,
        Launch,
        Start,
        Quit
    }
}
