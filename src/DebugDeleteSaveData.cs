/*
 * When the wipeSaveOnBoot preference is above zero, deletes every file at the top level of the
 * persistent data folder, then clears the Unibiller transaction store and wipes all PlayerPrefs,
 * logging each step. It runs in Awake so the wipe happens before save files are read.
 */
using UnityEngine;

public class DebugDeleteSaveData : MonoBehaviour
{
    void Awake ()
    { 
        if (PlayerPrefs.GetInt ("wipeSaveOnBoot", 0) > 0)
        {
            Debug.Log ("DELETING ALL SAVE DATA FILES BEFORE ANY OF THEM ARE LOADED INTO MEMORY");
            string dirPath = Application.persistentDataPath;
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo (dirPath);
            System.IO.FileInfo[] fileInfo = dir.GetFiles ();
            string debugMessage = "Deleted files:";

            for (int i = (fileInfo.Length - 1); i > -1; i--)
            {
                debugMessage = debugMessage + "\n" + fileInfo[i].FullName;
                System.IO.File.Delete (fileInfo[i].FullName);
            }
            Debug.Log (debugMessage);

            ///wipe Unibill transactional data
            Debug.Log ("Cleared local Unibill transaction store");
            Unibiller.clearTransactions ();

            //wipe buried user preferences, such as autoattacking true/false
            PlayerPrefs.DeleteAll ();
            // DeleteAll also removed the wipeSaveOnBoot key itself, so later boots skip this
            // block.
            Debug.Log ("ALL SAVE FILES DELETED. NEXT BOOT WILL BE NORMAL AND FURTHER SAVE DATA WILL PERSIST.");
        }
    }
}
