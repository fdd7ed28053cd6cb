/*
 * Sets this object's local rotation from the mouse position while IsStarted is true.
 */
using UnityEngine;

//簡易カメラフロー
public class SimpleCameraFlow : MonoBehaviour
{
    public bool IsStarted = false;
    public float limitAngleW = 30.0f; 
    public float limitAngleH = 30.0f; 
	// Use this for initialization
	void Start ()
    {
    }
	
	public void SetStart(bool s)
    {
        IsStarted = s;
    }

	// Update is called once per frame
	void Update ()
    {
        if(IsStarted)
        {
            Vector3 mousePos = Input.mousePosition;

            // Treats (640, 360) as the centre: mouse x 1280 gives +limitAngleW and x 0 gives the
            // negative, and positions farther out exceed the limit. y is negated, so a higher
            // pointer gives negative pitch.
            float aw = (mousePos.x -640)/640.0f * limitAngleW;
            float ah = -((mousePos.y - 360)/360.0f) * limitAngleH;
            this.transform.localEulerAngles = new Vector3(ah,aw,0);
        }
	}
}
