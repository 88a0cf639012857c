/*
 * Drops the lure when this object is tapped and stops its SwingMovement, doing nothing while the
 * game is paused. With multi-touch disabled, OnMouseDown handles the tap. Otherwise Update tests
 * each new touch against the collider.
 */
using UnityEngine;

public class DropOnClick : MonoBehaviour
{
    private bool registerClick;

    private Collider2D _collider;

    private Touch tempTouch;

    /// <summary>
    /// This flag allows one drop per touch. It is set when a touch fires the drop and cleared on
    /// the next touch that ends.
    /// </summary>
    private bool hasMessageSent=false ;



	void OnMouseDown()
	{
        if (GameState.Instance.isPaused) return;

        if ( registerClick )
        { 
            SendMessage("DropLure");
            GetComponent<SwingMovement>().Stop();
        }
	}

		void Start(){
		if (!Input.multiTouchEnabled) { registerClick = true; }
		_collider = gameObject.GetComponent<Collider2D>();
	}
	
	void Update () 
	{
        // With multi-touch off, OnMouseDown alone handles the tap.
        if (GameState.Instance.isPaused || registerClick) return;


        for (int i = 0; i < Input.touchCount; i++ ){
			tempTouch = Input.GetTouch(i);
			
			if (tempTouch.phase == TouchPhase.Began && ! hasMessageSent){
				// Fingers marked locked in FingerTouch are skipped, and a finger missing from the
				// dictionary counts as unlocked.
				if ( ! FingerTouch.locked.ContainsKey(tempTouch.fingerId) || ! FingerTouch.locked[tempTouch.fingerId] ) {
                    if (_collider.OverlapPoint(Camera.main.ScreenToWorldPoint(tempTouch.position)) && ! hasMessageSent)
                    {
                        hasMessageSent = true;
                        SendMessage("DropLure");
                        GetComponent<SwingMovement>().Stop();
                    }
				}
			}
			
			else if (tempTouch.phase == TouchPhase.Ended && hasMessageSent){
				hasMessageSent = false;
			}
		}
	}
}
