using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that configures the video background for AR
    /// </summary>
    /// 
    [RequireComponent(typeof(Camera))]
        public class VideoBackgroundBehaviour : VideoBackgroundAbstractBehaviour
        {
        }
}
