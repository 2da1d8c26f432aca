using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class instructs Unity to call the InitPlatform method before scene load, as this is the first
    /// point where we can access streaming assets through the Unity API.
    /// The RuntimeInitializeOnLoadMethodAttribute instruct this function to be called before any
    /// scene has been loaded, this can only be accomplished using the RuntimeInitializeOnLoadMethodAttribute
    /// with RuntimeInitializeLoadType.BeforeSceneLoad.
    /// </summary>
    internal static class VuforiaRuntimeInitialization
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void InitPlatform()
        {
            VuforiaUnity.SetStandardInitializationParameters();
            // Platform setup runs before any scene loads. The player passed in depends on the
            // runtime platform.
            VuforiaRuntime.Instance.InitPlatform(CreateUnityPlayer());
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        static void InitVuforia()
        {
            // When delayed initialization is set, Vuforia is left uninitialised at this point.
            if (!VuforiaAbstractConfiguration.Instance.Vuforia.DelayedInitialization)
            {
                VuforiaRuntime.Instance.InitVuforia();
            }
        }
        /// <summary>
        /// Checks run in order: Android, iOS, play mode, then WSA. The first match wins, and the
        /// null player is kept when none match.
        /// </summary>
        private static IUnityPlayer CreateUnityPlayer()
        {
            IUnityPlayer player = new NullUnityPlayer();
            if (UnityEngine.Application.platform == RuntimePlatform.Android)
                player = new AndroidUnityPlayer();
            else if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
                player = new IOSUnityPlayer();
            else if (VuforiaRuntimeUtilities.IsPlayMode())
                player = new PlayModeUnityPlayer();
            else if (VuforiaRuntimeUtilities.IsWSARuntime())
            {
                player = new WSAUnityPlayer();
            }

            return player;
        }
    }
}
