using UnityEngine;

public class SunSizeByZoom : MonoBehaviour
{
    Camera cam;
    Transform tr;
    float size;

    // Use this for initialization
    void Start()
    {
        tr = GetComponent<Transform>();
        cam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        // Scale grows by a quarter of the orthographic size on top of 1, e.g. size 4 gives scale
        // 2.
        size = .25f * cam.orthographicSize;
        tr.localScale = Vector3.one + new Vector3(size, size, size);
    }
}
