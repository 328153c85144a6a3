using UnityEngine;

public class waveMovement : MonoBehaviour
{
    public float f;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Adds 0.003 to the UV y offset each frame, so scroll speed follows frame rate.
        GetComponent<UnityEngine.UI.RawImage>().uvRect = new Rect(0, f += 0.003f, 1, 1);
    }
}
