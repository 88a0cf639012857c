using UnityEngine;

public class MessageOnClick : MonoBehaviour
{

	public GameObject target;
    public string message;

    private bool registerClick;

    // variable used in Update for handling multiple touches
    Touch tempTouch;

    /// <summary>
    /// When multi-touch is on, taps are handled in Update and OnMouseDown is ignored; when it is
    /// off, only OnMouseDown handles them, so one tap is never sent twice.
    /// </summary>
    void Start () {
        //If multi-touch is disabled, use the classic OnMouseDown() event
        if (!Input.multiTouchEnabled)
            registerClick = true;
    }

    void Update () {

        if (GameState.Instance.isPaused || registerClick) { return; }

        //Iterate all touches in the current frame to know if raycast should be done or not
        for(int i = 0; i < Input.touchCount; i++) {
            // Only touches in the Began phase count, so a held finger fires once.
            tempTouch = Input.GetTouch(i);
            
            if (tempTouch.phase == TouchPhase.Began) {
			
                //Check if this finger wasn't locked and if Collider hitted the finger
			    if (
                    !FingerTouch.locked.ContainsKey(tempTouch.fingerId) || //Key with this finger does not exist yet
                    !FingerTouch.locked[tempTouch.fingerId]) //Key for this finger exists, but is not locked
					{

                        //Check if collider was touched
                        if (GetComponent<Collider2D>().OverlapPoint(Camera.main.ScreenToWorldPoint(tempTouch.position))) {
				
						    //Send Update to target
						    Send();
                        }
				}
			}
		}
	 }
	
    /// <summary>
    /// A target and an AudioSource are both required. SendMessage raises an error if nothing
    /// receives the message.
    /// </summary>
    void Send () {
        target.SendMessage(message);

        GetComponent<AudioSource>().Play();
    }

	void OnMouseDown (){
        
        if (GameState.Instance.isPaused) { return; }

        if (!registerClick) return;

        Send();
    }

}
