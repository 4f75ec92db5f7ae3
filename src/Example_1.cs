/*
 * Pans this object when one finger drags and keeps it inside a fixed X and Z rectangle. When two
 * fingers pinch, it moves the main camera along its view axis.
 */
using UnityEngine;

public class Example_1 : MonoBehaviour {
    
    public float PanSpeed = 0.025f;
    public float PinchSpeed = 0.05f;
    
    private static readonly float[] BoundsX = new float[]{-138f, 120f};
    private static readonly float[] BoundsZ = new float[]{-84f, 42f};
    
    private void Start() {

    }

    private void Update() {
        if (Input.touchCount > 0){
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                Vector2 delta = Input.GetTouch(0).deltaPosition;
                // Subtracting the delta makes the scene follow the finger: with PanSpeed 0.025, a
                // 40-pixel rightward drag moves the object 1 unit toward negative X.
                transform.position -= new Vector3(delta.x * PanSpeed, 0, delta.y*PanSpeed);
                
                Vector3 pos = transform.position;
                pos.x = Mathf.Clamp(transform.position.x, BoundsX[0], BoundsX[1]);
                pos.z = Mathf.Clamp(transform.position.z, BoundsZ[0], BoundsZ[1]);
                transform.position = pos;
            }
        }
        // This runs in addition to panning, so a moving first finger during a pinch also pans.
        if (Input.touchCount == 2){
            Touch t1 = Input.GetTouch(0);
            Touch t2 = Input.GetTouch(1);
            
            Vector2 offset = (t1.position - t2.position);
            // Each finger's previous position is its current position minus this frame's delta, so
            // pinch is how much the gap between the fingers grew; spreading the fingers gives a
            // positive value, which moves the camera forward along its local Z.
            Vector2 lastOffset = (t1.position - t1.deltaPosition) - (t2.position - t2.deltaPosition);
            
            float pinch = offset.magnitude - lastOffset.magnitude;

            
            Camera.main.transform.Translate(0, 0, pinch*PinchSpeed);
        }
    }
}
