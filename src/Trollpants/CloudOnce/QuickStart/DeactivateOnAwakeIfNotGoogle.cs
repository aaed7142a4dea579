/*
 * Component listed in the CloudOnce add menu; its Awake method has an empty body.
 */
using UnityEngine;

namespace Trollpants.CloudOnce.QuickStart
{
    [AddComponentMenu("CloudOnce/Deactivate If Not Google", 6)]
    public class DeactivateOnAwakeIfNotGoogle : MonoBehaviour
    {
        private void Awake()
        {
        }
    }
}
