using UnityEngine;

namespace Trollpants.CloudOnce.QuickStart
{
    /// <summary>
    /// This script simply calls Cloud.Initialize. Put in a scene that Cloud.Initialize hasn't been called in, or set a boolean to ensure Cloud.Initialize isn't called multiple times.
    /// </summary>
	[AddComponentMenu("CloudOnce/Initialize CloudOnce", 0)]
	public class InitializeCloudOnce : MonoBehaviour
	{
        /// <summary>
        /// Whether or not to initialize the cloud save stuff of Cloud Once.
        /// </summary>
        [SerializeField] private bool cloudSaveEnabled = true;
        /// <summary>
        /// Whether or not to automatically log in when the application starts.
        /// </summary>
        [SerializeField] private bool autoSignIn = true;
        /// <summary>
        /// Whether or not to automatically load from the cloud if the user is logged in when the application starts.
        /// </summary>
        [SerializeField] private bool autoCloudLoad = true;


        /// <summary>
        /// Each instance calls Cloud.Initialize once from Start, so the three serialized flags
        /// apply only to the first scene instance.
        /// </summary>
        private void Start() { Cloud.Initialize(cloudSaveEnabled, autoSignIn, autoCloudLoad); }
	} // class
} // namespace
