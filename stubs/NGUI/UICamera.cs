// Stand-in for the NGUI widget kit's UICamera: on each tap it sends OnClick to the frontmost
// (smallest world z) active object with a BoxCollider under the tap, among the layers its camera
// sees. A collider is the object's world rectangle: its position and scale.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    void Update()
    {
        if (!Input.GetMouseButtonUp(0)) return;
        Camera cam = GetComponent<Camera>();
        Vector3 tap = cam.ScreenToWorldPoint(Input.mousePosition);
        GameObject hit = null;
        float hitZ = float.MaxValue;
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy || go.GetComponent<BoxCollider>() == null) continue;
            if ((cam.cullingMask & (1 << go.layer)) == 0) continue;
            Vector3 centre = go.transform.position;
            Vector3 size = go.transform.lossyScale;
            if (Mathf.Abs(tap.x - centre.x) >= Mathf.Abs(size.x) / 2 || Mathf.Abs(tap.y - centre.y) >= Mathf.Abs(size.y) / 2) continue;
            if (centre.z <= hitZ)
            {
                hit = go;
                hitZ = centre.z;
            }
        }
        if (hit != null) hit.SendMessage("OnClick");
    }
}
