/*
 * Keeps the first instance alive across scene loads, and any later copy destroys itself.
 */
using UnityEngine;

public class KeepOnLoad : MonoBehaviour
{
    private static GameObject instance;

    private void Start()
    {
        // Runs before the check, so duplicates are also marked to persist and then destroyed in
        // the same call.
        DontDestroyOnLoad(this.gameObject);

        if (instance == null)
        {
            instance = this.gameObject;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
