using UnityEngine;

/// <summary>
/// Creates an audiosource and destroy it after source stopped playing.
/// </summary>

public class RCCCreateAudioSource : MonoBehaviour {

    /// <summary>
    /// Creates a new empty gameobject with an audiosource component then destroy it after source stopped playing the clip.
    /// </summary>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {

        // Creating new empty gameobject.
        GameObject audioObject = new GameObject(audioName);
        audioObject.transform.position = go.transform.position;
        audioObject.transform.rotation = go.transform.rotation;
        audioObject.transform.parent = go.transform;

        // Adding audiosource component.
        audioObject.AddComponent<AudioSource>();
        audioObject.GetComponent<AudioSource>().minDistance = minDistance;
        audioObject.GetComponent<AudioSource>().volume = volume;
        audioObject.GetComponent<AudioSource>().clip = audioClip;
        audioObject.GetComponent<AudioSource>().loop = loop;
        // Full 3D blend, so minDistance sets where the volume starts to fall off with distance
        // from the listener.
        audioObject.GetComponent<AudioSource>().spatialBlend = 1f;

        if (playNow)
            audioObject.GetComponent<AudioSource>().Play();

        // Destroy after the clip has finished.
        if (destroyAfterFinished) {

            // With a clip the object lives for the clip's length; without one it is removed at the
            // end of the current frame.
            if (audioClip)
                Destroy(audioObject, audioClip.length);
            else
                Destroy(audioObject);

        }

        audioObject.transform.SetParent(go.transform);

        // Returning with audiosource.
        return audioObject.GetComponent<AudioSource>();
    }

}
