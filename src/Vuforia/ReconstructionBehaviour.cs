namespace Vuforia
{
    /// <summary>
    /// Empty subclass; reconstruction behaviour comes entirely from the abstract base.
    /// </summary>
    public class ReconstructionBehaviour : ReconstructionAbstractBehaviour
    {
    }
}
