namespace Vuforia
{
    /// <summary>
    /// This class exposes several object settings in the inspector for configuration.
    /// </summary>
    public class VuforiaConfiguration : VuforiaAbstractConfiguration
    {
    }
}
